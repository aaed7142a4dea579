/*
 * Turns its object around the world Y axis by rotateAmount degrees over duration seconds, then
 * optionally destroys itself. Each frame it tells its particle emitters to fill in their trails, R
 * restarts the spin, and on destruction the emitters are told to die.
 */
using UnityEngine;

public class TornadoEffect : MonoBehaviour
{
    public GameObject emiterObjectPrefab;

    public Vector3 axis = new Vector3( 0, 0, 1 );
    public float rotateAmount;
    public float duration = 1;
    private float angleUpdateSpeed;

    public float rotated;

    // Start is called before the first frame update
    void Start()
    {
        resetTime();
    }

    public bool autoDestruct;
    public TornadoParticlesEmiter[] particleEmiters;

    private void updateTemp()
    {
        int length = particleEmiters.Length;
        for( int i = 0; i < length; i++ )
        {
            particleEmiters[i].updateParticles();
        }
    }

    void Update()
    {
        angleUpdateSpeed = rotateAmount / duration;
        // For example, rotateAmount 360 and duration 2 give 180 degrees per second; the last frame
        // can pass rotateAmount slightly.
        float deltaTime = Time.deltaTime * angleUpdateSpeed;
        if( rotated <= rotateAmount )
        {
            rotated += deltaTime;
            Vector3 eulerNow = transform.eulerAngles;
            eulerNow.y += deltaTime;
            transform.eulerAngles = eulerNow;
        }
        else if( autoDestruct )
        {
            Destroy( gameObject );
        }

        updateTemp();

        if( Input.GetKeyDown( KeyCode.R ) )
        {
            resetTime();
        }
    }

    private void OnDestroy()
    {
        int length = particleEmiters.Length;
        for( int i = 0; i < length; i++ )
        {
            // The emitters detached themselves in Awake, so they outlive this object and remove
            // themselves once their particles are gone.
            particleEmiters[i].die();
        }
    }

    private void resetTime()
    {
        enabled = true;
        rotated = 0;
    }
}
