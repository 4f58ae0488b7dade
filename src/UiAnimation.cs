using UnityEngine;

/// <summary>
/// Plays its Animator's state from the start.
/// </summary>
public class UiAnimation : MonoBehaviour
{
    public string stateName;

    public void StartPlay()
    {
        GetComponent<Animator>().Play(stateName, -1, 0f);
    }
}
