/*
 * Damages and shoves every rigidbody found in a box in front of this object as soon as it is
 * created, then removes itself. Awake sizes the box and runs impact once. impact starts one
 * delayed AffectDamageAndForce coroutine per collider, and the farther the collider, the longer
 * the delay. DestroyThis removes the object maxTime plus two seconds later, and a gameEnded event
 * stops pending hits and destroys it at once.
 */
using UnityEngine;
using System.Collections;

public class HoeImpact : MonoBehaviour
{
	
	[SerializeField]
	private float areaDamage = 300; // 20 hearts
        /// <summary>
        /// Squared length of the full box depth, set in Awake; getTime divides squared distances by
        /// it.
        /// </summary>
        private float maxDistance;

	[SerializeField]
	private float areaImpactForce = 36;
	[SerializeField]
	private float areaUpwardsModifier = 1;

	[SerializeField]
	private float minTime = 0.3f;
	[SerializeField]
	private float maxTime = 0.6f;
	/// <summary>
	/// Full box width, height and depth; Awake halves them into the half-extents OverlapBox needs.
	/// </summary>
	[SerializeField]
	private float x = 3f;
	[SerializeField]
	private float y = 10f;
	[SerializeField]
	private float z = 30f;

        // Tässä voi muokista, mihin layereihin bumm osuu.
	private int impactCollisionMask = 1073152;

    private float lastAudioTime = 0;
    private float minAudioOffset = 0.1f;

	void Awake ()
	{
        // Taken before halving: with z = 30 this is 900, so a collider 15 units away (225) gets a
        // 0.25 blend.
        maxDistance = z * z;

        z /= 2;
        x /= 2;
        y /= 2;

        GameModule.gameEnded += onGameEnded;

		impact ();
	}

	void Start ()
	{
		AudioManager.playEffect (AudioID.Lightning);
	}

	void impact ()
	{
        Transform myTransform = transform;

        // Shifting by the half-extents puts the box's back face and floor at this object, so with
        // the defaults the box reaches 30 units forward and 10 up.
        Vector3 center = myTransform.position + myTransform.forward * z + myTransform.up * y;
		Collider[] colliders = Physics.OverlapBox (
                center
                , new Vector3 (x, y, z)
                , myTransform.rotation
            , impactCollisionMask);
		
		foreach (Collider col in colliders) {
			if (col != GetComponent<Collider>()) {//Jos ei ole dmg point collideri
				float distance = Vector3.SqrMagnitude (myTransform.position - col.transform.position);
				// getTime clamps its blend, so no target waits past maxTime; doors below wait
				// maxTime + 0.1 and so react after every other target.
				float time = getTime (distance);

				// is entering level?
				if (col.gameObject.name == "--Door") {
					// let door react, doors doesn't receive damage
					StartCoroutine (AffectDamageAndForce (maxTime+0.1f, col, getDamage (distance)));
					StartCoroutine (DestroyThis ());
				} else {
					StartCoroutine (AffectDamageAndForce (time, col, getDamage (distance)));
					StartCoroutine (DestroyThis ());
				}
			}
		}
		// Goes away on time also when nothing but its own collider was hit.
		StartCoroutine (DestroyThis ());
	}

	float getTime (float _distance)
	{
		// Example: a squared distance of 225 out of 900 gives 0.3 + 0.25 × 0.3 = 0.375 seconds.
		return Mathf.Lerp (minTime, maxTime, _distance /maxDistance);
	}

	float getDamage (float _distance)
	{
        // Distance is ignored, so every target takes the full areaDamage.
        return areaDamage;
	}

	IEnumerator AffectDamageAndForce (float _delay, Collider _target, float damage)
	{
		yield return new WaitForSeconds (_delay);

		// The target may have been destroyed or disabled during the wait; colliders without a
		// rigidbody are skipped because the force needs one.
		if (_target != null && _target.enabled && _target.attachedRigidbody != null) {
            GameObject targetObject = _target.attachedRigidbody.gameObject;

			if (targetObject.activeSelf) {
                AbstractHealth healthComponent = targetObject.GetComponent<AbstractHealth>();

				if (healthComponent != null) { // is level object
                    healthComponent.changeHealthBy(Mathf.RoundToInt(-damage), true);
					if (healthComponent.isAlive) {
                        // The push comes from a random point one unit around the target, so its
                        // direction varies per hit; it is applied only while the target survives
                        // the damage.
                        targetObject.GetComponent<Rigidbody>().AddExplosionForce(DamagePoint.getForce(targetObject.GetComponent<Rigidbody>(), areaImpactForce), targetObject.transform.position + Random.onUnitSphere, 1, areaUpwardsModifier, ForceMode.Impulse);
					}
				} else { // level object, cant be harmed
                    targetObject.GetComponent<Rigidbody>().AddExplosionForce(DamagePoint.getForce(targetObject.GetComponent<Rigidbody>(), areaImpactForce), targetObject.transform.position + Random.onUnitSphere, 1, areaUpwardsModifier, ForceMode.Impulse);
				}

				if (lastAudioTime > Time.time) {
					lastAudioTime = Time.time + minAudioOffset;
				}
            }
		}
	}

    void onGameEnded () {
        StopAllCoroutines();
        Destroy(gameObject);
    }

    void OnDestroy () {
        StopAllCoroutines();
        GameModule.gameEnded -= onGameEnded;
    }

	IEnumerator DestroyThis ()
	{
		yield return new WaitForSeconds (maxTime + 2f);
		Destroy (gameObject);
	}
}
