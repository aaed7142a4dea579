/*
 * Moves and turns a CharacterController-driven player. startMoving and stopMoving set a target
 * velocity that Update applies each frame, and setRotation sets a target rotation that Update
 * turns toward at a rate FixedUpdate recomputes. Input directions and target rotations are offset
 * by the yaw of the object named -CameraPointPlayer, which Awake reads once. PlayerSpeed
 * multiplier events set the speed, frenzy events lock rotation, and pause events freeze both.
 */
using UnityEngine;
using System;

public class PlayerMovement : MonoBehaviour 
{
	private const float m_rotateDiffMultiplier = 0.5f;
	[SerializeField] private float movingSpeed;
	
	private bool isPaused;

	private PlayerSpeed speedController;
	private CharacterController characterController;
	/// <summary>
	/// Maximum degrees the player may turn per Update frame; it grows with the remaining angle and
	/// decays by friction. Example from rest with the target 90 degrees away: the first physics
	/// step gives 0 * 0.9 + 90 * 0.5 = 45.
	/// </summary>
	private float angleChange = 0.0f;
	private Transform m_transform;
	private GameObject moveTrail;

	public event Action startMovingEvent;
	public event Action stopMovingEvent;

	public bool canMove = true;
	public bool canRotate = true;

	public bool isMoving { get; private set; }
	public bool isRotating { get; private set; }

	private Quaternion targetRotation = Quaternion.identity;
	private Vector3 targetMovement = Vector3.zero;
	private Vector3 direction = Vector3.zero;
	private float friction = 0.9f;

	private float cameraRotation = 315f;
	
	/// <summary>
	/// Base speed shared by every instance; the PlayerSpeed multiplier scales it, e.g. 13 * 1.1 =
	/// 14.3.
	/// </summary>
	public static float defaultSpeed = 13f;

	private void Awake() 
	{
		// Requires an object named -CameraPointPlayer in the scene; GameObject.Find returns null
		// otherwise and the next line throws.
		GameObject confirmCamera = GameObject.Find("-CameraPointPlayer");
		cameraRotation = confirmCamera.transform.rotation.eulerAngles.y;
		
		m_transform = transform;
		speedController = GetComponent<PlayerSpeed>();

		// Subscribe to speed modifiers change events
		speedController.movementSpeedChange -= setSpeedMultiplier;
		speedController.movementSpeedChange += setSpeedMultiplier;
		
		// Subscribe to frenzy events
		Frenzy.FrenzyStarted -= OnFrenzyStart;
		Frenzy.FrenzyStarted += OnFrenzyStart;
		
		Frenzy.FrenzyEnded -= OnFrenzyEnd;
		Frenzy.FrenzyEnded += OnFrenzyEnd;
		
		// Subscribe to game module events
		GameModule.gamePaused -= onGamePaused;
		GameModule.gamePaused += onGamePaused;
		
		GameModule.gameResumed -= onGameResumed;
		GameModule.gameResumed += onGameResumed;

        characterController = gameObject.GetComponent<CharacterController>();

		// Aims at the current rotation so the player does not turn until a new target is set.
		refreshRotation();
	}

	private void Update() 
	{
		if(isPaused)
		{
			return;
		}
		
		// The 0.01 threshold lets turning stop once angleChange has decayed; turning still runs
		// when canMove is false.
		if (canRotate && angleChange > 0.01f) 
		{
			m_transform.rotation = Quaternion.RotateTowards(m_transform.rotation, targetRotation, angleChange);
		}

		if (!canMove)
		{
			return;
		}

		// Unscaled delta time keeps movement speed independent of Time.timeScale.
		characterController.Move(Time.unscaledDeltaTime * targetMovement);

		//this is sad, but i kind of had to do this because sometimes player will act a little goofy and move to 0,0 or there about
		if(m_transform.position.y < .001f || m_transform.position.y > .2f)
		{ 
			Vector3 v = m_transform.position;
			v.y = .1f;
			m_transform.position = v;
		}
	}

	private void FixedUpdate() 
	{
		if(isPaused)
		{
			return;
		}
		
		if (canRotate) 
		{
			float currentAngleDifference = Quaternion.Angle(targetRotation, m_transform.rotation);
			angleChange *= friction;
			angleChange += currentAngleDifference * m_rotateDiffMultiplier;
		}
	}

	private void OnDestroy()
	{
		speedController.movementSpeedChange -= setSpeedMultiplier;
		
		Frenzy.FrenzyStarted -= OnFrenzyStart;
		Frenzy.FrenzyEnded -= OnFrenzyEnd;
		
		GameModule.gamePaused -= onGamePaused;
		GameModule.gameResumed -= onGameResumed;
	}

	private void setSpeedMultiplier(float _multiplier)
	{
		// targetMovement is only rebuilt in startMoving, so a new multiplier takes effect on the
		// next startMoving call.
		movingSpeed = defaultSpeed * _multiplier;
	}

	public void startMoving(Vector3 _direction) 
	{
		this.isMoving = true;

		if (startMovingEvent != null) 
		{
			startMovingEvent();
		}

		if (!canMove)
		{
			return;
		}

		// Rotates the input about the vertical axis by the camera yaw, so input is
		// camera-relative; direction is not normalized, so its length scales the speed.
		direction = Quaternion.AngleAxis(cameraRotation, Vector3.up) * _direction; //set desired direction
		targetMovement = movingSpeed * direction; //set desired speed
	}

	public void stopMoving() 
	{
		// Returns early unless moving, so stopMovingEvent fires once per stop; handlers run while
		// isMoving is still true.
		if (!isMoving) 
		{
			return;
		}

		if (stopMovingEvent != null) 
		{
			stopMovingEvent();
		}

		this.isMoving = false;

		targetMovement = Vector3.zero; // set desired speed
	}

	public void startRotating(Vector3 _rotation) 
	{
		this.isRotating = true;
	}

	public void stopRotating() 
	{
		this.isRotating = false;
	}

	public void setPosition(Vector3 _position) 
	{
		m_transform.position = _position;
	}
	
	public void setRotationImmediately(Vector3 _rotation)
	{
		Quaternion newRotation = Quaternion.Euler(_rotation) * Quaternion.AngleAxis(cameraRotation, Vector3.up);
		m_transform.rotation = newRotation;
		targetRotation = newRotation;
	}

	public void setRotation(Vector3 _rotation) 
	{
		targetRotation = Quaternion.Euler(_rotation) * Quaternion.AngleAxis(cameraRotation, Vector3.up);
	}

	public void refreshRotation()
	{
		targetRotation = transform.rotation;
	}

	public void die() 
	{
		stopMoving();
		stopRotating();
		enabled = false;
	}
	
	private void onGamePaused()
	{
        isPaused = true;
		stopMoving();
	}
	
	private void onGameResumed()
	{
		isPaused = false;
	}

	private void OnFrenzyStart() 
	{
		canRotate = false;
	}
	
	private void OnFrenzyEnd() 
	{
		canRotate = true;
	}
}
