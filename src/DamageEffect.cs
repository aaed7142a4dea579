/*
 * Base damage hook that AbstractHealth runs; the default does nothing.
 */
using UnityEngine;

public abstract class DamageEffect : MonoBehaviour 
{
    public virtual void execute(int healthChange)
    {

    }
}
