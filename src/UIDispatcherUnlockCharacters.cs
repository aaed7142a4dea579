/*
 * UI hook that marks every character in CharacterSelector.characters as unlocked, then saves once
 * after the loop.
 */
using UnityEngine;

public class UIDispatcherUnlockCharacters : MonoBehaviour
{
	public void UI_input()
	{
		for (int i = CharacterSelector.characters.Count - 1; i > -1; i--)
			CharacterSelector.characters[i].isUnlocked = true;

		CharacterSelector.save();
	}
}
