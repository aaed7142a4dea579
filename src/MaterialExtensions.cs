using UnityEngine;

/// <summary>
/// Extension class for materials
/// </summary>
public static class MaterialExtensions{

	/// <summary>
	/// Changes material shader if there is not allready same shader
	/// </summary>
	/// <param name="_object"></param>
	/// <param name="_shader">Shader.</param>
	public static Material setShader(this Material _object, Shader _shader){
		// The shader is only assigned when it differs from the current one, and the same material
		// is returned for chaining.
		if (_object.shader != _shader) _object.shader = _shader;
		return _object;
	}
	
}
