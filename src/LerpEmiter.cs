/*
 * Slides this object's local position from defaultPosition to endPosition over duration seconds of
 * unscaled time, and damages and pushes each rigidbody whose collider enters its trigger.
 */
using UnityEngine;

public class LerpEmiter : MonoBehaviour {

    public float duration = 1f;

    float elapsed = 0;
    public Vector3 defaultPosition;
    public Vector3 endPosition;
    Transform m_transform;

    public float damage;
    public float areaImpactForce;

    void Awake () {
        m_transform = transform;
    }

    void OnEnable () {
        // Restarts the slide each time the object is enabled.
        elapsed = 0;
    }

	void Update () {
        elapsed += Time.unscaledDeltaTime;
        // Lerp clamps its blend, so after duration the object stays at endPosition; with duration
        // 1, half a second in puts it halfway.
        m_transform.localPosition = Vector3.Lerp(defaultPosition, endPosition, elapsed / duration);
    }

    void OnTriggerEnter (Collider _target) {
        if (_target != null && _target.enabled && _target.attachedRigidbody != null) {
            GameObject targetObject = _target.attachedRigidbody.gameObject;

            if (targetObject.activeSelf) {
                AbstractHealth healthComponent = targetObject.GetComponent<AbstractHealth>();

                if (healthComponent != null) { // is level object
                    healthComponent.changeHealthBy(Mathf.RoundToInt(-damage), true);
                    if (healthComponent.isAlive) {
                        // Force goes only to targets still alive after the damage, and it comes
                        // from a random point one unit around the target.
                        targetObject.GetComponent<Rigidbody>().AddExplosionForce(DamagePoint.getForce(targetObject.GetComponent<Rigidbody>(), areaImpactForce), targetObject.transform.position + Random.onUnitSphere, 1, 0.5f, ForceMode.Impulse);
                    }
                } else { // level object, cant be harmed
                    targetObject.GetComponent<Rigidbody>().AddExplosionForce(DamagePoint.getForce(targetObject.GetComponent<Rigidbody>(), areaImpactForce), targetObject.transform.position + Random.onUnitSphere, 1, 0.5f, ForceMode.Impulse);
                }
            }
        }
    }
}
