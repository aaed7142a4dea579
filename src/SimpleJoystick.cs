/*
 * Virtual joystick for an orthographic camera. A base sits near the bottom-left of the view, and a
 * knob moves toward the touch that holds it, clamped to a fixed radius. Each Update claims or
 * follows a touch on the collider, then reports the knob offset, divided by internalMaxDistance,
 * through joystickMove. Pressed and released events bracket each hold and drive a
 * SpriteColorFlash. setLocked turns input off through the collider, and createController builds
 * instances from a Resources prefab.
 */
using System;
using UnityEngine;

public class SimpleJoystick : MonoBehaviour
{



	public event Action joystickPressed;
	public event Action joystickReleased;
	/// <summary>
	/// Carries the knob offset in local units divided by internalMaxDistance, and fires only while
	/// a hold is active.
	/// </summary>
	public event Action<Vector3> joystickMove;
	/// <summary>
	/// Shared by all instances; loadPrefab fills it on first use.
	/// </summary>
	private static GameObject prefab;
	[SerializeField]
	private Camera castCamera;
	[SerializeField]
	private Sprite sprite;
	/// <summary>
	/// True while a touch holds the joystick. It decides whether the knob follows that touch and
	/// whether joystickMove fires.
	/// </summary>
	private Boolean controlledByUser = false;
	/// <summary>
	/// Touch is a struct, so this copy is refreshed each frame by matching fingerId against the
	/// current touches.
	/// </summary>
	private Touch controllerTouch;
	[SerializeField]
	private Transform visualTransform;
	[SerializeField]
	private SpriteColorFlash flashColor;
	private float worldHeight;
	private float wordlWidth;
	private float controllerSize = 1;
	/// <summary>
	/// Radius the knob may move from the base, set to 35% of the sprite width.
	/// </summary>
	private float maxControllerMoveDistance;
	private Vector3 relativePosition;
	/// <summary>
	/// Local y of the clamped offset toward the screen's top-left corner, close to
	/// maxControllerMoveDistance. Dividing by it scales joystickMove output to roughly unit length.
	/// </summary>
	private float internalMaxDistance;
	/// <summary>
	/// Inset of the base from the bottom-left corner, in multiples of the sprite width.
	/// </summary>
	[SerializeField]
	private Vector2 distanceFromScreenBorderMultiplier = Vector2.one;
	private AttentionBouncer attention;
	/// <summary>
	/// Touches must hit this collider to start a hold; disabling it locks the joystick.
	/// </summary>
	[SerializeField]
	private Collider2D m_collider;
	void Awake()
	{
		// Any inspector camera is replaced by Camera.main, and Start's size math needs it to be
		// orthographic.
		castCamera = Camera.main;
		if (UIDevOptions.isUIHidden)
		{
			visualTransform.gameObject.SetActive(false);
		}

	}
	void Start()
	{
		joystickPressed += flashColor.onPressed;
		joystickReleased += flashColor.onReleased;
		// The knob's own sprite replaces the assigned one, and its width sets every size below.
		sprite = visualTransform.GetComponent<SpriteRenderer>().sprite;
		// Longest screen side over shortest, so the width below treats the screen as landscape.
		// Example: 1920x1080 gives 1.78, and with orthographicSize 5 the view is 10 high and about
		// 17.8 wide.
		float aspectRatio = Mathf.Max(Screen.width, Screen.height) / (float)Mathf.Min(Screen.width, Screen.height);
		worldHeight = castCamera.orthographicSize * 2;
		wordlWidth = worldHeight * aspectRatio;
		controllerSize = sprite.bounds.size.x;
		maxControllerMoveDistance = controllerSize * 0.35f;
		// Assumes a view centred on the world origin. Example: a 17.8x10 view, a sprite 2 wide and
		// multipliers of 1 put the base at (-6.9, -3, 0).
		transform.position = new Vector3(-wordlWidth / 2 + (controllerSize * distanceFromScreenBorderMultiplier.x), -worldHeight / 2 + (controllerSize * distanceFromScreenBorderMultiplier.y), 0);
		visualTransform.position = transform.position;
		// Must run after the base is placed, because it measures from that position.
		calculateMaxDistance();
	}
	void calculateMaxDistance()
	{
		internalMaxDistance = transform.InverseTransformPoint(transform.position + getVisualPosition(Vector3.up * Screen.height)).y;
	}

