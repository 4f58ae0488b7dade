// Stand-in for DOTween (DG.Tweening), the tween library. Tweens advance on the engine stand-in's
// frames, from one updater object, as DOTween's own does in Unity.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear, OutQuad }
    public enum LoopType { Restart, Yoyo }
    public enum RotateMode { Fast }

    /// <summary>A tween takes its start value when its delay ends, moves to its end value over its
    /// duration with its ease, and calls OnComplete once after its last loop.</summary>
    public class Tween
    {
        internal object target, id;
        internal float delay, duration, elapsed;
        internal int loops = 1, createdFrame = Time.frameCount;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal AnimationCurve curve;
        internal bool relative, unscaled, started, killed, complete, nested;
        internal TweenCallback onComplete, onUpdate;

        internal float Length { get { return loops < 0 ? float.PositiveInfinity : delay + duration * loops; } }

        internal virtual void Begin() { }
        internal virtual void Apply(float t) { }

        float Eased(float t)
        {
            if (curve != null) return curve.Evaluate(t);
            return ease == Ease.OutQuad ? t * (2 - t) : t;
        }

        internal virtual void Rewind()
        {
            if (started) Apply(Eased(0));
            complete = false;
        }

        /// <summary>Moves the tween to that time since it was made; true once its loops are over.</summary>
        internal bool Goto(float time)
        {
            if (time < delay) return false;
            if (!started)
            {
                started = true;
                Begin();
            }
            float local = time - delay, frac;
            bool over = loops >= 0 && local >= duration * loops - 1e-5f;
            int loop;
            if (over || duration <= 0) { loop = Math.Max(loops, 1) - 1; frac = 1; }
            else { loop = (int)(local / duration); frac = (local - loop * duration) / duration; }
            if (loopType == LoopType.Yoyo && loop % 2 == 1) frac = 1 - frac;
            Apply(Eased(frac));
            if (onUpdate != null) onUpdate();
            return over;
        }
    }

    public class Tweener : Tween
    {
        internal Action begin;
        internal Action<float> apply;
        internal override void Begin() { begin(); }
        internal override void Apply(float t) { apply(t); }
    }

    /// <summary>Plays its parts in turn.</summary>
    public class Sequence : Tween
    {
        readonly List<KeyValuePair<float, Tween>> parts = new List<KeyValuePair<float, Tween>>();

        public Sequence() { ease = Ease.Linear; }

        public Sequence Append(Tween tween)
        {
            tween.nested = true;
            parts.Add(new KeyValuePair<float, Tween>(duration, tween));
            duration += tween.Length;
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }

        /// <summary>
        /// This stub leaves the body empty, because the sequence already runs from the frame after
        /// it is made. DOTween's PlayForward instead plays a paused or rewound tween forward.
        /// </summary>
        public void PlayForward() { }

        internal override void Apply(float t)
        {
            float position = t * duration;
            for (int i = parts.Count - 1; i >= 0; i--)
                if (position < parts[i].Key) parts[i].Value.Rewind();
            foreach (var part in parts)
            {
                Tween tween = part.Value;
                if (position < part.Key) continue;
                if (tween.Goto(Math.Min(position - part.Key, tween.Length)) && !tween.complete)
                {
                    tween.complete = true;
                    if (tween.onComplete != null) tween.onComplete();
                }
            }
        }

        internal override void Rewind()
        {
            for (int i = parts.Count - 1; i >= 0; i--) parts[i].Value.Rewind();
            complete = false;
        }
    }

    /// <summary>The one object whose Update advances every tween.</summary>
    internal class DOTweenUpdater : MonoBehaviour
    {
        internal readonly List<Tween> tweens = new List<Tween>();

        void Update()
        {
            foreach (var tween in tweens.ToArray())
            {
                if (tween.killed || tween.nested || (tween.target is UnityEngine.Object o && o == null))
                {
                    tweens.Remove(tween);
                    continue;
                }
                if (tween.createdFrame == Time.frameCount) continue;
                tween.elapsed += tween.unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
                if (tween.Goto(tween.elapsed))
                {
                    tweens.Remove(tween);
                    tween.complete = true;
                    if (tween.onComplete != null) tween.onComplete();
                }
            }
        }
    }

    public static class DOTween
    {
        static DOTweenUpdater updater;

        internal static T Add<T>(T tween) where T : Tween
        {
            if (updater == null)
            {
                var go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                updater = go.AddComponent<DOTweenUpdater>();
            }
            updater.tweens.Add(tween);
            return tween;
        }

        public static Sequence Sequence() { return Add(new Sequence()); }

        public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            return ShortcutExtensions.Make(null, getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t, (a, b) => a + b);
        }

        /// <summary>Stops every tween with that id or target, without completing it.</summary>
        public static int Kill(object targetOrId)
        {
            if (updater == null) return 0;
            int killed = 0;
            foreach (var tween in updater.tweens)
                if (!tween.killed && (Equals(tween.id, targetOrId) || Equals(tween.target, targetOrId)))
                {
                    tween.killed = true;
                    killed++;
                }
            return killed;
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            return DOTween.Add(new Tween { duration = delay, unscaled = ignoreTimeScale, onComplete = callback });
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }

        /// <summary>-1 loops for ever.</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; t.curve = null; return t; }
        public static T SetEase<T>(this T t, AnimationCurve curve) where T : Tween { t.curve = curve; return t; }

        /// <summary>True: the tween runs on unscaled time.</summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }
        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween { t.relative = isRelative; return t; }
        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
    }

    public static class ShortcutExtensions
    {
        internal static Tweener Make<T>(object target, Func<T> get, Action<T> set, T end, float duration,
            Func<T, T, float, T> lerp, Func<T, T, T> add, Func<T, T, T> absolute = null)
        {
            var tweener = new Tweener { target = target, duration = duration };
            T from = default(T), to = default(T);
            tweener.begin = () =>
            {
                from = get();
                to = tweener.relative ? add(from, end) : absolute != null ? absolute(from, end) : end;
            };
            tweener.apply = t => set(lerp(from, to, t));
            return DOTween.Add(tweener);
        }

        static Tweener Move(Transform t, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration)
        {
            return Make(t, get, set, end, duration, Vector3.LerpUnclamped, (a, b) => a + b);
        }

        static Tweener Paint(object target, Func<Color> get, Action<Color> set, Color end, float duration)
        {
            return Make(target, get, set, end, duration, Color.LerpUnclamped, (a, b) => a + b);
        }

        /// <summary>
        /// The snapping argument is ignored here, and the same holds for DOLocalMove, DOAnchorPos3D
        /// and DOSizeDelta. DOTween, when snapping is true, rounds the tweened values to whole
        /// numbers.
        /// </summary>
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
        {
            return Move(t, () => t.position, v => t.position = v, endValue, duration);
        }

        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
        {
            return Move(t, () => t.localPosition, v => t.localPosition = v, endValue, duration);
        }

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
        {
            return Move(t, () => t.localScale, v => t.localScale = v, endValue, duration);
        }

        /// <summary>Fast: each angle turns the short way round.</summary>
        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Make(t, () => t.localEulerAngles, v => t.localEulerAngles = v, endValue, duration, Vector3.LerpUnclamped, (a, b) => a + b,
                (a, b) => a + new Vector3(Mathf.DeltaAngle(a.x, b.x), Mathf.DeltaAngle(a.y, b.y), Mathf.DeltaAngle(a.z, b.z)));
        }

        public static Tweener DOAnchorPos3D(this RectTransform t, Vector3 endValue, float duration, bool snapping = false)
        {
            return Move(t, () => t.anchoredPosition3D, v => t.anchoredPosition3D = v, endValue, duration);
        }

        public static Tweener DOSizeDelta(this RectTransform t, Vector2 endValue, float duration, bool snapping = false)
        {
            return Make(t, () => t.sizeDelta, v => t.sizeDelta = v, endValue, duration, Vector2.LerpUnclamped, (a, b) => a + b);
        }

        public static Tweener DOColor(this Material m, Color endValue, float duration)
        {
            return Paint(m, () => m.color, c => m.color = c, endValue, duration);
        }

        public static Tweener DOColor(this UnityEngine.UI.Graphic g, Color endValue, float duration)
        {
            return Paint(g, () => g.color, c => g.color = c, endValue, duration);
        }

        public static Tweener DOColor(this SpriteRenderer s, Color endValue, float duration)
        {
            return Paint(s, () => s.color, c => s.color = c, endValue, duration);
        }

        public static Tweener DOFade(this CanvasGroup g, float endValue, float duration)
        {
            return Make(g, () => g.alpha, a => g.alpha = a, endValue, duration, (a, b, t) => a + (b - a) * t, (a, b) => a + b);
        }

        /// <summary>
        /// The complete argument is ignored here, so the matching tweens only stop, without their
        /// end values or OnComplete. DOTween, when complete is true, first jumps each tween to its
        /// end and fires its completion before killing it.
        /// </summary>
        public static int DOKill(this Component target, bool complete = false) { return DOTween.Kill(target); }
    }
}
