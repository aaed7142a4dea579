/*
 * Lazily created singleton that stores the landscape UI size in UI root units. uiRoot must be set
 * before CalculateSize runs.
 */
using UnityEngine;

public class DisplaySize {
	protected static DisplaySize _instance;

	public UIRoot uiRoot;
	public float width;
	public float height;
	public int widthInt;
	public int heightInt;


	public static DisplaySize instance {
		get {
			if(_instance == null) {
				_instance = new DisplaySize();
			}
			return _instance;
		}
	}


	public void CalculateSize() {
		int minScreenSize = Mathf.Min(Screen.width, Screen.height);
		int maxScreenSize = Mathf.Max(Screen.width, Screen.height);

		// Example: activeHeight 540 on a 1920x1080 screen gives a scale of 0.5, a width of 960 and
		// a height of 540.
		float scale = (float)uiRoot.activeHeight/minScreenSize;
		widthInt = Mathf.CeilToInt(maxScreenSize * scale);
		heightInt = Mathf.CeilToInt(minScreenSize * scale);

		width = widthInt;
		height = heightInt;
	}
}