	void updatePositionFromTouch()
	{
		// While locked, the knob stays where setLocked put it and no events are sent.
		if (!m_collider.enabled)
			return;
		if (!controlledByUser)
		{
			// The first touch that lands on the collider claims the joystick; later touches are
			// ignored until it is released.
			for (int i = 0; i < Input.touchCount; i++)
			{
				if (raycastposition(Input.touches[i].position))
				{
					dispatchJoystickPressed();
					controlledByUser = true;
					controllerTouch = Input.touches[i];
					break;
				}
			}
		}
		else
		{
			Boolean contain = false;
			// If the held finger is no longer in the touch list, the hold ends as though it had
			// been released.
			for (int i = 0; i < Input.touchCount; i++)
			{
				if (controllerTouch.fingerId == Input.touches[i].fingerId)
				{
					controllerTouch = Input.touches[i];
					contain = true;
					break;
				}
			}
			if (contain)
			{
				if (controllerTouch.phase == TouchPhase.Ended)
				{
					dispatchJoystickReleased();
					controlledByUser = false;
				}
				else
					controlledByUser = true;
			}
			else
			{
				dispatchJoystickReleased();
				controlledByUser = false;
			}
		}

		if (controlledByUser)
		{
			// The knob follows the finger, clamped to the move radius around the base.
			visualTransform.position = transform.position + getVisualPosition(controllerTouch.position);
		}
		else
		{
			// With no hold, the knob shows the keyboard direction, or sits at the base when no key
			// is down; joystickMove is not sent here.
			visualTransform.position = transform.position + transform.InverseTransformDirection(getKeyboardPosition());
		}
	}
	void Update()
	{
		updateControllerPosition();
	}

	/// <summary>
	/// Control is dropped here so a re-enabled joystick waits for a new touch. A held joystick
	/// sends its release event first.
	/// </summary>
	void OnDisable()
	{
		if (controlledByUser)
			dispatchJoystickReleased();
		controlledByUser = false;
	}
	void updateControllerPosition()
	{
		updatePositionFromTouch();
		// Runs after the knob moves, so joystickMove reports this frame's position.
		if (controlledByUser)
			updateRelative();
	}
	Vector3 getVisualPosition(Vector3 _screenPoint)
	{
		// Example: with radius 0.7, a world offset of (3, 4) has length 5 and becomes (0.42,
		// 0.56).
		return Vector3.ClampMagnitude(castCamera.ScreenToWorldPoint(_screenPoint) - transform.position, maxControllerMoveDistance);
	}
	void updateRelative()
	{
		// Example: a knob 0.35 right of the base with internalMaxDistance 0.7 sends (0.5, 0, 0).
		relativePosition = transform.InverseTransformPoint(visualTransform.position) / internalMaxDistance;
		if (joystickMove != null)
			joystickMove(relativePosition);
	}

