/*
 * Spawn point for one prop. load instantiates the linked prefab at this position and rotation, and
 * activate turns on the prop's layering and then destroys the spawn point within a second.
 * targetLayer is copied from the prefab's PropLayeringObject when the link is set.
 */
using UnityEngine;

public class PrefabTransform : MonoBehaviour
{
    [SerializeField]
    protected GameObject prefabLink;
    protected GameObject spawnedObject;

    public int targetLayer;
    protected string status;

    public bool isTutorialTargetable;

    public void setPrefabLink(GameObject _prefabLink)
    {
        prefabLink = _prefabLink;


        if (prefabLink != null)
        {
            PropLayeringObject prefabLayer = prefabLink.GetComponent<PropLayeringObject>();
            if (prefabLayer != null)
            {
                targetLayer = (int)prefabLayer.myPropLayer;
            }
        }
    }

    public virtual void load(bool _isFirstRoom = false)
    {
        Transform tr = transform;

        if (prefabLink == null)
        {
            return;
        }
        spawnedObject = Instantiate(prefabLink, tr.position, tr.rotation);


        Transform spawnedTransform = spawnedObject.transform;
        spawnedTransform.parent = tr;

        // Ending as a sibling of this object keeps the spawned prop alive when activate destroys
        // this spawn point.
        spawnedTransform.parent = tr.parent;

        // True only when activate loads late; the prop is then activated right away instead of in
        // a separate pass.
        if (_isFirstRoom)
        {
            PropLayeringObject propLayer = spawnedObject.GetComponent<PropLayeringObject>();
            if (propLayer != null)
            {
                propLayer.activate();
            }
        }

    }

    /// <summary>
    /// If nothing has been spawned yet, loads with _isFirstRoom set, which activates the prop
    /// during the load.
    /// </summary>
    public void activate()
    {
        if (spawnedObject == null)
        {
            load(true);
            prefabLink = null;
            spawnedObject = null;
            // A random delay between 0.1 and 0.9 seconds spreads the destruction of many spawn
            // points over several frames.
            Destroy(gameObject, Random.Range(0.1f,0.9f));

            return;
        }

        PropLayeringObject propLayer = spawnedObject.GetComponent<PropLayeringObject>();
        if (propLayer != null)
        {
            propLayer.activate();
        }

        prefabLink = null;
        spawnedObject = null;
        Destroy(gameObject,Random.Range(0.1f,0.9f));
    }

}
