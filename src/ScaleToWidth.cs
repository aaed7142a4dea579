/*
 * At Start, sets a widget's width to the virtual screen width minus a margin, then refreshes the
 * anchors of the listed widgets. DisplaySize must already be calculated by then.
 */
using UnityEngine;

public class ScaleToWidth : MonoBehaviour {
	[SerializeField]
	private UIWidget mainWidget;
	[SerializeField]
	private UIWidget[] updateWidgets;
	[SerializeField]
	private int desiredSideMargin;


	private void Start () {
		mainWidget.width = DisplaySize.instance.widthInt - desiredSideMargin;

		if(updateWidgets != null) {
			UIWidget w;
			for(int i = updateWidgets.Length-1; i > -1; --i) {
				w = updateWidgets[i];
				if(w != null) {
					w.UpdateAnchors();
				}
			}
		}
	}
}
