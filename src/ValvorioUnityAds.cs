/*
 * Unity Ads provider: readiness comes from Advertisement.IsReady, show passes no placement id, and
 * every show result signals the ad closed.
 */
using UnityEngine.Advertisements;

public class ValvorioUnityAds : AdProvider
{
	protected override void initialize()
	{
		serviceName = "ValvorioUnityAds";
	}

	private void lateSetup()
	{
	}

	public override bool hasAdPreloaded() { return Advertisement.IsReady(); }

	protected override void show()
	{
		ShowOptions showOptions = new ShowOptions();
		showOptions.resultCallback = adResult;
		Advertisement.Show( null, showOptions );
	}

	private void adResult( ShowResult _result )
	{
		signalClose();
	}
}
