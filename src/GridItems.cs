/*
 * Scene-wide lookup from Item to prefab. getPrefab works once an instance has woken up and
 * registered itself, such as the one Initialize creates from the GridItems resource.
 */
using UnityEngine;

public class GridItems : MonoBehaviour 
{

    private const string path = "GridItems";

    static GridItems Instance;

    [SerializeField]
    private GameObject[] prefabItems;

    void Awake()
    {
        Instance = this;
    }

    public static void Initialize()
    {
        ResourcesHelper.LoadAndInstantiate(path);
    }

    /// <summary>
    /// Indexes by the enum's numeric value, so prefabItems must follow the Item order.
    /// </summary>
    public static GameObject getPrefab(Item item)
    {
        return Instance.prefabItems[(int)item];
    }

}
