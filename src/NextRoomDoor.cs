/*
 * A breakable door between rooms. addHiddenRoom has to run before die, because it builds the next
 * room. It takes a pooled room body, instantiates a random room prefab under it, labels this door
 * from that room and loads the room silently. die then activates that room, raises doorBroken,
 * hides the label and plays the break sound. resetDoor ties the label's visibility to entering and
 * leaving anyGameState, and setOpenVisual switches the door to its unlocked look.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class NextRoomDoor : AbstractDeath {
	public static event Action<NextRoomDoor> doorBroken;
	public static event Action doorUnlockedEvent;

	[SerializeField]
	private Room myRoom;

	[SerializeField]
	private DoorMaterialSelector doorMaterial;

	[SerializeField]
	private GameObject panelObject;

	public UILabel roomText;
	public Color lockedColor;
	public Color openColor;

	private Room nextRoom;

	private AbstractHealth doorHealth;

	private PropLayeringObject doorLayering;

	void Awake() {
		doorHealth = gameObject.GetComponent<AbstractHealth>();
		doorLayering = gameObject.GetComponent<PropLayeringObject>();

		hideText();

	}
	/// <summary>
	/// Restores health, moves the door onto the untouchable layer through deactivate and re-enables
	/// the object; only the _first call keeps the text toggles subscribed.
	/// </summary>
	public void resetDoor(bool _first = false) {
		doorHealth.restore();
		doorLayering.deactivate();


		gameObject.SetActive(true);

		if (_first) {
			// Removing before adding leaves exactly one subscription, even if resetDoor(true) is
			// called repeatedly.
			TopGameState.anyGameState.exitStateEvent -= hideText;
			TopGameState.anyGameState.exitStateEvent += hideText;

			TopGameState.anyGameState.enterStateEvent -= showText;
			TopGameState.anyGameState.enterStateEvent += showText;
			
		} else {
			TopGameState.anyGameState.exitStateEvent -= hideText;
			TopGameState.anyGameState.enterStateEvent -= showText;
		}

		// Applies the current state now instead of waiting for the next enter or exit event.
		if (TopGameState.Instance.currentState == TopGameState.anyGameState) {
			showText();
		} else {
			hideText();
		}
	}

	void hideText() {
		roomText.enabled = false;
		panelObject.SetActive(false);
	}

	private void showText() {
		panelObject.SetActive(true);
		roomText.enabled = true;
	}

	/// <summary>
	/// A null room or label returns early, so doorMaterial is not set to locked in that case.
	/// </summary>
	private void setMyRoom(Room _room) {
		myRoom = _room;
		
		if (myRoom == null || roomText == null) {
			return;
		}

		// doorNumber is roomNumber-1, so the door into room 2 reads SMASH and the door into room 3
		// shows 2.
		if (myRoom.doorNumber == 1) {
			roomText.text = "SMASH";
			roomText.color = lockedColor;
			doorMaterial.setLocked();
		}  else {
			doorMaterial.setLocked();
			roomText.text = myRoom.doorNumber.ToString();
			roomText.color = lockedColor;
		}
	}

	/// <summary>
	/// Reads myRoom, which addHiddenRoom sets; only the SMASH label changes text, while numbered
	/// doors just take openColor.
	/// </summary>
	public void setOpenVisual() {

		if (doorUnlockedEvent != null) {
			doorUnlockedEvent();
		}
		if (myRoom.doorNumber == 1) {
			roomText.text = "GO";
		}

		roomText.color = openColor;
		doorMaterial.setUnLocked();

	}

	public void activateText() {
		showText();
	}

	public override void die(bool _visualOnly = false) {
		nextRoom.activate();

		if (doorBroken != null) {
			doorBroken(this);
		}

		hideText();

		AudioManager.playEffect(AudioID.DoorBreak);
	}

	/// <summary>
	/// Order matters: the body is placed first, the room is parented under it, and the body and
	/// door are wired before silentSetup starts loading without activating.
	/// </summary>
	public void addHiddenRoom (Vector3 _position) {

		GameObject roomPrefab = Room.getRandomPrefab();

		RoomBody roomBody = RoomBodyPool.getNext(false);

		roomBody.transform.position = _position;

		GameObject nextRoomGO = Instantiate(roomPrefab, _position, Quaternion.identity);
		nextRoom = nextRoomGO.GetComponent<Room>();

		nextRoom.transform.parent = roomBody.transform;

		// Room.Awake, which Unity runs inside Instantiate for an active prefab, has already
		// assigned roomNumber.
		roomBody.myRoomNumber = nextRoom.roomNumber;

		nextRoom.setRoomBody(roomBody);

		nextRoom.setDoor(roomBody.door);

		setMyRoom(nextRoom);
		nextRoom.silentSetup();
	}

}
