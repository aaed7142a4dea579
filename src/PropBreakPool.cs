using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Prop pooling **propbreak**. One instance is in use in a game.
/// </summary>
/// <remarks>
/// A pool has been created in order to limit the use of `Instantiate` method in `PropBreakPool` class, the performance cost is prohibitive
/// and that would decrease significantly the game FPS on mobile devices. The `InstantiateElement` method is only used in the `awake` event.
/// See: [Best practices - Instantiate on startup](http://docs.unity3d.com/Manual/BestPracticeUnderstandingPerformanceInUnity4-4.html).
/// </remarks>
public class PropBreakPool : MonoBehaviour
{
    /// <summary>
    /// Names a break prefab under Breaks.
    /// </summary>
    public const string COINBREAK = "breakCoin";

    private const string poolsPath = "Breaks/";
    private const string dynamics = "Breaks/Dynamic";
    private Dictionary<string, GameObject> prefabList;
    private Dictionary<string, GameObject> dynamicList;
    private Dictionary<string, BreakPooler> pools;
    private static PropBreakPool instance;
    private GameObject poolParent;
    private GenericBreakPooler genericBreaks;
    private GenericBreakPooler vertexColoredBreaks;
    /// <summary>
    /// Prefab name and pool size; each prefab is loaded from Breaks.
    /// </summary>
    private Dictionary<string, int> itemData = new Dictionary<string, int> {
        { "Monitor_bottom_white",30},
        {"Monitor_Frame", 30},
        {"chair_piece", 65},
        {"Circuitboard", 40},
        {"Deskleg", 40},
        {"Break_filecabinet_drawer", 30},
        {"break_backpanel_bomb", 2},
        {"break_backpanel_speed", 2},
        {"break_backpanel_tank", 2},
        {"break_frontpanel_tank", 2},
        {"break_frontpanel_speed", 2},
        {"break_frontpanel_bomb", 2},
        {"break_head_tank", 2},
        {"break_head_speed", 2},
        {"break_head_bomb", 2},
        {"break_gear_big", 10},
        {"break_gear_med", 10},
    };

    /// <summary>
    /// Count made for each generic pool, 35 per pool.
    /// </summary>
    public static int GenericBreakCount = 35;

    /// <summary>
    /// Far-off spot where pooled objects wait unseen.
    /// </summary>
    private static readonly Vector3 storagePosition = new Vector3(-9999, 9999, -9999);


    // Initializes the pool on game startup
    private void Awake()
    {
        // Loads the mesh sets that generic breaks use.
        BreakMeshes.initialize();

        poolParent = new GameObject("BreakPool");
        poolParent.transform.position = storagePosition;
        // Set before the pools are filled.
        instance = this;
        pools = new Dictionary<string, BreakPooler>();
        prefabList = new Dictionary<string, GameObject>();
        dynamicList = new Dictionary<string, GameObject>();
        // Added before any instance is made.
        gameObject.AddComponent<PooledObjectCleaner>();
        foreach (var item in itemData)
        {
            addItem(item);
        }

        loadAllGenerics();
        loadVertexColoredBreaks();
        // Dynamic prefabs are cached, not pooled; borrow instantiates them.
        LoadDynamics(dynamics);

    }

    // Adds an item to the pool
    private void addItem(KeyValuePair<string, int> _item)
    {
        // Adding the same key twice throws.
        GameObject preLoad = LoadPrefab(_item.Key);
        // Each prefab gets its own ring pool.
        pools.Add(_item.Key, gameObject.AddComponent<BreakPooler>());
        GameObject[] prefabObjectList = new GameObject[_item.Value];
        for (int l = 0; l < _item.Value; l++)
        {
            GameObject instantiateElement = InstantiateElement(preLoad);
            instantiateElement.transform.position = storagePosition;
            // Kept hidden until borrowed.
            instantiateElement.SetActive(false);
            prefabObjectList[l] = instantiateElement;
        }
        pools[_item.Key].addObjects(prefabObjectList);
    }


