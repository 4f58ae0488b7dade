using UnityEngine;
using DG.Tweening;

/// <summary>
/// Changes the level after a wait in real time.
/// </summary>
public class ChangeScene
{
    public static void StartChange(string scene, float seconds)
    {
        DOVirtual.DelayedCall(seconds, () => Application.LoadLevel(scene), true);
    }
}
