/*
 * Strikes every rigidbody within radius of this object when it is created. Each collider found
 * gets a particle effect and a damage-and-push coroutine delayed by its distance, and the object
 * removes itself maxTime plus two seconds later. Awake runs impact at once and Start plays the
 * lightning sound. A gameEnded event stops pending hits and destroys the object.
 */
using UnityEngine;
using System.Collections;

public class LightningImpact : MonoBehaviour {
	
	[SerializeField]
	private float areaDamage = 300; // 20 hearts
	private float maxDistance;

	[SerializeField]
	private float areaImpactForce = 36;
	[SerializeField]
	private float areaUpwardsModifier = 1;

	[SerializeField]
	private float minTime = 0.3f;
	[SerializeField]
	private float maxTime = 0.6f;
	[SerializeField]
	private float radius = 15;
    // Tässä voi muokista, mihin layereihin bumm osuu.
	private int impactCollisionMask = 1073152;

	private float lastAudioTime = 0;
	private float minAudioOffset = 0.1f;

	void Awake ()
	{
		// Squared, to match the squared distances in impact; radius 15 gives 225.
		maxDistance = radius * radius;

        GameModule.gameEnded += onGameEnded;

		impact ();
	}

	void Start ()
	{
		AudioManager.playEffect (AudioID.Lightning);
	}

	void impact ()
	{
		Collider[] colliders = Physics.OverlapSphere (transform.position, radius, impactCollisionMask);
		foreach (Collider col in colliders) {
			if (col != this.GetComponent<Collider>()) {//Jos ei ole dmg point collideri
				// Squared distance: a collider 7.5 units away gives 56.25, a blend of 0.25 and,
				// with the defaults, a delay of 0.375 seconds.
				float distance = Vector3.SqrMagnitude (transform.position - col.transform.position);
				float time = getTime (distance);
				// effect

				if (col.attachedRigidbody != null) {
					// Placed on the rigidbody's bounds at the point nearest to two units above the
					// strike centre, and given the same delay the damage uses.
					LightningParticles.execute (col.attachedRigidbody.ClosestPointOnBounds( transform.position + Vector3.up * 2), time);
				}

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
		// Lerp clamps the blend, so a collider whose centre lies beyond radius still waits only
		// maxTime.
		return Mathf.Lerp (minTime, maxTime, _distance /maxDistance);
	}

	float getDamage (float _distance)
	{
        // Distance is not used; every target takes areaDamage.
        return areaDamage;
	}

	IEnumerator AffectDamageAndForce (float _delay, Collider _target, float damage)
	{
		yield return new WaitForSeconds (_delay);

		// Checked again after the wait, since the target may have been destroyed, disabled or left
		// without a rigidbody in the meantime.
		if (_target != null && _target.enabled && _target.attachedRigidbody != null) {
            GameObject targetObject = _target.attachedRigidbody.gameObject;

			if (targetObject.activeSelf) {
                AbstractHealth healthComponent = targetObject.GetComponent<AbstractHealth>();

				if (healthComponent != null) { // is level object
                    healthComponent.changeHealthBy(Mathf.RoundToInt(-damage), true);
					if (healthComponent.isAlive) {
                        // Pushes away from the strike centre with falloff over radius, and only
                        // while the target survives the damage.
                        targetObject.GetComponent<Rigidbody>().AddExplosionForce(DamagePoint.getForce(targetObject.GetComponent<Rigidbody>(), areaImpactForce), transform.position, radius, areaUpwardsModifier, ForceMode.Impulse);
					}
				} else { // level object, cant be harmed
                    targetObject.GetComponent<Rigidbody>().AddExplosionForce(DamagePoint.getForce(targetObject.GetComponent<Rigidbody>(), areaImpactForce), transform.position, radius, areaUpwardsModifier, ForceMode.Impulse);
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
        GameModule.gameEnded -= onGameEnded;
    }

	IEnumerator DestroyThis ()
	{
		yield return new WaitForSeconds (maxTime + 2f);
        Destroy (gameObject);
	}
}
