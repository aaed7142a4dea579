/*
 * Sets an NGUI progress bar to one of a set of predefined fill values chosen by an integer step,
 * with editor menu items for trying steps.
 */
using UnityEngine;

public class ValvorioProgressBar : MonoBehaviour {
	
	[SerializeField] UIProgressBar bar;
	[SerializeField] int maxStepValue;
	[SerializeField] float[] definedSteps;
	int m_step;
	public int step {
		get {
			return m_step;
		}
		set {
			m_step = value;
			// The step indexes definedSteps directly, so it must lie between 0 and the array
			// length minus 1; m_step is stored before the lookup.
			bar.value = definedSteps[value];
		}
	}

	[SerializeField][Header("Visual steps = (multiple of max) + 1. Better step precision.")] int visualSteps;
	
	void Reset () {
		bar = NGUITools.AddMissingComponent<UIProgressBar>(gameObject);
		bar.numberOfSteps = visualSteps;
		maxStepValue = visualSteps - 1;
	}

	void Awake () {
		bar.numberOfSteps = visualSteps;
	}

	[ContextMenu("Randomize step")]
	void randomize () {
		// The integer Random.Range excludes its upper bound, so adding 1 makes maxStepValue
		// reachable.
		step = Random.Range(0, maxStepValue + 1);
	}

	[ContextMenu("Step 1")]
	void set1 () {
		step = 1;
	}
	
	[ContextMenu("Step 2")]
	void set2 () {
		step = 2;
	}
	
	[ContextMenu("Step 3")]
	void set3 () {
		step = 3;
	}
	
	[ContextMenu("Full step")]
	void fullStep () {
		step = maxStepValue;
	}
	
}
