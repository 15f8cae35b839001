// Stand-in for DOTween's shortcuts: the DO... tweens on Transform and on the 2D Toolkit sprite and text mesh
// that the game's scripts start. Start values are read when the tween starts (after its delay).
using UnityEngine;
using DG.Tweening.Core;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static Tween To(Object target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            Tween t = new Tween(target, duration);
            Vector3 from = Vector3.zero;
            t.onStart = () => { from = getter(); t.distance = Tween.Distance(from, endValue); };
            t.onApply = k => setter(Tween.Lerp(from, endValue, k));
            return t;
        }

        static Tween To(Object target, DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            Tween t = new Tween(target, duration);
            float from = 0f;
            t.onStart = () => { from = getter(); t.distance = Mathf.Abs(endValue - from); };
            t.onApply = k => setter(Tween.Lerp(from, endValue, k));
            return t;
        }

        public static Tween DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, () => target.position, v => target.position = v, endValue, duration);
        }

        public static Tween DOMoveX(this Transform target, float endValue, float duration)
        {
            return To(target, () => target.position.x,
                x => target.position = new Vector3(x, target.position.y, target.position.z), endValue, duration);
        }

        public static Tween DOMoveY(this Transform target, float endValue, float duration)
        {
            return To(target, () => target.position.y,
                y => target.position = new Vector3(target.position.x, y, target.position.z), endValue, duration);
        }

        public static Tween DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);
        }

        public static Tween DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return To(target, () => target.localPosition.x,
                x => target.localPosition = new Vector3(x, target.localPosition.y, target.localPosition.z), endValue, duration);
        }

        public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }

        public static Tween DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        // FastBeyond360: the euler angles go straight from the start to endValue, whole turns included.
        public static Tween DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            return To(target, () => target.eulerAngles, v => target.eulerAngles = v, endValue, duration);
        }

        // Moves to endValue while hopping numJumps times, each hop a parabola jumpPower high.
        public static Tween DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration)
        {
            Tween t = new Tween(target, duration);
            Vector3 from = Vector3.zero;
            t.onStart = () => { from = target.position; t.distance = Tween.Distance(from, endValue); };
            t.onApply = k =>
            {
                Vector3 p = Tween.Lerp(from, endValue, k);
                if (numJumps > 0 && k > 0f && k < 1f)
                {
                    float f = k * numJumps - (float)System.Math.Floor(k * numJumps);
                    p.y += jumpPower * 4f * f * (1f - f);
                }
                target.position = p;
            };
            return t;
        }

        public static Tween DOScale(this tk2dSprite target, Vector3 endValue, float duration)
        {
            return To(target, () => target.scale, v => target.scale = v, endValue, duration);
        }

        public static Tween DOFade(this tk2dSprite target, float endValue, float duration)
        {
            return To(target, () => target.color.a,
                a => target.color = new Color(target.color.r, target.color.g, target.color.b, a), endValue, duration);
        }

        public static Tween DOScale(this tk2dTextMesh target, Vector3 endValue, float duration)
        {
            return To(target, () => target.scale, v => target.scale = v, endValue, duration);
        }
    }
}
