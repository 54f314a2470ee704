// Stand-in for DOTween: tweens that advance with the engine's frames, read their start value when they
// begin, reach their end value after their duration and then call OnComplete; sequences play their
// tweens one after another; loops (-1 is forever), ids, pause and play. A tween whose target is
// destroyed is dropped.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease { Unset, Linear, OutQuad }

    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal object id;
        internal int loops = 1, loopsDone;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal bool paused;

        internal abstract bool Dead { get; }

        // Returns the time left over once the last loop has ended, or -1 while it runs.
        internal abstract float RunOnce(float dt);
        internal abstract void Rewind();

        internal float Run(float dt)
        {
            float left = RunOnce(dt);
            if (left < 0)
                return -1;
            loopsDone++;
            if (loops >= 0 && loopsDone >= loops)
            {
                onComplete?.Invoke();
                return left;
            }
            Rewind();
            return -1;
        }
    }

    public class Tweener : Tween
    {
        internal UnityEngine.Object target;
        internal Func<Vector3> get;
        internal Action<Vector3> set;
        internal Vector3 to, from;
        internal float duration, elapsed;
        bool begun;

        internal override bool Dead => target == null;

        internal override float RunOnce(float dt)
        {
            if (!begun)
            {
                begun = true;
                from = get();
            }
            elapsed += dt;
            float t = duration <= 0 ? 1f : Math.Min(elapsed / duration, 1f);
            set(Vector3.Lerp(from, to, ease == Ease.Linear ? t : t * (2 - t)));
            return t < 1 ? -1 : elapsed - duration;
        }

        internal override void Rewind() => elapsed = 0;
    }

    public class Sequence : Tween
    {
        readonly List<Tween> tweens = new List<Tween>();
        int index;

        internal override bool Dead => tweens.Any(t => t.Dead);

        public Sequence Append(Tween tween)
        {
            DOTween.active.Remove(tween);
            tweens.Add(tween);
            return this;
        }

        internal override float RunOnce(float dt)
        {
            for (; index < tweens.Count; index++)
            {
                dt = tweens[index].Run(dt);
                if (dt < 0)
                    return -1;
            }
            return dt;
        }

        internal override void Rewind()
        {
            index = 0;
            foreach (var t in tweens)
            {
                t.loopsDone = 0;
                t.Rewind();
            }
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> active = new List<Tween>();

        public static Sequence Sequence() => Add(new Sequence());

        /// <summary>
        /// Pause and Play count every active tween with the id, whether or not it was already
        /// paused; DOTween's own Pause and Play count only the tweens whose state the call actually
        /// changed.
        /// </summary>
        public static int Pause(object id) => Each(id, t => t.paused = true);

        public static int Play(object id) => Each(id, t => t.paused = false);

        static int Each(object id, Action<Tween> action)
        {
            var found = active.Where(t => Equals(t.id, id)).ToList();
            found.ForEach(action);
            return found.Count;
        }

        internal static T Add<T>(T tween) where T : Tween
        {
            active.Add(tween);
            return tween;
        }

        internal static Tweener To(UnityEngine.Object target, Func<Vector3> get, Action<Vector3> set, Vector3 to, float duration) =>
            Add(new Tweener { target = target, get = get, set = set, to = to, duration = duration });

        internal static void Step(float dt)
        {
            foreach (var t in active.ToList())
            {
                if (t.paused && !t.Dead)
                    continue;
                try
                {
                    if (t.Dead || t.Run(dt) >= 0)
                        active.Remove(t);
                }
                catch (Exception e)
                {
                    Debug.Log(e);
                    active.Remove(t);
                }
            }
        }

        internal static void Clear() => active.Clear();
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform t, Vector3 to, float duration) =>
            DOTween.To(t, () => t.position, v => t.position = v, to, duration);

        public static Tweener DOMoveX(this Transform t, float to, float duration) =>
            DOTween.To(t, () => t.position, v => t.position = new Vector3(v.x, t.position.y, t.position.z), new Vector3(to, 0, 0), duration);

        public static Tweener DOMoveY(this Transform t, float to, float duration) =>
            DOTween.To(t, () => t.position, v => t.position = new Vector3(t.position.x, v.y, t.position.z), new Vector3(0, to, 0), duration);

        public static Tweener DOLocalMove(this Transform t, Vector3 to, float duration) =>
            DOTween.To(t, () => t.localPosition, v => t.localPosition = v, to, duration);

        public static Tweener DOScale(this Transform t, Vector3 to, float duration) =>
            DOTween.To(t, () => t.localScale, v => t.localScale = v, to, duration);

        public static Tweener DOFade(this Image image, float to, float duration) =>
            DOTween.To(image, () => new Vector3(image.color.a, 0, 0),
                v => image.color = new Color(image.color.r, image.color.g, image.color.b, v.x), new Vector3(to, 0, 0), duration);
    }

    public static class TweenSettingsExtensions
    {
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }
}
