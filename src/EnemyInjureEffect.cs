/*
 * Base for effects that react to an EnemyHealth's damage and heal events. Awake subscribes the
 * virtual handlers and then hides the object until a subclass shows it.
 */
using UnityEngine;

public abstract class EnemyInjureEffect : MonoBehaviour
{

	[SerializeField]
	protected EnemyHealth enemyHealth;

	public virtual void Reset()
	{
		enemyHealth = gameObject.GetComponent<EnemyHealth>();
	}


	protected virtual void Awake()
	{
		enemyHealth.enemyHealed += onHealed;
		enemyHealth.damageTaken += onDamageTaken;
		// Subscribing before hiding means the handlers still run while the object is inactive.
		gameObject.SetActive(false);
	}

	protected virtual void onDamageTaken(int value)
	{

	}

	protected virtual void onHealed()
	{

	}

}
