/*
 * Enemy health that also tracks stun and reports kills. While the player is in frenzy or star
 * mode, any hit kills outright. Each hit marks the enemy as harmed and starts a stun of 1 to 5
 * seconds. restoreHealth must be called every frame to run the stun timer out, and it raises
 * enemyHealed, which clears the stun. A real death raises the static kill event, which RoundStats
 * counts.
 */
using UnityEngine;
using System;

public class EnemyHealth : AbstractHealth
{
    public bool harmed;

    private float stunDuration;
    private float stunElapsed;

    public static event System.Action enemyKilledByPlayerEvent;

    public event System.Action<int> damageTaken;
    public event System.Action enemyHealed;

    public override void Awake()
    {
        enemyHealed += onHeal;
        base.Awake();
    }

    public override bool changeHealthBy(int _change, bool _damageTypeAllowsAddingToFrenzyBuildUpAtDeath)
    {
        // Subtracting maxHealth makes any zero or negative change bring health to zero.
        if (Frenzy.isInFrenzy() || PowerupStarmode.isEnabled)
        {
            _change += -maxHealth;
        }
        float absChange = Mathf.Abs(_change);

        if (!harmed)
        {
            // Only the first hit adds to the stun: 300 damage gives 0.3 seconds, which the clamp
            // raises to 1. Later hits only reset the timer.
            stunDuration += absChange / 1000;
        }
        stunElapsed = 0;

        stunDuration = Mathf.Clamp(stunDuration, 1, 5);

        harmed = true;

        // Listeners get the adjusted change even if the base class then rejects it.
        if (damageTaken != null)
        {
            damageTaken(_change);
        }

        base.changeHealthBy(_change, _damageTypeAllowsAddingToFrenzyBuildUpAtDeath);

        // Returns true whether or not the base class applied the change.
        return true;
    }

    private void onHeal()
    {
        harmed = false;
        stunDuration = 0;
        stunElapsed = 0;
    }

    public void restoreHealth()
    {
        if (harmed)
        {
            // Does not change currentHealth; it only ends the harmed state once the stun time has
            // passed.
            stunElapsed += Time.deltaTime;
            if (stunElapsed > stunDuration)
            {
                enemyHealed();
            }
        }
    }

    public override void die(bool _visualOnly = false)
    {
        if (!_visualOnly && enemyKilledByPlayerEvent != null)
        {
            enemyKilledByPlayerEvent();
        }

        base.die(_visualOnly);
    }
}
