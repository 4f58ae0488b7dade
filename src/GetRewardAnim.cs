using UnityEngine;
using DG.Tweening;

/// <summary>
/// A reward icon of a tip. The tip hides the original at once, so PlayAnim sends a copy flying to
/// target over animTime.
/// </summary>
public class GetRewardAnim : MonoBehaviour
{
    public float animTime = 1f;
    public Transform target;

    public void PlayAnim()
    {
        GameObject copy = Instantiate(gameObject);
        copy.transform.SetParent(transform.parent);
        copy.transform.DOMove(target.position, animTime).SetUpdate(true).OnComplete(() => Destroy(copy));
    }
}
