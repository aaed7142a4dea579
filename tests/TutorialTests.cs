/*
 * Tests the first-round tutorial through its hint label. Scene.Boot starts a first launch in a
 * round, and attacks, moves and door events move the hint text step by step. Completion is saved
 * only when the door breaks, not on death. The hint repeats on a timer, hides during a pause and
 * resumes at the same step.
 */
using UnityEngine;
using Xunit;

public class TutorialTests : GameTest
{
    static UILabel Hint => ((EffectText)Combat.Static<EffectText>("Instance")).m_label;

    /// <summary>
    /// Attacks by sending OnPress with true to the first HitCollider found.
    /// </summary>
    static void Attack() { Object.FindObjectOfType<HitCollider>().SendMessage("OnPress", true); }

    static void Move() { Object.FindObjectOfType<PlayerMovement>().startMoving(Vector3.up); }

    /// <summary>
    /// Presses Escape and waits 1.5 s of game time so the pause or resume has finished before the
    /// state is checked.
    /// </summary>
    static void Escape() { Input.HostPress(KeyCode.Escape); Host.RunSeconds(1.5f); }

    [Fact]
    public void FirstRoundTeachesStepByStepAndTheBrokenDoorSavesCompletion()
    {
        Scene.Boot();
        Host.RunFrames(10);
        Assert.Equal("TAP TO SMASH", Hint.text);
        Move();
        // A move before the first attack does not advance the lesson.
        Assert.Equal("TAP TO SMASH", Hint.text);
        Attack();
        Assert.Equal("MOVE TO WALK", Hint.text);
        Move();
        Assert.Equal("WALK & SMASH", Hint.text);
        Attack();
        Assert.Equal("SMASH IT ALL", Hint.text);
        var door = Object.FindObjectOfType<NextRoomDoor>();
        // Showing the door as open moves the hint to its door step; completion is saved only when
        // the door dies.
        door.setOpenVisual();
        Assert.Equal("SMASH THE DOOR", Hint.text);
        Assert.False(GameInitialization.isTutorialCompleted);
        door.die();
        Assert.True(GameInitialization.isTutorialCompleted);

        Restart();
        Scene.BootToMenu();
        ValvorioGame.goToState(GameState.playGameState);
        Host.RunSeconds(2f);
        // The completion saved before the Restart is still set in a later round, which shows both
        // arrows until an attack hides the right one.
        Assert.True(GameInitialization.isTutorialCompleted);
        Assert.True(TutorialArrows.isLeftDisplayed && TutorialArrows.isRightDisplayed);
        Attack();
        Assert.False(TutorialArrows.isRightDisplayed);
    }

    [Fact]
    public void HintRepeatsAndAPauseResumesTheSameStep()
    {
        Scene.Boot();
        Host.RunFrames(10);
        Host.RunSeconds(4f);
        // The hint is hidden after about 4 s and shown again by 7 s, still on its first step.
        Assert.False(Hint.gameObject.activeInHierarchy);
        Host.RunSeconds(3f);
        Assert.True(Hint.gameObject.activeInHierarchy);
        Assert.Equal("TAP TO SMASH", Hint.text);

        Attack();
        Escape();
        Assert.Same(GameState.pauseGameState, ValvorioGame.Instance.currentState);
        // Pausing hides the hint, and resuming shows the step reached before the pause, not the
        // first one.
        Assert.False(Hint.gameObject.activeInHierarchy);
        Escape();
        Assert.Same(GameState.playGameState, ValvorioGame.Instance.currentState);
        Assert.Equal("MOVE TO WALK", Hint.text);
        Move();
        Assert.Equal("WALK & SMASH", Hint.text);
    }

    [Fact]
    public void DyingEndsTheLessonsWithoutSavingCompletion()
    {
        Scene.Boot();
        Host.RunFrames(10);
        Attack();
        EventManager.TriggerEvent(ValvorioEvent.PlayerDeath);
        Move();
        // After the death event a move no longer advances the hint, which stays on its second
        // step, and nothing is saved.
        Assert.Equal("MOVE TO WALK", Hint.text);
        Assert.False(GameInitialization.isTutorialCompleted);
    }

    [Fact]
    public void AHintHiddenForAPauseShowsAgainOnResume()
    {
        Scene.Boot();
        Host.RunFrames(10);
        EffectText.hideAndPause();
        Assert.False(Hint.gameObject.activeInHierarchy);
        EffectText.showAndResume();
        Assert.True(Hint.gameObject.activeInHierarchy && Hint.enabled);
        Assert.Equal("TAP TO SMASH", Hint.text);
    }
}
