using UnityEngine;

public class CoinDisplayLabel : MonoBehaviour
{
	[SerializeField]
	private ValvorioLabel label;

	void Reset()
	{
		label = GetComponent<ValvorioLabel>();
		
		if (label == null) {
			label = gameObject.AddComponent<ValvorioLabel>();
		}
	}
	void Awake()
	{
		// Shows the balance at Awake and again on each enable; changes in between come through the
		// event while the label is enabled.
		onCoinsChanged( PlayerGameData.activeInstance.coinWallet.coins );
	}

	void OnEnable()
	{
		// Removing before adding keeps a single subscription across repeated enables.
		CoinWallet.coinsChangedEvent -= onCoinsChanged;
		CoinWallet.coinsChangedEvent += onCoinsChanged;
		onCoinsChanged( PlayerGameData.activeInstance.coinWallet.coins );
	}
	void OnDisable()
	{
		CoinWallet.coinsChangedEvent -= onCoinsChanged;
	}

	private void onCoinsChanged(int _newCoins)
	{
		label.label.text = _newCoins.ToString();
	}


}
