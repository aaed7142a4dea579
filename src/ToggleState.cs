/*
 * One selectable state of an option toggle. Toggling it shows or hides its own object and its
 * targets and sets the label text when shown. applyLogic runs only when the state becomes
 * selected.
 */
using UnityEngine;

public class ToggleState : MonoBehaviour {
	public ToggleStateSetTextOnEnable visual;
	public GameObject[] targets;


	protected virtual void Reset() {
		visual = this.GetComponentsInChildrenFirstSingleFound<ToggleStateSetTextOnEnable>(true);
	}


	public virtual bool isCurrentState() {
		Debug.Log("Base implementation NOOOOOO!");
		return true;
	}


	protected virtual void applyLogic() {
	}


	public void toggleState(bool _isSelected) {
		toggleVisualState(_isSelected);

		if(_isSelected) {
			applyLogic();
		}
	}


	public void toggleVisualState(bool _isActiveValueToSet) {
		if(targets != null) {
			for(int i = targets.Length-1; i > -1; --i) {
				targets[i].SetActive(_isActiveValueToSet);
			}
		}

		if(_isActiveValueToSet) {
			visual.applyText();
		}

		// The state's own object is switched last, after its targets and the label text.
		gameObject.SetActive(_isActiveValueToSet);
	}
}
