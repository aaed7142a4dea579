/*
 * Moves an enemy toward its target with a CharacterController, but only while the squared player
 * distance is under the squared follow distance, and not at all during frenzy or star mode. Damage
 * from EnemyHealth starts a coroutine that, while the enemy stays harmed, picks a random point on
 * the ground every 0.5 to 1.5 seconds. The enemy faces that point instead of its target. Healing
 * stops the coroutine and clears the handle, so the next hit can start it again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DefaultMovement : MonoBehaviour, IEnemyMovement
{
	[SerializeField]
	protected EnemyHealth health;
	[SerializeField]
	protected BaseEnemy enemy;

	[SerializeField]
	protected CharacterController enemyController;

	protected bool canMove = false;

	public float rotateSpeed = 270f;

	protected float lastCast = 0;
	protected Transform enemyTransform;

	private Coroutine harm;
	private Vector3 lookTargetPosition;

	protected float minFollowDistance = 20f;

	protected virtual void Reset()
	{
		health = gameObject.GetComponent<EnemyHealth>();
		enemy = gameObject.GetComponent<BaseEnemy>();
		enemyController = gameObject.GetComponent<CharacterController>();
	}

	protected virtual void Awake()
	{
		// Squared once so it compares directly with the squared distance passed to updateMovement;
		// the default 20 becomes 400.
		minFollowDistance *= minFollowDistance;

		enemyTransform = enemy.transform;

		health.damageTaken += onDamageTaken;
		health.enemyHealed += onEnemyHealthRestoree;
	}

	public virtual void updateMovement(float _sqrdistanceToPlayer)
	{
		if (Frenzy.isInFrenzy() || PowerupStarmode.isEnabled == true)
			return;
		if (_sqrdistanceToPlayer < minFollowDistance)
		{
			updateLook();
			moveEnemy();
		}
	}



	protected virtual void OnDestroy()
	{
		StopAllCoroutines();
		harm = null;
		CancelInvoke();
	}

	protected virtual void updateLook()
	{
		// While harmed, the point from updatePoint is kept, so the enemy turns toward a random
		// spot instead of the target.
		if (!health.harmed)
		{
			lookTargetPosition = enemy.target.position;
		}
		var targetRotation = lookTargetPosition - enemyTransform.position;

		enemyTransform.rotation = Quaternion.RotateTowards(enemyTransform.rotation,
								 Quaternion.LookRotation(targetRotation), rotateSpeed * Time.deltaTime);
	}


	protected virtual void moveEnemy()
	{
		// Gravity is a fixed 9 units per second of downward displacement while airborne, not an
		// accelerating fall.
		Vector3 gravity = Vector3.zero;
		if (!enemyController.isGrounded)
		{
			gravity = Vector3.down * 9 * Time.deltaTime;
		}

		// Speed grows 0.2 per room and is capped at twice the player's default speed; for example,
		// base speed 3 in room 10 gives 3 + 2 = 5 units per second unless the cap is lower.
		enemyController.Move(gravity + (enemyTransform.forward *
			Mathf.Clamp(enemy.baseMoveSpeed + Room.lastRoomNumber * 0.2f, 0, PlayerMovement.defaultSpeed * 2f) * Time.deltaTime));

	}


	protected virtual void onDamageTaken(int value)
	{
		// The null check keeps repeated hits from stacking wander coroutines; only a hit while
		// harm is unset starts one.
		if (harm == null)
		{
			canMove = true;
			harm = StartCoroutine(harmedDirectionRandom());
		}
	}


	void onEnemyHealthRestoree()
	{
		// Ends the wander coroutine; clearing harm lets the next damage start a fresh one.
		StopAllCoroutines();
		harm = null;
	}

	IEnumerator harmedDirectionRandom()
	{
		updatePoint();
		while (health.harmed)
		{
			yield return new WaitForSeconds(Random.Range(0.5f, 1.5f));
			updatePoint();
		}
	}

	private void updatePoint()
	{
		// Float ranges, so the direction can point any way on the ground plane.
		Vector3 direction = new Vector3(Random.Range(-1f, 1f), 0, Random.Range(-1f, 1f));
		// Both ranges can return 0, giving a zero direction that would put the point on this
		// object's own position, so the right axis is used instead.
		if (direction == Vector3.zero)
		{
			direction = transform.right;
		}
		// The look point is placed 20 units out along the random direction.
		lookTargetPosition = transform.position + direction * 20f;
	}
}
