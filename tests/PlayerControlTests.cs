/*
 * Drives the player character through simulated touches. Play boots to the menu, marks the
 * tutorial done, starts a round, keeps the first player's PlayerCharacter and counts its
 * attackEvent in attacks. Finger sets a single touch on the pointer and points the 2D physics hit
 * at the joystick, but only on Began. Tap sends OnPress to the HitCollider. xUnit makes a new
 * instance for each test, so attacks starts at zero and Play must run before character is used.
 */
using UnityEngine;
using Xunit;

public class PlayerControlTests : GameTest
{
    PlayerCharacter character;
    int attacks;

    /// <summary>A later launch with the tutorial done, in a round.</summary>
    void Play()
    {
        Scene.BootToMenu();
        GameInitialization.isTutorialCompleted = true;
        EventManager.TriggerEvent(ValvorioEvent.Play);
        // One frame lets the round create the player before the character is looked up.
        Host.Frame();
        character = GameModule.instance.players[0].characterGameObject.GetComponent<PlayerCharacter>();
        character.attackEvent += () => attacks++;
    }

    /// <summary>A finger on the joystick (Began), held towards the top of the screen (Moved) or lifted (Ended).</summary>
    static void Finger(TouchPhase phase, int frames = 1)
    {
        var at = new Vector2(540f, 1900f);
        Input.HostSetPointer(at, new Touch { fingerId = 1, phase = phase, position = at });
        var joystick = Object.FindObjectOfType<SimpleJoystick>();
        // Only Began reports the joystick's collider as hit. Moved and Ended report none, and so
        // does any phase when no joystick exists.
        Physics2D.hostHit = phase == TouchPhase.Began && joystick != null ? joystick.GetComponent<Collider2D>() : null;
        Host.RunFrames(frames);
    }

    static void Tap() { Object.FindObjectOfType<HitCollider>().SendMessage("OnPress", true); }

    [Fact]
    public void TheJoystickMovesTheCharacterAndTheHitAreaAttacks()
    {
        Play();
        Vector3 start = character.transform.position;

        Finger(TouchPhase.Began);
        // Ten frames of holding move the character more than 2 units along +z. After Ended it
        // stays in place for five frames.
        Finger(TouchPhase.Moved, 10);
        Assert.True(character.transform.position.z > start.z + 2f);
        Finger(TouchPhase.Ended);
        Vector3 stopped = character.transform.position;
        Host.RunFrames(5);
        Assert.Equal(stopped, character.transform.position);

        Tap();
        Assert.Equal(1, attacks);
    }

    [Fact]
    public void SavedAutoAttackAttacksWhileTheCharacterWalksWithoutTheSprintBonus()
    {
        Play();
        // Speed is 14.3 with auto attack off. After the saved switch and a restart it is 13,
        // compared to three decimal places.
        Assert.Equal(14.3f, (float)character.GetComponent<PlayerMovement>().Get("movingSpeed"), 3);
        Assert.False(PlayerCharacter.isAutoAttackEnabled);
        PlayerCharacter.isAutoAttackEnabled = true;
        Restart();
        Play();
        Assert.Equal(13f, (float)character.GetComponent<PlayerMovement>().Get("movingSpeed"), 3);

        Finger(TouchPhase.Began);
        Finger(TouchPhase.Moved, 30);
        // Holding for 30 frames gives 4 or 5 attacks. Lifting adds none over the next 30 frames,
        // so attacks come only while walking.
        Assert.InRange(attacks, 4, 5);
        Finger(TouchPhase.Ended, 30);
        Assert.InRange(attacks, 4, 5);
    }

    [Fact]
    public void PauseTakesTheControlsAwayAndStopsTheCharacterUntilResumed()
    {
        Play();
        Finger(TouchPhase.Began);
        Finger(TouchPhase.Moved, 5);

        // The first Back pauses the game: the joystick and hit area are removed, and a held finger
        // moves nothing. The second Back resumes, and tapping and walking work again.
        EventManager.TriggerEvent(ValvorioEvent.Back);
        Host.RunSeconds(1f);
        Vector3 paused = character.transform.position;
        Finger(TouchPhase.Moved, 5);
        Assert.Equal(paused, character.transform.position);
        Assert.Null(Object.FindObjectOfType<SimpleJoystick>());
        Assert.Null(Object.FindObjectOfType<HitCollider>());

        EventManager.TriggerEvent(ValvorioEvent.Back);
        Host.RunSeconds(1f);
        Tap();
        Assert.Equal(1, attacks);
        Finger(TouchPhase.Began);
        Finger(TouchPhase.Moved, 5);
        Assert.True(character.transform.position.z > paused.z + 1f);
    }

    [Fact]
    public void ABustedCharacterNeitherAttacksNorWalks()
    {
        Play();
        // PlayerDeath is raised directly. Attack and Move called afterwards must give no attack
        // and no movement, and the animator's Busted flag is set.
        EventManager.TriggerEvent(ValvorioEvent.PlayerDeath);
        Vector3 fallen = character.transform.position;

        character.Attack();
        character.Move(Vector3.forward);
        Host.RunFrames(5);

        Assert.Equal(0, attacks);
        Assert.Equal(fallen, character.transform.position);
        Assert.True(character.GetComponentInChildren<Animator>().GetBool("Busted"));
    }

    [Fact]
    public void AWeaponChangeAskedMidAttackWaitsForTheAttackToEndAndTheWeaponDecidesMovement()
    {
        // The hammer's first attack is made non-moving before Play, so the later hammer attack can
        // be checked against canMove.
        Scene.HeldWeapon(PlayerWeaponSelector.HAMMER).attacks[0].canMove = false;
        Play();
        var animator = character.GetComponentInChildren<Animator>();
        var attackState = new AttackStateController();
        var movement = character.GetComponent<PlayerMovement>();
        System.Func<string> held = () => character.GetComponentInChildren<Weapon>().name;

        Tap();
        // Enter and Exit are called by hand with the character's animator to open and close a
        // single attack.
        attackState.OnStateMachineEnter(animator, 0, null);
        Assert.True(movement.canMove);
        // Requested mid-attack, the hammer waits: the bat stays held until Exit. After Exit the
        // hammer appears at a local scale of 0.01.
        character.setSpecifiedWeapon(WeaponID.Hammer);
        Host.RunFrames(2);
        Assert.StartsWith("BatBaseball", held());
        attackState.OnStateMachineExit(animator, 0);
        Host.RunFrames(2);
        Assert.StartsWith("Hammer", held());
        Assert.Equal(Vector3.one * 0.01f, character.GetComponentInChildren<Weapon>().transform.localScale);

        Tap();
        attackState.OnStateMachineEnter(animator, 0, null);
        // The hammer's attack stops movement until Exit, whereas the bat's attack did not.
        Assert.False(movement.canMove);
        attackState.OnStateMachineExit(animator, 0);
        Assert.True(movement.canMove);

        // After Katana is requested with no attack running, the held weapon's name still starts
        // with BatBaseball.
        character.setSpecifiedWeapon(WeaponID.Katana);
        Host.RunFrames(2);
        Assert.StartsWith("BatBaseball", held());
    }
}
