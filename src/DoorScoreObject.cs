/*
 * Holds Inspector references to a HighScoreListObject_NGUI and a UILabel, with no behaviour.
 */
using UnityEngine;


public class DoorScoreObject : MonoBehaviour {

	public HighScoreListObject_NGUI listObject;
	public UILabel roomNumberLabel;
	
}
