/*
 * Holds one player slot: whether it plays, its index, its spawned character and its
 * ControllerGroup. createCharacter spawns the selected character prefab from "Characters/" at (0,
 * 0, 7), facing negative x. createController binds the group to that character, so it must run
 * after createCharacter. The create and destroy calls for the controller, and destroyCharacter,
 * return early when there is nothing to do.
 */
using UnityEngine;

public class Player
{
	#region properties
	public bool				plays;
	public ControllerGroup	controllerGroup;
	public int				playerIndex = -1;
	public GameObject		characterGameObject;
	#endregion
	#region public properties
	public static Vector3		DEFAULT_SPAWN_POSITION { get { return new Vector3(0, 0, 7f);}}
	#endregion
	#region public methods
	public void createCharacter()
	{
		plays = true;
		var	gameObject				= Resources.Load<GameObject>("Characters/" + CharacterSelector.selectedCharacter);
		characterGameObject			= GameObject.Instantiate(gameObject, DEFAULT_SPAWN_POSITION, Quaternion.LookRotation(Vector3.left));
		// With the default playerIndex of -1, the object is named "Character-1".
		characterGameObject.name	= "Character"+playerIndex;
	}
	//-------------------------------------
	public void destroyCharacter()
	{
		if(characterGameObject == null)
			return;
		GameObject.Destroy(characterGameObject);
		characterGameObject			= null;
	}
	//-------------------------------------
	public void createController()
	{
		if(controllerGroup != null)
			return;
		controllerGroup				= new ControllerGroup();
		// If no character exists yet, the group is still created without one, and later calls
		// return early at the check above without binding it.
		if(characterGameObject == null)
			return;
		controllerGroup.character	= characterGameObject.GetComponent<PlayerCharacter>();
	}
	//-------------------------------------
	public void destroyController()
	{
		if(controllerGroup == null)
			return;
		controllerGroup.destroyController();
		controllerGroup				= null;
	}
	#endregion
}
