/*
 * Spawn point whose prefab is resolved from a linked GridItem each time it loads, so quality
 * settings and grid draws apply at load time.
 */
using UnityEngine;

public class GridPrefabTransform : PrefabTransform {

    public GridItem item;

    public void setPrefabLink(GridItem _item)
    {
        item = _item;
    }

    public void findLink()
    {
        item = gameObject.GetComponent<GridItem>();        
    }

    /// <summary>
    /// Same as PrefabTransform.load, except that item.get() chooses the prefab. A null result, such
    /// as a keyboard skipped in low quality, spawns nothing.
    /// </summary>
    public override void load(bool _isFirstRoom = false)
    {
        Transform tr = transform;
        prefabLink = item.get();

        if (prefabLink == null)
        {
            return;
        }
        spawnedObject = Instantiate(prefabLink, tr.position, tr.rotation);


        Transform spawnedTransform = spawnedObject.transform;
        spawnedTransform.parent = tr;

        // The spawned object ends up a sibling of this spawn point, so it survives when activate
        // destroys the spawn point.
        spawnedTransform.parent = tr.parent;

        if (_isFirstRoom)
        {
            PropLayeringObject propLayer = spawnedObject.GetComponent<PropLayeringObject>();
            if (propLayer != null)
            {
                propLayer.activate();
            }
        }

    }

}
