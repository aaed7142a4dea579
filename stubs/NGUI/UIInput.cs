// Stand-in for NGUI's UIInput (the NGUI library is not rebuilt): the label that shows what was typed. There is
// no keyboard here.
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public UILabel label;
}
