// Stand-in for the DOTween plug-in (DG.Tweening): each tween moves its value linearly to the end
// value over the duration, on the engine stand-in's clock. A plain stand-in.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static void DOColor(this Image target, Color endValue, float duration)
        {
            Color from = target.color;
            To(target, duration, t => target.color = new Color(
                Lerp(from.r, endValue.r, t), Lerp(from.g, endValue.g, t), Lerp(from.b, endValue.b, t), Lerp(from.a, endValue.a, t)));
        }

        public static void DOFade(this CanvasGroup target, float endValue, float duration)
        {
            float from = target.alpha;
            To(target, duration, t => target.alpha = Lerp(from, endValue, t));
        }

        public static void DOSizeDelta(this RectTransform target, Vector2 endValue, float duration)
        {
            Vector2 from = target.sizeDelta;
            To(target, duration, t => target.sizeDelta = new Vector2(Lerp(from.x, endValue.x, t), Lerp(from.y, endValue.y, t)));
        }

        public static void DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            Vector2 from = target.anchoredPosition;
            To(target, duration, t => target.anchoredPosition = new Vector2(Lerp(from.x, endValue.x, t), Lerp(from.y, endValue.y, t)));
        }

        static float Lerp(float from, float to, float t) => from + (to - from) * t;

        /// <summary>
        /// Values change linearly and nothing is returned, whereas DOTween eases with OutQuad by
        /// default and these shortcuts return a Tweener.
        /// </summary>
        static void To(Component target, float duration, Action<float> apply)
        {
            float start = Time.time;
            Host.AddTween(() =>
            {
                if (!target)
                {
                    return false;
                }
                float t = duration > 0f ? Math.Min(1f, (Time.time - start) / duration) : 1f;
                apply(t);
                return t < 1f;
            });
        }
    }
}
