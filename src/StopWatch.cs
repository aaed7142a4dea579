/*
 * Counts elapsed seconds on a MonoBehaviour and formats them as text. The static methods act on
 * one shared instance, which verifyInstance creates on a new GameObject the first time any of them
 * runs, or again after destroyInstance. Update adds frame time to elapsed only while the timer is
 * unpaused and the component is enabled, so start must run first, because the timer begins paused.
 * recordTime copies elapsed aside for getRecordedTime.
 */
using System;
using UnityEngine;

public class StopWatch : MonoBehaviour
{
	private static StopWatch instance;

	private float elapsed;

	private float recordedTime;

	/// <summary>
	/// Starts paused, so an auto-created instance reads zero until start is called.
	/// </summary>
	private bool paused = true;

    public float getTime()
    {
        return elapsed;
    }

    public void startTimer(float _from = 0)
    {
        elapsed = _from;
        paused = false;
        // Enabling matters because stopTimer and clearTimer disable the component, and a disabled
        // component gets no Update.
        enabled = true;
    }

    public void pauseTimer()
    {
        paused = true;
        // paused is set even when the component is disabled; the error only reports that state.
        if (!enabled)
        {
            Debug.LogError("Timer not enabled use starttimer instead");
        }
    }

    public void resumeTimer()
    {
        paused = false;
    }

    public void recordTime()
    {
        recordedTime = elapsed;
    }

    public float getRecordedTimeINternal()
    {
        return recordedTime;
    }

    public void stopTimer()
    {
        // Leaves paused false, so elapsed stays frozen only because Update stops; resume alone
        // does not restart counting, but start does.
        enabled = false;
    }

    public void clearTimer()
    {
        elapsed = 0;
        recordedTime = 0;
        paused = false;
        enabled = false;
    }
    
    void Update()
    {
        if (!paused)
        {
            elapsed += Time.deltaTime;
        }
    }

    #region static methods

    static void verifyInstance()
    {
        if (instance == null)
        {
            GameObject go = new GameObject("StopWatch");
            instance = go.AddComponent<StopWatch>();
        }
    }

    public static float getRecordedTime()
    {
        verifyInstance();
        return instance.getRecordedTimeINternal();
    }
    /// <summary>
    /// returns stringformatted time MM:SS:cc
    /// </summary>
    /// <returns>The time string.</returns>
    public static string getTimeString()
    {
        verifyInstance();
        // TimeSpan.Minutes is the 0-59 part, so whole hours are dropped; 75.5 seconds gives 1
        // minute, 15 seconds and 500 ms, shown as 01:15:50 with ms/10 as hundredths.
        TimeSpan t = TimeSpan.FromSeconds(instance.elapsed);
        string answer = string.Format("{0:D2}:{1:D2}:{2:D2}",
                        t.Minutes,
                        t.Seconds,
                        t.Milliseconds/10);
        return answer;
    }

    /// <summary>
    /// returns stringformatted time SS:cc or MM:SS:cc
    /// </summary>
    /// <returns>The time string.</returns>
    public static string getTimeStringShort()
    {
        verifyInstance();
        TimeSpan t = TimeSpan.FromSeconds(instance.elapsed);
        string answer = null;
        // Drops the minutes field when the minutes part is zero, so 15.5 seconds gives 15:50.
        if (t.Minutes == 0)
        {
            answer = string.Format("{0:D2}:{1:D2}",
                       t.Seconds,
                       t.Milliseconds/10);
        }
        else
        {
            answer = string.Format("{0:D2}:{1:D2}:{2:D2}",
                        t.Minutes,
                        t.Seconds,
                        t.Milliseconds/10);
        }
        return answer;
    }

    /// <summary>
    /// returns time of stopwatch
    /// </summary>
    /// <returns>The time float.</returns>
    public static float getTimeFloat()
    {
        verifyInstance();
        return instance.elapsed;
    }

    /// <summary>
    /// returns time string formatted MM:SS:cc
    /// </summary>
    /// <returns>The time string.</returns>
    /// <param name="_time">Time.</param>
    public static string getTimeString(float _time)
    {
        // Exactly zero is shown as a placeholder rather than 00:00:00.
        if (_time == 0)
        {
            return "--:--:--";
        }
        TimeSpan t = TimeSpan.FromSeconds(_time);
        string answer = string.Format("{0:D2}:{1:D2}:{2:D2}",
                        t.Minutes,
                        t.Seconds,
                        t.Milliseconds/10);
        return answer;
    }

    public static void stop()
    {
        verifyInstance();
        instance.stopTimer();
    }

    public static void start(float _from = 0)
    {
        verifyInstance();
        instance.startTimer(_from);
    }

    public static void pause()
    {
        verifyInstance();
        instance.pauseTimer();
    }

    public static void resume()
    {
        verifyInstance();
        instance.resumeTimer();
    }

    public static void clear(){
        verifyInstance();
        instance.clearTimer();
    }
    
	public static void recordCurrentTime(){
		verifyInstance();
		instance.recordTime();
	}
    
    public static void destroyInstance()
    {
        if (instance != null)
        {
            Destroy(instance.gameObject);
            // Clearing the field lets the next static call build a fresh instance.
            instance = null;
        }
    }
    #endregion
}
