/*
 * Loads one cubicle slot as one of several variants: a full prop layout, an enemy, nothing, or a
 * single printer-style item (printer, water cooler, file cabinet or flip chart). setup fixes the
 * variant once, taking it from the serialized type or drawing it from the linked ItemGrid. set
 * then binds two delegates, so activateAllLoaded and forceInstantLoad run the handlers for that
 * variant. Gradual loading goes through the base PrefabLoader coroutine for the default layout and
 * through loadNonDefaultLayout for every other variant. Both paths end by raising loadingComplete,
 * which the owning MasterLoader waits on.
 */
using UnityEngine;
using System.Collections;

public class CubicleLoader : PrefabLoader
{
    public enum LoadType
    {
        defaultLayout, enemy, empty, printer,cooler, cabinet, flipBoard
    }
    public LoadType type;
    public ItemGrid grid;
    public bool getLoadTypeFromGrid;


    bool setupReady;

    /// <summary>
    /// Bound by set. activateAllLoaded calls it without a null check, so setup must already have
    /// run through startDelayedLoading or forceInstantLoad.
    /// </summary>
    System.Action activateAllLoadedAction;
    System.Action forceInstantLoadAction;


    System.Collections.IEnumerator loadCoroutine;

    public Transform printerParent;
    [SerializeField]
    GridPrefabTransform printerObject;

    [SerializeField]
    BaseItem additionalItem;

    /// <summary>
    /// Builds the extra item at runtime: an empty "printer" object with a BaseItem that starts as
    /// Item.printer, and a GridPrefabTransform linked to it. The transform is first placed under
    /// printerParent and then moved under this loader; Unity's parent setter keeps the world pose,
    /// so it stays where printerParent put it. The targets become the default-layout prop list.
    /// </summary>
    public void setItems(GridPrefabTransform[] targets)
    {
        GameObject printerTransformObject = new GameObject("PrinterPrefabTransform");
        printerObject = printerTransformObject.AddComponent<GridPrefabTransform>();

        GameObject printer = new GameObject("printer");
        printer.transform.parentAndReset(printerParent);
        printerObject.transform.parentAndReset(printerParent);

        additionalItem = printer.AddComponent<BaseItem>();
        additionalItem.myItem = Item.printer;
        printerObject.setPrefabLink(additionalItem);

        printerObject.transform.parent = transform;
        prefabData = targets;
    }

    public void setGrid(ItemGrid _grid)
    {
        grid = _grid;
    }
    /// <summary>
    /// Runs the handler bound for the variant, then removes this component.
    /// </summary>
    public override void activateAllLoaded()
    {
        activateAllLoadedAction();
        Destroy(this);
    }

    void activateDefaultLayout()
    {
        for (int i = prefabData.Length - 1; i > -1; i--)
        {
            prefabData[i].activate();
        }
    }
    void activateEnemy()
    {
        EnemySpawner.spawnEnemy(transform.position);
    }

    void emptyAvtivate()
    {
        return;
    }

    /// <summary>
    /// Every branch waits one frame before finishing. Enemy and empty cubicles spawn nothing here;
    /// the enemy appears only on activation. For cooler, cabinet and flip board, the shared
    /// BaseItem is switched to that item before the prefab is instantiated. The cabinet's spawn
    /// point is also turned 180 degrees and the flip board's -90. The printer keeps Item.printer
    /// from setItems.
    /// </summary>
    protected IEnumerator loadNonDefaultLayout()
    {
        if(type == LoadType.enemy)
        {
            yield return null;
            dispatchComplete();

        }
        else if (type == LoadType.cooler || type == LoadType.cabinet ||type == LoadType.flipBoard)
        {
            yield return null;
            if (printerObject != null)
            {
                Item item = Item.waterCooler;
                if (type == LoadType.cabinet)
                {
                    item = Item.FileCabinet2;
                    printerObject.transform.localEulerAngles += new Vector3(0, 180, 0);

                }
                else if (type == LoadType.flipBoard)
                {
                    item = Item.FlipChart;
                    printerObject.transform.localEulerAngles += new Vector3(0, -90, 0);
                }
                additionalItem.myItem = item;

                printerObject.load();
            }
            dispatchComplete();
        }
        else if (type == LoadType.printer)
        {
            yield return null;
            if (printerObject != null)
            {
                printerObject.load();
            }
            dispatchComplete();

        }
        else
        {
            yield return null;
            dispatchComplete();
        }
    }

    /// <summary>
    /// Default layouts load prop by prop through the base coroutine; every other variant uses the
    /// short coroutine below.
    /// </summary>
    public override void startDelayedLoading()
    {
        setup();
        if (type == LoadType.defaultLayout)
        {
            base.startDelayedLoading();
        }
        else 
        {
            StartCoroutine(loadNonDefaultLayout());
        }
    }

    public void setLoadType(LoadType _type)
    {
        type = _type;
        set(type);
    }
    /// <summary>
    /// Guarded by setupReady, so the type is chosen once even though both loading entry points call
    /// it; drawing from the grid again would use up another entry of its list.
    /// </summary>
    void setup()
    {
        if(!setupReady)
        {
            setupReady = true;
            if(getLoadTypeFromGrid)
            {
                type = grid.getNextCubicle();
            }
            setLoadType(type);

        }
    }
    /// <summary>
    /// Printer, cooler, cabinet and flip board share one pair of handlers because they differ only
    /// in which Item the extra GridPrefabTransform resolves to.
    /// </summary>
    void set(LoadType _type)
    {
        switch(_type)
        {
            case LoadType.defaultLayout:
                activateAllLoadedAction = base.activateAllLoaded;
                forceInstantLoadAction = base.forceInstantLoad;
                break;
            case LoadType.empty:
                activateAllLoadedAction = emptyAvtivate;
                forceInstantLoadAction = forceEmpty;
                break;
            case LoadType.enemy:
                activateAllLoadedAction = activateEnemy;
                forceInstantLoadAction = forceLoadEnemy;
                break;
            case LoadType.printer:
            case LoadType.cooler:
            case LoadType.cabinet:
            case LoadType.flipBoard:
                activateAllLoadedAction = activatePrinter;
                forceInstantLoadAction = forceLoadPrinter;
                break;
        }
    }

    /// <summary>
    /// Chooses the variant if needed, then loads and activates at once through the bound handler.
    /// Every handler ends with dispatchComplete.
    /// </summary>
    public override void forceInstantLoad()
    {
        setup();
        forceInstantLoadAction();
    }

    void forceLoadEnemy()
    {
        activateEnemy();
        dispatchComplete();
    }

    void forceEmpty()
    {
        dispatchComplete();
    }


    /// <summary>
    /// Sets the item for the chosen variant, spawns it and activates it in one step, so the prop
    /// appears without waiting for the activation pass.
    /// </summary>
    void forceLoadPrinter()
    {
        if (printerObject != null)
        {
            if (type == LoadType.cooler)
            {
                additionalItem.myItem = Item.waterCooler;

            }
            else if (type == LoadType.cabinet)
            {
                additionalItem.myItem = Item.FileCabinet2;
            }
            else if (type == LoadType.flipBoard)
            {
                additionalItem.myItem = Item.FlipChart;
            }
            printerObject.load();
        }
        activatePrinter();
        dispatchComplete();
    }

    void activatePrinter()
    {
        if (printerObject != null)
        {
            printerObject.activate();
        }
    }

}
