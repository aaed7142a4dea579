/*
 * Builds and tracks a chain of rooms. Statics hold shuffle bags of normal and special room
 * prefabs, the last assigned room number and the number at which a special room is drawn. Each
 * room numbers itself in Awake and counts props created while silentSetup loads it. On activate it
 * becomes the latest room, builds the next hidden room behind its door and counts prop
 * destructions. At zero it unlocks the door, and with three or fewer props left it marks the
 * nearest living one. Rooms three or more behind the entered room destroy themselves.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

[ExecuteInEditMode]
public class Room : MonoBehaviour {
	public const string LOADER_PATH_FOLDER_ROOT = "RoomLoaderFolder/-ROOMS";
	public const string LOADER_PATH_START_ROOM = "RoomLoaderFolder/-START_ROOM/StartRoom";

	private const string LOADER_FOLDER_NAME_SPECIALS = "RoomLoaderFolder/-SPECIALS";

	/// <summary>
	/// Marking starts once 3 or fewer counted props remain.
	/// </summary>
	private const int PROP_COUNT_TRESHOLD_FOR_ASSISTIVE_MARKING = 3;

	private static Room latestRoomInstance; 

	/// <summary>
	/// getRandomPrefab switches to the special bag when lastRoomNumber equals this value.
	/// </summary>
	public static int nextSpecialRoom;

	//ShuffleBags for avoiding doubles in the shuffle
	private static ShuffleBag<GameObject> roomLoaderPrefabs;
	private static ShuffleBag<GameObject> specialRoomLoaderPrefabs;
	private static GameObject startRoomPrefab;
	
	/// <summary>
	/// Names of counted props, appended as they are created and destroyed.
	/// </summary>
	public List<string> debugCreated;
	public List<string> debugDestroyed;

	[SerializeField]
	private NextRoomDoor myDoor;

	[SerializeField]
	private MasterLoader loader;

	public int coinsSpawned = 0;

	public int propCount;
	public int roomNumber { get; private set; }
	/// <summary>
	/// For example, room 3 has doorNumber 2; NextRoomDoor uses this value for its label.
	/// </summary>
	public int doorNumber { 
		get {
			return roomNumber-1;
		}
	}
	public int coinSpawnMaximumBeforeReserve { get; private set; }


	public static Room getLatestRoom() {
		return latestRoomInstance;
	}


	/// <summary>
	/// Incremented by each non-tutorial room's Awake; reset to 0 by tutorial rooms and by
	/// OnPrepareScene.
	/// </summary>
	public static int lastRoomNumber {get; private set; }

	private PropHealth doorHealth;

	public static event Action<int> roomEnteredEvent;
	public event Action thisRoomEnteredEvent;

	private RoomBody body;

	private static void loadStartRoom() {
		if (startRoomPrefab == null) {
			startRoomPrefab = ResourcesHelper.Load<GameObject> (LOADER_PATH_START_ROOM);
		}
	}


	/// <summary>
	/// Adds to whatever the bags already hold; call clear first to get a fresh set.
	/// </summary>
	private static void reloadRooms () {
		loadRooms ();
	}


	private static void createSpecialRandom(int current) {
		// The integer range is 3 to 6, so starting from 0 the first special comes at 3, 4, 5 or 6.
		nextSpecialRoom = current + UnityEngine.Random.Range(3,7);
	}

	/// <summary>
	/// Restarts the special schedule from 0, then loads the start prefab once and caches it.
	/// </summary>
	public static GameObject getStartRoomPrefab() {
		createSpecialRandom(0);
		loadStartRoom ();
		return startRoomPrefab;
	}


	private static void loadRooms() {
		GameObject[] loadedBatch = Resources.LoadAll<GameObject> (LOADER_PATH_FOLDER_ROOT);

		addPrefabs(loadedBatch);

		//load special rooms here, too
		GameObject[] specialLoadedBatch = Resources.LoadAll<GameObject>(LOADER_FOLDER_NAME_SPECIALS);

		addSpecialPrefabs(specialLoadedBatch);
	}

	private static void addPrefabs(GameObject[] _prefabs) {
		if (roomLoaderPrefabs == null) {
			roomLoaderPrefabs = new ShuffleBag<GameObject>(20);
		}

		for (int i = 0; i < _prefabs.Length; i++) {
			roomLoaderPrefabs.Add(_prefabs[i], 1);
		}
	}

	private static void addSpecialPrefabs(GameObject[] _prefabs) {
		if (specialRoomLoaderPrefabs == null) {
			specialRoomLoaderPrefabs = new ShuffleBag<GameObject>(20);
		}

		for (int i = 0; i < _prefabs.Length; i++) {
			specialRoomLoaderPrefabs.Add(_prefabs[i], 1);
		}
	}


	private static GameObject[] loadPrefabObjects(string _prefabPath) {

		GameObject[] loadedBatch = Resources.LoadAll<GameObject>(_prefabPath);

		return loadedBatch;
	}


	/// <summary>
	/// getRandomPrefab never loads the bags itself, so this must run first; loadRooms fills both
	/// bags, which is why only one is checked.
	/// </summary>
	public static void shuffleRoomOrder() {

		if (roomLoaderPrefabs == null) {
			loadRooms();
		}

		roomLoaderPrefabs.shuffleAll();
		specialRoomLoaderPrefabs.shuffleAll();
	}

	public static GameObject getTutorialRoomPrefab (int _nextRoundCount) {
		// Two-digit padding: 3 becomes TutorialLoader03 and 12 becomes TutorialLoader12.
		string roundNumber = string.Format("{0:00}", _nextRoundCount);
		return (GameObject)Resources.Load("TutorialLoaders/TutorialLoader" + roundNumber, typeof(GameObject));
	}
	
	public static GameObject getRandomPrefab () {
		// With nextSpecialRoom 5 and lastRoomNumber 5, a special prefab is returned and the next
		// special is set to 8 through 11.
		if (lastRoomNumber == nextSpecialRoom) {
			createSpecialRandom(lastRoomNumber);
			return specialRoomLoaderPrefabs.getNext();
		} else {
			return roomLoaderPrefabs.getNext();
		}
	}

	
	/// <summary>
	/// Tutorial rooms reset the counter and take number 0, while others take the next number;
	/// loader must already be assigned here.
	/// </summary>
	void Awake () {
		debugCreated = new List<string>();
		debugDestroyed = new List<string>();
		setCoinSpawnMaximumBeforeReserve(10);
		if (name.Contains("Tutorial")) {
			lastRoomNumber = 0;
		} else {
			lastRoomNumber++;
		}
		roomNumber = lastRoomNumber;

		loader.masterLoaderComplete += onLoaderComplete;
	}

	private void onLoaderComplete() {
		// Loading has finished, so props created from now on are no longer counted.
		loader.masterLoaderComplete -= onLoaderComplete;

		PropValue.propCreated -= onPropCreated;
	}

	void OnDestroy() {
		// Drops static handlers so a destroyed room is not called by them.
		PropValue.propCreated -= onPropCreated;
		BaseProp.PropDestroyed -= onPropDestroy;

		body = null;
	}

	public void setCoinSpawnMaximumBeforeReserve (int _maximumBeforeReserve) {
		coinSpawnMaximumBeforeReserve = _maximumBeforeReserve;
	}

	public void setRoomBody(RoomBody _body) {
		body = _body;
	}

	/// <summary>
	/// A room without a body, such as one never given setRoomBody, falls back to (0,0,45).
	/// </summary>
	public Vector3 getEndPoint() {

		if (body == null) {
			return new Vector3(0f,0f,45f);
		}

		return body.getEndPoint();
	}

	/// <summary>
	/// Clears both bags, so the next loadRooms fills them afresh.
	/// </summary>
	public static void clear() {
		latestRoomInstance = null;
		roomLoaderPrefabs = null;
		specialRoomLoaderPrefabs = null;
		startRoomPrefab = null;
	}

	public void setDoor(NextRoomDoor _door) {
		myDoor = _door;
	}

	public Vector3 getDoorPosition() {
		return myDoor.transform.position;
	}

	public void setMasterLoader(MasterLoader _masterLoader) {
		loader = _masterLoader;
	}

	/// <summary>
	/// Counting is subscribed before loading starts so that props made during loading are included;
	/// with the flag set, activate runs once loading completes.
	/// </summary>
	public void silentSetup(bool _activateWhenDone = false) {
		PropValue.propCreated -= onPropCreated;
		PropValue.propCreated += onPropCreated;

		if (_activateWhenDone) {
			loader.masterLoaderComplete -= activate;
			loader.masterLoaderComplete += activate;
		}
		loader.startLoading();
	}

	/// <summary>
	/// Entering room 5 gives a limit of 2, so rooms 1 and 2 are destroyed; entering room 3 gives 0,
	/// which destroys nothing.
	/// </summary>
	private void cleanOldRoom(int _enteredRoomNumber) {

		//gameobj was destroyed
		if (this == null) {
			return;
		}

		int difRoomNumberLimit = _enteredRoomNumber - 3;

		if (difRoomNumberLimit > 0 && difRoomNumberLimit >= roomNumber) {

			roomEnteredEvent -= cleanOldRoom;
			Destroy(gameObject);
		}
	}

	//activate for the player to interact
	public void activate() {
		// Order matters here. The next room is built before roomEnteredEvent fires, and this room
		// subscribes cleanOldRoom only after invoking it, so it is not handled for its own entry.
		loader.masterLoaderComplete -= activate;

		
		loader.masterLoaderComplete -= onLoaderComplete;

		latestRoomInstance = this;

		loader.activateNow();

		myDoor.GetComponent<PropLayeringObject>().activate();

		doorHealth = myDoor.GetComponent<PropHealth>();
		// With props remaining, the door stays invulnerable until unlockDoor lifts it.
		if (propCount > 0) {
			doorHealth.isInvulnerable = true;
		}
		
		PropValue.propCreated -= onPropCreated;

		BaseProp.PropDestroyed += onPropDestroy;

		myDoor.addHiddenRoom(getEndPoint());
		if (roomEnteredEvent != null) {
			// This triggers cleanOldRoom in older rooms that activated earlier.
			roomEnteredEvent.Invoke(roomNumber);
		}

		StartCoroutine(signalRoomEnteringCoroutine());


		roomEnteredEvent += cleanOldRoom;

		// A room entered with 3 or fewer props gets an arrow right away.
		if (propCount <= PROP_COUNT_TRESHOLD_FOR_ASSISTIVE_MARKING) {
			StartCoroutine(markLastProps());

		}

		if (roomNumber > 1) {

			body.runActivations();
		}
	}
	private void onPropCreated () {
		// PropValue sets last just before raising propCreated, so this is the new prop's name.
		propCount++;
		debugCreated.Add(PropValue.last);
	}

	private void onPropDestroy (BaseProp _prop) {
		// Only props carrying PropValue are counted; at zero the handler unsubscribes so the
		// unlock happens once.
		if (_prop.gameObject.GetComponent<PropValue>()!=null) {
			propCount--;
			debugDestroyed.Add(_prop.gameObject.name);
			if (propCount == 0) {
				BaseProp.PropDestroyed -= onPropDestroy;
				if (roomNumber > 1) {
					StartCoroutine(unlockDoor());
				} else {
					StartCoroutine(unlockDoor(ValvorioYielders.waitSecondsFirstDoorUnlockDelay)); //slight grace period to acknowledge the player has cleared round one
				}
			} else if (propCount <= PROP_COUNT_TRESHOLD_FOR_ASSISTIVE_MARKING){
				StartCoroutine(markLastProps());
				
			}
		}
	}

	/// <summary>
	/// Sort's comparison takes no extra argument, so it reads the static position set by
	/// markLastProps.
	/// </summary>
	private static int compareClosestToPlayer(PropValue _a, PropValue _b) {
		float distA = _a.getSqrMagnitudeDistance(lastCachedPlayerPosition);
		float distB = _b.getSqrMagnitudeDistance(lastCachedPlayerPosition);
		return distA.CompareTo(distB);
	}

	private static Vector3 lastCachedPlayerPosition;
	private IEnumerator markLastProps() {
		// Waiting a frame lets a Destroy issued this frame take effect before the children are
		// gathered.
		yield return null;
		if (PlayerCharacter.playerTransform == null) {
			lastCachedPlayerPosition = Player.DEFAULT_SPAWN_POSITION;
		} else {

			lastCachedPlayerPosition = PlayerCharacter.playerTransform.position;
		}

		var remainingProps = gameObject.GetComponentsInChildren<PropValue>();

		List<PropValue> remainingPropList = new List<PropValue>(remainingProps);
		
		remainingPropList.Sort(compareClosestToPlayer);

		int count = remainingPropList.Count;
		// Arrows the nearest prop that is still alive, then stops.
		for (int i = 0; i <count; i++) {
			PropHealth health = remainingPropList[i].GetComponentInChildren<PropHealth>();
			if (health.isAlive) {
				FloatingArrow.stickToTarget(remainingPropList[i].GetComponentInChildren<Renderer>());
				yield break;
			}
		}



	}

	/// <summary>
	/// The open look and the arrow appear at once, while the door becomes breakable only after the
	/// optional delay.
	/// </summary>
	private IEnumerator unlockDoor(WaitForSeconds _delay = null) {
		myDoor.setOpenVisual();
		DoorArrow.stickToTarget(myDoor.gameObject.GetComponentInChildren<Renderer>());
		if (_delay != null) {
			yield return _delay;
		}

		doorHealth.isInvulnerable = false;
	}

	private IEnumerator signalRoomEnteringCoroutine() {

		//room number++, wait a frame for the subscribers to clean up their room before calling them to action
		yield return null;
		if (thisRoomEnteredEvent != null) {
			thisRoomEnteredEvent();
		}
	}

	public bool hasCompletedLoading() {
		// A room without a loader counts as fully loaded.
		if (loader != null) {
			return loader.isCompletelyLoaded();
		}
		return true;
	}


	public void OnPrepareScene() {
		// Resets the statics and destroys the room, but leaves the prefab bags intact.
		latestRoomInstance = null;
		lastRoomNumber = 0;
		roomEnteredEvent -= cleanOldRoom;
		Destroy(this.gameObject);
	}

}
