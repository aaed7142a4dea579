/*
 * Glides a camera scaffold toward a target position, stopping once within 1 unit. Menu, spawn
 * point and player targets each set the target and a damping rate. While following the player, the
 * target is rebuilt every frame from cameraPointPlayer plus a z offset. That offset keeps the
 * camera at least 10 units beyond ObjectDestroyer.wposition.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameCamera : MonoBehaviour
{
	private static GameCamera m_Instance = null;
	public static Transform cameraViewTransform;

	[SerializeField]
	private Transform cameraScaffold;
	private bool isInterpolatingMovement = false;
	private Vector3 cameraTargetPosition;

	public Transform cameraPointMenu;
	public Transform cameraPointPlayer;
	private float movementDamping = 2f;

	public bool followPlayer;

	private float cameraFollowPlayerOffset = 10f;
	private float minDistance = 1f;
	public Player playerRef;

	private Vector3 offsetFromOrigin;


	public static GameCamera Instance
	{
		get
		{
			if (m_Instance == null)
				m_Instance = GameObject.FindObjectOfType<GameCamera>();
			return m_Instance;
		}
	}


	void Reset()
	{
		// Requires a GameCameraMarker on an object with a Camera; the scaffold is that camera's
		// parent.
		cameraScaffold = FindObjectOfType<GameCameraMarker>().GetComponent<Camera>().transform.parent;
	}

	// Use this for initialization
	public void Start()
	{
		// Squared, as Update compares it with a squared distance.
		minDistance *= minDistance;
		cameraViewTransform = cameraScaffold;
		GameModule.gameEnded += onGameEnd;
		zoomToMenu();
	}

	void onGameEnd()
	{
		followPlayer = false;
	}


	// Update is called once per frame
	public void Update()
	{
		if (followPlayer)
		{
			zoomToPlayer();
		}

		if (isInterpolatingMovement)
		{
			// Unscaled time keeps the glide running when time scale is 0; at 60 fps with damping
			// 7, each frame covers about 0.117 of the remaining distance.
			cameraScaffold.position = Vector3.Lerp(cameraScaffold.position, cameraTargetPosition, Time.unscaledDeltaTime * movementDamping);
			// Compared with the squared minDistance, so it stops within 1 unit.
			if (Vector3.SqrMagnitude(cameraScaffold.position - cameraTargetPosition) < minDistance)
			{
				isInterpolatingMovement = false;
			}

		}


	}

	public void prepareGameStart()
	{
		zoomToSpawnPoint();
		zoomToPlayer();
		followPlayer = true;
		// Snaps to the target zoomToPlayer just computed, so play starts without a glide.
		cameraScaffold.position = cameraTargetPosition;
		cameraScaffold.rotation = cameraPointPlayer.rotation;
		// Cleared so the next zoomToPlayer starts from zero x and y when it takes the z-only
		// branch.
		offsetFromOrigin = Vector3.zero;
	}


	public void zoomToSpawnPoint()
	{
		// The spawn point is found by object name.
		cameraTargetPosition = cameraPointPlayer.position + GameObject.Find("-SpawningPoint").transform.position;
		isInterpolatingMovement = true;
		movementDamping = 7f;
	}

	void zoomToPlayer()
	{
		if (playerRef == null)
		{
			playerRef = GameModule.instance.players[0];
		}

		cameraTargetPosition = cameraPointPlayer.position;

		// With wposition.z 50, the threshold is 60: a player at z 70 sets only offset z to 70. A
		// player at z 55 uses the whole wposition plus 10 forward, including its x and y.
		if (playerRef.characterGameObject.transform.position.z > ObjectDestroyer.wposition.z + cameraFollowPlayerOffset)
		{
			offsetFromOrigin.z = playerRef.characterGameObject.transform.position.z;
		}
		else
		{
			offsetFromOrigin = ObjectDestroyer.wposition + Vector3.forward * cameraFollowPlayerOffset;
		}
		cameraTargetPosition += offsetFromOrigin;
		isInterpolatingMovement = true;
		movementDamping = 7f;
	}

	void zoomToMenu()
	{
		cameraTargetPosition = cameraPointMenu.position;
		isInterpolatingMovement = true;
		movementDamping = 4f;
	}

	void OnDestroy()
	{
		cameraViewTransform = null;
		GameModule.gameEnded -= onGameEnd;
	}
}
