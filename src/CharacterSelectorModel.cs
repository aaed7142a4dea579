/*
 * Holds the model's MaterialSetLocked, which cards switch between locked, unlocked and mystery
 * looks.
 */
using UnityEngine;

public class CharacterSelectorModel : MonoBehaviour
{
	public MaterialSetLocked materialLock;

	public void Reset()
	{
		materialLock = gameObject.GetComponent<MaterialSetLocked>();
	}
}
