using System.Collections;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Collects any CollectableItem whose trigger this object enters.
/// </summary>
public class CoinCollector : MonoBehaviour
{
    void OnTriggerEnter(Collider c)
    {
        CollectableItem item = c.GetComponent<CollectableItem>();

        if (item != null)
        {
            item.collect(gameObject);
        }
    }
}

public class CoinMagnet : MonoBehaviour
{
    private const float DELAY_BEFORE_COIN_PICKUP = 0.2f;

    private const float COIN_VELOCITY = 400f;

    private List<Rigidbody> coins; // the coins that have been magnetized.
    
    private Vector3 currentPosition; // used for better runtime memory allocation, skips the below call by caching the variable.

    public int count;

    private void Awake()
    {        
        coins = new List<Rigidbody>(100); // starts empty, with an initial capacity of 100

        CoinMagnetCoinCast.coinPickedUp -= AddCoin;
        CoinMagnetCoinCast.coinPickedUp += AddCoin;
    }

    /// <summary>
    /// Adds a coin rigidbody to the list to be magnetized towards the player.
    /// </summary>
    public void AddCoin(Rigidbody _object)
    {
        StartCoroutine(AddCoinDelayed(_object));
    }

    private IEnumerator AddCoinDelayed(Rigidbody _object)
    {
        // The wait lets a coin first settle before it is pulled; coins destroyed or disabled in
        // the meantime are skipped.
        yield return new WaitForSeconds(DELAY_BEFORE_COIN_PICKUP);

        if (_object != null && _object.gameObject.activeSelf)
        {
            // With gravity off the coin moves only along the pull towards the player.
            _object.useGravity = false;
            coins.Add(_object);
        }
    }

    void OnDestroy()
    {
        CoinMagnetCoinCast.coinPickedUp -= AddCoin;   
    }

    /// <summary>
    /// Fixed update, cache player position to reduce calls to transform.position and save us runtime memory allocation.
    /// </summary>
    void FixedUpdate()
    {
        currentPosition = transform.position; // cache position.
        currentPosition.y = 2f; // force the coins to pull along the same plane as the player at a height of 2.

        count = coins.Count;

        Vector3 toPlayer;

        // for each magnetized coin, if it is still active, add a relative force from where the coin is compared to the player position
        for (int i = coins.Count - 1; i >= 0; i--)
        {
            if (coins[i] != null && coins[i].gameObject.activeSelf)
            {
                toPlayer = currentPosition - coins[i].transform.position;
                
                // The force grows with distance, for example 5 units away at 0.02 fixed step gives
                // 40.
                coins[i].AddForce(toPlayer * COIN_VELOCITY * Time.fixedDeltaTime);
            }
            else // otherwise, remove the outdated coin to save resources.
            {
                coins.Remove(coins[i]);
            }
        }
    }
}
