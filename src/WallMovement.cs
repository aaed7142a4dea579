/*
 * Advances a static movement offset along z once a game's first NextRoomDoor breaks, raising
 * startMovingEvent then and stopMovingEvent when the game ends. Speed grows with the room number.
 * The offset is pulled forward so it never trails the first player by more than
 * cameraSnapDistance. reset zeroes it on each load transition, which also makes isMoving false.
 */
using UnityEngine;
using System;

public class WallMovement : MonoBehaviour {
    public static event Action startMovingEvent;
    public static event Action stopMovingEvent;


    public static Vector3 movement;
	bool updateCamera = false;	

	float wallSpeed = 3.0f;
	float cameraSnapDistance = 25f;

    Player playerRef;

    public static bool isMoving
    {
        get {
            if (movement == Vector3.zero)
                return false;
            return true;
        }
    }

	void Start () {
		GameModule.gameStarting += onGameStart;
		GameModule.exitGame+= onGameExit;
		GameModule.gameEnded += onGameEnd;
        ValvorioGame.loadTransitionEvent += reset;
	}
	
	void Update () {
		if(! GameModule.isGamePaused() && updateCamera)
		{
            // Speed is 3 plus 0.06 per room, limited by half the player's default speed; room 10
            // gives 3.6 units per second if that cap allows.
            movement.z += Time.deltaTime*(Mathf.Clamp(wallSpeed + Room.lastRoomNumber*0.06f, wallSpeed, PlayerMovement.defaultSpeed*0.5f));
			checkIfNeedToSnap ();
		}
	}

	void OnDestroy()
	{
		GameModule.gameStarting -= onGameStart;
		GameModule.gameEnded -= onGameEnd;
		GameModule.exitGame-= onGameExit;
        ValvorioGame.loadTransitionEvent -= reset;
    }
	void onGameStart(){
        if(playerRef == null)
        {
            playerRef = GameModule.instance.players[0];
        }
		NextRoomDoor.doorBroken -= startUpdatingCameraOnDoorBreak;
		NextRoomDoor.doorBroken += startUpdatingCameraOnDoorBreak;
	}

	void onGameExit(){
		NextRoomDoor.doorBroken -= startUpdatingCameraOnDoorBreak;
	}

    void reset()
    {
        movement = Vector3.zero;
    }

	void startUpdatingCameraOnDoorBreak(NextRoomDoor _door){
		// The handler removes itself so only the first door break of a game starts the movement.
		NextRoomDoor.doorBroken -= startUpdatingCameraOnDoorBreak;
		updateCamera = true;
        if (startMovingEvent != null)
            startMovingEvent();
	}
	void onGameEnd(){
		updateCamera = false;
        if (stopMovingEvent != null)
        {
            stopMovingEvent();
        }
    }

	void checkIfNeedToSnap()
	{
        // Max distance between the camera and the player alloweds
		if(playerRef.characterGameObject.transform.position.z -  movement.z > cameraSnapDistance)
		{
			movement.z =  playerRef.characterGameObject.transform.position.z - cameraSnapDistance;
		}
	}
}
