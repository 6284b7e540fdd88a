// Stand-in for the LeanTween tweening plugin: tweens that move, scale and count over the engine's frames.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum LeanTweenType { linear, easeInQuad, easeOutQuad, easeInOutQuad }

/// <summary>One running tween. The setters return it, so calls chain.</summary>
public class LTDescr
{
    /// <summary>Called once when the tween ends (not when it is cancelled); null until set.</summary>
    public Action onComplete;
    internal Action<float> onUpdate;
    internal GameObject target;
    internal Func<float, float> apply;   // eased ratio -> value given to onUpdate, after moving or scaling the target
    internal float time, elapsed, last;
    internal bool loop, paused, done;
    internal LeanTweenType ease = LeanTweenType.linear;

    public LTDescr setOnComplete(Action callback) { onComplete = callback; return this; }
    public LTDescr setOnUpdate(Action<float> callback) { onUpdate = callback; return this; }
    /// <summary>Runs again from the start each time it ends, until cancelled; never completes.</summary>
    public LTDescr setLoopClamp() { loop = true; return this; }
    public LTDescr setEase(LeanTweenType type) { ease = type; return this; }

    internal float Eased(float t)
    {
        switch (ease)
        {
            case LeanTweenType.easeInQuad: return t * t;
            case LeanTweenType.easeOutQuad: return t * (2 - t);
            case LeanTweenType.easeInOutQuad: return t < 0.5f ? 2 * t * t : -1 + (4 - 2 * t) * t;
            default: return t;
        }
    }
}

public static class LeanTween
{
    private static readonly List<LTDescr> tweens = new List<LTDescr>();

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        Vector3 from = t.localPosition;
        return Add(gameObject, time, r => { t.localPosition = Vector3.LerpUnclamped(from, to, r); return r; });
    }

    /// <summary>Moves along the polyline through the points, at an even speed over its length.</summary>
    public static LTDescr moveLocal(GameObject gameObject, Vector3[] path, float time)
    {
        Transform t = gameObject.transform;
        return Add(gameObject, time, r => { if (path.Length > 0) t.localPosition = PointOn(path, r); return r; });
    }

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        float from = t.localPosition.y;
        return Add(gameObject, time, r =>
        {
            Vector3 p = t.localPosition;
            t.localPosition = new Vector3(p.x, from + (to - from) * r, p.z);
            return r;
        });
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        Vector3 from = t.localScale;
        return Add(gameObject, time, r => { t.localScale = Vector3.LerpUnclamped(from, to, r); return r; });
    }

    /// <summary>Counts from one value to the other; setOnUpdate gets the value each frame.</summary>
    public static LTDescr value(GameObject gameObject, float from, float to, float time)
    {
        return Add(gameObject, time, r => from + (to - from) * r);
    }

    /// <summary>Stops the object's tweens; their onComplete is not called.</summary>
    public static void cancel(GameObject gameObject)
    {
        foreach (LTDescr d in tweens.Where(d => ReferenceEquals(d.target, gameObject)).ToList()) Remove(d);
    }

    /// <summary>Holds the object's tweens where they are (nothing here resumes them).</summary>
    public static void pause(GameObject gameObject)
    {
        foreach (LTDescr d in tweens.Where(d => ReferenceEquals(d.target, gameObject))) d.paused = true;
    }

    /// <summary>Stops every tween, of every object, without completing any.</summary>
    public static void reset()
    {
        foreach (LTDescr d in tweens.ToList()) Remove(d);
    }

    private static LTDescr Add(GameObject gameObject, float time, Func<float, float> apply)
    {
        if (gameObject == null) throw new ArgumentNullException(nameof(gameObject), "LeanTween: no object to tween");
        // Engine.Reset() clears FrameUpdate (and destroys the objects, which drops their tweens): hook
        // again on every new tween; removing first keeps a single subscription.
        Engine.FrameUpdate -= Tick;
        Engine.FrameUpdate += Tick;
        var d = new LTDescr { target = gameObject, time = time, apply = apply, last = Engine.Time };
        tweens.Add(d);
        return d;
    }

    private static void Remove(LTDescr d) { d.done = true; tweens.Remove(d); }

    private static void Tick()
    {
        foreach (LTDescr d in tweens.ToList())
        {
            if (d.done) continue;
            if (d.target == null) { Remove(d); continue; }   // destroyed: dropped
            if (!d.paused) d.elapsed += Engine.Time - d.last;
            d.last = Engine.Time;
            if (d.paused) continue;
            bool end = d.elapsed >= d.time - 0.0001f;
            if (end && d.loop) { d.elapsed = d.time > 0 ? d.elapsed % d.time : 0; end = false; }
            float ratio = end || d.time <= 0 ? 1f : Mathf.Clamp01(d.elapsed / d.time);
            try
            {
                float v = d.apply(d.Eased(ratio));
                d.onUpdate?.Invoke(v);
            }
            catch (Exception e) { Engine.Report(e); }
            if (!end || d.done) continue;
            Remove(d);
            try { d.onComplete?.Invoke(); }
            catch (Exception e) { Engine.Report(e); }
        }
    }

    private static Vector3 PointOn(Vector3[] path, float r)
    {
        float total = 0;
        for (int i = 1; i < path.Length; i++) total += Vector3.Distance(path[i - 1], path[i]);
        if (total <= 0) return path[path.Length - 1];
        float left = Mathf.Clamp01(r) * total;
        for (int i = 1; i < path.Length; i++)
        {
            float len = Vector3.Distance(path[i - 1], path[i]);
            if (left <= len && len > 0) return Vector3.Lerp(path[i - 1], path[i], left / len);
            left -= len;
        }
        return path[path.Length - 1];
    }
}
