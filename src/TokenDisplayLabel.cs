using UnityEngine;

public class TokenDisplayLabel : MonoBehaviour {


	#region Properties

	[SerializeField] ValvorioLabel label;

	#endregion


	#region Lifecycle

	void Reset () {
		label = GetComponent<ValvorioLabel>();
		if (label == null) {
			label = gameObject.AddComponent<ValvorioLabel>();
		}
	}

	/// <summary>
	/// Shows the current balance right away; OnEnable shows it again on each enable, and its
	/// subscription then keeps the label up to date.
	/// </summary>
	void Awake () {
		onTokensChanged(PlayerGameData.activeInstance.tokenWallet.tokens);
	}

	void OnEnable () {
		TokenWallet.tokensChangedEvent -= onTokensChanged;
		TokenWallet.tokensChangedEvent += onTokensChanged;
		onTokensChanged(PlayerGameData.activeInstance.tokenWallet.tokens);
	}

	void OnDisable () {
		TokenWallet.tokensChangedEvent -= onTokensChanged;
	}

	#endregion


	#region Methods

	void onTokensChanged (int _newTokens) {
		label.label.text = _newTokens.ToString();
	}
	
	#endregion

}
