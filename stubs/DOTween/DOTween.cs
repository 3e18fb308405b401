// Replacement for DOTween (namespace DG.Tweening): only the members the game calls. A tween moves
// its value from where it is to the end over its duration in game time, driven by the engine's frame
// loop from a hidden kept object, then calls OnComplete once. A tween whose target was destroyed
// stops quietly.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum RotateMode
    {
        Fast = 0,
        FastBeyond360 = 1,
    }

    public class Tweener
    {
        internal Component target;
        internal float duration, elapsed;
        internal Action<float> apply;
        internal TweenCallback onComplete;
        internal bool paused, finished;

        public Tweener OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        public void Pause() { paused = true; }

        /// <summary>
        /// Kill here takes no complete flag. DOTween's Kill(true) first jumps the tween to its end
        /// and fires OnComplete, which this stub cannot do.
        /// </summary>
        public void Kill() { finished = true; }

        internal void Tick(float dt)
        {
            if (!target) { finished = true; return; }
            elapsed += dt;
            // Progress is linear in elapsed time, while DOTween's tweens default to an OutQuad
            // ease. At half the duration a scale from 0 to 1 is 0.5 here but 0.75 in DOTween (1 -
            // 0.5²), so timings match only at the start and end.
            float t = duration <= 0 ? 1 : Math.Min(1, elapsed / duration);
            apply(t);
            if (t < 1) return;
            finished = true;
            onComplete?.Invoke();
        }
    }

    sealed class TweenRunner : MonoBehaviour
    {
        static TweenRunner instance;
        readonly List<Tweener> tweens = new List<Tweener>();

        internal static Tweener Add(Component target, float duration, Action<float> apply)
        {
            if (!instance)
            {
                GameObject go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<TweenRunner>();
            }
            Tweener tw = new Tweener { target = target, duration = duration, apply = apply };
            instance.tweens.Add(tw);
            return tw;
        }

        void Update()
        {
            foreach (Tweener tw in tweens.ToArray())
            {
                if (!tw.paused && !tw.finished) tw.Tick(Time.deltaTime);
            }
            tweens.RemoveAll(tw => tw.finished);
        }
    }

    public static class ShortcutExtensions
    {
        static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * t;

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            float from = target.color.a;
            return TweenRunner.Add(target, duration, t =>
            {
                Color c = target.color;
                c.a = from + (endValue - from) * t;
                target.color = c;
            });
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            Color from = target.color;
            return TweenRunner.Add(target, duration, t => target.color = Color.Lerp(from, endValue, t));
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = target.localScale;
            return TweenRunner.Add(target, duration, t => target.localScale = Lerp(from, endValue, t));
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = target.position;
            return TweenRunner.Add(target, duration, t => target.position = Lerp(from, endValue, t));
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = target.localPosition;
            return TweenRunner.Add(target, duration, t => target.localPosition = Lerp(from, endValue, t));
        }

        /// <summary>Moves one local axis (0 is x, 1 is y), leaving the others where they are.</summary>
        static Tweener DOLocalMoveAxis(Transform target, int axis, float endValue, float duration)
        {
            float from = axis == 0 ? target.localPosition.x : target.localPosition.y;
            return TweenRunner.Add(target, duration, t =>
            {
                Vector3 p = target.localPosition;
                float v = from + (endValue - from) * t;
                if (axis == 0) p.x = v;
                else p.y = v;
                target.localPosition = p;
            });
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration) => DOLocalMoveAxis(target, 0, endValue, duration);

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration) => DOLocalMoveAxis(target, 1, endValue, duration);

        /// <summary>Fast turns each axis the short way round; FastBeyond360 turns the whole way to the value.</summary>
        static Vector3 Turn(Vector3 from, Vector3 to, RotateMode mode)
        {
            if (mode == RotateMode.FastBeyond360) return to - from;
            Func<float, float, float> d = (a, b) => ((b - a) % 360f + 540f) % 360f - 180f;
            return new Vector3(d(from.x, to.x), d(from.y, to.y), d(from.z, to.z));
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 from = target.eulerAngles, by = Turn(from, endValue, mode);
            return TweenRunner.Add(target, duration, t => target.eulerAngles = from + by * t);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 from = target.localEulerAngles, by = Turn(from, endValue, mode);
            return TweenRunner.Add(target, duration, t => target.localEulerAngles = from + by * t);
        }
    }
}
