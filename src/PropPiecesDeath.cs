/*
 * Breaks a prop into pre-placed pieces. die throttles the debris sound through statics shared by
 * all instances and borrows one pooled object at each DeathPiece's pose. It pushes each piece away
 * from the prop's centre and requests a coin unless the death is visual only.
 */
using UnityEngine;

public class PropPiecesDeath : AbstractDeath {

	[SerializeField]
	private DeathPiece[] pieces;
	
	public float radius = 3f;
	public float force = 100f;

	private static float nextAllowedAudioTime;

	[SerializeField]
	private AudioID deprisAudio = AudioID.Debris;

	private static float nextAllowedTimeStep = 0.1f;

	public override void die(bool _visualOnly = false) {

		if (deprisAudio != AudioID.Default) {
			if (Time.time > nextAllowedAudioTime) {
				AudioManager.playEffect(deprisAudio);
				nextAllowedAudioTime = Time.time + nextAllowedTimeStep;
			}
		}


		int pieceAmount = pieces.Length;
		if (GameQuality.isUsingLowQuality) {
			// Rounds up: 5 pieces become 3 and 1 stays 1, and the earliest pieces in array order
			// are kept.
			pieceAmount = Mathf.CeilToInt(pieceAmount/2f);
		}
		
		for (int i = 0; i < pieceAmount; i++) {
			GameObject piece = null;
			DeathPiece currentDeath = pieces[i];
			// The pool key is DeathPiece.piece, which defaults to that object's name.
			piece = PropBreakPool.borrow(currentDeath.piece, currentDeath.transform.position, currentDeath.transform.rotation, false);

			if (piece != null) {
				Rigidbody rb = piece.GetComponent<Rigidbody>();
				// Uses the serialized force and radius, with a fixed upward modifier of 0.5.
				rb.AddExplosionForce(force, transform.position, radius, 0.5F, ForceMode.Impulse);
			} else {
				Debug.Log("break not found "+currentDeath.piece);
			}

		}

		if (!_visualOnly) {
			SpawnCoin(transform.position);
		}
	}

	private void SpawnCoin(Vector3 defaultPosition) {
		CoinManager.requestCoinSpawn(gameObject);
	}

}
