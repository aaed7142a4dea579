/*
 * Empty component with no behaviour; only its presence on an object can matter.
 */
using UnityEngine;

public class AdditionalInstantiateMarker : MonoBehaviour {

}
