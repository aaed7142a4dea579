/*
 * A MonoBehaviour whose public Ui_Login method performs no work when called.
 */
using UnityEngine;

public class HiscoreListUi : MonoBehaviour
{
    public void Ui_Login()
    {
    }

}
