/*
 * Grid item whose prefab is a monitor variant, either fixed in the inspector or drawn from the
 * linked ItemGrid on every get.
 */
using UnityEngine;

public class MonitorItem : GridItem
{

    public ItemGrid grid;

    public enum MonitorType
    {
        white, black, directional
    }

    public MonitorType myItem;
    public bool monitorTypeFromGrid;



    /// <summary>
    /// Unlike GridItem.get, there is no low-quality skip, so monitors always spawn. With
    /// monitorTypeFromGrid set, each call draws a new type.
    /// </summary>
    public override GameObject get() 
    {
        if (monitorTypeFromGrid)
        {
            myItem = grid.getNextMonitor();
        }
        return GridItems.getPrefab(getItem( myItem)); 
    }

    public void setGrid(ItemGrid _grid)
    {
        grid = _grid;
    }
    /// <summary>
    /// Unlisted values fall back to the default monitor.
    /// </summary>
    static Item getItem(MonitorType _t)
    {
        switch(_t)
        {
            case MonitorType.white:
                return Item.defaultMonitor;
            case MonitorType.black:
                return Item.explosiveMonitor;
            case MonitorType.directional:
                return Item.directionalExplosive;
            default:
                return Item.defaultMonitor;
        }
    }

}
