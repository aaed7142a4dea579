/*
 * Runs a step-by-step control tutorial. Each step shows a slam-in instruction, locks or unlocks
 * movement and attack, highlights the relevant control, and subscribes to the player event that
 * leads to the next step. The order is attack, walk, walk-and-smash, smash everything, then smash
 * the door. In walk-and-smash, stopping before attacking falls back to waiting for the next move.
 * Breaking the door ends the tutorial and marks it completed, while player death only ends it.
 * Pausing removes every step handler, and resuming re-runs the recorded step, so each recorded
 * step must be safe to run again.
 */
using System;
using UnityEngine;

public class ControllerTutorial
{
	private const float TEXT_KEEPALIVE = 2.3f;
	private const float REPEAT_COOLDOWN = 4.5f;
	
	private Player player;
	private ControllerGroup controllerGroup;
	private PlayerCharacter character;
	private PlayerMovement movement;
	/// <summary>
	/// The step to re-run on resume. Only introAttacking, introWalking, introSmashAll and
	/// introSmashDoor record themselves, so a pause during walk-and-smash resumes at introWalking.
	/// </summary>
	private Action ongoingIntroStep;
    /// <summary>
    /// Created in startIntroductions and destroyed in endIntroductions. showInstruction needs it to
    /// be non-null.
    /// </summary>
    private Timer reminderTimer;
    private string lastInstruction;
    private bool areTutorialArrowsShown = false;

	public ControllerTutorial(Player _player)
	{
		player = _player;
		controllerGroup = player.controllerGroup;
		character = player.characterGameObject.GetComponent<PlayerCharacter>();
		movement = player.characterGameObject.GetComponent<PlayerMovement>();
    }

    private void showInstruction(string _instruction)
	{
		EffectText.slamIn(_instruction, TEXT_KEEPALIVE);
        lastInstruction = _instruction;
        // Rearms the reminder on every showing, so the same text returns every 6.8 s (2.3 + 4.5)
        // until another instruction replaces it.
        reminderTimer.setTimer(TEXT_KEEPALIVE + REPEAT_COOLDOWN, repeatInstruction, false);
    }

    private void repeatInstruction()
    {
        // Goes back through showInstruction, which schedules the next repeat. This loop stops only
        // when the timer is cleared.
        showInstruction(lastInstruction);
    }

    private void quitIntroductions()
	{
        // Removes every step handler so nothing advances while paused. The one-shot
        // clear-attention handlers stay subscribed.
        if(reminderTimer != null)
        {
            reminderTimer.resetClear();
        }
		EffectText.hideAndPause();
		character.attackEvent -= introWalking;
        movement.startMovingEvent -= introWalkAndSmash;
        movement.stopMovingEvent -= introBetweenWalkAndWalkAndSmash;
		character.attackEvent -= introSmashAll;
		NextRoomDoor.doorUnlockedEvent -= introSmashDoor;
		NextRoomDoor.doorBroken -= doorBreakHandler;
    }

	private void resumeIntroductions()
	{
		// Re-reads the player's controller group, so the resumed step acts on whichever group is
		// current.
		controllerGroup = player.controllerGroup;
		EffectText.showAndResume();
		TutorialArrows.enable();

		if(ongoingIntroStep != null)
		{
			ongoingIntroStep();
		}
    }

    public void startIntroductions()
    {
        if(reminderTimer == null)
        {
            reminderTimer = Timer.create();
            reminderTimer.name = "TutorialReminderTimer";
        }

        TutorialArrows.enable();
        // Removing before adding leaves exactly one subscription, even if startIntroductions runs
        // more than once. Later remove-then-add pairs rely on the same rule.
        GameModule.gamePaused -= quitIntroductions;
        GameModule.gamePaused += quitIntroductions;
        GameModule.gameResumed -= resumeIntroductions;
        GameModule.gameResumed += resumeIntroductions;
        EventManager.StartListening(ValvorioEvent.PlayerDeath, endIntroductions);
        introAttacking();
    }

	private void introAttacking()
	{
		ongoingIntroStep = introAttacking;
		// Only attacking is allowed in this step. Movement is locked and its highlight cleared,
		// while attack is unlocked and highlighted until the first attack.
		controllerGroup.lockMovement();
        controllerGroup.stopMoveAttention();

        controllerGroup.unlockAttack();
        controllerGroup.attentionAttack();
        if(character != null)
        {
            character.attackEvent -= clearAttackAttention;
            character.attackEvent += clearAttackAttention;
        }

        showInstruction("TAP TO SMASH");
		character.attackEvent -= introWalking;
		// The first attack moves on to introWalking.
		character.attackEvent += introWalking;
	}

	private void introWalking()
	{
		ongoingIntroStep = introWalking;
		// Unsubscribes itself so later attacks don't restart the walking step.
		character.attackEvent -= introWalking;
		showInstruction("MOVE TO WALK");
        // Uses the waiting state to unlock both controls and wait for the first move.
        introBetweenWalkAndWalkAndSmash();
        controllerGroup.stopAttackAttention();
	}
    
    private void introBetweenWalkAndWalkAndSmash()
    {
        movement.stopMovingEvent -= introBetweenWalkAndWalkAndSmash;
        character.attackEvent -= endIntroductions;
        movement.startMovingEvent -= introWalkAndSmash;
        // Starting to move leads to introWalkAndSmash.
        movement.startMovingEvent += introWalkAndSmash;
        controllerGroup.unlockMovement();
        
        controllerGroup.unlockAttack();

        controllerGroup.attentionMove();
        controllerGroup.stopAttackAttention();
        if(movement != null)
        {
            movement.startMovingEvent -= clearMovementAttention;
            movement.startMovingEvent += clearMovementAttention;
        }
    }

