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
		// Shows the balance once at Awake; later changes come through the event while the label is
		// enabled.
		onCoinsChanged( PlayerGameData.activeInstance.coinWallet.coins );
	}

	void OnEnable()
	{
		// Removing before adding keeps a single subscription across repeated enables.
		CoinWallet.coinsChangedEvent -= onCoinsChanged;
		CoinWallet.coinsChangedEvent += onCoinsChanged;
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
