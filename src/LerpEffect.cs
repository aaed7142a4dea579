using UnityEngine;

/// <summary>
/// Moves moveTransform back and forth along the points, one segment per 1/speed seconds.
/// </summary>
public class LerpEffect : MonoBehaviour {

    /// <summary>
    /// The points.
    /// </summary>
	public Transform[] points;
    /// <summary>
    /// The lerp value.
    /// </summary>
    public float lerpValue;
    /// <summary>
    /// The move transform.
    /// </summary>
    public Transform moveTransform;
    /// <summary>
    /// The index of the start.
    /// </summary>
    public int startIndex;
    /// <summary>
    /// The speed.
    /// </summary>
    public float speed = 1.0f;
    /// <summary>
    /// The index of the next.
    /// </summary>
	int nextIndex = 2;
    /// <summary>
    /// The index of the current.
    /// </summary>
	int currentIndex = 1;
    /// <summary>
    /// The step count.
    /// </summary>
	int stepCount = 2;

	// Use this for initialization
	void Start () 
	{
		//early initialization
		currentIndex = startIndex;
		// startIndex + 1 must be inside points, so startIndex can be at most Length - 2.
		nextIndex = startIndex + 1;
		stepCount = nextIndex;
	}
	
	// Update is called once per frame
	void Update () 
	{
		lerp();
	}

    /// <summary>
    /// Lerp this instance.
    /// </summary>
	void lerp()
	{
		// lerpValue may pass 1 on the last frame of a segment before it resets.
		lerpValue += Time.deltaTime*speed;
		lerpPosition();
		lerpRotation();
		
		
		if(lerpValue >= 1)
		{
			updateIndex();
			lerpValue = 0;
		}
	}

    /// <summary>
    /// Lerps the position.
    /// </summary>
	void lerpPosition()
	{
		moveTransform.localPosition = Vector3.Lerp(points[currentIndex].localPosition, points[nextIndex].localPosition, lerpValue);
	}

    /// <summary>
    /// Lerps the rotation.
    /// </summary>
	void lerpRotation()
	{
		moveTransform.localRotation = Quaternion.Lerp(points[currentIndex].localRotation, points[nextIndex].localRotation, lerpValue);
	}

    /// <summary>
    /// Updates the index.
    /// </summary>
	void updateIndex()
	{
		currentIndex = nextIndex;
		stepCount ++;
		// pingPong folds the growing count into 0..Length-1, so the walk turns back at each end.
		nextIndex = ValvorioMath.pingPong(stepCount,points.Length -1);
	}
}
