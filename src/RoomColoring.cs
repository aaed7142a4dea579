/*
 * Drives the global _ColorWalls shader colour from a palette; setNext goes through the last
 * started instance.
 */
using UnityEngine;

public class RoomColoring : MonoBehaviour {

	private static RoomColoring Instance;

	public Color[] colors;
	private static int current = 0;

	// Use this for initialization
	void Start () {
		Instance = this;
		set ();
	}

	void set () {
		// Integer Random.Range excludes its max, so the step is 1 to Length-2; with 5 colours,
		// from 0 a step of 3 lands on 3.
		current = (current + Random.Range (1, colors.Length - 1))% colors.Length;
		Shader.SetGlobalColor("_ColorWalls", colors[current]);

	}

	public static void setNext()
	{
		Instance.set ();
	}

	[ContextMenu("RotateAndUpdateColor")]
	void rotateAndUpdateColor()
	{
		current++;
		current %= colors.Length;
		Shader.SetGlobalColor("_ColorWalls", colors[current]);
	}

	[ContextMenu("UpdateColor")]
	void updateColor()
	{
		Shader.SetGlobalColor("_ColorWalls", colors[current]);
	}
	
}
