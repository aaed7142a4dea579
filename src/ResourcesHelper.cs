using UnityEngine;
using System;

/// <summary>
/// Helper class for fetching data from resources folder
/// </summary>
public static class ResourcesHelper{

	/// <summary>
	/// Loads resource of specified type.
	/// </summary>
	/// <param name="_resourcePath">path after Resources folder excluding ending. example: "myMeshes/objects/box"
	/// Can also include sub folders </param>
	public static T Load<T>(string _resourcePath) where T : UnityEngine.Object
	{
		// Returns null when nothing of type T exists at the path.
		var obj = Resources.Load(_resourcePath, typeof(T));
		// The object is a T (of that type or one derived from it) or null, so a plain cast does.
		return (T)obj;
	}
	
	/// <summary>
	/// Loads all assets of type from a folder.
	/// </summary>
	/// <returns>All found assets.</returns>
	/// <param name="_resourcePath">path after Resources folder example: "myMeshes/boxes"</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public static T[] LoadAllAssetsOfType<T>(string _resourcePath) where T : UnityEngine.Object
	{
		// The loop runs backwards, so the result order is the reverse of LoadAll's order.
		var objects = Resources.LoadAll(_resourcePath, typeof(T));
		var asTypes = new System.Collections.Generic.List<T>();
		for(int i = objects.Length-1; i > -1; i--)
		{
			var obj = objects[i];
			// This is a direct cast, so a wrong type throws rather than becoming null. The null
			// check only skips null entries.
			var asType = (T)obj;
			if(asType != null) asTypes.Add(asType);
		}
		
		if(asTypes.Count != objects.Length)
			Debug.LogWarning("Loaded more objects than were able to be converted into: "+typeof(T));
		
		return asTypes.ToArray();
	}
	
	/// <summary>
	/// Loads Prefab and returns component from it
	/// </summary>
	/// <param name="_resourcePath">Resources path example: weapons/gun</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public static T LoadPrefabComponent<T>(string _resourcePath) where T : Component
	{
		// Loads the prefab asset without instantiating it, so the returned component belongs to
		// the asset. Changes to it persist on the asset in the editor.
		GameObject prefab = (GameObject)Resources.Load(_resourcePath, typeof(GameObject));
		
		if(prefab == null)
		{
			return null;
		}
		
		return prefab.GetComponent<T>();
	}
	
	/// <summary>
	/// Loads and instantiates the get component.
	/// </summary>
	/// <returns>The get component.</returns>
	/// <param name="_resourcePath">Resource path.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public static T InstantiateGetComponent<T>(string _resourcePath)where T:Component
	{
		GameObject prefab = (GameObject)Resources.Load(_resourcePath, typeof(GameObject));
		
		if(prefab == null)
		{
			return null;
		}
		
		// The clone is created even if it lacks T, and then it stays in the scene while null is
		// returned.
		GameObject _instantiation = GameObject.Instantiate(prefab);

		return _instantiation.GetComponent<T>();
	}

	/// <summary>
	/// Loads all prefab components of a particular type at a folder path
	/// </summary>
	/// <returns>All prefab components.</returns>
	/// <param name="_resourcePath">Resources path example: levels</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public static T[] LoadAllPrefabComponents<T>(string _resourcePath) where T : Component
	{
		var objects = Resources.LoadAll(_resourcePath, typeof(GameObject));
		var asTypes = new System.Collections.Generic.List<T>();
		for(int i = objects.Length-1; i > -1; i--)
		{
			var obj = objects[i];
			// Prefabs without a T component are skipped, and only a warning reports the mismatch.
			var asType = ((GameObject)obj).GetComponent<T>();
			if(asType != null) asTypes.Add(asType);
		}
		
		if(asTypes.Count != objects.Length)
			Debug.LogWarning("Loaded more objects than found components; check the folder you are loading from. You may be parsing all Resources/ folders and subfolders.");
		
		return asTypes.ToArray();
	}
	
	/// <summary>
	/// Loads all prefab components of a particular type at a folder path
	/// </summary>
	/// <returns>All prefab components.</returns>
	/// <param name="_resourcePath">Resources path example: levels</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public static T[] LoadAndInstantiateAllPrefabComponents<T>(string _resourcePath) where T : Component
	{
		var objects = Resources.LoadAll(_resourcePath, typeof(GameObject));
		var asTypes = new System.Collections.Generic.List<T>();
		for(int i = objects.Length-1; i > -1; i--)
		{
			var obj = objects[i];
			// Every prefab is instantiated, including those without T. Those clones stay in the
			// scene but are not in the returned array.
			var clone = (GameObject)GameObject.Instantiate(obj);
			var asType = clone.GetComponent<T>();
			if(asType != null) asTypes.Add(asType);
		}
		
		if(asTypes.Count != objects.Length)
			Debug.LogWarning("Loaded more objects than found components; check the folder you are loading from. You may be parsing all Resources/ folders and subfolders.");
		
		return asTypes.ToArray();
	}
	
	/// <summary>
	/// Loads and instantiate prefab at path under Resources/ folder
	/// </summary>
	/// <returns>Instantiated object.</returns>
	/// <param name="_assetPath">Resources Prefab path example: "weapons/gun"</param>
	public static GameObject LoadAndInstantiate(string _assetPath, Vector3 position, Quaternion rotation)
	{
		// The cast throws if the asset at the path is not a GameObject. A missing asset passes
		// null to Instantiate.
		var prefabResource = (GameObject)Resources.Load(_assetPath);
		
		return GameObject.Instantiate(prefabResource, position, rotation);
	}
	
	/// <summary>
	/// Loads and instantiate prefab at path under Resources/ folder
	/// </summary>
	/// <returns>Instantiated object.</returns>
	/// <param name="_assetPath">Resources Prefab path example: "weapons/gun"</param>
	public static GameObject LoadAndInstantiate(string _assetPath)
	{
		var prefabResource = (GameObject)Resources.Load(_assetPath);
		return GameObject.Instantiate(prefabResource);
	}
	
	/// <summary>
	/// Loads and instantiate multiple prefabs at path under Resources/ folder
	/// </summary>
	/// <returns>Array of initialized prefabs</returns>
	/// <param name="_assetPath">Resources Prefab path example: "weapons/gun"</param>
	/// <param name="count">The count of prefabs to spawn</param>
	public static GameObject[] LoadAndInstantiateMany(string _assetPath, int count)
	{
		var prefabResource = (GameObject)Resources.Load(_assetPath);
		// A negative count throws when the array is created. A count of 0 returns an empty array
		// but still loads the prefab.
		var results = new GameObject[count];
		for(int i = 0; i < count; i++)
			results[i] = GameObject.Instantiate(prefabResource);
		
		return results;
	}
	
	/// <summary>
	/// Instantiates a prefab and attaches it to the parent Transform
	/// </summary>
	/// <returns>The and parent.</returns>
	/// <param name="prefab">The prefab to Instantiate, passed as a GameObject in case you need to get a specific component in return</param>
	/// <param name="parent">The desired Parent you are looking to attach the instantiated object to</param>
	public static GameObject InstantiateAndParent(GameObject prefab, Transform parent)
	{
		GameObject objectInstance = GameObject.Instantiate(prefab);
		// Setting parent keeps the world pose from instantiation instead of resetting local
		// values.
		objectInstance.transform.parent = parent;
		return objectInstance;
	}
}
