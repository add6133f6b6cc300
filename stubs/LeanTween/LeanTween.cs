// Stand-in for the LeanTween tween library: each tween waits out its delay, then moves linearly from
// its start to its end over its time in scaled time, frame by frame, calls its update with each value
// and onComplete once at the end. The engine stand-in ticks it once a frame.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LTDescr
{
    static int nextId;

    public readonly int id = ++nextId;
    public float delay;
    public Action onComplete;
    internal GameObject target;
    internal float time, elapsed;
    internal Action<float> step;

    public LTDescr setOnUpdate(Action<Vector3> onUpdate)
    {
        updateVector = onUpdate;
        return this;
    }

    internal Action<Vector3> updateVector;
}

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();

    static LTDescr Add(GameObject target, float time, Action<float> step)
    {
        var d = new LTDescr { target = target, time = time, step = step };
        tweens.Add(d);
        return d;
    }

    public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time)
    {
        return Add(gameObject, time, t => callOnUpdate(from + (to - from) * t));
    }

    public static LTDescr value(GameObject gameObject, Action<Vector3> callOnUpdate, Vector3 from, Vector3 to, float time)
    {
        return Add(gameObject, time, t => callOnUpdate(Vector3.LerpUnclamped(from, to, t)));
    }

    public static LTDescr value(GameObject gameObject, Action<Color> callOnUpdate, Color from, Color to, float time)
    {
        return Add(gameObject, time, t => callOnUpdate(Color.Lerp(from, to, t)));
    }

    /// <summary>The from/to form: values reach the callback given by setOnUpdate.</summary>
    public static LTDescr value(GameObject gameObject, Vector3 from, Vector3 to, float time)
    {
        LTDescr d = null;
        d = Add(gameObject, time, t => { if (d.updateVector != null) d.updateVector(Vector3.LerpUnclamped(from, to, t)); });
        return d;
    }

    /// <summary>
    /// Only x and y move here, whereas LeanTween's RectTransform move tweens anchoredPosition3D, z
    /// included.
    /// </summary>
    public static LTDescr move(RectTransform rectTransform, Vector3 to, float time)
    {
        Vector2? from = null;
        return Add(rectTransform.gameObject, time, t =>
        {
            from = from ?? rectTransform.anchoredPosition;
            rectTransform.anchoredPosition = Vector2.Lerp(from.Value, to, t);
        });
    }

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
    {
        Transform tr = gameObject.transform;
        Vector3? from = null;
        return Add(gameObject, time, t => { from = from ?? tr.localPosition; tr.localPosition = Vector3.LerpUnclamped(from.Value, to, t); });
    }

    public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
    {
        Transform tr = gameObject.transform;
        float? from = null;
        return Add(gameObject, time, t =>
        {
            from = from ?? tr.localPosition.x;
            Vector3 p = tr.localPosition;
            tr.localPosition = new Vector3(from.Value + (to - from.Value) * t, p.y, p.z);
        });
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        Transform tr = gameObject.transform;
        Vector3? from = null;
        return Add(gameObject, time, t => { from = from ?? tr.localScale; tr.localScale = Vector3.LerpUnclamped(from.Value, to, t); });
    }

    public static LTDescr rotateAround(GameObject gameObject, Vector3 axis, float add, float time)
    {
        Transform tr = gameObject.transform;
        float done = 0;
        return Add(gameObject, time, t =>
        {
            tr.RotateAround(tr.position, axis, add * t - done);
            done = add * t;
        });
    }

    public static void cancel(int uniqueId)
    {
        tweens.RemoveAll(d => d.id == uniqueId);
    }

    public static void cancelAll()
    {
        tweens.Clear();
    }

    /// <summary>Stand-in: runs the tweens for one frame of scaled time.</summary>
    public static void Tick()
    {
        foreach (LTDescr d in tweens.ToList())
        {
            if (!tweens.Contains(d)) continue;
            if (!d.target)
            {
                tweens.Remove(d);
                continue;
            }
            float dt = Time.deltaTime;
            if (d.delay > 0)
            {
                d.delay -= dt;
                if (d.delay > 0) continue;
                dt = -d.delay;
            }
            d.elapsed += dt;
            float t = d.time <= 0 ? 1 : Mathf.Clamp01(d.elapsed / d.time);
            d.step(t);
            if (t >= 1 && tweens.Remove(d) && d.onComplete != null) d.onComplete();
        }
    }
}
