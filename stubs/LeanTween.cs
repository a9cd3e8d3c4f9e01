// Stand-in for the tween library (LeanTween, LTDescr, LeanTweenType), which is not here: move, scale,
// rotateAround and alpha change their target over the time given, after the delay, on the engine's
// frames and scaled time, until cancelled. Easing is taken and tweens run linear.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public enum LeanTweenType { notUsed, linear, easeOutQuad, easeInOutQuad, easeOutElastic, easeOutBack }

public class LeanTween : MonoBehaviour
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();

    static LeanTween()
    {
        EngineLoop.Tweens += () => tweens.RemoveAll(t => !t.Advance(Time.deltaTime));
    }

    public static LTDescr move(RectTransform rectTransform, Vector3 to, float time) => Add(rectTransform.gameObject, time, tween =>
    {
        var from = rectTransform.position;
        return f => rectTransform.position = Vector3.Lerp(from, to, f);
    });

    public static LTDescr scale(RectTransform rectTransform, Vector3 to, float time) => Add(rectTransform.gameObject, time, tween =>
    {
        var from = rectTransform.localScale;
        return f => rectTransform.localScale = Vector3.Lerp(from, to, f);
    });

    public static LTDescr rotateAround(GameObject gameObject, Vector3 axis, float add, float time) => Add(gameObject, time, tween =>
    {
        var from = gameObject.transform.rotation;
        return f => gameObject.transform.rotation = Quaternion.AngleAxis(add * f, axis) * from;
    });

    /// <summary>Sets the alpha of the Text and Image colours on the object.</summary>
    public static LTDescr alpha(RectTransform rectTransform, float to, float time) => Add(rectTransform.gameObject, time, tween =>
    {
        var texts = rectTransform.gameObject.GetComponents<Text>();
        var images = rectTransform.gameObject.GetComponents<Image>();
        float from = tween.from ?? texts.Select(t => t.color.a).Concat(images.Select(i => i.color.a)).DefaultIfEmpty(1).First();
        return f =>
        {
            float a = Mathf.Lerp(from, to, f);
            foreach (var t in texts) t.color.a = a;
            foreach (var i in images) i.color.a = a;
        };
    });

    public static void cancel(GameObject gameObject) => tweens.RemoveAll(t => t.target == gameObject);

    static LTDescr Add(GameObject target, float time, Func<LTDescr, Action<float>> begin)
    {
        var tween = new LTDescr { target = target, time = time, begin = begin };
        tweens.Add(tween);
        return tween;
    }
}

public class LTDescr
{
    internal GameObject target;
    internal float time, delay, passed;
    internal float? from;
    internal bool pingPong;
    internal Func<LTDescr, Action<float>> begin;
    Action<float> apply;

    public LTDescr setEase(LeanTweenType easeType) => this;
    public LTDescr setDelay(float delay) { this.delay = delay; return this; }
    public LTDescr setFrom(float from) { this.from = from; return this; }
    public LTDescr setLoopPingPong() { pingPong = true; return this; }
    public LTDescr setLoopOnce() { pingPong = false; return this; }

    /// <summary>Moves the tween on; false once it has ended or its target is gone.</summary>
    internal bool Advance(float deltaTime)
    {
        if (!target) return false;
        passed += deltaTime;
        if (passed < delay) return true;
        apply ??= begin(this);
        float f = time <= 0 ? 1 : (passed - delay) / time;
        if (!pingPong)
        {
            apply(Math.Min(f, 1));
            return f < 1;
        }
        f %= 2;
        apply(f > 1 ? 2 - f : f);
        return true;
    }
}
