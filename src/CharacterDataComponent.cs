/*
 * Holds a character's display name, id and group on its model object.
 */
using UnityEngine;

public class CharacterDataComponent : MonoBehaviour
{
	public string displayName;
	public CharacterID id;
	public CharacterGroup characterGroup;

}
