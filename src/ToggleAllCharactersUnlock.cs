/// <summary>
/// A toggle state that unlocks and saves every character, and counts as active once the selector
/// reports all characters unlocked.
/// </summary>
public class ToggleAllCharactersUnlock : ToggleState
{
	protected override void applyLogic()
	{
		// Every character is unlocked and saved.
		for(int i=CharacterSelector.characters.Count-1; i > -1; i--)
		{
			CharacterSelector.characters[i].isUnlocked = true;
		}
		CharacterSelector.save();
		UnityEngine.Debug.Log("UNLOCK ALL CHARACTERS");
	}
	
	public override bool isCurrentState()
	{
		return CharacterSelector.areAllCharactersUnlocked;
	}
}
