/*
 * UI hook that opens the rating page directly, without entering the rate game state.
 */
using UnityEngine;

public class UIDispatcherRateGame : MonoBehaviour
{
	public void UI_input()
	{
		ValvorioUniRate.goToRateGameDirectly();
	}
}
