// Stand-in for GoKit (tween library): Go.to moves a Transform's localPosition linearly over
// the duration, a step each frame, then calls onComplete. Go is also the runner component.
using System.Collections.Generic;
using UnityEngine;

public class AbstractGoTween
{
}

public class GoTween : AbstractGoTween
{
    readonly Transform target;
    readonly float duration;
    readonly GoTweenConfig config;
    Vector3 start;
    Vector3 end;
    float elapsed;
    bool started;

    internal GoTween(object target, float duration, GoTweenConfig config)
    {
        this.target = target as Transform;
        this.duration = duration;
        this.config = config;
    }

    // Moves the target one frame on; returns true when the tween is over.
    internal bool Step(float deltaTime)
    {
        if (!started)
        {
            started = true;
            start = target.localPosition;
            end = config.IsRelative ? start + config.EndPosition : config.EndPosition;
        }
        elapsed += deltaTime;
        float t = duration > 0f ? elapsed / duration : 1f;
        target.localPosition = t >= 1f ? end : start + (end - start) * t;
        return t >= 1f;
    }

    internal bool TargetGone
    {
        get { return !target || !target.gameObject; }
    }

    internal void Complete()
    {
        if (config.OnComplete != null)
        {
            config.OnComplete(this);
        }
    }
}

public class GoTweenConfig
{
    internal Vector3 EndPosition;
    internal bool IsRelative;
    internal System.Action<AbstractGoTween> OnComplete;

    public GoTweenConfig localPosition(Vector3 endValue, bool isRelative = false)
    {
        EndPosition = endValue;
        IsRelative = isRelative;
        return this;
    }

    public GoTweenConfig onComplete(System.Action<AbstractGoTween> onComplete)
    {
        OnComplete = onComplete;
        return this;
    }
}

public class Go : MonoBehaviour
{
    static Go runner;
    static readonly List<GoTween> tweens = new List<GoTween>();

    public static GoTween to(object target, float duration, GoTweenConfig config)
    {
        if (!runner)
        {
            GameObject holder = new GameObject("GoKitRunner");
            Object.DontDestroyOnLoad(holder);
            runner = holder.AddComponent<Go>();
        }
        GoTween tween = new GoTween(target, duration, config);
        tweens.Add(tween);
        return tween;
    }

    void Update()
    {
        if (runner != this)
        {
            return;
        }
        // Step every tween first and drop the finished ones, then call their onComplete
        // (which may start new tweens).
        List<GoTween> finished = new List<GoTween>();
        for (int i = tweens.Count - 1; i >= 0; i--)
        {
            GoTween tween = tweens[i];
            if (tween.TargetGone)
            {
                tweens.RemoveAt(i);
            }
            else if (tween.Step(Time.deltaTime))
            {
                tweens.RemoveAt(i);
                finished.Insert(0, tween);
            }
        }
        foreach (GoTween tween in finished)
        {
            tween.Complete();
        }
    }
}
