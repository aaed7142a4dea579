/*
 * Holds an array of objects assigned in the inspector and does nothing else.
 */
using UnityEngine;
public class ReferencesTest : MonoBehaviour
{

	public GameObject[] objects;
}
