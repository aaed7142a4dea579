/*
 * Runs a speed particle emitter parented to this object. Emission is on while the player is
 * outside an attack or has a speed boost, and the boost switches the emission rate between a
 * default and a higher curve.
 */
using UnityEngine;

public class SpeedEffect : MonoBehaviour
{
	private GameObject emiterObject;
    private ParticleSystem m_system;

	private bool speedWalking;
	private bool inSpeedBoost;
	private ParticleSystem.EmissionModule emission;
	private ParticleSystem.MinMaxCurve boostEmissionCurve;
	private ParticleSystem.MinMaxCurve defaultEmissionCurve;

	private float defaultEmission = .8f;
	private float boostEmission = 3f;
	
	private void Awake ()
	{
		// Instantiate the object.
		emiterObject = ResourcesHelper.LoadAndInstantiate("Effects/SpeedEmiter");
		emiterObject.transform.parent = transform;
		emiterObject.transform.localPosition = Vector3.zero;
        m_system = emiterObject.GetComponent<ParticleSystem>();

        // Low quality divides both rates by six: 0.8 becomes about 0.133 and 3 becomes 0.5.
        if (GameQuality.isUsingLowQuality) 
		{

			defaultEmission = defaultEmission / 6;
			boostEmission = boostEmission / 6;
		}
		
		// The emission module is a handle to the system's settings, so assignments through this
		// copy change the live particle system.
		emission = m_system.emission;
		boostEmissionCurve = new ParticleSystem.MinMaxCurve(boostEmission);
		defaultEmissionCurve = new ParticleSystem.MinMaxCurve(defaultEmission);
		PowerupSpeed.BonusSpeedStarted += onSpeedBoost;
		PowerupSpeed.BonusSpeedEnded += onSpeedBoostEnd;
		// Starts true so the trail shows before any attack event arrives.
		speedWalking = true;
		
		AttackStateController.enterAttackStateMachine += onAttackEnter;
		AttackStateController.exitAttackState += onAttackExit;

		updateEmission();
		
	}
	
	private void updateEmission()
	{
		emission.enabled = speedWalking || inSpeedBoost;
	}
	
	private void onSpeedBoost()
	{
		emission.rate = boostEmissionCurve;
		inSpeedBoost = true;
		updateEmission();
	}
	
	
	private void onSpeedBoostEnd()
	{
		// The rate uses the default curve only after a boost ends; before any boost the prefab's
		// own rate applies.
		emission.rate = defaultEmissionCurve;
		inSpeedBoost = false;
		updateEmission();
	}
	
	private void onAttackExit()
	{
		speedWalking = true;
		updateEmission();
	}
	
	private void onAttackEnter()
	{
		speedWalking = false;
		updateEmission();
	}
	
	
	private void OnDestroy()
	{
		
		AttackStateController.enterAttackStateMachine -= onAttackEnter;
		AttackStateController.exitAttackState -= onAttackExit;
		
		PowerupSpeed.BonusSpeedStarted -= onSpeedBoost;
		PowerupSpeed.BonusSpeedEnded -= onSpeedBoostEnd;
	}
	
}
