using UnityEngine;
using UnityEngine.UI;
using milaTor.Widget;

/// <summary>
/// The car's fuel: what the tank holds, its size, and the seconds until fuel is next added.
/// </summary>
public class OilAdder : MonoBehaviour
{
    public float oil = 100f;
    public float maxOil = 100f;
    public float remainAddoilTime;

    public static OilAdder GetSington()
    {
        return wSingleton<OilAdder>.Instance;
    }

    public float OilPesent()
    {
        return oil / maxOil * 100f;
    }

    /// <summary>
    /// Writes the seconds as m:ss, e.g. 75 as "1:15".
    /// </summary>
    public void SetTime(Text text, float seconds)
    {
        int total = (int)seconds;
        text.text = total / 60 + ":" + (total % 60).ToString("00");
    }
}
