/*
 * Tracks whether one enemy is alerting from its squared distance to the player and its harmed
 * state. A static count shared by every instance starts the alert loop sound when it rises from 0
 * and stops it when it returns to 0. forceEnd marks the enemy dead so it can never alert again.
 */
using System;
using UnityEngine;

public class EnemyAlert : MonoBehaviour
{
	public static int alertingCount = 0;

	private bool alerting = false;

	[SerializeField]
	private EnemyHealth health;


	private bool dead = false;


	[SerializeField]
	private float alertDistance = 15f;

	public event Action alertStarted;
	public event Action alertEnded;

	void Awake()
	{
		// Squared so updateAlert can compare squared distances; 15 becomes 225.
		alertDistance *= alertDistance;
	}


	void startAlert()
	{
		if (dead)
		{
			return;
		}

		if (alertingCount == 0)
		{
			AudioManager.playLoop(LoopAudioID.EnemyAlert);
		}
		alertingCount++;
		alerting = true;

		if (alertStarted != null)
		{
			alertStarted();
		}

	}

	public void endAlert()
	{
		// Keeps a single enemy from lowering the shared count twice, for example forceEnd followed
		// by OnDestroy.
		if (!alerting)
		{
			return;
		}
		alertingCount--;
		if (alertingCount == 0)
		{
			AudioManager.stopLoop(LoopAudioID.EnemyAlert);
		}

		if (alertEnded != null)
		{
			alertEnded();
		}
		alerting = false;
	}

	public void updateAlert(float SQRDIST)
	{
		if (!alerting && SQRDIST < alertDistance)
		{
			if (health.harmed == false)
			{
				startAlert();
			}
		}
		else
		{
			if (alerting)
			{
				// A harmed enemy drops its alert even while still in range.
				if (SQRDIST > alertDistance || health.harmed == true)
				{
					endAlert();
				}
			}
		}
	}

	public void forceEnd()
	{
		dead = true;
		endAlert();
	}

	void OnDestroy()
	{
		endAlert();
	}
}