    // Initializes a generic break object
    private void loadAllGenerics()
    {
        genericBreaks = gameObject.AddComponent<GenericBreakPooler>();
        List<BreakGeneric> generics = new List<BreakGeneric>();
        generics.AddRange(loadGeneric("breakGeneric"));
        BreakGeneric[] items = generics.ToArray();
        // Shuffled so nearby breaks look varied.
        items = ArrayTools.shuffle(items);
        genericBreaks.addObjects(items);
    }


    // Initializes the vertex colored break objects
    private void loadVertexColoredBreaks()
    {
        vertexColoredBreaks = gameObject.AddComponent<GenericBreakPooler>();
        List<BreakGeneric> generics = new List<BreakGeneric>();
        generics.AddRange(loadGeneric("breakVertexColored"));
        BreakGeneric[] colored = generics.ToArray();
        for (int i = 0; i < colored.Length; i++)
        {
            // Gives each mesh white colors before any setColor.
            colored[i].setVertexColored();
        }
        colored = ArrayTools.shuffle(colored);
        vertexColoredBreaks.addObjects(colored);
    }


    // Loads prefab into game instance
    private List<BreakGeneric> loadGeneric(string _name)
    {
        // Made GenericBreakCount times from one prefab.
        GameObject preLoad = (GameObject)Resources.Load(poolsPath + _name);
        List<BreakGeneric> items = new List<BreakGeneric>();
        for (int l = 0; l < GenericBreakCount; l++)
        {
            GameObject instantiateElement = InstantiateElement(preLoad);
            items.Add(instantiateElement.GetComponent<BreakGeneric>());
        }

        return items;
    }


    // Removes the destroy and return-to-pool components from a pooled object
    private void removeDestroyComponentsAndPoolComponents(GameObject _o)
    {
        // Removes destroy and return scripts so pooled objects are not destroyed and are returned
        // only by the pool.
        removeComponent<DestroyOnPrepareScene>(_o);
        removeComponent<DestroyOnBecameHidden>(_o);
        removeComponent<DestroyThisTimed>(_o);
        removeComponent<ReturnToPoolOnPrepareScene>(_o);
        removeComponent<ReturnToPoolOnBecameHidden>(_o);
        removeComponent<ReturnToPoolTimed>(_o);
    }


    // Removes the component of the given type if present
    private static void removeComponent<T>(GameObject g) where T : Component
    {
        T component = g.GetComponent<T>();
        if (component != null)
        {
            // Destroy takes effect at the end of the frame.
            Destroy(component);
        }
    }


    // Uses the Resources.LoadAll method to cache objects
    private void LoadDynamics(string _path)
    {
        GameObject[] dynamicObjects = Resources.LoadAll<GameObject>(_path);
        foreach (GameObject prefab in dynamicObjects)
        {
            // Two prefabs with the same name throw here.
            dynamicList.Add(prefab.name, prefab);
        }
    }


    // Loads prefab by the specified key
    private GameObject LoadPrefabAs(string _prefabname, string _name)
    {
        GameObject prefab = (GameObject)Resources.Load(poolsPath + _prefabname);
        // Adding the same name twice throws.
        prefabList.Add(_name, prefab);
        return prefab;
    }


    // Loads prefab by its name
    private GameObject LoadPrefab(string _name)
    {
        GameObject prefab = (GameObject)Resources.Load(poolsPath + _name);
        // The name is the prefab path under Breaks.
        prefabList.Add(_name, prefab);
        return prefab;
    }


    // Instantiates and stores element at storage position when first cached
    private GameObject InstantiateElement(GameObject prefab)
    {
        GameObject go = Instantiate(prefab, storagePosition, Quaternion.identity);
        // Ensures every pooled item can return itself.
        if (go.GetComponent<Pooled>() == null)
        {
            go.AddComponent<Pooled>();
        }

        removeDestroyComponentsAndPoolComponents(go);
        // Registered so off-screen objects are hidden.
        PooledObjectCleaner.Add(go);
        go.transform.parent = poolParent.transform;
        // Drops the clone suffix so the name matches the prefab.
        go.name = prefab.name;
        return go;
    }

