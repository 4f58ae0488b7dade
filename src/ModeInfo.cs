using UnityEngine;

/// <summary>
/// The PlayerPrefs keys of the game modes. FreeModeIsUnLock is a purchase: only a paid purchase or
/// Cover.UnlockFreeMode sets it.
/// </summary>
public class ModeInfo
{
    static readonly ModeInfo sington = new ModeInfo();

    public readonly string IsFreeMode = "IsFreeMode";
    public readonly string HaveEnteredFreeMode = "HaveEnteredFreeMode";
    public readonly string FreeModeIsUnLock = "FreeModeIsUnLock";

    public static ModeInfo GetSington()
    {
        return sington;
    }

    public bool UnlockFreeMode()
    {
        return PlayerPrefs.GetInt(FreeModeIsUnLock, 0) == 1;
    }
}
