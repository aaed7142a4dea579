/*
 * A death effect that scatters pooled debris. die picks a random piece count and plays the debris
 * sound at most once per time step. The throttle is shared by every instance. It then borrows
 * pieces from PropBreakPool in one of three modes: generic UV or vertex-coloured pieces, one
 * dynamic object named pieceObjectBase, or numbered variants of that name. Each borrowed piece
 * gets an impulse from a point at the prop's x and z, at a fixed height of 5.5.
 */
using UnityEngine;
using System;

public class PropBreakEffect : AbstractDeath {

	/// <summary>
	/// Static, so the sound throttle spans all props rather than each one.
	/// </summary>
	private static float nextAllowedAudioTime;

	[SerializeField][Header("UVmapped generic particles")]
	private bool useGeneric;

	[SerializeField]
	private UvFrame.frameType m_genericColor;

	[SerializeField][Header("VertexColoreds")]
	private bool vertexColored;

	[SerializeField]
	private Color32 m_vertexColor = Color.white;

	[SerializeField][Header("Common")]
	private AudioID deprisAudio = AudioID.Debris;

	[SerializeField][Header("Instantiables")]
	private bool dynamicObject;

	public string pieceObjectBase;

	[SerializeField]
	private int m_minPieceAmount = 1;

	public int minPieceAmount { 
		get { return m_minPieceAmount; }
		set { m_minPieceAmount = value; }
	}
	[SerializeField]
	private int m_maxPieceAmount = 3;

	public int maxPieceAmount {
		get { return m_maxPieceAmount; }
		set { m_maxPieceAmount = value; }
	}


	/// <summary>
	/// Minimum gap between debris sounds, default 0.1 seconds, and changed for every instance by
	/// the setter below.
	/// </summary>
	private static float nextAllowedTimeStep = 0.1f;
	public static void setMinimumTimeForDeprisAudio(float _minTime) {
		nextAllowedTimeStep = _minTime;
	}

	public override void die(bool _visualOnly = false) {

		// The integer upper bound is exclusive: the defaults 1 and 3 yield 1 or 2 pieces.
		int pieceAmount = UnityEngine.Random.Range(m_minPieceAmount, m_maxPieceAmount);

		Vector3 playExplosionAt = new Vector3(transform.position.x,5.5f, transform.position.z);
		

		if (deprisAudio != AudioID.Default) {
			// With a sound at 10.0 and a step of 0.1, breaks up to and including 10.1 stay silent.
			if (Time.time > nextAllowedAudioTime) {
				AudioManager.playEffect(deprisAudio);
				nextAllowedAudioTime = Time.time + nextAllowedTimeStep;
			}
		}
		
		// The sound above still plays, but without a generic mode or a base name there is nothing
		// to borrow.
		if (!useGeneric && !vertexColored && (pieceObjectBase == null || pieceObjectBase == string.Empty)) {
			return;
		}

		for (int i = 0; i < pieceAmount; i++) {
			// The heading is 10 to 900 degrees around y, and the distance is 0.1 to 1; for example
			// 4.5 and 0.5 give half a unit at 45 degrees.
			Vector3 randomPosition = playExplosionAt + Quaternion.Euler(0f, UnityEngine.Random.Range(1f, 90f) * 10f, 0f) * Vector3.forward * UnityEngine.Random.Range(0.1f, 1f);

			GameObject currentDeath = null;

			if (useGeneric || vertexColored) {
				// vertexColored wins when both flags are set.
				if (vertexColored) {
					currentDeath = PropBreakPool.borrowGeneric(randomPosition, Quaternion.identity, m_vertexColor);

				} else {
					currentDeath = PropBreakPool.borrowGeneric(randomPosition, Quaternion.identity, m_genericColor);
				}
			} else if (dynamicObject) {
				// Uses the prop's own pose rather than the random offset, and is reparented under
				// the latest room.
				currentDeath = PropBreakPool.borrow(pieceObjectBase, transform.position, transform.rotation, true);

				if (currentDeath != null) {
					currentDeath.transform.parent = Room.getLatestRoom().gameObject.transform;
				}
			} else {
				// Appends 0, 1 or 2, so a base "Crate" borrows Crate0, Crate1 or Crate2.
				currentDeath = PropBreakPool.borrow(pieceObjectBase + UnityEngine.Random.Range(0, 3), randomPosition, Quaternion.identity, false);
			}

			// A null from the pool simply skips the force.
			if (currentDeath != null) {
				Rigidbody rb = currentDeath.GetComponent<Rigidbody>();

				// The impulse is 100 to 200 with a radius of 30, and an upward modifier of 2 lifts
				// the pieces.
				rb.AddExplosionForce(UnityEngine.Random.Range(100f, 200f), playExplosionAt, 30f, 2f, ForceMode.Impulse);
			}
		}
	}

	/// <summary>
	/// No check is made that _min is below _max.
	/// </summary>
	public void setPieceLimits(int _min, int _max) {
		m_minPieceAmount = _min;
		m_maxPieceAmount = _max;
	}
}
