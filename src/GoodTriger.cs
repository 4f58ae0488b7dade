using UnityEngine;

/// <summary>
/// The truck's cargo. goods are the cargo kinds, hidden on the truck until it is loaded; the conveyor
/// sends copies of them along its belt.
/// </summary>
public class GoodTriger : MonoBehaviour
{
    public GameObject[] goods;

    public void Show()
    {
        for (int i = 0; i < goods.Length; i++)
        {
            goods[i].SetActive(true);
        }
    }

    /// <summary>
    /// Takes the cargo off again when the truck is unloaded.
    /// </summary>
    public void HuiLai()
    {
        for (int i = 0; i < goods.Length; i++)
        {
            goods[i].SetActive(false);
        }
    }
}
