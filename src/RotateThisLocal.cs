/*
 * Spins this object every frame by rotationSpeed degrees per second about its own axes.
 */
using UnityEngine;

public class RotateThisLocal : MonoBehaviour {

    public Vector3 rotationSpeed = new Vector3(0, 0, 0);

    public void Update () {
        transform.Rotate(rotationSpeed * Time.deltaTime, Space.Self);
    }
}
