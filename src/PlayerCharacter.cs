/*
 * Turns calls from the controller (Move, Stop, Look, Attack) into PlayerMovement and
 * AnimationTests calls, and reacts to global events: super size, frenzy, super weapon mode, attack
 * state enter and exit, and player death. Weapon swaps always go through
 * animations.requestWeaponChange, which calls setWeapon back through weaponChangeEvent either at
 * once or after the current attack finishes. Auto-attack, a saved option under "ctrloption",
 * repeats Attack from a coroutine while the character moves. Once fallOver sets isBusted, Move and
 * Attack are ignored.
 */
using System;
using System.Collections;
using UnityEngine;

public class PlayerCharacter : MonoBehaviour
{
	#region event
	public event Action attackEvent;
	public event Action attackButtonReleaseEvent;
	#endregion
	#region constant
	private const string SAVE_KEY_AUTOATTACK = "ctrloption";
	#endregion
	#region public properties
	public static Transform		playerTransform;
	public float				damagePointScaleMultiplier = 1f;
	/// <summary>
	/// The getter creates the container on first read; the setter uses it directly, so it depends
	/// on a prior read.
	/// </summary>
	public static bool			isAutoAttackEnabled
	{
		get
		{
			if (autoAttackOptions == null)
			{
				autoAttackOptions					= DataContainer.create<CharacterDataContainer>(SAVE_KEY_AUTOATTACK);
			}
			return autoAttackOptions.isAutoAttackEnabled;
		}
		set
		{
			autoAttackOptions.isAutoAttackEnabled	= value; 
			autoAttackOptions.save();
		}
	}
	#endregion
	#region variables
	private PlayerMovement				movement;
	private Weapon						currentWeapon;
	private PlayerWeaponSelector		weaponSelector;
	private AnimationTests				animations;
	private Hashtable					tweenLargeArgs;
	private Hashtable					tweenSmallArgs;
	private ToggleTrailRenderer			trail;
	private Coroutine					attackForeverCoroutine;
	private static CharacterDataContainer autoAttackOptions;
	#endregion
	#region variables
	private GameObject					scaleRoot;
	private bool						isBusted;
	#endregion
	#region mono metho
	//------------------------------------------------------------
	private void Awake()
    {
		// Static, so the last character to wake wins; OnDestroy clears it only if it still points
		// at this transform.
		playerTransform						= transform;

		tweenLargeArgs						= new Hashtable();
		tweenSmallArgs						= new Hashtable();
		// Target scales are for scaleRoot, whose local scale is one under this transform: 1.5 times
		// larger and back to normal.
		tweenLargeArgs.Add("scale",			Vector3.one * 1.5f);
		tweenSmallArgs.Add("scale",			Vector3.one);
		tweenLargeArgs.Add("ignoretimescale",true);
		tweenSmallArgs.Add("ignoretimescale",true);
		tweenLargeArgs.Add("time",			1f);
		tweenSmallArgs.Add("time",			.7f);
		tweenLargeArgs.Add("easetype",		iTween.EaseType.easeInOutQuad);
		tweenSmallArgs.Add("easetype",		iTween.EaseType.easeInOutQuad);
		// Both tweens share one name, so the grow and shrink tweens work as a single named tween
		// on scaleRoot.
		tweenLargeArgs.Add("name",			"sizeTween");
		tweenSmallArgs.Add("name",			"sizeTween");

		weaponSelector						= GetComponentInChildren < PlayerWeaponSelector > ();
		animations							= GetComponentInChildren < AnimationTests > ();
		movement							= GetComponent<PlayerMovement>();
		// AnimationTests.Awake has already run, since Awake runs on each component while this one
		// looks them up.
		animations.InitSpeedListeners(GetComponent<PlayerSpeed>());
		animations.weaponChangeEvent		+= setWeapon;
		gameObject.AddComponent < SpeedEffect > ();
		SuperSize.BonusSizeStarted			+= onSuperSize;
		SuperSize.BonusSizeEnded			+= onsuperSizeEnded;
		AttackStateController.enterAttackStateMachine += onAttackStatesEnter;
		AttackStateController.exitAttackState += onAttackStatesExit;
		// Removing before adding ensures setSpecifiedWeapon is subscribed only once.
		WeaponManager.weaponSelectedEvent	-= setSpecifiedWeapon;
		WeaponManager.weaponSelectedEvent	+= setSpecifiedWeapon;

		EventManager.StartListening(ValvorioEvent.PlayerDeath, fallOver);
		// Runs after the child component lookups; moving the children under scaleRoot keeps them
		// below this object, so those references stay valid.
		reCreateHierarchy();
	}
	//------------------------------------------------------------
	private void reCreateHierarchy()
	{
		// scaleRoot starts at the scene root with this transform's pose and scale, takes every
		// child (GetChild(0) until none remain, because each reparent removes it from the list),
		// and is then parented back here.
		scaleRoot							= new GameObject("scaleRoot");
		scaleRoot.transform.position		= transform.position;
		scaleRoot.transform.rotation		= transform.rotation;
		scaleRoot.transform.localScale		= transform.localScale;
		while(transform.childCount > 0)
		{
			transform.GetChild(0).parent	= scaleRoot.transform;
		}
		scaleRoot.transform.parent			= transform;
	}
	//------------------------------------------------------------
	private void onSuperSize()
	{
		// Stopping first keeps a running shrink tween from competing with the new grow tween on
		// the same object.
		iTween.Stop(scaleRoot);
		iTween.ScaleTo(scaleRoot, tweenLargeArgs);
	}
	//------------------------------------------------------------
	private void onsuperSizeEnded()
	{
		// The shrink tween starts only while this object is still active.
		if(gameObject != null && gameObject.activeSelf)
		{
			iTween.Stop(scaleRoot);
			iTween.ScaleTo(scaleRoot, tweenSmallArgs);
		}
	}
	//------------------------------------------------------------
	private void Start()
	{
		Frenzy.FrenzyStarted					+= onFrenzyEnter;
		Frenzy.FrenzyEnded						+= onFrenzyEnd;
		// setSpecifiedWeapon takes a WeaponID from the super weapon event; stopSuperWeaponMode
		// later restores the weapon chosen in WeaponManager.
		PowerupSuperWeapon.modeStartedEvent		+= setSpecifiedWeapon;
		PowerupSuperWeapon.modeEndedEvent		+= stopSuperWeaponMode;
	}
	//------------------------------------------------------------
	private void OnDestroy()
	{
		if(playerTransform == transform)
		{
			playerTransform = null;
		}
		EventManager.StopListening(ValvorioEvent.PlayerDeath, fallOver);
		// Ends the auto-attack coroutine and removes every handler, so static events do not call
		// into a destroyed character.
		stopAutoAttack();
		iTween.Stop(gameObject);

		Frenzy.FrenzyStarted					-= onFrenzyEnter;
		Frenzy.FrenzyEnded						-= onFrenzyEnd;
		PowerupSuperWeapon.modeStartedEvent		-= setSpecifiedWeapon;
		PowerupSuperWeapon.modeEndedEvent		-= stopSuperWeaponMode;
		
		SuperSize.BonusSizeStarted				-= onSuperSize;
		SuperSize.BonusSizeEnded				-= onsuperSizeEnded;
		AttackStateController.enterAttackStateMachine -= onAttackStatesEnter;
		AttackStateController.exitAttackState	-= onAttackStatesExit;
		animations.weaponChangeEvent			-= setWeapon;
		WeaponManager.weaponSelectedEvent		-= setSpecifiedWeapon;
	}
	#endregion
	#region public methods

