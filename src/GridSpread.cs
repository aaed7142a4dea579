/*
 * Spaces a set number of grid cells across a container, leaving sideMargin at each edge and
 * putting the first cell's center half a cell in from the left margin.
 */
using UnityEngine;

public class GridSpread : MonoBehaviour {
	[SerializeField]
	private UIWidget parentContainer;
	[SerializeField]
	private UIGrid grid;
	[SerializeField]
	private float sideMargin;
	[SerializeField]
	private float widthPerChild;
	[SerializeField]
	private float childCount;
	

	[ContextMenu("Start")]
	private void Start () {
		float actualWidth = parentContainer.width;
		grid.transform.localPosition = Vector3.left * 0.5f * actualWidth + Vector3.right * (sideMargin + widthPerChild * 0.5f);
		grid.pivot = UIWidget.Pivot.Left;

		float remainingWidth = actualWidth - 2 * sideMargin - childCount * widthPerChild;
		// Example: width 1000, margin 50 and four children of 100 leave 500, so each cell is 100 +
		// 500/3, about 266.7.
		float newWidth = widthPerChild + remainingWidth / (childCount - 1);
		grid.cellWidth = newWidth;
		grid.Reposition();
		grid.repositionNow = true;
	}
}
