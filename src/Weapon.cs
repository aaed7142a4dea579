/*
 * Base weapon component: it holds the attack list, pushes its speed modifiers to the player's
 * PlayerSpeed and applies attack damage through per-attack damage points. BindDamagePointsToPlayer
 * must run before attacks, because it clones each attack's damage point under a helper object on
 * the player and stores the clone back into the attack. While SuperSize's bonus is active, damage
 * is multiplied by 15. OnDestroy tears down the helper objects and unsubscribes from the SuperSize
 * events.
 */
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;

public class Weapon : MonoBehaviour {
	
	[SerializeField]
	public Attack[] attacks;

	[SerializeField]
	protected float weaponMovementSpeedModifier = 1;
	[SerializeField]
	private float weaponSpeedModifier = 1;

	[SerializeField]
	protected AudioID weaponSwingAudioName;
	[SerializeField]
	protected AudioID weaponAttackHitAudioName;
	
	public AnimatorOverrideController overrideController;
	
	protected PlayerSpeed speedController;
	
	protected List<GameObject> damagePoints;

	protected bool alreadyDestroyed;

	private float damageMultiplier = 1f;
	
	private FrenzyWeaponCollideAttack frenzyCollider;

	public float weaponAttackMovementSpeed = 0.8f;

	public bool autoAdvanceToNextAttack = true;

	public bool isDestroyed
	{
		get { return alreadyDestroyed; }
	}
	
	private void Awake()
	{
		damageMultiplier = 1f; 
		frenzyCollider = GetComponentInChildren<FrenzyWeaponCollideAttack>();
	}
	
	/// <summary>
	/// Indexes into attacks with the last started attack; an index past the end allows movement.
	/// </summary>
	public bool canMove()
	{ 
		if(AnimationTests.lastStartedAttack < attacks.Length)	
		{
			return attacks[AnimationTests.lastStartedAttack].canMove;
		}
		
		return true;
	}

	protected virtual void Start()
	{
		speedController = transform.root.GetComponent<PlayerSpeed>();
		
		// Without PlayerSpeed on the root, the method stops here, so no modifiers are set, the
		// SuperSize events are not subscribed and the frenzy state is not applied.
		if(speedController == null)
		{
			return;
		}

		speedController.weaponSpeedModifier      = weaponSpeedModifier;
		speedController.weaponMoveSpeedModifier  = weaponMovementSpeedModifier;

		SuperSize.BonusSizeStarted += onSuperSize;
		SuperSize.BonusSizeEnded += onSuperSizeEnd;
		
		frenzyCollider.enableWeapon(Frenzy.isInFrenzy());
	}

	public virtual void registerButtonReleased(){}
	
	private void onSuperSize()
	{
		damageMultiplier = 15f;
	}
	
	private void onSuperSizeEnd()
	{
		damageMultiplier = 1f;
	}

	/// <summary>
	/// Every attack gets a "Helper" mount on the player, even without a damage point, scaled by the
	/// player's damage point multiplier.
	/// </summary>
	public virtual void BindDamagePointsToPlayer(PlayerCharacter _player)
	{
		damagePoints = new List<GameObject>();
		
		foreach(Attack attack in attacks)
		{
			GameObject attackMount = new GameObject("Helper");
			attackMount.transform.localEulerAngles = new Vector3(0, 0, 0);
			
			if(attack.damagePoint != null) 
			{			
				var point = GameObject.Instantiate(attack.damagePoint);
				
				point.transform.parent = attackMount.transform;
				point.setAttackAudioWeaponName(weaponAttackHitAudioName);
				
				damagePoints.Add (point.gameObject);
				// From here on, the attack refers to the clone, which is what ApplyAttack uses.
				attack.damagePoint = point;
			}
			
			attackMount.transform.localScale = Vector3.one * _player.damagePointScaleMultiplier;
			// Parenting comes before resetting the local position and rotation, so the mount sits
			// exactly at the player's origin.
			attackMount.transform.parent = _player.transform;
			
			attackMount.transform.localPosition = Vector3.zero;
			attackMount.transform.localRotation = Quaternion.identity;
		}
	}
	
	public  void Attack(int _index)
	{
		ApplyAttack(_index);
	}
	
	private  void ApplyAttack(int _index)
	{
		// Out-of-range indices use the nearest attack: index 5 with 3 attacks uses attack 2, and
		// -1 uses attack 0.
		_index = Mathf.Clamp(_index, 0, attacks.Length-1);

		var currentAttack = attacks[_index];
		
		// Damage 7 becomes 7 under the normal multiplier and 105 during SuperSize.
		var finalDamage = Mathf.RoundToInt(currentAttack.damage * damageMultiplier);
		
		// An attack without a damage point hits nothing.
		if(currentAttack.damagePoint != null)
		{
			currentAttack.damagePoint.ApplyForces(finalDamage, currentAttack.damagaFallofType);
		}
		
		// The swing sound plays whether or not the attack has a damage point.
		AudioManager.playEffect(weaponSwingAudioName);
	}
	
	/// <summary>
	/// Marks the weapon destroyed so isDestroyed can report it.
	/// </summary>
	protected virtual void OnDestroy()
	{
		alreadyDestroyed = true;
		
		if(damagePoints != null)
		{
			for(var i = 0; i < damagePoints.Count; i++)
			{
				if(damagePoints[i] != null && damagePoints[i].gameObject != null)
				{
					// Destroying the parent removes the helper mount together with its damage
					// point clone.
					Destroy(damagePoints[i].transform.parent.gameObject);
					damagePoints[i] = null;
				}
			}
		}

		SuperSize.BonusSizeStarted -= onSuperSize;
		SuperSize.BonusSizeEnded -= onSuperSizeEnd;
		
		damagePoints = null;
	}

	public void enableFrenzyAttack(bool _isEnabled)
	{
		frenzyCollider.enableWeapon(_isEnabled);
	}
}
