// Stand-in for DOTween (DG.Tweening): the shortcut tweens on Unity components that the player calls.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// Builds DOTween-style shortcut tweens on Transform, Light, CanvasGroup and Text. Each one
    /// hands getter and setter closures to DOTween.To or ToRotation and records the component as
    /// the tween's target, so DOKill on that component can find and stop them later. Single-axis
    /// moves read the live position on every step and replace only the chosen component.
    /// </summary>
    public static class ShortcutExtensions
    {
        private static Tweener Targeted(Tweener tween, object target)
        {
            tween.target = target;
            return tween;
        }

        private static float Snap(float value, bool snapping)
        {
            return snapping ? (float)Math.Round(value) : value;
        }

        private static Vector3 Snap(Vector3 value, bool snapping)
        {
            return snapping ? new Vector3(Snap(value.x, true), Snap(value.y, true), Snap(value.z, true)) : value;
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Targeted(DOTween.To(() => target.position, x => target.position = Snap(x, snapping), endValue, duration), target);
        }

        public static Tweener DOMoveZ(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return MoveAxis(target, false, 2, endValue, duration, snapping);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return MoveAxis(target, true, 0, endValue, duration, snapping);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return MoveAxis(target, true, 1, endValue, duration, snapping);
        }

        public static Tweener DOLocalMoveZ(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return MoveAxis(target, true, 2, endValue, duration, snapping);
        }

        // Tweens one axis of the world or local position and leaves the other two as they are.
        private static Tweener MoveAxis(Transform target, bool local, int axis, float endValue, float duration, bool snapping)
        {
            return Targeted(DOTween.To(() => (local ? target.localPosition : target.position)[axis], v =>
            {
                Vector3 p = local ? target.localPosition : target.position;
                p[axis] = Snap(v, snapping);
                if (local)
                {
                    target.localPosition = p;
                }
                else
                {
                    target.position = p;
                }
            }, endValue, duration), target);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return Targeted(DOTween.ToRotation(() => target.rotation, x => target.rotation = x, Quaternion.Euler(endValue), duration), target);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            return Targeted(DOTween.ToRotation(() => target.localRotation, x => target.localRotation = x, Quaternion.Euler(endValue), duration), target);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Targeted(DOTween.To(() => target.localScale, x => target.localScale = x, endValue, duration), target);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOIntensity(this Light target, float endValue, float duration)
        {
            return Targeted(DOTween.To(() => target.intensity, x => target.intensity = x, endValue, duration), target);
        }

        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return Targeted(DOTween.To(() => target.alpha, x => target.alpha = x, endValue, duration), target);
        }

        public static Tweener DOFade(this Text target, float endValue, float duration)
        {
            return Targeted(DOTween.To(() => target.color.a, x =>
            {
                Color c = target.color;
                c.a = x;
                target.color = c;
            }, endValue, duration), target);
        }
    }
}
