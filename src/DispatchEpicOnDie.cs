/*
 * A death handler whose die override does nothing, whatever the visual-only flag says.
 */
using UnityEngine;

public class DispatchEpicOnDie : AbstractDeath {

	public override void die(bool _visualOnly = false) {
	}

}
