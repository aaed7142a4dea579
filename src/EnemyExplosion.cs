/*
 * Once damaged, shows its object and starts a 1.5 second countdown while the scale animation runs.
 * When the countdown ends it raises enemyWillExplode, ends and removes the alert, and turns on
 * particle emission. After another 1.5 seconds, kill spawns the effect, may trigger player death,
 * and kills the enemy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyExplosion : EnemyInjureEffect
{
	[SerializeField]
	private ParticleSystem explosion;

	[SerializeField]
	private ExplosiveEnemyAnimation enemyAnim;

	[SerializeField]
	private EnemyAlert alert;

	public event Action enemyWillExplode;

	private bool activated;

	IEnumerator explosionCoroutine(float _delay)
	{
		float time = 0;
		while (time < _delay)
		{
			yield return null;
			time += Time.deltaTime;
		}


		if (enemyWillExplode != null)
		{
			enemyWillExplode();
		}
		// forceEnd runs first so the shared alert count drops, and the later endAlert in the
		// alert's OnDestroy returns early.
		alert.forceEnd();
		Destroy(alert);
		Explode();
	}


	protected override void onDamageTaken(int _value)
	{
		// Base Awake hides this object, and coroutines can only start on an active object, so it
		// is shown first.
		gameObject.SetActive(true);
		startExplosion();
	}

	public void startExplosion()
	{
		// Repeated damage does not restart the countdown or the animation.
		if (activated)
		{
			return;
		}
		activated = true;

		float duration = 1.5f;
		StartCoroutine(explosionCoroutine(duration));
		enemyAnim.Animate(duration);
	}


	void Explode()
	{
		var em = explosion.emission;
		em.enabled = true;

		Invoke("kill", 1.5f);
	}

	void OnDestroy()
	{
		CancelInvoke();
		StopAllCoroutines();
	}


	void kill()
	{
		// During frenzy or star mode kill returns and is not rescheduled.
		if (Frenzy.isInFrenzy() || PowerupStarmode.isEnabled == true)
			return;

		EffectLibrary.getObject("Explosion3", transform.position, false);

		// Only colliders on layer 10 within 10 units of the enemy's position, flattened to height
		// 0.1, count as the player being caught.
		LayerMask layerMask = 1 << 10;
		var loc = transform.position;
		loc.y = 0.1f;

		if (Physics.CheckSphere(loc, 10f, layerMask))
		{
			ValvorioAnalytics.latestCauseOfDeath = ValvorioAnalytics.CauseOfDeath.BombBot;
			EventManager.TriggerEvent(ValvorioEvent.PlayerDeath);
		}

		enemyHealth.die(true);
	}
}
