// Stand-in for DOTween (DG.Tweening): DOScale tweens a transform's scale over its duration on the player loop.
using System.Collections;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>Eases out (quadratic, DOTween's default) from the current scale to endValue on every axis.</summary>
        public static void DOScale(this Transform target, float endValue, float duration) =>
            TweenRunner.Instance.StartCoroutine(Scale(target, Vector3.one * endValue, duration));

        private static IEnumerator Scale(Transform target, Vector3 end, float duration)
        {
            var start = target.localScale;
            for (float age = Time.deltaTime; age < duration; age += Time.deltaTime)
            {
                if (target == null) yield break;
                float t = age / duration;
                target.localScale = Vector3.Lerp(start, end, 1 - (1 - t) * (1 - t));
                yield return null;
            }
            if (target != null) target.localScale = end;
        }
    }

    /// <summary>DOTween's own scene object that runs the tweens.</summary>
    internal class TweenRunner : MonoBehaviour
    {
        private static TweenRunner instance;

        internal static TweenRunner Instance => instance != null ? instance : instance = new GameObject("[DOTween]").AddComponent<TweenRunner>();
    }
}
