using UnityEngine;

/// <summary>
/// Tags an upgrade model with its powerup and the score that orders it among the shop's cards.
/// </summary>
public class UpgradeVisual : MonoBehaviour {
	
	#region Properties
	
	public Powerup powerup;
	public int sortingScore;
	
	#endregion
}
