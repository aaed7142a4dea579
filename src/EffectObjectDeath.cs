using UnityEngine;

/// <summary>
/// Using the old effect pool system for now.
/// </summary>
public class EffectObjectDeath : AbstractDeath
{
    [SerializeField]
    private string effectName;

	/// <summary>
	/// Visual-only deaths show no effect.
	/// </summary>
	public override void die (bool visualOnly)
	{
        if (visualOnly)
        {
            return;
        }

		Transform t = transform;
        EffectLibrary.getObject(effectName, t.position, t.rotation);
	}
}
