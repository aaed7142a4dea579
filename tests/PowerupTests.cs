using UnityEngine;
using Xunit;

public class PowerupTests : GameTest
{
    [Fact]
    public void SuperSizeSlowsTheWalkWhileItLasts()
    {
        var player = new GameObject("Player");
        var animator = player.AddComponent<Animator>();
        player.AddComponent<AnimationTests>();
        new GameObject("SuperSize").AddComponent<SuperSize>();

        SuperSize.StartPowerUp(true);
        Assert.Equal(0.6667f, animator.GetFloat("moveSpeedMultiplier"), 4);

        Host.RunSeconds(6f);
        Assert.False(SuperSize.isEnabled);
        Assert.Equal(1f, animator.GetFloat("moveSpeedMultiplier"));
    }
}
