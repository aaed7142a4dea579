/*
 * Drives blink patterns over a set of points. Each BlinkInstruction advances inside isSelected,
 * which ParticleBlink and QuadBlink call once per point every frame. When a pattern finishes it
 * raises instructionComplete, and the owner picks a random instruction and re-inits it.
 * PingPongInstruction moves one lit point back and forth, RightToLeftinstruction sweeps one lit
 * point in a random direction, and BlinkAll toggles every point together. ParticleBlink turns
 * selected particles to the on color and fades the rest toward off.
 */
using UnityEngine;
using System;

public class BlinkInstruction : MonoBehaviour {

    public event Action instructionComplete;

    /// <summary>
    /// Number of points, set by init; subclasses map their step count into this range.
    /// </summary>
    protected int pointLength;

    public virtual void init(int points) {
        pointLength = points;
    }

    /// <summary>
    /// Called for every point each frame; subclasses also advance their timed step here.
    /// </summary>
    public virtual bool isSelected(int index) {
        return false;
    }

    protected void signalCompelete() {
        if(instructionComplete!=null) {
            instructionComplete();
        }
    }
}

public class PingPongInstruction : BlinkInstruction {

    private int currentIndex;
    private int elapsed;
    private int maxSteps;
    private int iterations = 2;
    private float stepDelay = 0.1f;
    private float nextUpdate;

    public override void init(int points)
    {
        // Two passes per iteration: with 5 points and 2 iterations, the pattern ends after 20
        // steps.
        maxSteps = points * 2 * iterations;
        elapsed = 0;
        // -1 matches no index, so nothing is lit before the first step.
        currentIndex = -1;
        // Waits a random 1 to 2 seconds before the first step.
        nextUpdate = Time.time + UnityEngine.Random.Range (1f, 2f);
        base.init(points);
    }

    public override bool isSelected(int index)
    {
        stepUpdate();

        return currentIndex == index;
    }

    private void stepUpdate() {
        if(Time.time > nextUpdate) {
            nextUpdate = Time.time + stepDelay;
            elapsed++;
            currentIndex = ValvorioMath.pingPong(elapsed,pointLength);
        }

        // Checked on every call, so completion is signalled repeatedly until init resets elapsed.
        if(elapsed == maxSteps) {
            currentIndex = -1;
            signalCompelete();
        }
    }
}

public class RightToLeftinstruction : BlinkInstruction {
	
	private int currentIndex;
	private int elapsed;
	private int maxSteps;
	private int iterations = 2;
    public bool leftToRight;
    private float stepDelay = 0.1f;
    private float nextUpdate;

    public override void init(int points)
    {
        maxSteps = points * 2 * iterations;
        elapsed = 0;
        currentIndex = -1;
        nextUpdate = Time.time + UnityEngine.Random.Range (1f, 2f);
        // Integer Range(0,2) returns 0 or 1, so each direction has an even chance per init.
        leftToRight = UnityEngine.Random.Range (0, 2) > 0;
        base.init(points);
    }

    public override bool isSelected(int index)
    {
        stepUpdate();
        return currentIndex == index;
    }

    private void stepUpdate() {
        if(Time.time > nextUpdate) {
            nextUpdate = Time.time + stepDelay;

            if(leftToRight) {
                elapsed ++;
                // With 4 points, elapsed 1, 2, 3, 4, 5 lights indices 1, 2, 3, 0, 1.
                currentIndex = elapsed % pointLength;
            }
            else {
                elapsed ++;
                // Mirrors the sweep: with 4 points, elapsed 1, 2, 3, 4 lights indices 2, 1, 0, 3.
                currentIndex = pointLength - 1 - (elapsed % pointLength);
            }
        }

        if(elapsed == maxSteps) {
            currentIndex = -1;
            signalCompelete();
        }
    }
}


public class BlinkAll : BlinkInstruction {

    private int numBlinks = 5;
    public bool isOn;
    private int blinkCount;
    private int maxSteps;
    private float nextUpdate;
    private float stepDelay = 0.5f;

    public override void init(int points)
    {
        isOn = false;
        blinkCount = 0;
       
        // Five on/off pairs make ten toggles, 0.5 seconds apart.
        maxSteps = numBlinks * 2;

        base.init(points);
    }

    public override bool isSelected(int index)
    {
        stepUpdate();

        // Every index gets the same answer, so all points blink together.
        return isOn;
    }

    private void stepUpdate() {
        if(Time.time > nextUpdate) {
            nextUpdate = Time.time + stepDelay;

            blinkCount ++;
            isOn = !isOn;
        }

        // Keeps signalling until init resets blinkCount.
        if(blinkCount == maxSteps) {
            signalCompelete();
        }
    }
}

/// <summary>
/// Keeps one particle per point in an array that it edits and writes back to the system every
/// frame.
/// </summary>
public class ParticleBlink : MonoBehaviour {
	public Transform[] points;
	public ParticleSystem m_particles;
    public Color32 off;
    public Color32 on;

    int index;
    public BlinkInstruction[] instructions;
    private BlinkInstruction current;

    private ParticleSystem.Particle[] particles;

	private void Reset ()
	{
        instructions = gameObject.GetComponentsInChildren<BlinkInstruction>();
	}
    // Use this for initialization
    void Start()
    {
        createPoints();
        registerListeners();
        setNext();
    }

    private void setNext() {
        // Integer Range excludes the upper bound, so any instruction can be chosen, including the
        // one that just finished; an empty array fails here.
        current = instructions[UnityEngine.Random.Range(0, instructions.Length)];
        current.init(points.Length);
    }

    private void registerListeners() {
        for (int i = 0; i < instructions.Length; i++)
        {
            instructions[i].instructionComplete += setNext;
        }
    }

    private void createPoints() {
		particles = new ParticleSystem.Particle[points.Length];
        //initial setup
        for(int i = 0; i<particles.Length; i++) {
            // Particle is a struct, so it is copied out, edited and stored back.
            var p =particles[i];
			p.startColor = off;
			p.startSize = 0.8f;
			p.position = points[i].localPosition;
            particles[i] = p;
        }
    }

    private void updateParticles() {
        for(int i = 0; i<particles.Length; i++) {
			if (current != null && current.isSelected(i))
            {
				particles[i].startColor = on;
            }
            else
            {
				// Unselected points ease toward off: at 60 fps each frame moves about 13% of the
				// way (8 × 1/60).
				particles[i].startColor = Color32.Lerp ( particles[i].GetCurrentColor(m_particles), off, Time.deltaTime*8);
            }
        }

    }
    void Update() {
		updateParticles ();
		// Writes the edited array back to the particle system every frame.
		m_particles.SetParticles(particles, particles.Length);
	}
}
