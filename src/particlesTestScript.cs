/*
 * Test script. Each left click casts a ray onto the y=0 plane, moves this object to the hit point
 * and emits the current particle instruction there; Space moves to the next instruction.
 */
using UnityEngine;

public class particlesTestScript : MonoBehaviour
{
	public Camera c;
	public ParticleSystem m_system;
	public Mesh[] meshes;
	int instructionIndex;
	ParticleSystemRenderer particleRenderer;
	public bool playing;
	float t;
	public ParticlePieceEmiter e;
	public ParticlePieceInstruction[] intructions;
	ParticlePieceInstruction current;
	void Start()
	{
		// The particle system draws meshes, starting with the first one in the array.
		particleRenderer = m_system.GetComponent<ParticleSystemRenderer>();
		particleRenderer.renderMode = ParticleSystemRenderMode.Mesh;
		particleRenderer.mesh = meshes[0];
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
			// A ray parallel to the plane or pointing away from it returns false and emits
			// nothing.
			if (plane.Raycast(ray, out distanceToPos))
			{
				Vector3 pos = ray.GetPoint(distanceToPos);
				this.transform.position = pos;
				e.Emit(current, this.transform.position, this.transform.rotation);
			}
		}
		if (Input.GetKeyDown(KeyCode.Space))
		{
			instructionIndex++;
			// The index wraps around. With 3 instructions, an instructionIndex of 4 picks index 1.
			current = intructions[instructionIndex % intructions.Length];
		}

	}
}
