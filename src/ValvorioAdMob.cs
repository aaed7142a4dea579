/// <summary>
/// Serves interstitial ads through Prime31 AdMob. Initialization requests the first ad, and show
/// sets a flag before displaying it. When the app resumes from pause or regains focus while that
/// flag is set, the flag is cleared, the close is signaled and a new ad is requested. Clearing the
/// flag first stops the pause and focus callbacks from both handling the same ad.
/// </summary>
public class ValvorioAdMob:AdProvider
{
	private const string ANDROID_AD_UNIT_DEFAULT 	= "YOUR_ANDROID_AD_UNIT_ID";
	private const string IOS_AD_UNIT_DEFAULT 		= "YOUR_IOS_AD_UNIT_ID";

	private bool isAdMobAdShowing;

	protected override void initialize()
	{
		serviceName = "ValvorioAdMob";
		Prime31.AdMob.requestInterstital(ANDROID_AD_UNIT_DEFAULT, IOS_AD_UNIT_DEFAULT);
	}		
	
	public override bool hasAdPreloaded()
	{
		return Prime31.AdMob.isInterstitalReady();
	}

	protected override void show()
	{
		isAdMobAdShowing = true;
		Prime31.AdMob.displayInterstital();
	}


	private void OnApplicationPause(bool _isPaused)
	{
		if ( !_isPaused )
		{
			if ( isAdMobAdShowing )
			{
				isAdMobAdShowing = false;
				signalClose();
				cacheNew();

			}
		}
	}

	private void OnApplicationFocus(bool _hasFocus)
	{
		if ( _hasFocus )
		{
			if ( isAdMobAdShowing )
			{
				isAdMobAdShowing = false;
				signalClose();
				cacheNew();
			}
		}
	}

	private void cacheNew()
	{
		Prime31.AdMob.requestInterstital(ANDROID_AD_UNIT_DEFAULT, IOS_AD_UNIT_DEFAULT);
	}
}
