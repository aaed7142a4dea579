/*
 * Keeps the player's coin balance in a single MonoBehaviour instance, loading it from an
 * IntContainer on Awake and writing it back on save or when disabled. The static helpers all reach
 * that instance through m_instance, which only createNew sets, so createNew has to run before any
 * of them. Random grants sample an animation curve over a fixed range, double when CoinDoubler is
 * on, then play a sound and save. Coin pickups only change the in-memory balance until the next
 * save.
 */
using UnityEngine;
using System;

public class CoinWallet : MonoBehaviour 
{
    const string SAVEKEY = "coins";
    public const int COINS_FREE_GIFT_MIN = 42;
    public const int COINS_FREE_GIFT_MAX = 256;

    public const int COINS_EARN_MIN = 24;
    public const int COINS_EARN_MAX = 96;

    static CoinWallet m_instance;
    IntContainer coinContainer;

    int m_coins;

    public static event Action<int> coinsChangedEvent;

    public int coins
        {
            get
            {
                return m_coins;
            }
            set
        {
            // Equal values return early, so listeners only hear real changes.
            if (value == m_coins)
            {
                return;
            }

            m_coins = value;

            if (coinsChangedEvent != null)
            {
                coinsChangedEvent(m_coins);
            }
        }
    }

    void Awake()
    {
        // Because addCoins is static, removing it first keeps a second wallet instance from
        // subscribing it twice.
        CollectableBouncyCoin.coinPickedUp -= addCoins;
        CollectableBouncyCoin.coinPickedUp += addCoins;

        coinContainer = DataContainer.create<IntContainer>(SAVEKEY);
        coins = coinContainer.data;
    }

    void OnDestroy()
    {
        CollectableBouncyCoin.coinPickedUp -= addCoins;
    }

    public static CoinWallet createNew()
    {
        GameObject newObj = new GameObject("CoinWallet");
        CoinWallet newInst = newObj.AddComponent<CoinWallet>();
        m_instance = newInst;
        return newInst;
    }

    public static int giveFreeGiftCoins()
    {
        int range = COINS_FREE_GIFT_MAX - COINS_FREE_GIFT_MIN;
        AnimationCurve curve = ValvorioCurves.getCurve(ValvorioCurves.ValvorioCurve.EarnCoinVarianceDistribution);
        // The range is 214, so a curve value of 0.5 gives 42 + RoundToInt(107) = 149 coins, or 298
        // when doubled.
        int toGive = COINS_FREE_GIFT_MIN + Mathf.RoundToInt(curve.Evaluate(UnityEngine.Random.value) * range);

        if (CoinDoubler.isEnabled)
        {
            toGive = 2 * toGive;
        }

        giveCoinsGeneric(toGive);

        return toGive;
    }

    public static int giveEarnFromAdCoins()
    {
        int range = COINS_EARN_MAX - COINS_EARN_MIN;
        AnimationCurve curve = ValvorioCurves.getCurve(ValvorioCurves.ValvorioCurve.EarnCoinVarianceDistribution);
        // The range is 72, so a curve value of 0.25 gives 24 + 18 = 42 coins.
        int toGive = COINS_EARN_MIN + Mathf.RoundToInt(curve.Evaluate(UnityEngine.Random.value) * range);

        if (CoinDoubler.isEnabled)
        {
            toGive = 2 * toGive;
        }

        giveCoinsGeneric(toGive);

        return toGive;
    }

    public static void giveCoinsGeneric (int _coins)
    {
        m_instance.coins += _coins;
        AudioManager.playEffect(AudioID.CoinChing);
        save();
    }

	public static void addCoins(int _count)
	{
        // Pickups are doubled here but, unlike giveCoinsGeneric, play no sound and do not save.
        if (CoinDoubler.isEnabled)
        {
            _count = 2 * _count;
        }

        m_instance.coins += _count;
	}

    public static void save()
    {
        m_instance.coinContainer.data = m_instance.m_coins;
        m_instance.coinContainer.save();
    }

	/// <summary>
	/// Saving on disable persists pickup coins that were added without a save.
	/// </summary>
	void OnDisable()
	{
        save();
	}
}