    /// <summary>
    /// Generates a generic item break
    /// </summary>
    /// <param name="_position">Where the broken pieces should appear</param>
    /// <param name="_rotation">Direction the pieces should face</param>
    /// <param name="_color">Color to post to the instance</param>
    /// <returns>The object to be pooled</returns>
    public static GameObject borrowGeneric(Vector3 _position, Quaternion _rotation, Color32 _color)
    {
        // Cycles through the vertex colored pool.
        BreakGeneric generic = instance.vertexColoredBreaks.getNext();
        generic.setColor(_color);
        generic.transform.position = _position;
        generic.transform.rotation = _rotation;
        // Activated before the rigidbody reset.
        generic.gameObject.SetActive(true);
        Rigidbody r = generic.gameObject.GetComponent<Rigidbody>();
        if (r != null)
        {
            // Clears speed left from the last use.
            r.velocity = Vector3.zero;
            r.angularVelocity = Vector3.zero;
        }
        return generic.gameObject;
    }

    /// <summary>
    /// Generates a generic item break
    /// </summary>
    /// <param name="_position">Where the broken pieces should appear</param>
    /// <param name="_rotation">Direction the pieces should face</param>
    /// <param name="_color">Frame to use for the break</param>
    /// <returns>The object to be pooled</returns>
    public static GameObject borrowGeneric(Vector3 _position, Quaternion _rotation, UvFrame.frameType _color)
    {
        // Cycles through the frame based pool.
        BreakGeneric generic = instance.genericBreaks.getNext();
        Rigidbody r = generic.gameObject.GetComponent<Rigidbody>();
        generic.setFrame(_color);
        generic.transform.position = _position;
        generic.transform.rotation = _rotation;
        generic.gameObject.SetActive(true);
        if (r != null)
        {
            r.velocity = Vector3.zero;
            r.angularVelocity = Vector3.zero;
        }
        return generic.gameObject;
    }

    /// <summary>
    /// Makes a break appear
    /// </summary>
    /// <param name="_name">Name of prefab to locate from mapping</param>
    /// <param name="_position">World position to make the prefab appear</param>
    /// <param name="_rotation">Direction the prefab should face</param>
    /// <param name="dynamics">Whether to instantiate a dynamic copy instead of using the pool</param>
    /// <returns></returns>
    public static GameObject borrow(string _name, Vector3 _position, Quaternion _rotation, bool dynamics = false)
    {
        if (instance != null)
        {
            // Names not pooled return null unless dynamic.
            if (dynamics == false && instance.pools.ContainsKey(_name))
            {
                // Takes the oldest item, even one still visible.
                GameObject go = instance.pools[_name].getNext();
                go.transform.position = _position;
                go.transform.rotation = _rotation;
                go.SetActive(true);
                Rigidbody r = go.GetComponent<Rigidbody>();
                if (r != null)
                {
                    r.velocity = Vector3.zero;
                    r.angularVelocity = Vector3.zero;
                }

                return go;
            }
            else if (dynamics == true && instance.dynamicList.ContainsKey(_name))
            {
                // Dynamic copies are made new each time, not pooled.
                return Instantiate(instance.dynamicList[_name], _position, _rotation);
            }
            return null;
        }
        // Returns null before Awake or after OnDestroy.
        return null;
    }

    /// <summary>
    /// Return the requested prefab to the pool.
    /// </summary>
    /// <param name="_object">Prefab to be returned</param>
    public static void returnToPool(GameObject _object)
    {
        // Only deactivates; position is kept.
        _object.SetActive(false);
    }

    private void OnDestroy()
    {
        // Later borrows return null.
        instance = null;
    }
}
