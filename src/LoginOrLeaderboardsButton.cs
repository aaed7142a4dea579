/*
 * Shows exactly one of two sprites, leaderboards when signed in to the cloud service and login
 * otherwise, and refreshes on every sign-in change.
 */
using UnityEngine;

public class LoginOrLeaderboardsButton : MonoBehaviour
{
	[SerializeField]private UISprite leaderboards;
	[SerializeField]private UISprite login;

	void OnEnable()
	{
		leaderboards.enabled = Trollpants.CloudOnce.Cloud.IsSignedIn;
		login.enabled = !leaderboards.enabled;
		// Removing before adding keeps a single handler across repeated enables and the handler's
		// own calls back into OnEnable.
		Trollpants.CloudOnce.Cloud.OnSignedInChanged -= this.onSignInChanged;
		Trollpants.CloudOnce.Cloud.OnSignedInChanged += this.onSignInChanged;
	}
	
	private void onSignInChanged(bool _isSignedIn) 
	{
		OnEnable();
	}

	void OnDestroy()
	{
		Trollpants.CloudOnce.Cloud.OnSignedInChanged -= this.onSignInChanged;
	}
}
