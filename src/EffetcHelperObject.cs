/*
 * Holds only the deathStyle enum, whose values skip 4.
 */
using UnityEngine;

public class EffetcHelperObject : MonoBehaviour {

	public enum deathStyle
	{
		smokyDeath= 0,
		explosiveDeath = 1,
		particleDeath = 2,
		propBreakEffect = 3,
		paperDeath = 5,
		pieceDeath = 6,
	}

}
