/*
 * Tracks an object's hit points and runs its damage and death effects. Each change goes through
 * changeHealthBy, which rejects repeat calls in the same frame and calls on dead, invulnerable or
 * empty objects, clamps the result to 0..maxHealth, fires damage effects for larger hits and calls
 * die at zero. die runs each configured AbstractDeath component, then either deactivates the
 * object (so restore can revive it) or destroys it. The setHealth methods reset both current and
 * maximum health together.
 */
using UnityEngine;

public abstract class AbstractHealth : MonoBehaviour {

	private const int MIN_DAMAGE_FOR_PARTICLES = 2;


	public bool isInvulnerable;
	public bool isAlive = true;
	public int maxHealth = 100;
	public bool disableOnDeath;
	public int currentHealth;

	public bool lastDamageTypeAllowsFrenzyBuildup {
		get;
		private set;
	}

	// simple time safegaurd to prevent hitting twice with two different methods overlapping on the same frame
	protected int lastHitFrame;
	/// <summary>
	/// True unless a hit was already recorded this frame; changeHealthBy writes lastHitFrame.
	/// </summary>
	public bool canHit(){ return lastHitFrame != Time.frameCount; }

	// effects
	[SerializeField]
	protected DamageEffect[] particles;
	[SerializeField]
	protected AbstractDeath[] deathComponents;

	// cost structure
	public HealthCategory healthCategory;

	// For Money pool offsets 
	public int valueOffsetIncrements;


	public virtual void Awake()
	{
        isAlive = true;
        currentHealth = maxHealth;
	}

	public virtual bool changeHealthBy(int _change, bool _damageTypeAllowsAddingToFrenzyBuildUpAtDeath = true)
	{
		if (!canHit()) return false;

		// The frame is recorded before the alive, invulnerable and health checks, so even a
		// rejected call blocks any second call in the same frame.
		lastHitFrame = Time.frameCount;

		if (!isAlive) return false;

        if (isInvulnerable) return false;

        if (currentHealth <= 0) return false;

		// Only written for accepted changes, so it keeps the flag of the last change that actually
		// applied.
		lastDamageTypeAllowsFrenzyBuildup = _damageTypeAllowsAddingToFrenzyBuildUpAtDeath;

		currentHealth += _change;
		// Healing is capped: 90 of 100 healed by 30 gives 100, not 120.
		currentHealth = Mathf.Clamp (currentHealth, 0, maxHealth);

		// FX
		if (_change < -MIN_DAMAGE_FOR_PARTICLES) 
		{
			// Only damage of 3 or more reaches here. Effects get the requested amount, not the
			// applied one: a 50-point hit on 10 remaining health passes 50.
			explodeParticles (Mathf.Abs(_change));
		}

        // death
        if (currentHealth <= 0)
        {
			// Health reaches zero only through this path or setHealth, so die is normally
			// triggered here.
			die ();
        }

		return true;
    }

    public virtual void healToFull()
    {        
		// Adds the missing amount, e.g. 100 minus 30 gives +70; it goes through changeHealthBy, so
		// it does nothing at zero health or after another hit this frame.
		changeHealthBy(maxHealth - currentHealth);
    }

    public virtual int getMaxHealth()
    {
		return maxHealth;
    }

    public virtual void die(bool visualOnly = false)
    {
        // Guards against running the death components twice.
        if (!isAlive) return;

        isAlive = false;

		if (deathComponents != null) 
		{
			for (int i = 0; i < deathComponents.Length; i++) 
			{
				AbstractDeath death = deathComponents [i];
				if (death != null) 
				{
					death.die (visualOnly);
				}
			}
		}

		// Deactivating keeps the object for restore; otherwise it is destroyed.
		if (disableOnDeath) 
		{
			gameObject.SetActive (false);
		} 
		else 
		{
			Destroy (gameObject);
		}

        return;
    }

    public virtual void restore()
    {
        gameObject.SetActive(true);
        currentHealth = maxHealth;
        isAlive = true;
    }

    public virtual void setHealthMultiplier(float _newHealthMultiplier)
    {
		// The cast truncates: 100 times 0.333 gives 33. The object is also set to full health.
		currentHealth = maxHealth = (int) (maxHealth * _newHealthMultiplier);

    }

    public virtual void setHealthAddition(int _newAddition)
    {
		// For example 100 plus 20 sets both maximum and current health to 120.
		currentHealth = maxHealth = maxHealth + _newAddition;
    }

    public virtual void setHealth(int _health)
    {
        currentHealth = maxHealth = _health;
    }

    public void setDamageEffects(DamageEffect[] _particles)
    {
        particles = _particles;
    }

    public void setDeathComponents(AbstractDeath[] _components)
    {
        deathComponents = _components;
    }

    protected virtual void explodeParticles(int healthChange) 
	{
		if (particles != null) 
		{
			// Runs from the last effect to the first, skipping null entries.
			for (int i = particles.Length-1; i > -1; i--) 
			{
				if (particles [i] != null) 
				{
					particles [i].execute (healthChange);
				}
			}
		}
	}

	public virtual void setInvulrable(bool _isInvulrable){
		isInvulnerable = _isInvulrable;
	}
}
