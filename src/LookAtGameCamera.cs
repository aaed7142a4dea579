using UnityEngine;

public class LookAtGameCamera : MonoBehaviour {

	Transform target;
	// Use this for initialization
	void Start () {
		// Read once at Start, so a later change of cameraViewTransform is not followed.
		target = GameCamera.cameraViewTransform;
	}
	
	// Update is called once per frame
	void Update () {
		transform.LookAt (target.position);
	}
}
