/*
 * Launches four printer-effect objects outward, then destroys its own object.
 */
using UnityEngine;

public class PrinterEffectDeath : AbstractDeath
{
    public override void die(bool visualOnly = false)
    {
        // Adding and then subtracting the position leaves only the offset: up plus half forward.
        // Times 15 this is a velocity change of 15 up and 7.5 forward.
        Vector3 direction = transform.position + Vector3.up + transform.forward * 0.5f - transform.position;
        SpawnObject(direction);
        direction = transform.position + Vector3.up + transform.forward * -0.5f - transform.position;
        SpawnObject(direction);
        direction = transform.position + Vector3.up + transform.right * 0.5f - transform.position;
        SpawnObject(direction);
        direction = transform.position + Vector3.up + transform.right * -0.5f - transform.position;
        SpawnObject(direction);
        // The base destroys the object for visual-only deaths as well.
        base.die(visualOnly);
    }

    private void SpawnObject(Vector3 dir)
    {
        GameObject go = EffectLibrary.getObject("PrinterEffectObject", transform.position, false);
        Rigidbody rigidbody = go.GetComponent<Rigidbody>();
        rigidbody.AddForce(dir * 15f, ForceMode.VelocityChange);
    }
}
