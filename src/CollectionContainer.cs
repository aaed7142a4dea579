/*
 * An empty component with no fields, methods or behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class CollectionContainer : MonoBehaviour
{
}
