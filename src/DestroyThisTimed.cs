using UnityEngine;

/// <summary>
/// Destroys its object destroyTime seconds after Start.
/// </summary>
public class DestroyThisTimed : MonoBehaviour
{
	public float destroyTime = 5;
	// Use this for initialization
	void Start ()
	{
		Destroy (gameObject, destroyTime);
	}


}
