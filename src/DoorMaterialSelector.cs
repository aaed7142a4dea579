/*
 * Switches the renderer's shared material between locked and unlocked and plays a glass crack on
 * unlock. The renderer is looked up on first use.
 */
using UnityEngine;

public class DoorMaterialSelector : MonoBehaviour {

	public Material locked;
	public Material unlocked;
	private Renderer m_renderer;

	public void setUnLocked() {
		setMaterial (unlocked);
		AudioManager.playEffect (AudioID.GlassCrack);

	}
	private void setMaterial(Material _m) {
		if (m_renderer == null) {
			m_renderer = gameObject.GetComponent<Renderer> ();
		}
		m_renderer.sharedMaterial = _m;
	}

	public void setLocked () {
		setMaterial (locked);
	}


}
