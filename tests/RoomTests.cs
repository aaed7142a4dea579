/*
 * Checks the rooms of a round. Broken props open the door, and a broken door builds the next room.
 * Arrows point at the last props and then the open door, hidden rooms load their props over
 * frames, and the chasing wall moves, kills and resets. Boot prepares the room prefabs through
 * AddProps, and Door, Smash and Props reach into the rooms that the tests then read back.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RoomTests : GameTest
{
    /// <summary>
    /// A first launch into a round, with test data: room bodies as their prefab has them (30 units long,
    /// a decoration, a floor and its material, three extinguishers; the door breaks into the next room
    /// through NextRoomDoor among its death components and is disabled on death, to be reused); rooms
    /// with breakable props (one loader, one marker per prop, a prop with value, health, prop death and a
    /// renderer); the arrows that mark the last props and the open door; the chasing wall (WallMovement
    /// on the ObjectCleaner).
    /// </summary>
    internal static void Boot(int startRoomProps = 0, int roomProps = 0, System.Action addToScene = null)
    {
        Scene.Boot();
        GameObject prop = Scene.Prefab("Props/Box", typeof(PropValue), typeof(PropHealth), typeof(BaseProp), typeof(MeshRenderer));
        // The prop's health ends through its BaseProp, so a smash runs the prop's death.
        prop.GetComponent<PropHealth>().setDeathComponents(new AbstractDeath[] { prop.GetComponent<BaseProp>() });
        AddProps(Room.LOADER_PATH_START_ROOM, startRoomProps, prop);
        AddProps(Room.LOADER_PATH_FOLDER_ROOT + "/Room", roomProps, prop);
        // Each arrow's stored transform is set to the arrow's own.
        foreach (MonoBehaviour arrow in new MonoBehaviour[] { Scene.Prefab<FloatingArrow>("FloatingArrow"), Scene.Prefab<DoorArrow>("DoorArrow") })
            arrow.Set("myTransform", arrow.transform);
        // The wall's mover goes on the object that destroys what it touches.
        Object.FindObjectOfType<ObjectDestroyer>().gameObject.AddComponent<WallMovement>();
        addToScene?.Invoke();
        // Five frames let the round start and its rooms load before the test reads them.
        Host.RunFrames(5);
    }

    static void AddProps(string roomPath, int count, GameObject prop)
    {
        // Changes go to the loaded prefab, so rooms built from it afterwards carry the props.
        var room = Resources.Load<GameObject>(roomPath).GetComponent<Room>();
        var loader = room.Child<PrefabLoader>("Props");
        var markers = new PrefabTransform[count];
        for (int i = 0; i < count; i++)
        {
            markers[i] = loader.Child<PrefabTransform>("Marker" + i);
            // Markers stand 3 units apart along x at z = 10; with two props they sit at x 0 and x
            // 3.
            markers[i].transform.localPosition = new Vector3(i * 3f, 0f, 10f);
            markers[i].setPrefabLink(prop);
        }
        loader.setPrefabTransformArray(markers);
        // A room with no props gets no loaders at all, so it has nothing to load.
        room.GetComponent<MasterLoader>().setLoaders(count > 0 ? new[] { loader } : new PrefabLoader[0]);
    }

    internal static NextRoomDoor Door(Room room) { return (NextRoomDoor)room.Get("myDoor"); }

    /// <summary>
    /// Returns what changeHealthBy returns, and the door tests read that as whether the hit broke
    /// the target.
    /// </summary>
    internal static bool Smash(Component target) { return target.GetComponent<AbstractHealth>().changeHealthBy(-10000); }

    /// <summary>
    /// Only props still alive are listed, so smashed ones drop out.
    /// </summary>
    static List<PropHealth> Props(Room room) { return room.GetComponentsInChildren<PropHealth>().Where(p => p.isAlive).ToList(); }

    [Fact]
    public void TheDoorOpensWhenEveryPropIsBrokenAndLeadsIntoTheNextRoom()
    {
        Boot(startRoomProps: 2);
        Room first = Room.getLatestRoom();
        NextRoomDoor door = Door(first);
        List<PropHealth> props = Props(first);
        Assert.Equal(2, first.propCount);
        Assert.Equal("SMASH", door.roomText.text);

        // The door cannot be broken while any prop stands, and the count drops by one a frame
        // after each smash.
        Assert.False(Smash(door));
        Smash(props[0]);
        Host.Frame();
        Assert.Equal(1, first.propCount);
        Assert.False(Smash(door));
        Smash(props[1]);
        Host.Frame();

        // With every prop broken the text turns to GO. The first room's door still holds for a
        // time, but no longer than 0.4 s.
        Assert.Equal("GO", door.roomText.text);
        Assert.False(Smash(door));
        Host.RunSeconds(0.4f);
        Assert.True(Smash(door));
        // Breaking the door makes room 2 the latest room.
        Assert.Equal(2, Room.getLatestRoom().roomNumber);
        Assert.NotSame(first, Room.getLatestRoom());
    }

    [Fact]
    public void ArrowsMarkTheNearestOfTheLastPropsThenTheDoorWhichOpensAtOnceAfterTheFirstRoom()
    {
        Boot(roomProps: 2);
        Smash(Door(Room.getLatestRoom()));
        Room second = Room.getLatestRoom();
        // Sorted by x, the first prop is the one at x 0, and the arrow targets it one frame after
        // the room is entered.
        List<PropHealth> props = Props(second).OrderBy(p => p.transform.localPosition.x).ToList();
        Host.Frame();
        var arrow = Object.FindObjectOfType<FloatingArrow>();
        Assert.Same(props[0].GetComponent<Renderer>(), arrow.targetRenderer);

        Smash(props[0]);
        Host.Frame();
        // Two frames pass before the arrow moves to the remaining prop.
        Host.Frame();
        Assert.Same(props[1].GetComponent<Renderer>(), arrow.targetRenderer);
        Assert.False(Smash(Door(second)));
        Smash(props[1]);
        Host.Frame();

        // After the last prop the door arrow targets the door. The door shows the room number and
        // breaks at once, with no wait as in the first room.
        Assert.Same(Door(second).GetComponent<Renderer>(), Object.FindObjectOfType<DoorArrow>().targetRenderer);
        Assert.Equal("2", Door(second).roomText.text);
        Assert.True(Smash(Door(second)));
    }

    [Fact]
    public void BrokenDoorsChainRoomsOnFivePooledBodiesKeepingTheLastThreeWithSpecialRoomsOnSchedule()
    {
        Boot();
        var rooms = new List<Room> { Room.getLatestRoom() };
        var names = new List<string>();
        var bodies = new List<Transform>();
        Room.roomEnteredEvent += n => { names.Add(Room.getLatestRoom().name.Replace("(Clone)", "")); bodies.Add(Room.getLatestRoom().transform.parent); };
        // With the next special room set to the current last room number, the second room entered
        // is the special one.
        Room.nextSpecialRoom = Room.lastRoomNumber;
        for (int i = 0; i < 6; i++)
        {
            Smash(Door(rooms[i]));
            rooms.Add(Room.getLatestRoom());
            Host.Frame();
        }

        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7 }, rooms.Select(r => r.roomNumber));
        // Seven rooms have been built so far, and lastRoomNumber reads 8, one past the latest
        // room.
        Assert.Equal(8, Room.lastRoomNumber);
        // Only the last three rooms, 5 to 7, still exist; the older ones have been destroyed.
        Assert.Equal(new[] { false, false, false, false, true, true, true }, rooms.Select(r => r != null));
        Assert.Equal(new[] { "Room", "Special", "Room", "Room" }, names.Take(4));
        // The first five rooms entered sit on five different bodies, and the sixth reuses the
        // first, so bodies are pooled five deep.
        Assert.Equal(5, bodies.Take(5).Distinct().Count());
        Assert.Same(bodies[0], bodies[5]);
    }

    [Fact]
    public void AHiddenRoomLoadsItsPropsOverFramesOrAllAtOnceWhenEnteredEarly()
    {
        Boot(roomProps: 9);
        // Ten frames are enough for the hidden second room to load all nine props.
        Host.RunFrames(10);
        Room second = (Room)Door(Room.getLatestRoom()).Get("nextRoom");
        Assert.True(second.hasCompletedLoading());
        Assert.Equal(9, second.propCount);

        Smash(Door(Room.getLatestRoom()));
        Room third = (Room)Door(second).Get("nextRoom");
        Host.Frame();
        // One frame after the door breaks, the new hidden third room holds between one and eight
        // props, so its loading is spread over frames.
        Assert.False(third.hasCompletedLoading());
        Assert.InRange(third.GetComponentsInChildren<PropValue>().Length, 1, 8);
        Props(second).ForEach(p => Smash(p));
        // Entering the third room before it has finished loads the rest at once, and all nine
        // props are there and alive.
        Assert.True(Smash(Door(second)));

        Assert.Same(third, Room.getLatestRoom());
        Assert.Equal(9, third.propCount);
        Assert.Equal(9, Props(third).Count);
    }

    [Fact]
    public void TheWallChasesFromTheFirstBrokenDoorKillsWhatItTouchesAndIsBackAtTheStartNextRound()
    {
        Boot();
        var wall = Object.FindObjectOfType<ObjectDestroyer>();
        GameObject player = GameModule.instance.players[0].characterGameObject;
        Host.RunSeconds(1f);
        // The wall stays at z 0 until the first door breaks.
        Assert.Equal(0f, wall.transform.position.z);

        Smash(Door(Room.getLatestRoom()));
        Host.RunSeconds(1f);
        // One second later it has moved 3 to 3.4 units.
        Assert.InRange(wall.transform.position.z, 3f, 3.4f);
        player.transform.position = new Vector3(0f, 0.1f, 100f);
        Host.RunFrames(2);
        // Moving the player to z 100 brings the wall, within two frames, to about z 75, some 25
        // units behind the player.
        Assert.InRange(wall.transform.position.z, 75f, 75.3f);

        var prop = Scene.Prefab("Props/Chair", typeof(Rigidbody), typeof(PropHealth), typeof(BoxCollider));
        var chair = Object.Instantiate(prop).GetComponent<PropHealth>();
        var crate = Object.Instantiate(Scene.Prefab("Crate", typeof(Rigidbody), typeof(BoxCollider)));
        // A prop with health is killed, and an object without health is destroyed; Unity's == null
        // reports the destroyed object.
        wall.SendMessage("OnTriggerEnter", chair.GetComponent<Collider>());
        wall.SendMessage("OnTriggerEnter", crate.GetComponent<Collider>());
        Host.Frame();
        Assert.False(chair.isAlive);
        Assert.True(crate == null);

        // On layer 10, the player's touch ends the round at once, and the wall stops where it is.
        player.layer = 10;
        wall.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        Assert.Same(GameState.endGameWaitState, ValvorioGame.Instance.currentState);
        Host.Frame();
        float stoppedAt = wall.transform.position.z;
        Host.RunSeconds(2f);
        Assert.Equal(stoppedAt, wall.transform.position.z);

        // Back then leads to the next round, and one second later the wall is at z 0 again.
        EventManager.TriggerEvent(ValvorioEvent.Back);
        Host.RunSeconds(1f);
        Assert.Equal(0f, wall.transform.position.z);
    }

    [Fact]
    public void AShuffleBagGivesEveryItemOncePerCycle()
    {
        var bag = new ShuffleBag<int>(new[] { 1, 2, 3, 4, 5 });
        for (int cycle = 0; cycle < 3; cycle++)
            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, Enumerable.Range(0, 5).Select(i => bag.getNext()).OrderBy(i => i));
    }
}
