// Stand-in for the LeanTween asset (not the asset itself): spline moves written from the game's
// calls. Each tween moves its object along a Catmull-Rom curve through the path's points in
// scaled time, advanced every frame by a hidden runner object in the scene.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LTDescr
{
    internal GameObject target;
    internal Vector3[] path;
    internal float duration, elapsed;
    internal bool local, clamp, orient;
    /// <summary>-1 repeats forever; a positive count makes that many passes.</summary>
    public int loopCount;
    int passes;

    public LTDescr setLoopClamp() { clamp = true; return this; }
    public LTDescr setOrientToPath2d(bool doesOrient2d) { orient = doesOrient2d; return this; }

    /// <summary>Moves one frame on; false once the tween has ended.</summary>
    internal bool Advance(float dt)
    {
        if (target == null) return false;
        elapsed += dt;
        bool ended = false;
        if (elapsed >= duration)
        {
            passes++;
            if (clamp && (loopCount < 0 || passes < loopCount)) elapsed -= duration;
            else { elapsed = duration; ended = true; }
        }
        Vector3 before = local ? target.transform.localPosition : target.transform.position;
        Vector3 now = Point(duration <= 0 ? 1 : elapsed / duration);
        if (local) target.transform.localPosition = now; else target.transform.position = now;
        Vector3 d = now - before;
        if (orient && d.magnitude > 1e-5f)
            target.transform.eulerAngles = new Vector3(0, 0, (float)(Math.Atan2(d.y, d.x) * 180 / Math.PI));
        return !ended;
    }

    /// <summary>The point at t in 0..1 on a curve through every point of the path.</summary>
    Vector3 Point(float t)
    {
        int segments = path.Length - 1;
        if (segments < 1) return path[0];
        float s = Math.Clamp(t, 0f, 1f) * segments;
        int i = Math.Min((int)s, segments - 1);
        float u = s - i;
        Vector3 p0 = path[Math.Max(i - 1, 0)], p1 = path[i], p2 = path[i + 1], p3 = path[Math.Min(i + 2, segments)];
        return 0.5f * (2f * p1 + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (u * u) + (3f * p1 - p0 - 3f * p2 + p3) * (u * u * u));
    }
}

public static class LeanTween
{
    static LeanTweenRunner runner;

    public static LTDescr moveSpline(GameObject gameObject, Vector3[] path, float time) => Add(gameObject, path, time, false);
    public static LTDescr moveSplineLocal(GameObject gameObject, Vector3[] path, float time) => Add(gameObject, path, time, true);

    /// <summary>Stops every tween of the object.</summary>
    public static void cancel(GameObject gameObject)
    {
        if (runner != null) runner.tweens.RemoveAll(t => t.target == gameObject);
    }

    static LTDescr Add(GameObject gameObject, Vector3[] path, float time, bool local)
    {
        if (runner == null) runner = new GameObject("~LeanTween").AddComponent<LeanTweenRunner>();
        var tween = new LTDescr { target = gameObject, path = (Vector3[])path.Clone(), duration = time, local = local };
        runner.tweens.Add(tween);
        return tween;
    }
}

/// <summary>The hidden runner that advances the tweens each frame.</summary>
public class LeanTweenRunner : MonoBehaviour
{
    internal readonly List<LTDescr> tweens = new List<LTDescr>();

    void Update()
    {
        foreach (var tween in tweens.ToArray())
            if (!tween.Advance(Time.deltaTime)) tweens.Remove(tween);
    }
}
