/*
 * On its first collision, this pins the object in place, spawns an explosion effect and smoke at
 * the contact point, stops its own particle emission and destroys itself after a shared wait.
 */
using UnityEngine;
using System.Collections;

public class PrinterEffect : MonoBehaviour
{
    public ParticleSystem m_particles;
    bool contacted = false;
   private void OnCollisionEnter(Collision _col)
    {
        // Later hits return early, so the effects spawn only once.
        if (contacted) return;
        contacted = true;
        Rigidbody rb = gameObject.GetComponent<Rigidbody>();
        rb.isKinematic = true;
        Vector3 pos = _col.contacts[0].point;
        EffectLibrary.getObject("NukeMini", pos + Vector3.up*0.2f, false);
        EffectLibrary.CreateSmoke(pos);
        var emission = m_particles.emission;
        emission.enabled = false;
        StartCoroutine(destroy());
    }

    IEnumerator destroy()
    {
        yield return ValvorioYielders.waitSecond;
        Destroy(gameObject);
    }

    void OnDestroy()
    {
        StopAllCoroutines();
    }
}
