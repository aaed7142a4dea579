/*
 * Keeps the token balance in a single MonoBehaviour instance set by createNew, loading it from an
 * IntContainer on Awake and saving on demand and when disabled. Random grants use the same curve
 * as coins over a range of 1 to 5. Every grant plays the coin sound and saves immediately.
 */
using UnityEngine;
using System;

public class TokenWallet : MonoBehaviour
{
    const string SAVEKEY = "tokens";
    public const int EARN_MIN = 1;
    public const int EARN_MAX = 5;

    static TokenWallet m_instance;
    IntContainer tokenContainer;

    int m_tokens;

    public static event Action<int> tokensChangedEvent;

	public int tokens
	{
		get
		{
			return m_tokens;
		}
		set
		{
			// Unlike CoinWallet, this setter raises the event even when the value is unchanged.
			m_tokens = value;
				
			if (tokensChangedEvent != null)
			{
				tokensChangedEvent(m_tokens);
			}
		}
	}

    void Awake()
    {
        tokenContainer = DataContainer.create<IntContainer>(SAVEKEY);
        tokens = tokenContainer.data;
    }

    public static TokenWallet createNew()
    {
        GameObject newObj = new GameObject("TokenWallet");
        TokenWallet newInst = newObj.AddComponent<TokenWallet>();
        m_instance = newInst;
        return newInst;
    }

    public static int giveRandomTokenAmount()
    {
        int range = EARN_MAX - EARN_MIN;
        AnimationCurve curve = ValvorioCurves.getCurve(ValvorioCurves.ValvorioCurve.EarnCoinVarianceDistribution);
        // The range is 4, so a curve value of 0.6 gives 1 + RoundToInt(2.4) = 3 tokens.
        int toGive = EARN_MIN + Mathf.RoundToInt(curve.Evaluate(UnityEngine.Random.value) * range);

        giveTokens(toGive);

        return toGive;
    }

    public static void giveTokens(int _tokens)
    {
        m_instance.tokens += _tokens;
        AudioManager.playEffect(AudioID.CoinChing);
        save();
    }

    public static void save()
    {
        m_instance.tokenContainer.data = m_instance.m_tokens;
        m_instance.tokenContainer.save();
    }

	void OnDisable()
	{
        save();
	}
}
