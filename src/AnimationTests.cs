/*
 * Drives the player's Animator: it sets walk, attack, frenzy, busted and speed parameters through
 * hashed IDs, sequences combo attacks, and swaps the animator's override controller when the
 * weapon changes. The comboCheck flag is the gate shared by all paths: Attack closes it, and
 * HitEvent, onExitAttack, onFrenzyExit, switchController and changeWeaponCoroutine reopen it. A
 * weapon change asked for mid-attack is only flagged, then carried out from onExitAttack by a
 * coroutine that raises weaponChangeEvent one frame later. InitSpeedListeners must be called after
 * Awake to connect the PlayerSpeed events that feed the two speed multipliers.
 */
using UnityEngine;
using System.Collections;
using System;

public class AnimationTests : MonoBehaviour 
{
	/////////////////////////////////////////////////////////////
	#region inspector 
	[SerializeField]
	public Weapon currentWeapon;
	#endregion
	/////////////////////////////////////////////////////////////
	#region private fields 
	private int attackHash;
	/// <summary>
	/// Parameter IDs filled once by setHashes in Awake; every Animator call uses these instead of
	/// the parameter strings.
	/// </summary>
	private int walkHash;
	private int frenzyHash;
	private int speedMultiplierHash;
	private int attackSpeedHash;
	private int bustedHash;
	private int changeWeaponHash;
	private PlayerSpeed speedComponentRef;
	/// <summary>
	/// Set when a weapon change arrives during an attack; onExitAttack consumes it, and while it is
	/// set HitEvent does not reopen comboCheck.
	/// </summary>
	private bool willChangeWeapon;
	#endregion
	/////////////////////////////////////////////////////////////
	#region public fields 
	public Animator m_animator;
	public AnimationClip attack1, attack2, attack3, idle,whirlwind,walk;
	public AnimatorOverrideController       defaultOverride,alternative;
    private AnimatorOverrideController      targetController;
	/// <summary>
	/// Static, so all instances share them; HitEvent reads the Attack integer through hitHash to
	/// tell the weapon which attack landed.
	/// </summary>
	public static int hitHash, isAttackinHash,lastStartedAttack;
	public float moveSpeedMultiplier      = 1f;
	public float moveSpeedSizeMultiplier  = 1f;
	public float attackSpeedMultiplier    = 1f;
	/// <summary>
	/// Replaced by the weapon's attack count in setWeapon; Attack wraps the combo index modulo this
	/// value, so it must not be zero.
	/// </summary>
	private int attackCount = 3;
	
	/// <summary>
	/// After each hit, HitEvent sets comboAlive to Time.time plus this half second; a new Attack
	/// inside that window continues the combo.
	/// </summary>
	private float comboCoolDown = .5f;
	private bool shouldChangeController;
	private float comboAlive;
	private bool comboCheck = true;

