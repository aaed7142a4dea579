/*
 * Only holds a GameObject reference; it has no behaviour of its own.
 */
using UnityEngine;

public class ItemGridEditor : MonoBehaviour
{
    public GameObject fillWithObjects;
}
