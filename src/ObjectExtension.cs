using System;
using UnityEngine;

/// <summary>
/// extension class for all objects
/// </summary>
public static class ObjectExtension{
	
	//fetches class name
	public static string getClassName(this System.Object _object){
		// Returns the runtime type name with no namespace. A null receiver throws.
		return _object.GetType().Name;
	}
}
