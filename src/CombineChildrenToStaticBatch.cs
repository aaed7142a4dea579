/*
 * On Start, statically batches the meshes under this object so they render as combined static
 * geometry.
 */
using UnityEngine;

public class CombineChildrenToStaticBatch : MonoBehaviour
{
	void Start()
	{
		StaticBatchingUtility.Combine(this.gameObject);
	}

}
