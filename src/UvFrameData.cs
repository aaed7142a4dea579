/*
 * Wraps one UV array so that arrays of frames can be serialized.
 */
using System;
using UnityEngine;

[Serializable]
public class UvFrameData {
	public Vector2[] uvs;
}
