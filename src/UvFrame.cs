/*
 * Keeps UV sets for one mesh, indexed by frameType. RecordFrame captures the mesh's current UVs
 * into a slot, and SetUv writes a stored set back, letting one mesh switch between texture areas.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UvFrame : MonoBehaviour {

	[SerializeField]
	private Mesh targetMesh;

	[SerializeField]
	private UvFrameData[] uvData;

	public void SetUv(frameType _type) {
		try {
			// An out-of-range index or a missing slot throws here; the exception is logged rather
			// than rethrown.
			UvFrameData framingData = uvData[(int)_type];
			targetMesh.uv = framingData.uvs;
		} catch (System.Exception _exception) {
			Debug.Log("uvframe failed " + _exception.Message);
		}

	}

	public void SetUvFrameData(UvFrameData[] _uvData) {
		uvData = _uvData;
	}

	public UvFrameData getFrameData(frameType _type) {
		// Unlike SetUv, this lets an out-of-range index throw to the caller.
		return uvData[(int)_type];
	}

	public void findTargetMesh() {
		// Editing a sharedMesh changes it for every object that uses it.
		targetMesh = gameObject.GetComponentInChildren<MeshFilter>().sharedMesh;
	}

	/// <summary>
	/// Stores the mesh's current UVs as the frame for _type, growing uvData first if the enum gained
	/// members since it was serialized.
	/// </summary>
	public void RecordFrame(frameType _type) {
		UvFrameData myData = new UvFrameData();;
		// Mesh.uv returns a copy, so later mesh edits leave the stored frame unchanged.
		myData.uvs = targetMesh.uv;
		int frameTypeCount = Enum.GetValues(typeof(frameType)).Length;
		if (uvData == null) {
			uvData = new UvFrameData[Enum.GetValues(typeof(frameType)).Length];
		} else if (uvData.Length < frameTypeCount){
			UvFrameData[] newUvArray = new UvFrameData[frameTypeCount];
			// Copying preserves frames already recorded when the array grows.
			uvData.CopyTo(newUvArray, 0);
			uvData = newUvArray;
			Debug.Log(uvData.Length);
		}
		uvData[(int)_type] = myData;
	}
	/// <summary>
	/// Declaration order sets the indices into uvData (Wood is 0), so reordering shifts stored
	/// frames.
	/// </summary>
	public enum frameType {
		Wood,
		CubicleWall,
		flipChart
	}


}