	/// <summary>
	/// Mouse and keyboard version of the touch update. A click on the collider or any move key
	/// starts a hold, and the knob follows the mouse while button 0 is down, otherwise the keyboard
	/// direction.
	/// </summary>
	void updatePositionFromMouse()
	{
		if (!m_collider.enabled)
			return;
		if (!controlledByUser && (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(0) || moveButtonDown()))
		{
			// A held move key claims the joystick even without a click on the collider.
			if (raycastposition(Input.mousePosition) || moveButtonDown())
			{
				controlledByUser = true;
				dispatchJoystickPressed();
			}
		}
		else
		{
			if (Input.GetMouseButtonUp(0))
			{
				controlledByUser = false;
			}
			else
			{
				if (!moveButtonDown() && !Input.GetMouseButton(0))
				{
					controlledByUser = false;
					dispatchJoystickReleased();
				}
			}

		}


		if (controlledByUser)
		{
			if (Input.GetMouseButton(0))
			{
				visualTransform.position = transform.position + getVisualPosition(Input.mousePosition);
			}
			else
			{
				visualTransform.position = transform.position + transform.InverseTransformDirection(getKeyboardPosition());
			}
		}
		else
		{
			visualTransform.position = transform.position;
		}

	}
	public void destroy()
	{
		GameObject.Destroy(gameObject);
	}
	/// <summary>
	/// A zero-length 2D ray at the point's world position; true only when the collider it returns
	/// is this joystick's.
	/// </summary>
	Boolean raycastposition(Vector3 _screenPoint)
	{
		return Physics2D.Raycast(castCamera.ScreenToWorldPoint(_screenPoint), Vector2.zero).collider == m_collider;
	}
	Boolean moveButtonDown()
	{
		if (Input.GetKey(KeyCode.A) ||
		    Input.GetKey(KeyCode.LeftArrow) ||
		    Input.GetKey(KeyCode.S) ||
		    Input.GetKey(KeyCode.DownArrow) ||
		    Input.GetKey(KeyCode.D) ||
		    Input.GetKey(KeyCode.RightArrow) ||
		    Input.GetKey(KeyCode.W) ||
		    Input.GetKey(KeyCode.UpArrow))
			return true;
		return false;
	}
	/// <summary>
	/// Opposite keys cancel, and clamping stops diagonals from reaching farther. Example: radius
	/// 0.7 with W and D gives about (0.49, 0.49).
	/// </summary>
	Vector3 getKeyboardPosition()
	{
		Vector3 value = Vector3.zero;
		if (Input.GetKey(KeyCode.A) ||
		    Input.GetKey(KeyCode.LeftArrow))
			value += Vector3.left * maxControllerMoveDistance;
		if (Input.GetKey(KeyCode.S) ||
		    Input.GetKey(KeyCode.DownArrow))
			value += Vector3.down * maxControllerMoveDistance;
		if (Input.GetKey(KeyCode.D) ||
		    Input.GetKey(KeyCode.RightArrow))
			value += Vector3.right * maxControllerMoveDistance;
		if (Input.GetKey(KeyCode.W) ||
		    Input.GetKey(KeyCode.UpArrow))
			value += Vector3.up * maxControllerMoveDistance;
		return Vector3.ClampMagnitude(value, maxControllerMoveDistance);
	}

	/// <summary>
	/// Drops any hold and recentres the knob in both cases; locking also sends a release even when
	/// nothing was held.
	/// </summary>
	public void setLocked(Boolean _locked)
	{
		controlledByUser = false;
		m_collider.enabled = !_locked;
		visualTransform.position = transform.position;
		if (_locked)
			dispatchJoystickReleased();
	}
	public void show()
	{
		gameObject.SetActive(true);
	}
	/// <summary>
	/// Each call instantiates a new joystick from the cached prefab.
	/// </summary>
	public static SimpleJoystick createController()
	{
		loadPrefab();
		GameObject obj = GameObject.Instantiate(prefab);
		return obj.GetComponent<SimpleJoystick>();
	}
	private static void loadPrefab()
	{
		if (prefab == null)
			prefab = (GameObject)Resources.Load("SimpleJoystick");
	}
	public void lockController()
	{
		setLocked(true);
	}
	public void unlockController()
	{
		setLocked(false);
	}
	public void hide()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Adds at most one AttentionBouncer to the knob while the field still refers to a live one.
	/// </summary>
	public void startAttention()
	{
		if (attention == null)
		{
			attention = visualTransform.gameObject.AddComponent<AttentionBouncer>();
		}
	}

	/// <summary>
	/// The field is not cleared here; Unity's == null turns true once the component is destroyed,
	/// which lets startAttention add a new one.
	/// </summary>
	public void stopAttention()
	{
		if (attention != null)
		{
			GameObject.Destroy(attention);
		}
	}
	/// <summary>
	/// The null checks let the joystick run with no subscribers.
	/// </summary>
	void dispatchJoystickReleased()
	{
		if (joystickReleased != null)
			joystickReleased();
	}
	void dispatchJoystickPressed()
	{
		if (joystickPressed != null)
			joystickPressed();
	}
}
