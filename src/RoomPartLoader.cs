/*
 * Instantiates a room part under this object at its position, removing the clone suffix from its
 * name.
 */
using UnityEngine;

public class RoomPartLoader : MonoBehaviour
{
    [SerializeField]
    private GameObject target;
    
	public virtual void loadItem () {
        GameObject go = Instantiate(target);
        go.name = go.name.Replace("(Clone)",string.Empty);
        go.transform.parent = this.transform;
        // Only the position is reset, so the part keeps the prefab's world rotation.
        go.transform.localPosition = Vector3.zero;
	}

}
