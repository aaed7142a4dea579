using System;
using UnityEngine;

/// <summary>
/// Spawns coins from broken objects, with a per-room limit and a reserve carried over from rooms
/// that gave fewer coins.
/// </summary>
public class CoinManager : MonoBehaviour
{
    /// <summary>
    /// Determines the amount of extra coin rewards that can roll over from room to room. For example, if a 3 new rooms are created,
    /// all of which have 3 maximum coin spawns but zero actual spawns, there is a 9 coin reserve, assuming reserveFloodLimit is under 9.
    /// </summary>
    private static int reserveFloodLimit = 10;

    /// <summary>
    /// The amount of extra coin rewards remaining from unused coin spawns. For example, if a 3 new rooms are created,
    /// all of which have 3 maximum coin spawns but zero actual spawns, there is a 9 coin reserve, assuming reserveFloodLimit is under 9.
    /// </summary>
    private static int reserve = 0;

    private static bool isReserveDraining = false;

    private static Room currentRoom;

    /// <summary>
    /// Initialize the coin manager for the current game. Subscribes to events.
    /// </summary>
    public static void init()
    {
        currentRoom = null;

        Room.roomEnteredEvent -= onRoomEntered;
        Room.roomEnteredEvent += onRoomEntered;

        // Unlike the room event, this handler is not removed first, so calling init again
        // subscribes it a second time.
        GameModule.exitGame += onExitGame;
    }

    private static void onExitGame()
    {
        CoinWallet.save(); // Save player's wallet.
    }

    private static void onRoomEntered(int _newRoomNumber)
    {
        // When the player enters a new room, first we see if the last room has any unused coin spawn slots.
        if (currentRoom != null)
        {
            // If a room spawned more than its limit, the difference is negative and lowers the
            // reserve.
            int difference = (currentRoom.coinSpawnMaximumBeforeReserve - currentRoom.coinsSpawned);
            reserve += difference; // add those unused slots to the reserve of coins

            // If the player has entered enough rooms without collecting coins, then the reserve will flood, and the player can now benefit from reserve mechanics.
            if (!isReserveDraining && reserve > reserveFloodLimit)
            {
                isReserveDraining = true;
            }
        }

        // Assign the current room
        currentRoom = Room.getLatestRoom();
    }
    
    

    /// <summary>
    /// Called whenever a breakable object self-destructs. Tries to spawn a coin at the breakable's world position. Depends on countbefore reserve + rng
    /// </summary>
    public static void requestCoinSpawn(GameObject _brokenObject)
    {
        // If the current coins spawns in this room is still under the pre-reserve limit, the breakable objects have a 1/3 chance of
        // spawning a coin directly.
        if (currentRoom.coinsSpawned < currentRoom.coinSpawnMaximumBeforeReserve)
        {
            // Range with int bounds leaves out the upper bound, so 0 comes up one time in three.
            if (UnityEngine.Random.Range(0, 3) == 0)
            {
                spawnCoin(_brokenObject.transform.position);   // spawn the coin object
                currentRoom.coinsSpawned++;  // increase coins spawned count for the room
            }
        }
        else if (isReserveDraining) // if the coin reserve is unlocked, the current room's destructible objects have a 1/3 chance to spawn a reserved coin.
        {
            if (UnityEngine.Random.Range(0, 3) == 0)
            {
                spawnCoin(_brokenObject.transform.position);
                --reserve;

                // Draining stops at zero and restarts only when the limit is passed again.
                if (reserve <= 0) // stop the reserve if it drained out
                {
                    isReserveDraining = false;
                }
            }
        }
    }

    private static void spawnCoin(Vector3 _worldPosition)
    {
        GameObject.Instantiate(Resources.Load("CollectableCoin"), _worldPosition + Vector3.up, Quaternion.identity);
    }

    private void OnDestroy()
    {
        currentRoom = null;

        Room.roomEnteredEvent -= onRoomEntered;
        GameModule.exitGame -= onExitGame;
    }
}
