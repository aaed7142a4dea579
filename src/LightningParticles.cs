/*
 * Holds one shared lightning particle system, loaded from Resources by Init, which first destroys
 * any previous one. execute reactivates it, moves it and emits one or two particles with the given
 * lifetime. The object deactivates itself once the system stops playing.
 */
using UnityEngine;

public class LightningParticles : MonoBehaviour {
    private static LightningParticles emiterObject;
    private ParticleSystem m_system;
    int hiqParticles = 500;
	// Use this for initialization
	void Awake ()
	{

		m_system = GetComponent <ParticleSystem> ();
		m_system.maxParticles = hiqParticles;
	}
	
    public static void Init()
    {
        Clear();
        GameObject go = (GameObject)Instantiate(Resources.Load("EffectsDirectLoad/LightningSystem"));
        emiterObject = go.GetComponent<LightningParticles>();
    }

    public static void Clear()
    {
        if(emiterObject != null)
        {
            Destroy(emiterObject.gameObject);
        }        
    }

    public static void execute(Vector3 _position, float _lifetime)
    {
        if (emiterObject != null)
        {
            if (!emiterObject.gameObject.activeSelf)
            {
                emiterObject.gameObject.SetActive(true);
            }
            emiterObject.transform.position = _position;
            emiterObject.executeParticles(_lifetime);
        }
    }

    public void executeParticles(float _lifetime)
    {
        m_system.startLifetime = _lifetime;
        // Integer Range excludes the upper bound, so this emits 1 or 2 particles.
        m_system.Emit(Random.Range(1,3));
    }

	// Update is called once per frame
	void Update ()
	{
		// Deactivation also stops Update, which is why execute reactivates the object before
		// emitting.
		if(!m_system.isPlaying) {
			gameObject.SetActive(false);
		}
	}
}
