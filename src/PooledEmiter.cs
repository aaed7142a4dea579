/*
 * Emits the pooled effect named m_name at this object's position once, on start.
 */
using UnityEngine;

public class PooledEmiter : MonoBehaviour {

	public string m_name;

	void Start () {
		EffectLibrary.emitPooled(m_name, transform.position);
	}
}
