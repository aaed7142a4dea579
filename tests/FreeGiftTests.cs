using System;
using UnityEngine;
using Xunit;

public class FreeGiftTests : GameTest
{
    [Fact]
    public void WaitLabelCountsWholeHoursLeft()
    {
        var text = new GameObject("Text");
        text.SetActive(false);
        var label = text.AddComponent<ValvorioLabel>();
        label.label = text.AddComponent<UILabel>();
        var wait = new GameObject("WaitLabel");
        wait.SetActive(false);
        wait.AddComponent<FreeGiftTimerWaitLabel>().Set("label", label);

        PlayerGameData.activeInstance.freeGiftTimer.setTimer(new TimeSpan(3, 10, 0));
        wait.SetActive(true);

        Assert.Equal("4 HOURS UNTIL FREE GIFT", label.label.text);
    }
}
