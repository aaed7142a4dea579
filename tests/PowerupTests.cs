/*
 * Checks the timed power-ups through their static entry points. Each test starts one or more of
 * them with StartPowerUp or a forced frenzy, then advances the host clock with Host.RunSeconds. It
 * then reads back the enabled flags, Time.timeScale, the effect text label and the start and end
 * events. A timer's length is bracketed by running to just before and just after the expected end.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PowerupTests : GameTest
{
    public PowerupTests()
    {
        // Every test gets a running round and the prefabs of the three weapons that the super
        // weapon tests pick up.
        Combat.Round();
        foreach (WeaponID id in new[] { WeaponID.HammerNuke, WeaponID.Bolt, WeaponID.Shotgun }) Combat.WeaponPrefab(id);
    }

    /// <summary>
    /// Looked up on each use through EffectText's static Instance member, so it reads whatever
    /// instance is current at the call.
    /// </summary>
    static EffectText Text { get { return (EffectText)Combat.Static<EffectText>("Instance"); } }

    [Fact]
    public void AFreezePowerUpSlowsTimeAndEndsOnItsTimer()
    {
        // At level 1 the freeze lasts about 6 s. The second pickup below restarts it at t = 3 s,
        // and it is still on 5.9 s later but off by 6.1 s.
        PowerupFreeze.durationLevel = 1;
        int ended = 0;
        PowerupFreeze.FreezeTimeEnded += () => ended++;
        // Kept so the test can check that the fixed step is divided by the same 8 as the time
        // scale and later restored exactly.
        float fixedStep = Time.fixedDeltaTime;

        PowerupFreeze.StartPowerUp();
        Assert.Equal(1f / 8f, Time.timeScale);
        Assert.Equal(fixedStep / 8f, Time.fixedDeltaTime);
        var text = Text;
        Assert.Equal("FREEZE TIME", text.m_label.text);
        // The text is hidden again within 3 s, while the freeze is still running.
        Host.RunSeconds(3f);
        Assert.False(text.gameObject.activeSelf);
        // A pickup during the freeze restarts the timer without stacking the slowdown, so the
        // scale stays at 1/8.
        PowerupFreeze.StartPowerUp();
        Assert.Equal(1f / 8f, Time.timeScale);

        Host.RunSeconds(5.9f);
        Assert.True(PowerupFreeze.isTimeFreezed());
        Host.RunSeconds(0.2f);
        Assert.False(PowerupFreeze.isTimeFreezed());
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(fixedStep, Time.fixedDeltaTime);
        // The restart fires no end event, so only the final end is counted.
        Assert.Equal(1, ended);
    }

    [Fact]
    public void TimedPowerUpsHoldTheirTimersThroughAFreezeAndAPause()
    {
        // Speed and frenzy each run 5 s, and neither the freeze nor the pause that follows may use
        // up that time.
        PowerupSpeed.StartPowerUp();
        Frenzy.ForceFrenzyEnter();
        Host.RunSeconds(1f);
        PowerupFreeze.StartPowerUp();
        Host.RunSeconds(5.1f);
        EventManager.TriggerEvent(ValvorioEvent.Back);
        // Ten seconds spent in the pause add nothing to the timers.
        Host.RunSeconds(10f);
        Assert.True(GameModule.isGamePaused());
        EventManager.TriggerEvent(ValvorioEvent.Back);
        // Of their 5 s, 1.1 s ran before the pause (1.7 s had the freeze not held them).
        Host.RunSeconds(3.6f);
        // With 1.1 s already spent, 3.6 s more makes 4.7 s, still short of 5. The next 0.6 s makes
        // 5.3 s, which is past it.
        Assert.False(GameModule.isGamePaused());
        Assert.True(PowerupSpeed.isEnabled && Frenzy.isInFrenzy());
        Host.RunSeconds(0.6f);
        Assert.False(PowerupSpeed.isEnabled || Frenzy.isInFrenzy());
    }

    [Fact]
    public void ARepeatPickupRestartsTheTimerAndStartsAgainOnlyAfterAnEnd()
    {
        var events = new List<string>();
        PowerupSpeed.BonusSpeedStarted += () => events.Add("start");
        PowerupSpeed.BonusSpeedEnded += () => events.Add("end");
        // Level 2 gives about 7 s. After the restart at t = 4 s it is still on 6.8 s later and has
        // ended by 7.2 s.
        PowerupSpeed.durationLevel = 2;

        PowerupSpeed.StartPowerUp();
        Host.RunSeconds(4f);
        // A second pickup while the power-up runs only restarts the timer, and the events show no
        // second start and no end.
        PowerupSpeed.StartPowerUp();
        Host.RunSeconds(6.8f);
        Assert.True(PowerupSpeed.isEnabled);
        Assert.Equal(new[] { "start" }, events);
        Host.RunSeconds(0.4f);
        Assert.False(PowerupSpeed.isEnabled);
        // Once the run has ended, a pickup starts it anew and fires the start event again.
        PowerupSpeed.StartPowerUp();
        Assert.Equal(new[] { "start", "end", "start" }, events);
    }

    [Fact]
    public void PowerUpsPickedUpInTheFrameTheirLastRunEndedStartAndEndAgain()
    {
        var starts = new List<string>();
        PowerupStarmode.StarModeStarted += () => starts.Add("star");
        PowerupSpeed.BonusSpeedStarted += () => starts.Add("speed");
        SuperSize.BonusSizeStarted += () => starts.Add("size");
        PowerupFreeze.StartPowerUp();
        PowerupStarmode.StartPowerUp();
        // The player's death ends both power-ups, and the next two lines pick them up again in
        // that same frame.
        EventManager.TriggerEvent(ValvorioEvent.PlayerDeath);

        PowerupFreeze.StartPowerUp();
        PowerupStarmode.StartPowerUp();
        // Starting star mode also starts speed and size, so each start adds star, speed and size
        // in that order.
        Assert.Equal(new[] { "star", "speed", "size", "star", "speed", "size" }, starts);
        Assert.Equal(1f / 8f, Time.timeScale);
        // The default freeze ends within 5.2 s and puts the time scale back to 1. Star mode and
        // its two companions outlast it and are gone by 10.2 s.
        Host.RunSeconds(5.2f);
        Assert.False(PowerupFreeze.isTimeFreezed());
        Assert.Equal(1f, Time.timeScale);
        Assert.True(PowerupStarmode.isEnabled && PowerupSpeed.isEnabled && SuperSize.isEnabled);
        Host.RunSeconds(5f);
        Assert.False(PowerupStarmode.isEnabled || PowerupSpeed.isEnabled || SuperSize.isEnabled);
    }

    [Fact]
    public void StarModeRunsSpeedAndSizeSilentlyForItsLength()
    {
        // Star mode's level 1 sets the length for speed as well. Speed's level of 3 does not keep
        // it on after star mode ends, between 5.8 s and 6.2 s.
        PowerupStarmode.durationLevel = 1;
        PowerupSpeed.durationLevel = 3;
        PowerupStarmode.StartPowerUp();
        Assert.True(PowerupStarmode.isEnabled && PowerupSpeed.isEnabled && SuperSize.isEnabled);
        // The label shows star mode's text, not that of speed or size.
        Assert.Equal("STAR TIME", Text.m_label.text);
        Host.RunSeconds(5.8f);
        Assert.True(PowerupStarmode.isEnabled && PowerupSpeed.isEnabled && SuperSize.isEnabled);
        Host.RunSeconds(0.4f);
        Assert.False(PowerupStarmode.isEnabled || PowerupSpeed.isEnabled || SuperSize.isEnabled);
    }

    [Fact]
    public void SuperWeaponStartsOnEveryPickupWithThatWeaponsLevelAndText()
    {
        var started = new List<WeaponID>();
        int ended = 0;
        PowerupSuperWeapon.modeStartedEvent += started.Add;
        PowerupSuperWeapon.modeEndedEvent += () => ended++;
        // Only the bolt's level is set here. The bolt pickup restarts the timer at that level, and
        // it ends between 6.8 s and 7.2 s after the pickup, like speed at level 2.
        PowerupSuperWeapon.durations[WeaponID.Bolt] = 2;
        var text = Text;

        PowerupSuperWeapon.StartPowerUp(WeaponID.HammerNuke);
        Assert.Equal("HAMMER TIME", text.m_label.text);
        Host.RunSeconds(4f);
        PowerupSuperWeapon.StartPowerUp(WeaponID.Bolt);
        Assert.Equal("LIGHTNING BOLT", text.m_label.text);
        // Every pickup raises the started event with its weapon, even while a super weapon is
        // already running, yet only one end is raised.
        Assert.Equal(new[] { WeaponID.HammerNuke, WeaponID.Bolt }, started);
        Host.RunSeconds(6.8f);
        Assert.True(PowerupSuperWeapon.isEnabled);
        Host.RunSeconds(0.4f);
        Assert.False(PowerupSuperWeapon.isEnabled);
        Assert.Equal(1, ended);
    }

    [Fact]
    public void AForcedFrenzyEndsTheRunningOneFirstAndTheRoundsEndEndsEveryPowerUp()
    {
        var events = new List<string>();
        Frenzy.FrenzyStarted += () => events.Add("start");
        Frenzy.FrenzyEnded += () => events.Add("end");
        // Forcing a frenzy while one is running ends that one first, so the second call adds an
        // end before its start.
        Frenzy.ForceFrenzyEnter();
        Frenzy.ForceFrenzyEnter();
        Assert.Equal(new[] { "start", "end", "start" }, events);
        PowerupFreeze.StartPowerUp();
        PowerupStarmode.StartPowerUp();
        PowerupSuperWeapon.StartPowerUp(WeaponID.Shotgun);

        // The player's death ends the frenzy and every power-up and restores the time scale to 1.
        // It also raises the frenzy's end event once.
        EventManager.TriggerEvent(ValvorioEvent.PlayerDeath);

        Assert.False(Frenzy.isInFrenzy() || PowerupFreeze.isTimeFreezed() || PowerupStarmode.isEnabled || PowerupSpeed.isEnabled
            || SuperSize.isEnabled || PowerupSuperWeapon.isEnabled);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(new[] { "start", "end", "start", "end" }, events);
    }

    [Fact]
    public void SuperSizeGrowsALargerCharacterByHalfAndBackToItsOwnSize()
    {
        GameObject prefab = Resources.Load<GameObject>("Characters/Salaryman");
        // The prefab's own scale of 2 is the base that the power-up grows from and returns to.
        prefab.transform.localScale = Vector3.one * 2f;
        Transform model = ((GameObject)Object.Instantiate(prefab)).transform.Find("scaleRoot");

        SuperSize.StartPowerUp(true);
        // By 1.2 s the model is at 3, half again its size of 2. Five seconds later it is back to
        // 2, not to 1.
        Host.RunSeconds(1.2f);
        Assert.Equal(3f, model.lossyScale.x, 3);
        Host.RunSeconds(5f);
        Assert.Equal(2f, model.lossyScale.x, 3);
    }

    [Fact]
    public void SuperSizeSlowsTheWalkWhileItLasts()
    {
        var player = new GameObject("Player");
        var animator = player.AddComponent<Animator>();
        player.AddComponent<AnimationTests>();
        // The power-up gets a SuperSize component in the scene to work through.
        new GameObject("SuperSize").AddComponent<SuperSize>();

        SuperSize.StartPowerUp(true);
        // The walk multiplier drops at once to 0.6667, two thirds to four places. It is 1 again
        // once the power-up has ended, within 6 s.
        Assert.Equal(0.6667f, animator.GetFloat("moveSpeedMultiplier"), 4);

        Host.RunSeconds(6f);
        Assert.False(SuperSize.isEnabled);
        Assert.Equal(1f, animator.GetFloat("moveSpeedMultiplier"));
    }
}
