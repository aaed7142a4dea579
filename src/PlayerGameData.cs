/*
 * Builds the player's persistent data on the first access to activeInstance: a holder object, coin
 * and token wallets, and a free gift DateTimer loaded from its save name. Saving calls the static
 * wallet saves and the timer's save, and runs when the app quits or loses focus.
 */
using UnityEngine;

public class PlayerGameData : MonoBehaviour
{
    const string SAVE_NAME_FREE_GIFT_TIMER = "giftTimer";

    static PlayerGameData m_activeInstance;
    public static PlayerGameData activeInstance
    {
        get
        {
            if (m_activeInstance == null)
            {
                // load creates fresh wallet objects, which also set the static wallet instances
                // that save depends on.
                m_activeInstance = PlayerGameData.load();
            }

            return m_activeInstance;
        }
    }

    public CoinWallet coinWallet;
    public TokenWallet tokenWallet;

    public DateTimer freeGiftTimer;

    void OnApplicationQuit()
	{
        save();
	}
	
	void OnApplicationFocus (bool _hasFocus)
	{
		if (_hasFocus)
		{
		}
		else
		{
            save();
		}
	}

    public static PlayerGameData createNew()
    {
        GameObject dataObj = new GameObject();
        PlayerGameData dataInst = dataObj.AddComponent<PlayerGameData>();

        return dataInst;
    }

    public void save()
    {
        CoinWallet.save();
        TokenWallet.save();
        freeGiftTimer.save();
    }

    public static PlayerGameData load()
    {
        PlayerGameData dataInst = PlayerGameData.createNew();
        dataInst.coinWallet = CoinWallet.createNew();
        dataInst.tokenWallet = TokenWallet.createNew();
        dataInst.freeGiftTimer = DateTimer.create();
        dataInst.freeGiftTimer.load(SAVE_NAME_FREE_GIFT_TIMER);

        return dataInst;
    }
}