	#region weapon management
	//------------------------------------------------------------
	public void setSpecifiedWeapon(WeaponID _weapon)
	{
		weaponSelector.weaponID = _weapon;
		changeWeapon();
	}
	//------------------------------------------------------------
	private void stopSuperWeaponMode()
	{
		weaponSelector.weaponID = WeaponManager.selectedWeapon;
		changeWeapon();
	}
	//------------------------------------------------------------
	private void changeWeapon()
	{
		// Goes through AnimationTests so a change is delayed until any running attack ends.
		animations.requestWeaponChange();
	}
	//------------------------------------------------------------
	private void setWeapon()
	{
		RemoveWeapon();
		// The order matters: the old weapon is removed and the new one added before AnimationTests
		// gets it, then the movement penalty and trail come from it.
		currentWeapon					= weaponSelector.addWeapon();
		currentWeapon.BindDamagePointsToPlayer(this);
		attackButtonReleaseEvent		+= currentWeapon.registerButtonReleased;
		Weapon[] cachedWeapons			= GetComponentsInChildren < Weapon > ();
		// Searches children from the last one and keeps the last weapon not marked isDestroyed; if
		// every one is marked, currentWeapon ends as the first in the array.
		for (int loop = cachedWeapons.Length -1; loop > -1; loop --)
		{
			currentWeapon				= cachedWeapons[loop];
			if(!currentWeapon.isDestroyed)
				break;
		}
		animations.setWeapon(currentWeapon);
		PlayerSpeed.weaponMovementPenaltySpeed	= currentWeapon.weaponAttackMovementSpeed;
		// The trail may be null; toggleTrail and onAttackStatesEnter check for that.
		trail							= currentWeapon.GetComponentInChildren < ToggleTrailRenderer > ();
	}
	//------------------------------------------------------------
	public void RemoveWeapon()
	{
		if(currentWeapon != null)
		{
			trail						= null;
			// Unsubscribes before the weapon is destroyed and currentWeapon cleared, so the
			// release event no longer calls it.
			attackButtonReleaseEvent		-= currentWeapon.registerButtonReleased;
			Destroy(currentWeapon);
			currentWeapon				= null;
		}
	}
	#endregion
    //------------------------------------------------------------
	public void Attack()
	{
		if(isBusted)
			return;
		// AnimationTests may ignore the press while its combo gate is closed, but attackEvent is
		// raised on every call while not busted.
		animations.Attack();
		
		if(attackEvent != null)
			attackEvent();
	}
	//------------------------------------------------------------
	private void fallOver()
	{
		if(isBusted)
			return;
		// Stop runs before isBusted is set so the walk animation is cleared; Stop skips that step
		// once busted. This method also unsubscribes itself, so a second death event does nothing.
		Stop();
		EventManager.StopListening(ValvorioEvent.PlayerDeath, fallOver);
		stopAutoAttack();
		isBusted						= true;
		animations.playBustedAnimation();
	}
	//------------------------------------------------------------
	private void onAttackStatesEnter()
	{
		if(trail != null)
		{
			toggleTrail(trail.enabledOnAttack);
		}
		// Whether the character can move during the attack depends on the weapon, so currentWeapon
		// must be set by now.
		movement.canMove				= currentWeapon.canMove();
	}
	//------------------------------------------------------------
	private void onAttackStatesExit()
	{
		toggleTrail(false);
		movement.canMove				= true;
	}
	//------------------------------------------------------------
	private IEnumerator attackForever()
	{
		// Attacks at fixed intervals while moving, and clears the handle when movement stops so
		// startAutoAttack can start a new loop.
		while (movement.isMoving)
		{
			Attack();
			yield return ValvorioYielders.waitSecondsMini;
		}
		attackForeverCoroutine			= null;
	}
	//------------------------------------------------------------
	public void Move(Vector3 _direction)
	{
		if(isBusted)
			return;
		movement.startMoving(_direction);
		animations.Walk();
		// Starts auto-attack on each move; startAutoAttack keeps only one loop running.
		startAutoAttack();
	}
	//------------------------------------------------------------
	public void Stop()
	{
		stopAutoAttack();
		movement.stopMoving();
		// Movement and auto-attack stop even after death, but the walk animation is cleared only
		// while not busted.
		if(isBusted)
			return;
		animations.Stop();
	}
	//------------------------------------------------------------
	public void Look(Vector3 _rotation)
	{
		movement.setRotation(_rotation);
	}
	#endregion
	#region private methods
	//------------------------------------------------------------
	private void toggleTrail(bool _toggle)
	{
		if(trail != null)
		{
			trail.toggleTrailRenderer(_toggle);
		}
	}
	//------------------------------------------------------------
	#region frenzy methods
	private void onFrenzyEnter()
	{
		// Frenzy stops auto-attack, turns the trail on, lets the character move and locks its
		// rotation.
		stopAutoAttack();
		toggleTrail(true);
		currentWeapon.enableFrenzyAttack(true);
		movement.canMove		= true;
		movement.canRotate		= false;
	}
	//------------------------------------------------------------
	private void onFrenzyEnd()
	{
		toggleTrail(false);
		currentWeapon.enableFrenzyAttack(false);
		// Only rotation is restored here; canMove was already set to true on frenzy entry.
		movement.canRotate		= true;
	}
	#endregion

	#region attack forever
	private void startAutoAttack()
	{
		// The saved option is read on each call, so toggling it takes effect at the next Move.
		if(!isAutoAttackEnabled)
			return;
		if(attackForeverCoroutine == null)
			attackForeverCoroutine = StartCoroutine(attackForever());
	}
	//--------------------------------------
	private void stopAutoAttack()
	{
		if(attackForeverCoroutine != null)
		{
			// Nulling the handle lets startAutoAttack start a fresh coroutine later.
			StopCoroutine(attackForeverCoroutine);
			attackForeverCoroutine = null;
		}
	}
	#endregion
	#endregion
}
