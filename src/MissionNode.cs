using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A mission of the level. The level's rule initialises every mission, then starts them one by one,
/// each when the one before completes.
/// </summary>
public class MissionNode : MonoBehaviour
{
    /// <summary>
    /// The mission's named values, filled by GetExData.
    /// </summary>
    public Dictionary<string, float> exData = new Dictionary<string, float>();

    public virtual void MissionInit()
    {
    }

    public virtual void MissionStart()
    {
    }

    public virtual void MissionComplete()
    {
        CarParkGameRule.single.OnMissionComplete(this);
    }

    /// <summary>
    /// Clears the values; subclasses register their own after calling this.
    /// </summary>
    public virtual void GetExData()
    {
        exData.Clear();
    }

    public void RegisterValue(float value, string name)
    {
        exData[name] = value;
    }
}
