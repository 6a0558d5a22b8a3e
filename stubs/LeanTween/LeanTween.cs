// Stand-in for the LeanTween tweening library: real tweens on scaled time, for the calls the game makes.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { linear, easeInOutBounce }

public static class LeanTween
{
    static List<LTDescr> tweens = new List<LTDescr>();

    static LTDescr Add(GameObject go, float time, Func<Action<float>> begin)
    {
        LTDescr tween = new LTDescr(go, time, begin);
        tweens.Add(tween);
        return tween;
    }

    public static LTDescr move(GameObject go, Vector3 to, float time)
    {
        return Add(go, time, () => { Transform t = go.transform; Vector3 from = t.position;
            return e => t.position = Vector3.LerpUnclamped(from, to, e); });
    }

    public static LTDescr moveX(GameObject go, float to, float time)
    {
        return Add(go, time, () => { Transform t = go.transform; float from = t.position.x;
            return e => { Vector3 p = t.position; p.x = from + (to - from) * e; t.position = p; }; });
    }

    public static LTDescr moveY(GameObject go, float to, float time)
    {
        return Add(go, time, () => { Transform t = go.transform; float from = t.position.y;
            return e => { Vector3 p = t.position; p.y = from + (to - from) * e; t.position = p; }; });
    }

    public static LTDescr moveLocalX(GameObject go, float to, float time)
    {
        return Add(go, time, () => { Transform t = go.transform; float from = t.localPosition.x;
            return e => { Vector3 p = t.localPosition; p.x = from + (to - from) * e; t.localPosition = p; }; });
    }

    public static LTDescr scale(GameObject go, Vector3 to, float time)
    {
        return Add(go, time, () => { Transform t = go.transform; Vector3 from = t.localScale;
            return e => t.localScale = Vector3.LerpUnclamped(from, to, e); });
    }

    public static LTDescr value(GameObject go, Action<float> callback, float from, float to, float time)
    {
        return Add(go, time, () => e => callback(from + (to - from) * e));
    }

    /// <summary>Turns the transform about the axis through its own position by degrees over time.</summary>
    public static LTDescr rotateAround(RectTransform rect, Vector3 axis, float degrees, float time)
    {
        return Add(rect.gameObject, time, () => { float turned = 0;
            return e => { rect.RotateAround(rect.position, axis, degrees * e - turned); turned = degrees * e; }; });
    }

    /// <summary>Drops the object's tweens; their OnComplete is not called.</summary>
    public static void cancel(GameObject go)
    {
        foreach (LTDescr tween in tweens) if (object.ReferenceEquals(tween.go, go)) tween.done = true;
        tweens.RemoveAll(tween => tween.done);
    }

    /// <summary>Advances every tween by Time.deltaTime; the engine calls it once a frame after LateUpdate.</summary>
    public static void update()
    {
        float dt = Time.deltaTime;
        foreach (LTDescr tween in tweens.ToArray())
            if (!tween.done && !tween.Advance(dt)) tween.done = true;
        tweens.RemoveAll(tween => tween.done);
    }

    internal static void ResetStandIn() { tweens.Clear(); }
}

public class LTDescr
{
    internal GameObject go;
    internal bool done;
    float time, delay, elapsed;
    Func<Action<float>> begin;
    Action<float> step;
    LeanTweenType ease = LeanTweenType.linear;
    int legs = 1; // legs still to run, this one included; 0 or less runs forever
    bool pingPong, back;
    Action onComplete;

    internal LTDescr(GameObject go, float time, Func<Action<float>> begin)
    {
        this.go = go; this.time = time; this.begin = begin;
    }

    public LTDescr setDelay(float delay) { this.delay = delay; return this; }
    public LTDescr setEase(LeanTweenType ease) { this.ease = ease; return this; }
    public LTDescr setLoopPingPong() { return setLoopPingPong(-1); }
    /// <summary>There and back count times; without a count or with -1, forever.</summary>
    public LTDescr setLoopPingPong(int count) { pingPong = true; legs = count < 0 ? -1 : count * 2; return this; }
    /// <summary>Plays count times in all, each from the start; -1 forever.</summary>
    public LTDescr setRepeat(int count) { legs = count; return this; }
    public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }

    /// <summary>Moves the tween on by dt seconds; false once it has ended or its object is gone.</summary>
    internal bool Advance(float dt)
    {
        if (!go) return false;
        if (step == null)
        {
            delay -= dt;
            if (delay > 0) return true;
            dt = -delay;
            step = begin(); // the start value is read now, after the delay
        }
        elapsed += dt;
        bool legEnd = elapsed >= time;
        float t = legEnd ? 1 : elapsed / time;
        step(Ease(back ? 1 - t : t));
        if (done) return false;
        if (!legEnd) return true;
        if (legs > 0 && --legs == 0)
        {
            if (onComplete != null) onComplete();
            return false;
        }
        elapsed = time > 0 ? Math.Min(elapsed - time, time) : 0;
        if (pingPong) back = !back;
        return true;
    }

    float Ease(float t)
    {
        if (ease != LeanTweenType.easeInOutBounce) return t;
        return t < 0.5f ? (1 - BounceOut(1 - 2 * t)) / 2 : (1 + BounceOut(2 * t - 1)) / 2;
    }

    // Falls to 1 and bounces back up three times, each bounce a quarter as high as the last.
    static float BounceOut(float t)
    {
        const float k = 7.5625f, d = 2.75f;
        if (t < 1 / d) return k * t * t;
        if (t < 2 / d) { t -= 1.5f / d; return k * t * t + 0.75f; }
        if (t < 2.5f / d) { t -= 2.25f / d; return k * t * t + 0.9375f; }
        t -= 2.625f / d;
        return k * t * t + 0.984375f;
    }
}
