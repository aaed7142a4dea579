/*
 * Turn-then-charge movement. Starting at 1.2 seconds and then every 1.22 seconds, lookTest checks
 * whether the enemy faces within 8 degrees of its target. Until it does, the enemy only rotates;
 * once it does, it moves straight ahead without turning until the next check. A harmed enemy does
 * nothing, and Awake skips the base, so no health events are hooked.
 */
using UnityEngine;

public class SpeedyMovement : DefaultMovement
{
	private bool lookingAt;
	private bool playingLookSound;
	protected override void Awake()
	{
		// Repeats the squaring from the base Awake; 20 becomes 400.
		minFollowDistance *= minFollowDistance;
		enemyTransform = enemy.transform;
		this.InvokeRepeating("lookTest", 1.2f, 1.22f);
	}

	public override void updateMovement(float _sqrdistanceToPlayer)
	{
		if (Frenzy.isInFrenzy() || PowerupStarmode.isEnabled == true)
			return;

		if (!health.harmed)
		{
			if (lookingAt)
			{
				moveEnemy();
			}
			else
			{
				updateLook();
			}
		}
	}

	protected void lookTest()
	{
		if (enemy.target == null)
			return;
		// Uses this object's forward, not enemyTransform's; an angle of 7 counts as facing, 8 does
		// not.
		lookingAt = Vector3.Angle(transform.forward, enemy.target.position - enemyTransform.position) < 8f;
		if (lookingAt)
		{
			// Plays at every check that finds the enemy facing the target.
			AudioManager.playEffect(AudioID.EnemyRotate);
		}
	}

	protected override void OnDestroy()
	{
		// Also stops the repeating lookTest before the base cleanup runs.
		CancelInvoke();
		base.OnDestroy();
	}


	protected override void updateLook()
	{
		var targetRotation = enemy.target.position - enemyTransform.position;

		enemyTransform.rotation = Quaternion.RotateTowards(enemyTransform.rotation,
									Quaternion.LookRotation(targetRotation), rotateSpeed * Time.deltaTime);
	}

}
