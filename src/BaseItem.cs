/*
 * Sets the inherited item from the inspector-assigned myItem, then lets GridItem.get produce the
 * object.
 */
using UnityEngine;

public class BaseItem : GridItem
{
    public Item myItem;

    public override GameObject get()
    {
        item = myItem;
        return base.get();
    }
}
