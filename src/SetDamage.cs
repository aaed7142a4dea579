/*
 * Holds only a private PATH constant and no behaviour.
 */
using UnityEngine;

public class SetDamage : MonoBehaviour {
    const string PATH = "MallProps";
}
