// Stand-in for the LeanTween tween library: linear move, moveY, scale and alpha tweens on scaled game time.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LTDescr
{
    internal GameObject target;
    internal Vector3 from, to;
    internal Action<Vector3> apply;
    internal float time, elapsed;
    internal Action onComplete;
    internal bool pingPong, done;

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }

    public LTDescr setLoopPingPong()
    {
        pingPong = true;
        return this;
    }
}

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();

    public static LTDescr move(GameObject go, Vector3 to, float time) =>
        Add(go, go.transform.position, to, time, v => go.transform.position = v);

    public static LTDescr moveY(GameObject go, float y, float time) =>
        Add(go, new Vector3(0, go.transform.position.y), new Vector3(0, y), time, v =>
        {
            Vector3 p = go.transform.position;
            p.y = v.y;
            go.transform.position = p;
        });

    public static LTDescr scale(GameObject go, Vector3 to, float time) =>
        Add(go, go.transform.localScale, to, time, v => go.transform.localScale = v);

    // Tweens the alpha of the object's Image.
    public static LTDescr alpha(RectTransform rt, float to, float time)
    {
        var image = rt.GetComponent<Image>();
        float from = image == null ? 1 : image.color.a;
        return Add(rt.gameObject, new Vector3(from, 0), new Vector3(to, 0), time, v =>
        {
            if (image == null) return;
            Color c = image.color;
            c.a = v.x;
            image.color = c;
        });
    }

    public static void cancel(GameObject go)
    {
        foreach (var t in tweens)
            if (ReferenceEquals(t.target, go)) t.done = true;
        tweens.RemoveAll(t => t.done);
    }

    static LTDescr Add(GameObject go, Vector3 from, Vector3 to, float time, Action<Vector3> apply)
    {
        var t = new LTDescr { target = go, from = from, to = to, time = time, apply = apply };
        tweens.Add(t);
        return t;
    }

    // Called by the engine once a frame; tweens added meanwhile start with the next call.
    public static void Update(float dt)
    {
        foreach (var t in tweens.ToArray())
        {
            if (t.done) continue;
            if (t.target == null)
            {
                t.done = true;
                continue;
            }
            t.elapsed += dt;
            if (t.pingPong)
            {
                float p = t.time <= 0 ? 1 : t.elapsed / t.time % 2;
                t.apply(Lerp(t.from, t.to, p <= 1 ? p : 2 - p));
            }
            else if (t.elapsed >= t.time - 1e-5f)
            {
                t.done = true;
                t.apply(t.to);
                if (t.onComplete != null) Engine.Invoke(t.onComplete);
            }
            else
            {
                t.apply(Lerp(t.from, t.to, t.elapsed / t.time));
            }
        }
        tweens.RemoveAll(t => t.done);
    }

    public static void Clear() => tweens.Clear();

    static Vector3 Lerp(Vector3 a, Vector3 b, float p) => a + (b - a) * p;
}