    private void introWalkAndSmash()
    {
        // Now waits for either an attack, which leads to introSmashAll, or a stop, which drops
        // back to waiting for the next move.
        movement.startMovingEvent -= introWalkAndSmash;
        movement.stopMovingEvent -= introBetweenWalkAndWalkAndSmash;
        movement.stopMovingEvent += introBetweenWalkAndWalkAndSmash;
        character.attackEvent -= introSmashAll;
        character.attackEvent += introSmashAll;
        controllerGroup.attentionMove();
        controllerGroup.attentionAttack();
        if(character != null)
        {
            character.attackEvent -= clearAttackAttention;
            character.attackEvent += clearAttackAttention;
        }

        if(movement != null)
        {
            movement.startMovingEvent -= clearMovementAttention;
            movement.startMovingEvent += clearMovementAttention;
        }
        showInstruction("WALK & SMASH");
    }
    
    private void introSmashAll()
    {
        ongoingIntroStep = introSmashAll;
        character.attackEvent -= introSmashAll;
        // Drops the stop-moving fallback, so stopping no longer rewinds the tutorial. The next
        // step waits for a door to unlock.
        movement.stopMovingEvent -= introBetweenWalkAndWalkAndSmash;
        NextRoomDoor.doorUnlockedEvent -= introSmashDoor;
        NextRoomDoor.doorUnlockedEvent += introSmashDoor;
        showInstruction("SMASH IT ALL");
    }
    
    private void introSmashDoor()
    {
        ongoingIntroStep = introSmashDoor;
        NextRoomDoor.doorUnlockedEvent -= introSmashDoor;
        NextRoomDoor.doorBroken -= doorBreakHandler;
        // Breaking the door finishes the tutorial.
        NextRoomDoor.doorBroken += doorBreakHandler;
        showInstruction("SMASH THE DOOR");
    }
    
    private void doorBreakHandler(NextRoomDoor _brokenDoor)
    {
        endIntroductions();
        // Set only here, after endIntroductions, so player death ends the tutorial without marking
        // it completed.
        GameInitialization.isTutorialCompleted = true;
    }

    private void endIntroductions()
    {
        if(reminderTimer != null)
        {
            // Stops the reminder loop before destroying the timer's object.
            reminderTimer.resetClear();
            GameObject.Destroy(reminderTimer.gameObject);
            reminderTimer = null;
        }

        stopGenericAttention();
        // Cleared and unhooked from pause and resume before quitting, so no later resume can
        // restart a step.
        ongoingIntroStep = null;
        EventManager.StopListening(ValvorioEvent.PlayerDeath, endIntroductions);
        GameModule.gamePaused -= quitIntroductions;
        GameModule.gameResumed -= resumeIntroductions;
        quitIntroductions();
    }

    public void startGenericAttention()
    {
        // Only the off-to-on change enables the arrows and both highlights. The state update runs
        // either way.
        if(areTutorialArrowsShown == false)
        {
            enableAllAttention();
        }
        areTutorialArrowsShown = true;
        updateAttentionState();
    }

    public void stopGenericAttention()
    {
        if(areTutorialArrowsShown == true)
        {
            disableAllAttention();
        }
        areTutorialArrowsShown = false;
        updateAttentionState();
    }

    private void enableAllAttention()
    {
        TutorialArrows.enable();

        if(controllerGroup != null)
        {
            controllerGroup.attentionAttack();
            controllerGroup.attentionMove();
        }

        character.attackEvent -= clearAttackAttention;
        character.attackEvent += clearAttackAttention;

        if(movement != null)
        {
            movement.startMovingEvent -= clearMovementAttention;
            movement.startMovingEvent += clearMovementAttention;
        }
    }

    private void disableAllAttention()
    {
        TutorialArrows.disable();
        clearAttackAttention();
        clearMovementAttention();
    }

    private void updateAttentionState()
    {
        // Hooks itself to gameResumed once through remove-then-add, so the arrow state is
        // reapplied after every resume.
        GameModule.gameResumed -= updateAttentionState;
        GameModule.gameResumed += updateAttentionState;
        
        // Needs a controller group; unlike the other methods, this one does not check for null.
        controllerGroup.updateAttentionState();

        if(areTutorialArrowsShown)
        {
            TutorialArrows.enable();
            if(character != null)
            {
                character.attackEvent -= clearAttackAttention;
                character.attackEvent += clearAttackAttention;
            }

            if(movement != null)
            {
                movement.startMovingEvent -= clearMovementAttention;
                movement.startMovingEvent += clearMovementAttention;
            }
        }
        else
        {
            TutorialArrows.disable();
        }
    }

    /// <summary>
    /// One-shot handler: it unsubscribes itself after the first movement, so each subscription
    /// clears the highlight once.
    /// </summary>
    public void clearMovementAttention()
    {
        if(controllerGroup != null)
        {
            controllerGroup.stopMoveAttention();
        }

        if(movement != null)
        {
            movement.startMovingEvent -= clearMovementAttention;
        }
    }

    public void clearAttackAttention()
    {
        if(controllerGroup != null)
        {
            controllerGroup.stopAttackAttention();
        }

        if(character != null)
        {
            character.attackEvent -= clearAttackAttention;
        }
    }

    /// <summary>
    /// Drops both clear-attention handlers, so later moves and attacks no longer reach a controller
    /// group through them.
    /// </summary>
    public void onControllerGroupRemovalCleanup()
    {
        if(character != null)
        {
            character.attackEvent -= clearAttackAttention;
        }

        if(movement != null)
        {
            movement.startMovingEvent -= clearMovementAttention;
        }
    }
}
