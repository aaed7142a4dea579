/*
 * Turns the emission of all its particle systems on while the wall moves and off when it stops,
 * starting off.
 */
using UnityEngine;

public class WallParticles :MonoBehaviour
{

    [SerializeField]
    private ParticleSystem[] systems;
    private ParticleSystem.EmissionModule[] emitters;

    private int maxIndex;

    void Awake()
    {
        // Each EmissionModule is a struct view onto its system, so the cached copies let start and
        // stop toggle emission directly.
        maxIndex = systems.Length-1;
        emitters = new ParticleSystem.EmissionModule[maxIndex + 1];
       for(int i = maxIndex; i > -1; i--)
        {
            emitters[i] = systems[i].emission;
        }

        WallMovement.startMovingEvent -= start;
        WallMovement.startMovingEvent += start;
        WallMovement.stopMovingEvent -= stop;
        WallMovement.stopMovingEvent += stop;

        // Emission stays disabled until the first startMovingEvent.
        stop();
    }

    void OnDestroy()
    {
        WallMovement.startMovingEvent -= start;
        WallMovement.stopMovingEvent -= stop;
    }

    void start()
    {
        for (int i = maxIndex; i > -1; i--)
        {
            emitters[i].enabled = true;
        }
    }

    void stop()
    {
        for (int i = maxIndex; i > -1; i--)
        {
            emitters[i].enabled =false;
        }
    }

}
