/*
 * Logs the GameObject's name to the console when it is destroyed.
 */
using UnityEngine;

public class OnDestroyDebug : MonoBehaviour {
	
	void OnDestroy()
	{
		Debug.Log ("Being destroyed: " +  gameObject.name);
	}
}
