using DG.Tweening;
using UnityEngine;

public delegate void Callback();

public static class GEffects
{
    /// <summary>
    /// Fades the object's sprite alpha from one value to another after a delay.
    /// </summary>
    public static void Fade(GameObject target, float duration, float from, float to, float delay, Callback onStart, Callback onComplete)
    {
        SpriteRenderer renderer = target.GetComponent<SpriteRenderer>();
        DOVirtual.Float(from, to, duration, alpha =>
        {
            Color color = renderer.color;
            color.a = alpha;
            renderer.color = color;
        }).SetDelay(delay).OnPlay(() => onStart?.Invoke()).OnComplete(() => onComplete?.Invoke());
    }
}
