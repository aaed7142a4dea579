/*
 * A trigger weapon that reduces the health of any body it touches and knocks it away with an
 * impulse from just below its own position. While SuperSize is on, both damage and push are
 * tripled. enableWeapon switches the trigger collider.
 */
using UnityEngine;

public class FrenzyWeaponCollideAttack : MonoBehaviour {
	
	Transform m_transform;

	float damage = 500f;
	
	float force = 50f;

	float damageMultiplier = 1f;

	private static Vector3 forceAddition = new Vector3(0, -2f, 0f);

	void Awake() {
		m_transform = transform;
        SuperSize.BonusSizeStarted += onDoubleSize;
        SuperSize.BonusSizeEnded += onDoubleSizeEnded;

        if (SuperSize.isEnabled)
        {
            onDoubleSize();
        }
	}

    void OnDestroy()
    {
        SuperSize.BonusSizeStarted -= onDoubleSize;
        SuperSize.BonusSizeEnded -= onDoubleSizeEnded;
    }

	void OnTriggerEnter(Collider _other)
    {
		// Negated because changeHealthBy takes a change: -500 normally, or -1500 while tripled.
		int bulletDamage = Mathf.RoundToInt(-damage * damageMultiplier);
        
		Rigidbody body = _other.attachedRigidbody;
		if(body == null)
            return;

		AbstractHealth health = body.GetComponent<AbstractHealth>();
		if(health != null) {
			health.changeHealthBy(bulletDamage);
		}

		if(body != null && _other.gameObject.activeSelf) {
			// forceAddition puts the blast origin 2 units below this object, so the impulse also
			// lifts the body.
			body.AddExplosionForce(force * damageMultiplier , transform.position + forceAddition, 30f, 1f, ForceMode.Impulse);
		}
	}

    void onDoubleSize()
    {
        damageMultiplier = 3f;
    }

    void onDoubleSizeEnded()
    {
        damageMultiplier = 1f;
    }

	public void enableWeapon(bool _isEnabled) {
		m_transform.GetComponent<Collider>().enabled = _isEnabled;
	}
}
