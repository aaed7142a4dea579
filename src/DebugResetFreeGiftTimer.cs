/*
 * Button handler that resets the free gift timer through GameState.
 */
using UnityEngine;

public class DebugResetFreeGiftTimer : MonoBehaviour
{
    public void UI_input()
    {
        GameState.freeGiftState.debugResetFreeGiftTimer();
    }
}
