/*
 * Writes a fixed text onto the label of the OptionToggle found among the parents when its state is
 * shown.
 */
using UnityEngine;

public class ToggleStateSetTextOnEnable : MonoBehaviour {
	[SerializeField]
	protected OptionToggle toggle;
	[SerializeField]
	protected string labelText;


	private void Reset() {
		toggle = this.GetComponentsInParent<OptionToggle>(true)[0];
	}


	public void applyText() {
		toggle.label.setText(labelText);
	}
}
