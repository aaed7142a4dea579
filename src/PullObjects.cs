/*
 * Spawns a Tornado effect at ground level and, 0.2 seconds later, applies one explosion force to
 * every rigidbody within radius. Start plays the chosen sound, and a gameEnded event destroys the
 * object.
 */
using UnityEngine;
using System.Collections;

public class PullObjects : MonoBehaviour
{
	[SerializeField]
	private AudioID audioEffect;
	private float areaUpwardsModifier = 0;
	[SerializeField]
	private float areaImpactForce = 30;
	[SerializeField]
	private float radius = 20;
    // Tässä voi muokista, mihin layereihin bumm osuu.
	private int impactCollisionMask = 1073152;

    void Awake ()
	{
        GameModule.gameEnded += onGameEnded;


        Invoke("impact", 0.2f);
        Vector3 pos = transform.position;
		pos.y = 0; // if xml placement forgets it
        EffectLibrary.getObject ("Tornado", pos, false);
	}

    void Start () {
        AudioManager.playEffect(audioEffect);
    }

    void impact () {
		Collider[] colliders = Physics.OverlapSphere (transform.position, radius, impactCollisionMask);

		foreach (Collider col in colliders) {
			if (col != GetComponent<Collider>()) {//Jos ei ole dmg point collideri
				AffectForce (col);
			}
		}
	}

	void AffectForce (Collider _target)
	{
		Vector3 pos = transform.position;
		// The force point is raised to height 5 whatever this object's own height, while the
		// Tornado effect sits at y = 0.
		pos.y = 5;
		if (_target != null && _target.enabled && _target.attachedRigidbody != null) {
            GameObject targetObject = _target.attachedRigidbody.gameObject;

			if (targetObject.activeSelf) {
                // VelocityChange ignores mass, so light and heavy bodies get the same change in
                // speed; with areaUpwardsModifier 0 there is no extra lift.
                targetObject.GetComponent<Rigidbody>().AddExplosionForce(DamagePoint.getForce(targetObject.GetComponent<Rigidbody>(), areaImpactForce), pos, radius, areaUpwardsModifier, ForceMode.VelocityChange);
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
		yield return new WaitForSeconds (1f);
        Destroy (gameObject);
	}
}
