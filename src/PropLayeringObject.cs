/*
 * Switches a prop's listed transforms between their configured layer and untouchable layer 31.
 * activate first enables and activates the sub-objects, then applies myPropLayer. deactivate only
 * moves everything to layer 31.
 */
using UnityEngine;

public class PropLayeringObject : MonoBehaviour {

	private const int LAYER_UNTOUCHABLE = 31;

	public Transform[] transforms;
	
	[SerializeField]
	private ActivableObject[] subLayeringObjects;

	public PropLayer myPropLayer = PropLayer.Breakable;

	public bool temp;

	public enum PropLayer {
		/// <summary>
		/// Values are layer indices assigned directly to gameObject.layer.
		/// </summary>
		Immovables = 12,
		Breakable = 13,
		Decorations = 14,
		Specials = 20,
		PropCoin = 23,

	}

	public void setLayers(PropLayer _layer) {
		setLayers((int)_layer);
	}

	protected void setLayers(int layer) {

		// Null entries are skipped. Objects tagged LayerManual go to layer 16, except when going
		// untouchable, when they join layer 31 too.
		for (int i = transforms.Length-1; i >-1; i--) {
			if (transforms[i]!= null) {
				if (transforms[i].CompareTag("LayerManual") && layer != LAYER_UNTOUCHABLE) {
					transforms[i].gameObject.layer = 16;
				} else {
					transforms[i].gameObject.layer = layer;
				}
			}
		}
	}

	public void activate() {
		if (subLayeringObjects != null) {
			for (int i = 0; i < subLayeringObjects.Length; i++) {
				subLayeringObjects[i].gameObject.SetActive(true);
				subLayeringObjects[i].activate();
			}
		}
		setLayers(myPropLayer);
	}

	public void deactivate() {

		setLayers(LAYER_UNTOUCHABLE);
	}



}
