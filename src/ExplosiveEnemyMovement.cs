/*
 * Movement for the exploding enemy: it always turns straight toward its target, even while harmed.
 * After the first hit it moves at 0.7 speed, and it stops moving once the explosion countdown
 * signals. Damage plays a sound outside frenzy and star mode, then defers to the base handler.
 */
using UnityEngine;

public class ExplosiveEnemyMovement : DefaultMovement
{
	[SerializeField]
	private EnemyExplosion enemyExplosion;

	protected override void Awake()
	{
		base.Awake();
		// base.Awake runs first so enemyTransform and the health subscriptions are set before this
		// hook is added.
		enemyExplosion.enemyWillExplode += onExplosion;
	}

	private bool exploded;
	private float speedMultiplier = 1f;

	protected override void onDamageTaken(int value)
	{
		// Stays at 0.7 for the rest of the enemy's life; a speed of 5 becomes 3.5.
		speedMultiplier = 0.7f;
		if (Frenzy.isInFrenzy() == false && PowerupStarmode.isEnabled == false)
		{
			AudioManager.playEffect(AudioID.ExplosiveEnemyDamageTaken);
		}
		base.onDamageTaken(value);
	}

	private void onExplosion()
	{
		exploded = true;
	}

	protected override void updateLook()
	{
		// Ignores lookTargetPosition, so the base wander points do not change where this enemy
		// faces.
		var targetRotation = enemy.target.position - enemyTransform.position;

		enemyTransform.rotation = Quaternion.RotateTowards(enemyTransform.rotation,
								 Quaternion.LookRotation(targetRotation), rotateSpeed * Time.deltaTime);
	}
	protected override void moveEnemy()
	{
		// exploded is set when enemyWillExplode fires at the end of the countdown.
		if (exploded || Frenzy.isInFrenzy() || PowerupStarmode.isEnabled)
			return;

		Vector3 gravity = Vector3.zero;
		if (!enemyController.isGrounded)
		{
			gravity = Vector3.down * 9 * Time.deltaTime;
		}

		enemyController.Move(gravity + (
			enemyTransform.forward * speedMultiplier *
			Mathf.Clamp(enemy.baseMoveSpeed + Room.lastRoomNumber * 0.2f, 0, PlayerMovement.defaultSpeed * 2f) *
			Time.deltaTime));
	}

}
