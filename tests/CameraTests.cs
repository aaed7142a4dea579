/*
 * Covers how the camera and the view-related widgets follow the round. The camera view keeps ahead
 * of the wall and trails the player, then stops once the player dies. The wall alert and a
 * ProximityShake rise as the moving wall nears the player. Menu widgets show or hide by game
 * state. The static CameraShake call shakes a scene shaker for about half a second and puts it
 * back. Tests boot a scene, move the player or raise events, and advance host time before reading
 * positions.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CameraTests : GameTest
{
    [Fact]
    public void TheCameraKeepsAheadOfTheWallFollowsThePlayerPastItAndStopsWhenTheRoundEnds()
    {
        Scene.Boot();
        // With the camera point at z -8, the view settles at z 2 after five frames, ten units
        // further along z.
        GameCamera.Instance.cameraPointPlayer.position = new Vector3(0f, 15f, -8f);
        Host.RunFrames(5);
        Transform view = GameCamera.cameraViewTransform;
        GameObject player = GameModule.instance.players[0].characterGameObject;
        Assert.Equal(new Vector3(0f, 15f, 2f), view.position);

        player.transform.position = new Vector3(0f, 0.1f, 30f);
        Host.RunSeconds(1f);
        // The player jumped to z 30, but after one second the view has only reached z 21 to 22,
        // still at height 15: it follows with lag.
        Assert.InRange(view.position.z, 21f, 22f);
        Assert.Equal(15f, view.position.y, 1);

        EventManager.TriggerEvent(ValvorioEvent.PlayerDeath);
        player.transform.position = new Vector3(0f, 0.1f, 60f);
        Host.RunSeconds(1f);
        // After death the view stays in the same range even though the player moved on to z 60.
        Assert.InRange(view.position.z, 21f, 22f);
    }

    [Fact]
    public void TheWallAlertRisesAsTheWallNearsThePlayerAndTheViewShakesWithItOnlyWhileTheWallMoves()
    {
        ProximityShake shake = null;
        RoomTests.Boot(addToScene: () =>
        {
            new GameObject("WallAlert").AddComponent<WallAlert>();
            // A linear 0 to 1 curve makes the shake strength equal the alert value; for example,
            // an alert of 0.8 allows offsets up to 0.8 per axis.
            shake = new GameObject("Shaker").AddComponent<ProximityShake>().Set("curve", AnimationCurve.Linear(0f, 0f, 1f, 1f));
        });
        Transform player = GameModule.instance.players[0].characterGameObject.transform;
        Assert.Equal(1f, WallAlert.relativeDistanceValue, 2);
        player.position = new Vector3(0f, 0.1f, 30f);
        Host.Frame();
        Assert.Equal(0f, WallAlert.relativeDistanceValue);
        player.position = new Vector3(0f, 0.1f, 12f);
        Host.Frame();
        // While the wall stands still there is no shake, even with the player close.
        Assert.Equal(Vector3.zero, shake.transform.localPosition);

        RoomTests.Smash(RoomTests.Door(Room.getLatestRoom()));
        Host.Frame();
        float alert = WallAlert.relativeDistanceValue;
        // Once the door is smashed the wall moves, and the player at z 12 gives an alert of about
        // 0.8.
        Assert.InRange(alert, 0.79f, 0.81f);
        Vector3 offset = shake.transform.localPosition;
        Assert.NotEqual(Vector3.zero, offset);
        foreach (float axis in new[] { offset.x, offset.y, offset.z }) Assert.InRange(axis, 0f, alert);

        EventManager.TriggerEvent(ValvorioEvent.PlayerDeath);
        Host.Frame();
        Assert.Equal(0f, WallAlert.relativeDistanceValue);
        Assert.Equal(Vector3.zero, shake.transform.localPosition);
    }

    [Fact]
    public void MenuWidgetsHideInTheRoundAndPanelsShowOnlyInTheirStates()
    {
        Scene.BootToMenu();
        var logo = new GameObject("Logo");
        logo.AddComponent<DisableOnEnterGame>();
        var pausePanel = new GameObject("PausePanel");
        new GameObject("PauseUI").AddComponent<ShowUIInState>().Set("validStates", new List<GameStateID> { GameStateID.Pause }).Set("container", pausePanel);
        var hud = new GameObject("Hud");
        new GameObject("HudUI").AddComponent<HideUIInState>().Set("validStates", new List<GameStateID> { GameStateID.PreGame, GameStateID.Pause }).Set("container", hud);
        // One frame lets each widget apply the menu state.
        Host.Frame();
        Assert.Equal(new[] { true, false, false }, new[] { logo.activeSelf, pausePanel.activeSelf, hud.activeSelf });

        EventManager.TriggerEvent(ValvorioEvent.Play);
        // Play hides the logo and shows the HUD at once, with no wait.
        Assert.Equal(new[] { false, false, true }, new[] { logo.activeSelf, pausePanel.activeSelf, hud.activeSelf });
        EventManager.TriggerEvent(ValvorioEvent.Back);
        Host.RunSeconds(1f);
        // Back in a round opens the pause after its transition: the panel shows and the HUD hides.
        Assert.Equal(new[] { false, true, false }, new[] { logo.activeSelf, pausePanel.activeSelf, hud.activeSelf });
        EventManager.TriggerEvent(ValvorioEvent.Back);
        Host.RunSeconds(1f);
        Assert.Equal(new[] { false, false, true }, new[] { logo.activeSelf, pausePanel.activeSelf, hud.activeSelf });

        EventManager.TriggerEvent(ValvorioEvent.PlayerDeath);
        Host.RunSeconds(2f);
        // After death and two seconds the logo is back.
        Assert.True(logo.activeSelf);
    }

    [Fact]
    public void ShakeCameraShakesTheSceneShakerForHalfASecondAndLeavesItWhereItWas()
    {
        // This call comes before any CameraShake exists, and the test goes on, so it must not
        // throw.
        CameraShake.shakeCamera();
        var shaker = new GameObject("Shaker").AddComponent<CameraShake>();
        var pose = new Vector3(1f, 2f, 3f);
        shaker.transform.position = pose;

        CameraShake.shakeCamera();
        Host.Frame();
        Assert.NotEqual(pose, shaker.transform.position);
        Host.RunSeconds(0.6f);
        // 0.6 s covers the half-second shake; the shaker ends exactly at its start pose.
        Assert.Equal(pose, shaker.transform.position);
    }
}
