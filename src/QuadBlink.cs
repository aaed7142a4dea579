/*
 * Shows a blink pattern by switching point objects on and off instead of coloring particles. Start
 * returns early in low quality, which leaves current null, so Update does nothing. Reset runs in
 * the editor and collects child instructions and each point's MeshRenderer. Each frame a point's
 * object is active only while the current instruction selects it.
 */
using UnityEngine;
using System;

public class QuadBlink : MonoBehaviour {
	public Transform[] points;
	public MeshRenderer[] particles;

    int index;
    public BlinkInstruction[] instructions;
    private BlinkInstruction current;
	private void Start() {

		if (GameQuality.isUsingLowQuality)
		{
			return;
		}
		registerListeners ();
		setNext();
    }

     private void Reset() {

        instructions = gameObject.GetComponentsInChildren<BlinkInstruction>();
		particles = new MeshRenderer[points.Length];
		for (int i = 0; i < points.Length; i++) {
			particles[i] = points[i].GetComponent<MeshRenderer>();
		}
    }
 

    private void setNext() {
        // Any instruction may be chosen, including the one that just completed.
        current = instructions[UnityEngine.Random.Range(0, instructions.Length)];
        current.init(points.Length);
    }

    private void registerListeners() {
        for (int i = 0; i < instructions.Length; i++) {
            instructions[i].instructionComplete += setNext;
        }
    }

    private void updateParticles() {
       for(int i = 0; i< particles.Length; i++){
            if (current!=null && current.isSelected(i)) {
                    particles[i].gameObject.SetActive(true);
            }
            else {
                particles[i].gameObject.SetActive(false);
            }
        }
    }

    void Update() {
        if(current!=null) {            
            updateParticles();
        }
    }
}
