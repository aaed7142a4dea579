/*
 * Shares single wait objects so coroutines can yield them repeatedly without allocating new ones
 * each time; each field is a fixed delay in seconds.
 */
using UnityEngine;

/// <summary>
/// Cache commonly used yield waits so we don't have to perform allocations every tick.
/// </summary>
public static class ValvorioYielders
{
	public static readonly WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();

	/// <summary>
	/// 60.0 / 100.0 gives a 0.6-second wait; the other fractions work the same way, giving 0.25 and
	/// 0.05.
	/// </summary>
	public static readonly WaitForSeconds waitSecondsLogo = new WaitForSeconds((float)(60.0 / 100.0));

	public static readonly WaitForSeconds waitSecondsMini = new WaitForSeconds((float)(25.0 / 100.0));

	public static readonly WaitForSeconds waitSecondsMicro = new WaitForSeconds((float)(5.0 / 100.0));

	/// <summary>
	/// 500 / 100.0 becomes a double division, giving 5 seconds.
	/// </summary>
	public static readonly WaitForSeconds waitSecondsFive = new WaitForSeconds((float)(500 / 100.0));

	public static readonly WaitForSeconds waitSecondsFirstDoorUnlockDelay = new WaitForSeconds((float)(30.0 / 100.0));
	
	public static readonly WaitForSeconds waitSecondDiv10 = new WaitForSeconds(0.1f);

	public static readonly WaitForSeconds waitSecondDiv5 = new WaitForSeconds(0.2f);

	public static readonly WaitForSeconds waitSecond = new WaitForSeconds(1.0f);

	public static readonly WaitForSeconds waitHalfSecond = new WaitForSeconds((float)(50.0f / 100.0));
}
