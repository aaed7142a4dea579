/*
 * Shakes its GameObject's rotation with iTween while the wall moves, starting on startMovingEvent
 * and stopping on stopMovingEvent.
 */
using UnityEngine;
using System.Collections;

public class ShakeObject : MonoBehaviour {
	void Start()
	{
		// Removing before adding means each handler is registered at most once.
		WallMovement.startMovingEvent -= shake;
		WallMovement.startMovingEvent += shake;
		WallMovement.stopMovingEvent -= stop;
		WallMovement.stopMovingEvent += stop;
	}

	void OnDestroy()
	{
		WallMovement.startMovingEvent -= shake;
		WallMovement.stopMovingEvent -= stop;
	}


	void shake()
	{
		Hashtable args = new Hashtable ();
		args.Add ("x", 1.0f);
		args.Add ("y", 0.0f);
		args.Add ("z", 0.0f);
		args.Add ("looptype", iTween.LoopType.pingPong);
		// A random duration and a short random delay keep several shaking objects out of sync.
		args.Add ("time", Random.Range (3.0f, 6.0f));
		args.Add ("delay", Random.Range (0.0f, 0.1f));
		args.Add ("space", Space.World);
		args.Add ("ignoretimescale", false);
		iTween.ShakeRotation (this.gameObject, args);
	}

	void stop()
	{
		iTween.Stop (this.gameObject);
	}
}
