/*
 * After the first hit, shows itself and runs a coroutine that sets a random x tilt, then a z tilt,
 * every 0.2 to 0.7 seconds. Update eases the cached transform's local x and z angles toward these
 * targets at speed degrees per second. Healing zeroes the targets and stops the coroutine, so the
 * model eases back upright.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShakyWalkInjure : EnemyInjureEffect
{

	public float speed = 20f;
	public Transform cached;

	private float targetx;
	private float tagretz;

	private bool active = false;


	void Update()
	{
		Vector3 lerperEuler = cached.localEulerAngles;
		// MoveTowardsAngle handles wraparound: at 350 degrees heading for -30, it moves down
		// through 340, 330.
		lerperEuler.z = Mathf.MoveTowardsAngle(lerperEuler.z, tagretz, Time.deltaTime * speed);
		lerperEuler.x = Mathf.MoveTowardsAngle(lerperEuler.x, targetx, Time.deltaTime * speed);

		cached.localEulerAngles = lerperEuler;
	}

	protected override void onHealed()
	{
		active = false;
		targetx = 0;
		tagretz = 0;
		// The object stays active, so Update keeps easing toward 0.
		StopAllCoroutines();
	}

	protected override void onDamageTaken(int value)
	{
		// Prevents repeated hits from starting extra coroutines.
		if (active)
			return;
		gameObject.SetActive(true);
		active = true;
		StartCoroutine(updatePoints());
	}

	void OnDestroy()
	{
		StopAllCoroutines();
	}



	IEnumerator updatePoints()
	{
		while (true)
		{
			float targetValue = Random.Range(10f, 60f);
			// The integer range returns 0 or 1, so the target is either 0 or between -60 and -10,
			// never positive.
			targetValue *= (Random.Range(0, 2) * -1f);
			targetx = targetValue;
			yield return new WaitForSeconds(Random.Range(0.2f, 0.7f));

			targetValue = Random.Range(10f, 60f);
			targetValue *= (Random.Range(0, 2) * -1f);
			tagretz = targetValue;

			yield return new WaitForSeconds(Random.Range(0.2f, 0.7f));
		}
	}

}
