// Stands in for LeanTween (the Asset Store tweening library). A plain stand-in written from the
// game's calls: tweens advance by scaled time each frame, apply their ease and call back at the end.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LTDescr
{
    internal enum Kind
    {
        Value,
        Scale,
        ScaleX,
        Rotate
    }

    internal Kind kind;
    internal GameObject target;
    internal float time;
    internal float passed;
    internal float from;
    internal float to;
    internal Vector3 startScale;
    internal Vector3 toScale;
    internal Vector3 axis;
    internal Quaternion startRotation;
    internal Action<float> onUpdate;
    internal Action onComplete;
    internal Func<float, float> ease = Linear;
    internal bool removed;

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }

    public LTDescr setEaseOutCirc()
    {
        ease = OutCirc;
        return this;
    }

    public LTDescr setEaseInBack()
    {
        ease = InBack;
        return this;
    }

    public LTDescr setEaseOutElastic()
    {
        ease = OutElastic;
        return this;
    }

    public LTDescr setEaseShake()
    {
        ease = Shake;
        return this;
    }

    // Sets the tweened value for a ratio 0..1 of the tween's time.
    internal void Apply(float ratio)
    {
        float e = ease(ratio);
        switch (kind)
        {
            case Kind.Value:
                float v = from + (to - from) * e;
                if (onUpdate != null)
                {
                    EngineHost.Guard(() => onUpdate(v));
                }
                break;
            case Kind.Scale:
                target.transform.localScale = new Vector3(
                    startScale.x + (toScale.x - startScale.x) * e,
                    startScale.y + (toScale.y - startScale.y) * e,
                    startScale.z + (toScale.z - startScale.z) * e);
                break;
            case Kind.ScaleX:
                Vector3 s = target.transform.localScale;
                s.x = from + (to - from) * e;
                target.transform.localScale = s;
                break;
            case Kind.Rotate:
                target.transform.localRotation = startRotation * Quaternion.AngleAxis(to * e, axis);
                break;
        }
    }

    static float Linear(float t)
    {
        return t;
    }

    static float OutCirc(float t)
    {
        if (t >= 1f)
        {
            return 1f;
        }
        float u = t - 1f;
        return (float)Math.Sqrt(1f - u * u);
    }

    static float InBack(float t)
    {
        if (t >= 1f)
        {
            return 1f;
        }
        const float s = 1.70158f;
        return t * t * ((s + 1f) * t - s);
    }

    static float OutElastic(float t)
    {
        if (t <= 0f || t >= 1f)
        {
            return t <= 0f ? 0f : 1f;
        }
        return (float)(Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * (2 * Math.PI / 3)) + 1);
    }

    // Swings both ways a few times, shrinking, and is back at 0 at the end.
    static float Shake(float t)
    {
        if (t >= 1f)
        {
            return 0f;
        }
        return (float)(Math.Sin(t * Math.PI * 6) * (1 - t));
    }
}

public static class LeanTween
{
    /// <summary>
    /// This list grows without bound, whereas LeanTween itself keeps a fixed pool of tween slots,
    /// 400 unless init sets more, and reports an error when they run out.
    /// </summary>
    static readonly List<LTDescr> tweens = new List<LTDescr>();

    static LeanTween()
    {
        EngineHost.OnFrame += Advance;
        EngineHost.OnReset += () => tweens.Clear();
    }

    public static LTDescr value(GameObject gameObject, Action<float> onUpdate, float from, float to, float time)
    {
        return Add(new LTDescr { kind = LTDescr.Kind.Value, target = gameObject, onUpdate = onUpdate, from = from, to = to, time = time });
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        return Add(new LTDescr { kind = LTDescr.Kind.Scale, target = gameObject, startScale = gameObject.transform.localScale, toScale = to, time = time });
    }

    public static LTDescr scaleX(GameObject gameObject, float to, float time)
    {
        return Add(new LTDescr { kind = LTDescr.Kind.ScaleX, target = gameObject, from = gameObject.transform.localScale.x, to = to, time = time });
    }

    public static LTDescr rotateAroundLocal(GameObject gameObject, Vector3 axis, float degrees, float time)
    {
        return Add(new LTDescr { kind = LTDescr.Kind.Rotate, target = gameObject, startRotation = gameObject.transform.localRotation, axis = axis, to = degrees, time = time });
    }

    // Drops the object's tweens without calling them back.
    public static void cancel(GameObject gameObject)
    {
        foreach (LTDescr t in tweens)
        {
            if (ReferenceEquals(t.target, gameObject))
            {
                t.removed = true;
            }
        }
        tweens.RemoveAll(t => t.removed);
    }

    static LTDescr Add(LTDescr tween)
    {
        tweens.Add(tween);
        return tween;
    }

    static void Advance()
    {
        // A copy, as callbacks may add or cancel tweens.
        foreach (LTDescr t in tweens.ToArray())
        {
            if (t.removed)
            {
                continue;
            }
            if (t.target == null)
            {
                t.removed = true;
                tweens.Remove(t);
                continue;
            }
            t.passed += Time.deltaTime;
            float ratio = t.time > 0f ? Math.Min(1f, t.passed / t.time) : 1f;
            t.Apply(ratio);
            if (ratio >= 1f && !t.removed)
            {
                t.removed = true;
                tweens.Remove(t);
                if (t.onComplete != null)
                {
                    EngineHost.Guard(t.onComplete);
                }
            }
        }
    }
}
