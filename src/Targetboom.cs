using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 挂在销毁目标数
/// </summary>
public class Targetboom : MonoBehaviour
{
    /// <summary>
    /// Holds only the isTarget flag and has no behaviour of its own.
    /// </summary>
    public bool isTarget;
}
