using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// The scene's full-screen overlay image, clear until a fade.
/// </summary>
public class FadeEffect : MonoBehaviour
{
    /// <summary>
    /// Fades to black over fadeOut, sends message to target, then fades back over fadeIn.
    /// </summary>
    public static void DoFade(float fadeOut, GameObject target, string message, float fadeIn)
    {
        Image overlay = FindObjectOfType<FadeEffect>().GetComponent<Image>();
        overlay.DOColor(Color.black, fadeOut).OnComplete(() =>
        {
            target.SendMessage(message);
            overlay.DOColor(Color.clear, fadeIn);
        });
    }
}
