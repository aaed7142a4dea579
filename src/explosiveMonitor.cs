/*
 * Sweeps a sphere forward from this object, then after 0.2 seconds plays a sound and hits every
 * collider found with fixed damage and a push, while its material fades out. Awake starts the
 * impact coroutine. Each hit starts DestroyThis, which removes the object maxTime plus 0.1 seconds
 * later, and a gameEnded event destroys it at once.
 */
using UnityEngine;
using System.Collections;

public class explosiveMonitor : MonoBehaviour
{
	[SerializeField]
	private AudioID audioEffectName = AudioID.Debris;

	[SerializeField]
	private float areaImpactForce = 36;
	[SerializeField]
	private float areaUpwardsModifier = 1;

	[SerializeField]
	private float maxTime = 0.3f;
	[SerializeField]
	private float radius = 15;
    public Renderer m_renderer;


    // Tässä voi muokista, mihin layereihin bumm osuu.
	private int impactCollisionMask = 1073152;

    private float fadeSpeed = 0;


	void Awake ()
	{
        // Alpha drops by maxTime per second; with 0.3, alpha falls from 1 to 0.7 in one second.
        fadeSpeed = maxTime / 1f; // fade in 1 second

        GameModule.gameEnded += onGameEnded;

        StartCoroutine (impact ());
	}

    IEnumerator impact ()
	{
        
        Ray ray = new Ray(transform.position, transform.forward);
        // Hits are gathered before the wait, so colliders found now are still hit even if they
        // have moved away by then.
        RaycastHit[] hits = Physics.SphereCastAll(ray, radius, 20f, impactCollisionMask);

        yield return new WaitForSeconds (0.2f);

        AudioManager.playEffect (audioEffectName);

        foreach (RaycastHit hit in hits) {

            Collider oneCollider = hit.collider;

            if (oneCollider != null && oneCollider != GetComponent<Collider>()) { //Jos ei ole dmg point collideri

                    float impactDistance = Vector3.SqrMagnitude(transform.position - oneCollider.transform.position);

					// Doors and other targets are handled alike here, with no delay per distance.
					if(oneCollider.gameObject.name == "--Door"){
						AffectDamageAndForce(oneCollider, getDamage (impactDistance));

						StartCoroutine (DestroyThis ());
                    } else {
                        
                        AffectDamageAndForce(oneCollider, getDamage(impactDistance));
   

						StartCoroutine (DestroyThis ());
                }
            }
        }

	}

    float getDamage (float _distance)
	{
        // Distance is ignored; every hit applies -1000 health.
        return 1000;
	}

    void AffectDamageAndForce (Collider _target, float damage)
	{
		// A collected collider may have been destroyed or disabled during the 0.2 second wait.
		if (_target != null && _target.enabled && _target.attachedRigidbody != null) {
            GameObject targetObject = _target.attachedRigidbody.gameObject;

			if (targetObject.activeSelf) {
                AbstractHealth healthComponent = targetObject.GetComponent<AbstractHealth>();

				if (healthComponent != null) { // is level object
                    healthComponent.changeHealthBy(Mathf.RoundToInt(-damage), false);
					if (healthComponent.isAlive) {
                        // Pushed from its own collider's position with radius 1, and only if it
                        // survived the damage.
                        targetObject.GetComponent<Rigidbody>().AddExplosionForce(DamagePoint.getForce(targetObject.GetComponent<Rigidbody>(), areaImpactForce), _target.transform.position, 1, areaUpwardsModifier, ForceMode.Impulse);
					}
				} else { // level object, cant be harmed
                    targetObject.GetComponent<Rigidbody>().AddExplosionForce(DamagePoint.getForce(targetObject.GetComponent<Rigidbody>(), areaImpactForce), _target.transform.position, 1, areaUpwardsModifier, ForceMode.Impulse);
				}
			}
		}
    }

    void Update () {
        // Reading Renderer.material gives this renderer its own material copy, so the fade does
        // not touch other objects sharing that material.
        Color oneColor = m_renderer.material.color;
        oneColor.a -= fadeSpeed * Time.deltaTime;
        m_renderer.material.color = oneColor;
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
        yield return new WaitForSeconds(maxTime + 0.1f);
        Destroy (gameObject);
	}
}
