using UnityEngine;
using GameDataEditor;

/// <summary>
/// The first-purchase panel: holds the cars' and maps' data that its buttons check.
/// </summary>
public class FirstPurchaseControl : MonoBehaviour
{
    public GDECarData[] carData = new GDECarData[0];
    public GDESceneDataData[] mapData = new GDESceneDataData[0];

    public GDECarData GetCarData(int number)
    {
        return carData[number];
    }

    public GDESceneDataData GetMapData(int number)
    {
        return mapData[number];
    }
}
