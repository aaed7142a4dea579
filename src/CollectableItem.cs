/*
 * Base for pickups: collect does nothing by default, and OnPrepareScene destroys the object.
 */
using UnityEngine;

public class CollectableItem : MonoBehaviour {


	public virtual void collect(GameObject _collector) {

	}

    protected virtual void OnPrepareScene ()
    {
        Destroy(this.gameObject);
    }
}
