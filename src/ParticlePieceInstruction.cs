/*
 * Inspector-set settings for one burst of mesh particle pieces.
 */
using UnityEngine;
public class ParticlePieceInstruction : MonoBehaviour
{
	public Material m_material;
	public Mesh m_mesh;

	public int count;

	public float lifetime = 1f;
	public float speed = 1f;
	public float size = 1f;

	public float emissionBoxSize = 1f;
}
