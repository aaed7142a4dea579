using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
/// <summary>
/// extension class for all gameobjects
/// </summary>
public static class GameObjectExtensions{
	
	//fetch and set material
	public static void setMaterial(this GameObject _object, string materialName){
		// Resources.Load returns null for a missing path, so the overload below logs an error
		// rather than throwing.
		Material material = Resources.Load(materialName) as Material;
		setMaterial(_object, material);
	}
	
	//set material
	public static void setMaterial(this GameObject _object, Material _material){
		// Assigning renderer.material gives this renderer its own material instance, so other
		// objects sharing the material are not changed.
		Renderer renderer = _object.GetComponent<Renderer>();
		if (renderer == null || _material == null) {
			Debug.LogError("material is null or gameobject has no renderer");
			return;
		}
		renderer.material = _material;
	}
	
	//list of prefetched textures
	static List<Texture2D> prefetched = new List<Texture2D>();
	//adds texture to be used later on my name without extra loading
	public static int PreFetchTexture(this GameObject _object, string _textureName){
		// The cache is static and is never cleared, so a texture stays referenced for the whole
		// session. Loading the same name twice adds a second entry with a new index.
		Texture2D texture = Resources.Load(_textureName) as Texture2D;
		if (texture == null) {
			Debug.LogError("could not found texture");
			return -1;
		}
		prefetched.Add(texture);
		// The returned index is only valid for setPrefetchedTexture. It is -1 when the load fails.
		return prefetched.Count-1;
	}
	//sets prefetched texture by index
	public static void setPrefetchedTexture(this GameObject _object, int _index){
		if (_index >= 0 && _index < prefetched.Count) {
			setTexture(_object, prefetched[_index]);
		}else Debug.LogError("invealid index");
	}
	
	//sets Texture by reference
	public static void setTexture(this GameObject _object, Texture2D _texture){
		Renderer renderer = _object.GetComponent<Renderer>();
		if (renderer == null || _texture == null) {
			Debug.LogError("texture is null or gameobject has no renderer");
			return;
		}
		// "_MainTex" is the standard main texture property name. Reading renderer.material
		// instantiates a per-renderer copy of the material.
		renderer.material.SetTexture("_MainTex",_texture);
	}
	//fetch and set texture
	public static void setTexture(this GameObject _object, string _texture){
		Texture2D texture = null;
		//search from prefetched textures
		for (int i = 0; i < prefetched.Count; i++) {
			// The loop does not break, so if duplicate names were prefetched the last match wins.
			if (prefetched[i].name == _texture) {
				texture = prefetched[i];
			}
		}
		//if not prefetched fetch directly from resources
		if (texture == null) {
			texture = Resources.Load(_texture) as Texture2D;
		}
		
		setTexture(_object, texture);
	}
	
	//strips "(clone)" from gameobject
	public static void stripCloneFromName(this GameObject _object){
		// Unity appends "(Clone)" to instantiated objects. Every occurrence of it in the name is
		// removed.
		_object.name = _object.name.Replace("(Clone)",string.Empty);
	}
	
	/// <summary>
	/// Returns the first match in GetComponentsInChildren order, which includes the component's own
	/// GameObject. It returns null when nothing matches.
	/// </summary>
	public static T GetComponentsInChildrenFirstSingleFound<T>(this Component _component, bool _includeInactive) where T : Component {
    	T[] componentsInChildren = _component.GetComponentsInChildren<T>(_includeInactive);
    	if (componentsInChildren.Length > 0) {
    		return componentsInChildren[0];
    	}
    	else return null;
    }
    
    
    /// <summary>
    /// Sets GameObject layer for all the children aswell
    /// </summary>
    /// <param name="go"></param>
    /// <param name="layer"></param>
	public static void setLayerRecursive(this GameObject go, int layer) {
	    // Passing true includes inactive children. The result also holds go's own transform, so go
	    // gets the layer too.
	    Transform[] allChildren = go.GetComponentsInChildren<Transform>(true);
	    for (int i = 0; i < allChildren.Length; ++i) {
	        allChildren[i].gameObject.layer = layer;
	    }
	}
}
