/*
 * Empty component that serves only as a marker, so GameCamera.Reset can find the camera with
 * FindObjectOfType.
 */
using UnityEngine;

public class GameCameraMarker : MonoBehaviour
{
}
