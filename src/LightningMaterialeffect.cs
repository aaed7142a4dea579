/*
 * Flickers a lightning quad every 0.05 to 0.1 seconds, picking a texture quadrant and a uniform
 * scale between 1.3 and 2.
 */
using UnityEngine;

public class LightningMaterialeffect : MonoBehaviour
{

	private float minUpdate = 0.05f;
	private float maxUpdate = 0.1f;
	float nextUpdate;
	Material m_material;

	// Use this for initialization
	void Start()
	{
		m_material = GetComponent<Renderer>().material;
	}

	void UpdateTex() {
		// Integer Random.Range(0,2) gives 0 or 1, so each offset is 0 or 0.5.
		Vector2 offset = new Vector2 (Random.Range(0,2) * .5f, Random.Range(0,2) * .5f);
		m_material.mainTextureOffset = offset;

		transform.localScale = Vector3.one * Random.Range (1.3f, 2.0f);

	}

	// Update is called once per frame
	void Update()
	{
		if (Time.time > nextUpdate) {
			UpdateTex ();	
			nextUpdate = Time.time + Random.Range(minUpdate,maxUpdate);
		}	
	}
}
