using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class AdsTests : GameTest
{
    [Fact]
    public void ShownAdRaisesNoTimeout()
    {
        Advertisement.Reset();
        Advertisement.HostLoadAd();
        new GameObject("Ads").AddComponent<ValvorioAdSystem>()
            .Set("providers", new List<AdProvider> { AdProvider.createInstance<ValvorioUnityAds>() });
        int timeouts = 0;
        Action timedOut = () => timeouts++;
        ValvorioAdSystem.noAdFoundTimeoutEvent += timedOut;
        ValvorioAdSystem.show();
        ValvorioAdSystem.noAdFoundTimeoutEvent -= timedOut;

        Assert.True(Advertisement.IsShowing);
        Assert.Equal(0, timeouts);
        Advertisement.Reset();
    }
}
