// Stand-in for iTween (the community tween library, not rebuilt): only what the game's scripts call.
// A tween is an iTween component added to its target; its Update advances it frame by frame under the
// engine stand-in's Time (unscaled when "ignoretimescale" is true) and applies its values: ScaleTo eases
// localScale to "scale"; ShakePosition / ShakeRotation offset the position / rotation by a random amount
// that fades out over "time" and end on the original pose. At the end of each run the tween sends its
// "oncomplete" message (to "oncompletetarget" if given, else the target) with "oncompleteparams"; with
// LoopType.pingPong it then runs again (a scale back and forth, a shake anew) until Stop.
// Keys read: scale, x, y, z, amount, time (default 1), delay, easetype (default linear), looptype,
// space, ignoretimescale, oncomplete, oncompletetarget, oncompleteparams ("name" is accepted and unused).
// A new tween of one kind replaces a running tween of the same kind on the same object; Stop ends every
// tween on the object and leaves its pose where it is, as iTween does.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInOutQuad }

    public enum LoopType { none, pingPong }

    enum Kind { Scale, ShakePosition, ShakeRotation }

    // One fixed seed, so shakes do not draw from the game's UnityEngine.Random sequence.
    static readonly System.Random shakeRandom = new System.Random(31);

    Kind kind;
    Hashtable args;
    float duration;
    float delayLeft;
    bool ignoreTimeScale;
    EaseType ease;
    LoopType loop;
    Space space;
    Vector3 target;          // end scale, or the shake amount
    Vector3 startScale;
    Vector3 originPosition;
    Quaternion originRotation;
    float elapsed;
    bool begun;
    bool reversed;
    bool stopped;

    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Kind.Scale, args); }

    public static void ShakePosition(GameObject target, Vector3 amount, float time)
    {
        Launch(target, Kind.ShakePosition, new Hashtable { { "amount", amount }, { "time", time } });
    }

    public static void ShakeRotation(GameObject target, Vector3 amount, float time)
    {
        Launch(target, Kind.ShakeRotation, new Hashtable { { "amount", amount }, { "time", time } });
    }

    public static void ShakeRotation(GameObject target, Hashtable args) { Launch(target, Kind.ShakeRotation, args); }

    /// <summary>Ends every tween running on the object (not its children), without restoring its pose.</summary>
    public static void Stop(GameObject target)
    {
        if (target == null) return;
        foreach (iTween tween in target.GetComponents<iTween>()) tween.End();
    }

    static void Launch(GameObject target, Kind kind, Hashtable args)
    {
        if (target == null) return;
        if (args == null) args = new Hashtable();
        foreach (iTween running in target.GetComponents<iTween>())
            if (running.kind == kind && !running.stopped) running.End();

        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.duration = args.ContainsKey("time") ? ToFloat(args["time"]) : 1f;
        tween.delayLeft = args.ContainsKey("delay") ? ToFloat(args["delay"]) : 0f;
        tween.ignoreTimeScale = args.ContainsKey("ignoretimescale") && (bool)args["ignoretimescale"];
        tween.ease = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
        tween.loop = args.ContainsKey("looptype") ? (LoopType)args["looptype"] : LoopType.none;
        tween.space = args.ContainsKey("space") ? (Space)args["space"] : Space.Self;

        Vector3 value = kind == Kind.Scale ? target.transform.localScale : Vector3.zero;
        if (kind == Kind.Scale && args.ContainsKey("scale")) value = (Vector3)args["scale"];
        if (args.ContainsKey("amount")) value = (Vector3)args["amount"];
        if (args.ContainsKey("x")) value.x = ToFloat(args["x"]);
        if (args.ContainsKey("y")) value.y = ToFloat(args["y"]);
        if (args.ContainsKey("z")) value.z = ToFloat(args["z"]);
        tween.target = value;
    }

    static float ToFloat(object value) { return Convert.ToSingle(value); }

    void End()
    {
        stopped = true;
        Destroy(this);
    }

    void Update()
    {
        if (stopped) return;
        float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (!begun)
        {
            delayLeft -= dt;
            if (delayLeft > 0f) return;
            begun = true;
            startScale = transform.localScale;
            originPosition = transform.position;
            originRotation = transform.rotation;
        }

        elapsed += dt;
        float progress = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;
        Apply(progress);
        if (progress < 1f) return;

        SendOnComplete();
        if (stopped) return;          // the oncomplete handler stopped it
        if (loop == LoopType.none)
        {
            End();
            return;
        }
        elapsed = 0f;
        if (kind == Kind.Scale) reversed = !reversed;
    }

    void Apply(float progress)
    {
        switch (kind)
        {
            case Kind.Scale:
                float t = Eased(reversed ? 1f - progress : progress);
                transform.localScale = Vector3.LerpUnclamped(startScale, target, t);
                break;
            case Kind.ShakePosition:
                transform.position = originPosition + RandomOffset(1f - progress);
                break;
            case Kind.ShakeRotation:
                transform.rotation = originRotation;
                transform.Rotate(RandomOffset(1f - progress), space);
                break;
        }
    }

    Vector3 RandomOffset(float strength)
    {
        if (strength <= 0f) return Vector3.zero;
        return new Vector3(target.x * Spread(), target.y * Spread(), target.z * Spread()) * strength;
    }

    static float Spread() { return (float)(shakeRandom.NextDouble() * 2.0 - 1.0); }

    float Eased(float t)
    {
        if (ease == EaseType.easeInOutQuad)
            return t < 0.5f ? 2f * t * t : 1f - (2f - 2f * t) * (2f - 2f * t) / 2f;
        return t;
    }

    void SendOnComplete()
    {
        string method = args["oncomplete"] as string;
        if (string.IsNullOrEmpty(method)) return;
        GameObject receiver = args["oncompletetarget"] as GameObject;
        if (receiver == null) receiver = gameObject;
        receiver.SendMessage(method, args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
    }
}
