/// <summary>
/// AppLovin interstitial provider that caches whether an ad is loaded, updated from SDK event
/// strings, and asks the SDK only while the state is Unknown. A displayed ad marks the cache empty,
/// and a hidden ad signals the close and preloads the next one.
/// </summary>
public class ValvorioAppLovin : AdProvider
{
	private enum AdPreloadState { Unknown, NoCache, HasCache }
	private const string SDK_KEY = "YOUR_APPLOVIN_SDK_KEY";
	private AdPreloadState adPreloadState;

	protected override void initialize()
	{
		serviceName = "ValvorioAppLovin";
		AppLovin.InitializeSdk();
		AppLovin.SetUnityAdListener( serviceName );
		AppLovin.PreloadInterstitial();
	}

	public override bool hasAdPreloaded()
	{
		switch( adPreloadState )
		{
			case AdPreloadState.NoCache:
				return false;
			case AdPreloadState.HasCache:
				return true;
			default:
			{
				bool hasPreloaded = AppLovin.HasPreloadedInterstitial();
				adPreloadState = hasPreloaded ? AdPreloadState.HasCache : AdPreloadState.NoCache;
				return hasPreloaded;
			}
		}
	}

	protected override void show()
	{
		AppLovin.ShowInterstitial();
	}

	public void onAppLovinEventReceived( string _event )
	{
		switch( _event )
		{
			case "DISPLAYEDINTER":
				adPreloadState = AdPreloadState.NoCache;
				break;
			case "HIDDENINTER":
				signalClose();
				AppLovin.PreloadInterstitial();
				break;
			case "LOADEDINTER":
				adPreloadState = AdPreloadState.HasCache;
				break;
			// A failed load leaves NoCache as it is and turns any other state into Unknown, so the
			// next check asks the SDK again.
			case "LOADINTERFAILED":
				// do not reset state if not needed
				if( adPreloadState == AdPreloadState.NoCache )
				{ adPreloadState = AdPreloadState.NoCache; }
				else
				{ adPreloadState = AdPreloadState.Unknown; }
				break;
		}
	}
}
