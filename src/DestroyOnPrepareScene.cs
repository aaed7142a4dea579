/*
 * Destroys its GameObject when an OnPrepareScene message arrives, but only after Start has run.
 */
using UnityEngine;

public class DestroyOnPrepareScene : MonoBehaviour {

	private bool alive = false;
	// Use this for initialization
	void Start () {
		alive = true;
	}
	
	void OnPrepareScene () {
		if(alive)
			Destroy(this.gameObject);
	}

	void OnDestroy()
	{
		alive = false;
	}
}
