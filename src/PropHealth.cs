/*
 * Prop health that passes each change unchanged to the base class, allowing frenzy build-up by
 * default.
 */
using UnityEngine;

public class PropHealth : AbstractHealth
{
    public override bool changeHealthBy(int _change, bool _damageTypeAllowsAddingToFrenzyBuildUpAtDeath = true)
    {
        return base.changeHealthBy(_change, _damageTypeAllowsAddingToFrenzyBuildUpAtDeath);
    }
}
