// Replacement for the LeanTween tween library: moves, scales and rotates objects and tweens values
// from where they are to a target over scaled time, frame by frame, then runs the completion call.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps one list of tweens, which Engine advances each frame with scaled time; each tween is moved
/// by Lerp from its starting value to its target.
/// </summary>
public class LTDescr
{
    internal GameObject target;
    internal int kind;
    internal Vector3 from, to;
    internal float duration, passed;
    internal bool started;
    internal Action onComplete;
    internal Action<float> onUpdate;

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }

    public LTDescr setOnUpdate(Action<float> onUpdate)
    {
        this.onUpdate = onUpdate;
        return this;
    }
}

public static class LeanTween
{
    const int Move = 0, Scale = 1, Rotate = 2, RotateZ = 3, Value = 4;
    static readonly List<LTDescr> tweens = new List<LTDescr>();

    public static LTDescr move(GameObject gameObject, Vector3 to, float time) => Add(gameObject, Move, to, time);
    public static LTDescr scale(GameObject gameObject, Vector3 to, float time) => Add(gameObject, Scale, to, time);
    public static LTDescr rotate(GameObject gameObject, Vector3 to, float time) => Add(gameObject, Rotate, to, time);
    /// <summary>
    /// Sets world angles exactly as rotate does, unlike LeanTween, where rotateLocal turns the
    /// local rotation.
    /// </summary>
    public static LTDescr rotateLocal(GameObject gameObject, Vector3 to, float time) => Add(gameObject, Rotate, to, time);
    public static LTDescr rotateZ(GameObject gameObject, float to, float time) => Add(gameObject, RotateZ, new Vector3(0, 0, to), time);

    public static LTDescr value(float from, float to, float time)
    {
        var tween = Add(null, Value, new Vector3(to, 0, 0), time);
        tween.from = new Vector3(from, 0, 0);
        tween.started = true;
        return tween;
    }

    /// <summary>Drops the object's tweens without running their callbacks.</summary>
    public static void cancel(GameObject gameObject) => tweens.RemoveAll(t => ReferenceEquals(t.target, gameObject));

    static LTDescr Add(GameObject gameObject, int kind, Vector3 to, float time)
    {
        var tween = new LTDescr { target = gameObject, kind = kind, to = to, duration = time };
        tweens.Add(tween);
        return tween;
    }

    internal static void Reset() => tweens.Clear();

    internal static void Update(float scaledSeconds)
    {
        foreach (var t in tweens.ToArray())
        {
            if (!tweens.Contains(t)) continue;
            if (t.kind != Value && t.target == null)
            {
                tweens.Remove(t);
                continue;
            }
            var transform = t.target?.transform;
            if (!t.started)
            {
                t.started = true;
                t.from = t.kind == Move ? transform.position : t.kind == Scale ? transform.localScale : transform.eulerAngles;
                if (t.kind == RotateZ) t.to = new Vector3(t.from.x, t.from.y, t.to.z);
            }
            t.passed += scaledSeconds;
            float ratio = t.duration <= 0 ? 1 : Math.Min(1, t.passed / t.duration);
            var now = Vector3.Lerp(t.from, t.to, ratio);
            if (t.kind == Move) transform.position = now;
            else if (t.kind == Scale) transform.localScale = now;
            else if (t.kind != Value) transform.eulerAngles = now;
            if (t.onUpdate != null) Engine.Guard(() => t.onUpdate(now.x));
            if (ratio >= 1)
            {
                tweens.Remove(t);
                if (t.onComplete != null) Engine.Guard(t.onComplete);
            }
        }
    }
}
