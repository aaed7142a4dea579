/*
 * Serializable save record holding the character's auto-attack toggle.
 */
using UnityEngine;

[System.Serializable]
public class CharacterDataContainer : DataContainer 
{
	const bool DEFAULT_AUTO_ATTACK = false;

	public bool isAutoAttackEnabled;
}
