/*
 * Combines independent speed factors into two totals and broadcasts them: a movement multiplier
 * (bonus × sprinting × weapon move × size) and an attack animation multiplier (bonus × weapon
 * speed). Every property setter recalculates and raises both events, and powerup and attack-state
 * events drive the bonus and sprinting factors.
 */
using System;
using UnityEngine;

public class PlayerSpeed : MonoBehaviour 
{
    private float m_bonusSpeedModifier = 1;
    private float m_sprintingModifier = 1.1f;
    private float m_weaponSpeedModifier = 1;
    private float m_weaponMoveSpeedModifier = 1;
    private float m_sizeSpeedModifier = 1;
	
	public static float weaponMovementPenaltySpeed;

    public event Action<float> attackAnimationSpeedChange;
    public event Action<float> movementSpeedChange;

    public float bonusSpeedModifier
    {
        get { return m_bonusSpeedModifier; }
        set 
        {
            m_bonusSpeedModifier = value;
            recalculateTotals();
        }
    }

    public float sprintingModifier
    {
        get { return m_sprintingModifier; }
        set 
        {
            m_sprintingModifier = value;
            recalculateTotals();
        }
    }

    public float weaponSpeedModifier
    {
        get { return m_weaponSpeedModifier; }
        set 
        {
            m_weaponSpeedModifier = value;
            recalculateTotals();
        }
    }

    public float weaponMoveSpeedModifier
    { 	
        get { return m_weaponMoveSpeedModifier; }
        set 
        {
            m_weaponMoveSpeedModifier = value;
            recalculateTotals();
        }
    }

    public float sizeSpeedModifier 
    {
        get { return m_sizeSpeedModifier; }
        set 
        {
            m_sizeSpeedModifier = value;
            recalculateTotals();
        }
    }

    public void Awake() 
    {
		initializeListeners();
    }

	public void Start() 
	{
		// Start runs after Awake, so listeners that subscribed in their own Awake, such as
		// PlayerMovement, receive the initial totals.
		recalculateTotals();
	}
	
	public void initializeListeners()
	{
		// Bonus speed listeners
        PowerupSpeed.BonusSpeedStarted -= onBonusSpeedEnable;
		PowerupSpeed.BonusSpeedStarted += onBonusSpeedEnable;

        PowerupSpeed.BonusSpeedEnded -= onBonusSpeedDisable;
        PowerupSpeed.BonusSpeedEnded += onBonusSpeedDisable;
		
		// Attack / Speed listeners (only on Tap Nav)
		if(!PlayerCharacter.isAutoAttackEnabled)
		{
			// Attack-state listeners and the 1.1 sprint factor apply only when auto attack is off;
			// otherwise the factor is 1.
			AttackStateController.enterAttackStateMachine += enterAttack;
			AttackStateController.exitAttackState += exitAttack;
			
			m_sprintingModifier = 1.1f;
		}
		else
		{
			m_sprintingModifier = 1f;
		}
	}

	private void OnDestroy()
	{
		PowerupSpeed.BonusSpeedStarted -= onBonusSpeedEnable;
		PowerupSpeed.BonusSpeedEnded -= onBonusSpeedDisable;

		// Removing a handler that was never added has no effect, so unsubscribing unconditionally
		// also works when auto attack skipped the subscription.
		AttackStateController.enterAttackStateMachine -= enterAttack;
		AttackStateController.exitAttackState -= exitAttack;
	}

	private void enterAttack()
	{
        // weaponMovementPenaltySpeed is static and shared by all instances; if never assigned it
        // is 0, which makes the movement total 0 during attacks.
        sprintingModifier = weaponMovementPenaltySpeed;
		recalculateTotals();
	}

	private void exitAttack()
	{
        sprintingModifier = 1.25f;
		recalculateTotals();
	}

	private void recalculateTotals()
	{    
		// Example: bonus 1.4 with sprinting 1.1 and the rest at 1 gives 1.54, which PlayerMovement
		// turns into 13 * 1.54 = 20.02.
		float newSprinting = (bonusSpeedModifier * sprintingModifier * weaponMoveSpeedModifier * sizeSpeedModifier);
		float newWeaponSpeed = (bonusSpeedModifier * weaponSpeedModifier);

		if (attackAnimationSpeedChange != null)
		{
			attackAnimationSpeedChange(newWeaponSpeed);
		}
		
		if (movementSpeedChange != null)
		{
			movementSpeedChange(newSprinting);
		}
	}

    private void onBonusSpeedEnable()
    {
        bonusSpeedModifier = 1.40f;
    }

    private void onBonusSpeedDisable()
    {
        bonusSpeedModifier = 1.0f;
    }
}
