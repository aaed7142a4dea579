using UnityEngine;

/// <summary>
/// Test harness. A click moves this object onto the y = 0 plane and emits the current instruction
/// there, and Space cycles the instructions.
/// </summary>
public class particlesTestScript : MonoBehaviour
{
	public Camera c;
	public ParticleSystem m_system;
	public Mesh[] meshes;
	int meshvalue;
	ParticleSystemRenderer pr;
	public bool playing;
	float t;
	public ParticlePieceEmiter e;
	public ParticlePieceInstruction[] intructions;
	ParticlePieceInstruction current;
	void Start()
	{
		pr = m_system.GetComponent<ParticleSystemRenderer>();
		pr.renderMode = ParticleSystemRenderMode.Mesh;
		// Both arrays need at least one entry, or Start throws.
		pr.mesh = meshes[0];
		current = intructions[0];

	}
	void Update()
	{
		playing = m_system.isPlaying;
		if (Input.GetMouseButtonDown(0))
		{
			Ray ray = c.ScreenPointToRay(Input.mousePosition);
			float distanceToPos;
			var plane = new Plane(Vector3.up, Vector3.zero);
			// The raycast fails when the ray is parallel to or points away from the plane, so the
			// click does nothing.
			if (plane.Raycast(ray, out distanceToPos))
			{
				Vector3 pos = ray.GetPoint(distanceToPos);
				this.transform.position = pos;
				e.Emit(current, this.transform.position, this.transform.rotation);
			}
		}
		if (Input.GetKeyDown(KeyCode.Space))
		{
			meshvalue++;
			// The index wraps around. With 3 instructions, a meshvalue of 4 picks index 1.
			current = intructions[meshvalue % intructions.Length];
		}

	}
}
