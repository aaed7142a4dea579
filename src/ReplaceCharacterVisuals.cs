/*
 * Holds one inspector-assigned GameObject reference and has no behaviour.
 */
using UnityEngine;

public class ReplaceCharacterVisuals : MonoBehaviour
{
	public GameObject target;
}
