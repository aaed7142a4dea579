/*
 * Damages and pushes every rigidbody within radius after startDelay seconds; damage falls and
 * delay grows with distance. Awake schedules impact through Invoke. impact plays the chosen sound
 * and starts one coroutine per collider, and each of those also starts DestroyThis, which waits
 * out startDelay too. OnDestroy cancels a still pending impact, and gameEnded destroys the object
 * at once.
 */
using UnityEngine;
using System.Collections;

public class NukeImpact1 : MonoBehaviour
{
	[SerializeField]
    AudioID audioEffectName;
	[SerializeField]
	private float minAreaDamage;
	[SerializeField]
	private float maxAreaDamage = 300; // 20 hearts
	/// <summary>
	/// Passed as the second argument of changeHealthBy for every damaged target.
	/// </summary>
	[SerializeField]
	private bool affectFrenzyBuildUp;
    private float maxDistance;

	[SerializeField]
	private float areaImpactForce = 36;
	[SerializeField]
	private float areaUpwardsModifier = 1;

	public float startDelay = 0;
	[SerializeField]
	private float minTime = 0.3f;
	[SerializeField]
	private float maxTime = 0.6f;
	[SerializeField]
	private float radius = 15;
    // Tässä voi muokista, mihin layereihin bumm osuu.
	private int impactCollisionMask = 1073152;

	void Awake ()
	{
        maxDistance = radius * radius;

        GameModule.gameEnded += onGameEnded;

		Invoke ("impact", startDelay);
	}

	void impact ()
	{
		AudioManager.playEffect (audioEffectName);

		Collider[] colliders = Physics.OverlapSphere (transform.position, radius, impactCollisionMask);
 
		foreach (Collider col in colliders) {
		
			if (col != GetComponent<Collider>()) {//Jos ei ole dmg point collideri
				
                // Squared distance, shared by getTime and getDamage, so both blend by the same
                // fraction of radius squared.
                float distance = Vector3.SqrMagnitude (transform.position - col.transform.position);

				// is entering level?
				if (col.gameObject.name == "--Door") {
					// let door react, doors doesn't receive damage
					StartCoroutine (AffectDamageAndForce (maxTime+0.1f, col, getDamage (distance)));
					StartCoroutine (DestroyThis ());
				} else {
					StartCoroutine (AffectDamageAndForce (getTime (distance), col, getDamage (distance)));
					StartCoroutine (DestroyThis ());
				}
			}
		}
	}

	float getTime (float _distance)
	{
		return Mathf.Lerp (minTime, maxTime, _distance /maxDistance);
	}

	float getDamage (float _distance)
	{
		// Full damage at the centre and minAreaDamage at the edge; with the defaults, a collider
		// 7.5 units away (56.25 of 225) takes 300 × 0.75 = 225.
		return Mathf.Lerp (maxAreaDamage, minAreaDamage, _distance / maxDistance);
	}

	IEnumerator AffectDamageAndForce (float _delay, Collider _target, float damage)
	{
		yield return new WaitForSeconds (_delay);
		// The target may be gone, disabled or without a rigidbody by the time the delay ends.
		if (_target != null && _target.enabled && _target.attachedRigidbody != null) {
            GameObject targetObject = _target.attachedRigidbody.gameObject;

			if (targetObject.activeSelf) {
                AbstractHealth healthComponent = targetObject.GetComponent<AbstractHealth>();

				if (healthComponent != null) { // is level object
                    // RoundToInt turns the blended float into a whole health change, so a damage
                    // of 224.6 becomes -225.
                    healthComponent.changeHealthBy(Mathf.RoundToInt(-damage), affectFrenzyBuildUp);
					if (healthComponent.isAlive) {
                        targetObject.GetComponent<Rigidbody>().AddExplosionForce(DamagePoint.getForce(targetObject.GetComponent<Rigidbody>(), areaImpactForce), transform.position, radius, areaUpwardsModifier, ForceMode.Impulse);
					}
				} else { // level object, cant be harmed
                    targetObject.GetComponent<Rigidbody>().AddExplosionForce(DamagePoint.getForce(targetObject.GetComponent<Rigidbody>(), areaImpactForce), transform.position, radius, areaUpwardsModifier, ForceMode.Impulse);
				}
			}
		}
	}

    void onGameEnded () {
        StopAllCoroutines();
        Destroy(gameObject);
    }

    void OnDestroy () {
        CancelInvoke();
        GameModule.gameEnded -= onGameEnded;
    }

	IEnumerator DestroyThis ()
	{
		// Counts startDelay because impact itself waits that long before the hits are scheduled.
		yield return new WaitForSeconds (maxTime + startDelay + 2f);
        Destroy (gameObject);
	}
}
