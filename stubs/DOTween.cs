// Small working replacement for DOTween (DG.Tweening): Transform.DORotate with SetEase and OnComplete, stepped by
// Engine each frame on scaled time.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public enum RotateMode
    {
        FastBeyond360
    }

    public enum Ease
    {
        InOutQuint
    }

    public class Tweener
    {
        internal Transform target;
        internal Vector3 from, to;
        internal float duration, elapsed;
        /// <summary>
        /// ease defaults to InOutQuint, the enum's only and zero member, so a tween without SetEase
        /// still eases that way, unlike DOTween, whose default is OutQuad.
        /// </summary>
        Ease ease;
        Action complete;

        public Tweener SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        public Tweener OnComplete(Action action)
        {
            complete = action;
            return this;
        }

        internal void Step(float deltaTime)
        {
            if (!target)
            {
                Engine.tweens.Remove(this);
                return;
            }
            elapsed += deltaTime;
            float t = Math.Min(1, elapsed / duration);
            float k = Evaluate(t);
            target.eulerAngles = new Vector3(from.x + (to.x - from.x) * k, from.y + (to.y - from.y) * k, from.z + (to.z - from.z) * k);
            if (t >= 1)
            {
                Engine.tweens.Remove(this);
                complete?.Invoke();
            }
        }

        float Evaluate(float t)
        {
            if (ease == Ease.InOutQuint)
            {
                return t < 0.5f ? 16 * t * t * t * t * t : 1 - (float)Math.Pow(-2 * t + 2, 5) / 2;
            }
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        // FastBeyond360: turns by the whole way from the current angles to endValue, past 360 if it is larger
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            Tweener tween = new Tweener { target = target, from = target.eulerAngles, to = endValue, duration = duration };
            Engine.tweens.Add(tween);
            return tween;
        }
    }
}
