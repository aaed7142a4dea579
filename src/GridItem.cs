/*
 * Resolves an Item to its prefab; in low quality it returns null for mouse, mousemat and keyboard,
 * so nothing is spawned for them.
 */
using UnityEngine;

public class GridItem : MonoBehaviour
{
    protected Item item;

	public virtual GameObject get()
    {
        if (GameQuality.isUsingLowQuality)
        {
            if (item == Item.mouse || item == Item.mousemat || item == Item.keyboard)
                return null;
        }


        return GridItems.getPrefab(item);
    }
}
