/*
 * Holds serialized Inspector references to high-score GameObjects, a HighScoreListObject_NGUI
 * script and a default Texture2D; it defines no methods that use them.
 */
using UnityEngine;

public class NemesisThumb_NGUI : MonoBehaviour {
	
	[SerializeField]
	private UnityEngine.GameObject HighScoreRoot;
	
	[SerializeField]
	private UnityEngine.GameObject HighScoreObjects;
	
	[SerializeField]
	private HighScoreListObject_NGUI HighScoreObjects_script;

	[SerializeField]
	private UnityEngine.GameObject HighScoreFriendThumbObject;
	
	[SerializeField]
	private Texture2D defaultTexture;

}
