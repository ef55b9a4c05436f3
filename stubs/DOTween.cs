// Stand-in for the DOTween library: a tween jumps to its end value at once.
using UnityEngine;

namespace DG.Tweening
{
    public enum LoopType
    {
        Restart,
        Yoyo,
    }

    public class Tween
    {
        public Tween SetLoops(int loops, LoopType loopType)
        {
            // Loops are ignored, where DOTween would replay the tween loops times, and forever for
            // −1.
            return this;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
        {
            target.localScale = endValue;
            return new Tween();
        }

        public static int DOKill(this Component target, bool complete = false)
        {
            return 0;
        }
    }
}
