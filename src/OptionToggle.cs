/*
 * Drives an options switch that cycles through ToggleState entries held by a ToggleStateHolder.
 * Awake asks the holder to show the state that reports itself as current. Each UI_toggle plays a
 * sound and moves to the next state, and the background shows as enabled or disabled when asked.
 */
using UnityEngine;

public class OptionToggle : MonoBehaviour {
	public ValvorioLabel label;

	[SerializeField]
	private ValvorioUIBackground background;
	[SerializeField]
	private ToggleStateHolder states;


	private void Reset() {
		background = this.GetComponentsInChildrenFirstSingleFound<ValvorioUIBackground>(true);
		label = this.GetComponentsInChildrenFirstSingleFound<ValvorioLabel>(true);
		states = this.GetComponentsInChildrenFirstSingleFound<ToggleStateHolder>(true);
	}


	private void Awake() {
		loadState();
	}


	public void UI_toggle() {
		if(states == null) {
			Debug.LogWarning("OptionToggle states not setup: "+name);
			return;
		}
		AudioManager.playEffect(AudioID.Toggle);
		states.nextState();
	}


	public void showEnabled() {
		background.setState(SpriteDisplayState.Enabled);
	}


	public void showDisabled() {
		background.setState(SpriteDisplayState.Disabled);
	}


	private void loadState() {
		if(states == null) { return; }
		states.initialize();
	}
}
