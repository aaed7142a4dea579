/*
 * UI hook that adds a fixed 100 coins to the wallet on each call.
 */
using UnityEngine;

public class UIDispatcherGiveCoins : MonoBehaviour
{
	private const int DEBUG_COIN_BOOST_AMOUNT = 100;

	public void UI_input()
	{
		CoinWallet.giveCoinsGeneric(DEBUG_COIN_BOOST_AMOUNT);
	}
}
