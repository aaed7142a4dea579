/*
 * In Awake, deactivates every target when the running platform is missing from allowedPlatforms; a
 * null or empty list or target array leaves everything untouched.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public class EnabledOnPlatform : MonoBehaviour {
	
	public GameObject[] targets;
	public List<RuntimePlatform> allowedPlatforms;

	// Use this for initialization
	void Awake () {
		if (allowedPlatforms == null || allowedPlatforms.Count <1 || targets == null || targets.Length <1) return;
		if (!allowedPlatforms.Contains(Application.platform)){
				for (int i = targets.Length-1; i> -1; i--){
				targets[i].SetActive(false);
			}
		}
	}
}