	public event Action weaponChangeEvent;
	#endregion
	/////////////////////////////////////////////////////////////
	#region mono methods
	//-------------------------------------------
	// Use this for initialization
	//-------------------------------------------
	void Awake () 
	{
        // Replaces any inspector value; setWeapon falls back to this controller when the weapon
        // has none of its own.
        defaultOverride = (AnimatorOverrideController)Resources.Load("override");
		setHashes();
		m_animator = gameObject.GetComponentInChildren<Animator>();
		// The animator runs on real time, so it keeps playing when Time.timeScale changes, while
		// the combo window still uses scaled Time.time.
		m_animator.updateMode = AnimatorUpdateMode.UnscaledTime;
		// These static events keep this instance referenced until OnDestroy removes the same
		// handlers.
		Frenzy.FrenzyStarted += onFrenzyEnter;
		Frenzy.FrenzyEnded += onFrenzyExit;
		AttackStateController.exitAttackState += onExitAttack;
		SuperSize.BonusSizeStarted += onSuperSizeStarted;
		SuperSize.BonusSizeEnded += onSuperSizeEnded;
	}
	//-------------------------------------------
	private void setHashes()
	{
		walkHash = Animator.StringToHash("Walking");
		hitHash = Animator.StringToHash("Attack");
		frenzyHash = Animator.StringToHash("InFrenzy");
		isAttackinHash = Animator.StringToHash("IsAttacking");
		attackHash = Animator.StringToHash("StartAttack");
		speedMultiplierHash = Animator.StringToHash("moveSpeedMultiplier");
		attackSpeedHash = Animator.StringToHash("attackSpeedMultiplier");
		bustedHash = Animator.StringToHash("Busted");
		changeWeaponHash = Animator.StringToHash("WeaponChange");
	}
	//-------------------------------------------
	public void InitSpeedListeners(PlayerSpeed _speed)
	{
		this.speedComponentRef                  = _speed;
		this.speedComponentRef.movementSpeedChange        += onSpeedChanged;
		this.speedComponentRef.attackAnimationSpeedChange += onAttackSpeedChanged;
	}
	//-------------------------------------------
	private void onSpeedChanged(float newSpeed)
	{
		moveSpeedMultiplier = newSpeed;
		updateMovementSpeedMultipliers();
	}
	//-------------------------------------------
	public void requestWeaponChange()
	{
		// If no attack is playing, the change happens at once through weaponChangeEvent; otherwise
		// it waits for onExitAttack, and the WeaponChange bool tells the animator a change is
		// pending.
		bool isAttackin = m_animator.GetBool(isAttackinHash);

		if(!isAttackin)
		{
			if(weaponChangeEvent != null)
				weaponChangeEvent();
		}
		else
		{
			willChangeWeapon = true;
			m_animator.SetBool(changeWeaponHash,true);
		}
	}
	//-------------------------------------------
	public void setWeapon(Weapon _w)
	{
		currentWeapon                   = _w;

		// A weapon without an override controller compares null with the current controller, which
		// counts as new whenever a controller is assigned, so the default override gets set.
		bool isNewWeapon                = currentWeapon.overrideController != m_animator.runtimeAnimatorController;
		if(isNewWeapon)
		{
			//ターゲットコントローラ変更の状況は出ることになる
            shouldChangeController      = true;
            // Animation events stay off until switchController has put the new controller in
            // place.
            m_animator.fireEvents       = false;

			//基本コントローラを設置
			if(currentWeapon.overrideController == null)
			{
				targetController        = defaultOverride;
			}else
			{
				targetController        = _w.overrideController;
			}
            switchController();

			// Resetting lastStartedAttack means the next combo begins again at the first attack of
			// the new weapon.
			attackCount                 = _w.attacks.Length;
			lastStartedAttack           = 0;
		}
	}
	//-------------------------------------------
	private void switchController()
	{
		if (shouldChangeController)
        {
            if (m_animator == null)
            {
                return;
            }
            shouldChangeController = false;
			//コントローラを変更するの際には、animatorを一度無効にする必要がある
            m_animator.enabled = false;
            m_animator.runtimeAnimatorController = targetController;
            m_animator.enabled = true;
            m_animator.fireEvents = true;

            // Clears the pending-change flag set by requestWeaponChange and resets the combo,
            // because the old combo timing belongs to the previous controller.
            m_animator.SetBool(changeWeaponHash, false);
            comboAlive = 0f;
            comboCheck = true;
        }
	}
	//-------------------------------------------
	public void Walk()
	{
		m_animator.SetBool(walkHash,true);
	}
	//-------------------------------------------
	public void playBustedAnimation()
	{
		m_animator.SetTrigger(bustedHash);
	}
	//-------------------------------------------
	public void Stop()
	{
		m_animator.SetBool(walkHash,false);
	}
	//-------------------------------------------
	public void Attack()
	{
		// Only one press is taken until a hit or a state exit reopens comboCheck. Example:
		// autoAdvanceToNextAttack is on, a hit landed less than 0.5 s ago, lastStartedAttack is 0
		// and attackCount is 3, so startAttack is 1; with lastStartedAttack at 2, the result wraps
		// to 0.
		if (comboCheck)
		{
			int startAttack = 0;
			comboCheck = false;

			if(currentWeapon.autoAdvanceToNextAttack && comboAlive > Time.time )
			{
				comboAlive = 0f;
				startAttack = lastStartedAttack + 1;
				startAttack = startAttack % attackCount;
			}else
			{
				lastStartedAttack = 0;
			}

			m_animator.SetInteger(hitHash,startAttack);
			// The start trigger fires only when no attack is running; during an attack, the new
			// integer alone picks what plays next.
			if(!m_animator.GetBool(isAttackinHash))
			{
				m_animator.SetTrigger(attackHash);
			}
		}
	}
	//-------------------------------------------
	private void onExitAttack()
	{
		//on exit
		if (willChangeWeapon)
		{
			// Closing comboCheck blocks attacks until the coroutine has raised weaponChangeEvent,
			// and stopping other coroutines prevents two changes from running at once.
			willChangeWeapon = false;
			comboCheck = false;
			StopAllCoroutines();
			StartCoroutine(changeWeaponCoroutine());
		}else
		{
			comboCheck = true;
		}
	}
	//-------------------------------------------
	private IEnumerator changeWeaponCoroutine()
	{
		while (m_animator == null)
		{
			Debug.Log("wait for animator to be back");
			yield return null;
		}
		// Waits one frame after the attack state has exited before changing the weapon, then turns
		// off animation events that could call HitEvent on the outgoing weapon.
		yield return null;
		m_animator.fireEvents		= false;

		if(weaponChangeEvent != null)
			weaponChangeEvent();
		comboCheck				= true;
	}
	//-------------------------------------------
	#region speed
	private void updateMovementSpeedMultipliers()
	{
		// The value sent is the product of the two multipliers; for example, speed 1.5 during
		// super size gives 1.5 × 0.6667 ≈ 1.0.
		m_animator.SetFloat(speedMultiplierHash,moveSpeedMultiplier * moveSpeedSizeMultiplier);
	}
	//-------------------------------------------
	//-------------------------------------------
	protected void onSuperSizeStarted ()
	{
		// Keeps the walk animation in step with a larger body, which moves at about two thirds of
		// its normal playback rate.
		moveSpeedSizeMultiplier = 0.6667f;
		updateMovementSpeedMultipliers ();
	}
	//-------------------------------------------
	protected void onSuperSizeEnded ()
	{
		moveSpeedSizeMultiplier = 1f;
		updateMovementSpeedMultipliers ();
	}
	//-------------------------------------------
	private void onAttackSpeedChanged(float _speed)
	{
		attackSpeedMultiplier = _speed;
		updateAttackSpeedMultipliers();
	}
	//-------------------------------------------
	private void updateAttackSpeedMultipliers()
	{
		m_animator.SetFloat(attackSpeedHash,attackSpeedMultiplier);
	}
	#endregion
	//-------------------------------------------
	private void onFrenzyEnter()
	{
		m_animator.SetBool(frenzyHash,true);
	}
	//-------------------------------------------
	private void onFrenzyExit()
	{
		comboCheck = true;
		m_animator.SetBool(frenzyHash,false);
	}
	//-------------------------------------------
	public void HitEvent()
	{
		if(currentWeapon != null)
		{
			currentWeapon.Attack(m_animator.GetInteger(hitHash));
		}
		
		//get the ready for next attack, if new attack is not in action
		comboAlive = Time.time + comboCoolDown;
		if(!willChangeWeapon)
			comboCheck = true;
	}
	//-------------------------------------------
	private void OnDestroy()
	{
		// Removes every static handler added in Awake so these events do not call into a destroyed
		// object.
		StopAllCoroutines();
		Frenzy.FrenzyStarted -= onFrenzyEnter;
		Frenzy.FrenzyEnded -= onFrenzyExit;
		AttackStateController.exitAttackState -= onExitAttack;
		SuperSize.BonusSizeStarted -= onSuperSizeStarted;
		SuperSize.BonusSizeEnded -= onSuperSizeEnded;
	}
	#endregion
}
