// Small working replacement for LeanTween, written from the calls the game makes.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Only these five ease types exist in this stub, while LeanTween's own enum has many more.
/// </summary>
public enum LeanTweenType
{
    notUsed, linear, easeInQuad, easeOutQuad, easeInOutQuad
}

// One tween: moves a Vector3 from its value at its first tick to end; value tweens use x.
public class LTDescr
{
    private static int lastId;

    public int id { get; } = ++lastId;

    internal GameObject target;
    internal Func<Vector3> read;
    internal Action<Vector3> write;
    internal Vector3 end;
    internal float time;
    internal bool paused;
    internal Action onComplete;
    private Vector3 start;
    private float passed;
    private bool started;
    private LeanTweenType ease = LeanTweenType.linear;
    private Action<float> onUpdate;

    public LTDescr setEase(LeanTweenType type)
    {
        ease = type;
        return this;
    }

    public LTDescr setEaseOutQuad() => setEase(LeanTweenType.easeOutQuad);
    public LTDescr setEaseInOutQuad() => setEase(LeanTweenType.easeInOutQuad);

    public LTDescr setOnUpdate(Action<float> action)
    {
        onUpdate = action;
        return this;
    }

    public LTDescr setOnComplete(Action action)
    {
        onComplete = action;
        return this;
    }

    public LTDescr setOnComplete(Action<object> action) => setOnComplete(action, null);
    public LTDescr setOnComplete(Action<object> action, object param) => setOnComplete(() => action(param));

    // Advances by dt seconds, applies the value; true once the end is reached.
    // Eps absorbs float drift when frame times are summed.
    internal bool Tick(float dt)
    {
        const float Eps = 1e-4f;
        passed += dt;
        if (!started)
        {
            started = true;
            start = read?.Invoke() ?? default;
        }
        var t = passed + Eps >= time ? 1 : passed / time;
        var v = t < 1 ? start + (end - start) * Ease(t) : end;
        write?.Invoke(v);
        onUpdate?.Invoke(v.x);
        return t >= 1;
    }

    private float Ease(float t) => ease switch
    {
        LeanTweenType.easeInQuad => t * t,
        LeanTweenType.easeOutQuad => t * (2 - t),
        LeanTweenType.easeInOutQuad => t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t),
        _ => t
    };
}

public static class LeanTween
{
    private static readonly List<LTDescr> tweens = new();

    private static LTDescr Add(GameObject target, float time, Func<Vector3> read, Action<Vector3> write, Vector3 end)
    {
        var d = new LTDescr { target = target, time = time, read = read, write = write, end = end };
        tweens.Add(d);
        return d;
    }

    public static LTDescr value(GameObject go, float from, float to, float time) =>
        Add(go, time, () => new Vector3(from, 0), null, new Vector3(to, 0));

    public static LTDescr scale(GameObject go, Vector3 to, float time) =>
        Add(go, time, () => go.transform.localScale, v => go.transform.localScale = v, to);

    public static LTDescr move(GameObject go, Vector3 to, float time) =>
        Add(go, time, () => go.transform.position, v => go.transform.position = v, to);

    public static LTDescr moveLocalY(GameObject go, float to, float time) =>
        Add(go, time, () => new Vector3(go.transform.localPosition.y, 0), v =>
        {
            var p = go.transform.localPosition;
            p.y = v.x;
            go.transform.localPosition = p;
        }, new Vector3(to, 0));

    public static LTDescr delayedCall(GameObject go, float delay, Action action) =>
        Add(go, delay, null, null, default).setOnComplete(action);

    public static LTDescr delayedCall(float delay, Action action) => delayedCall(null, delay, action);

    public static void cancel(int id) => tweens.RemoveAll(d => d.id == id);
    public static void cancel(GameObject go) => tweens.RemoveAll(d => ReferenceEquals(d.target, go));
    public static void pause(int id) => tweens.ForEach(d => d.paused |= d.id == id);
    public static void resume(int id) => tweens.ForEach(d => d.paused &= d.id != id);
    public static void reset() => tweens.Clear();

    // Called by the engine once a frame. Callbacks may start or cancel tweens meanwhile.
    internal static void Update()
    {
        foreach (var d in tweens.ToArray())
        {
            if (d.paused || !tweens.Contains(d))
            {
                continue;
            }
            if (d.target is not null && d.target == null)
            {
                tweens.Remove(d);
            }
            else if (d.Tick(Time.deltaTime) && tweens.Remove(d))
            {
                d.onComplete?.Invoke();
            }
        }
    }
}
