using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sends named notifications, as messages of that name, to the components that observe them.
/// </summary>
public class NotificationCenter
{
    static NotificationCenter defaultCenter;

    readonly Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

    public static NotificationCenter DefaultCenter
    {
        get
        {
            if (defaultCenter == null)
            {
                defaultCenter = new NotificationCenter();
            }
            return defaultCenter;
        }
    }

    public void AddObserver(Component observer, string name)
    {
        if (!observers.ContainsKey(name))
        {
            observers[name] = new List<Component>();
        }
        if (!observers[name].Contains(observer))
        {
            observers[name].Add(observer);
        }
    }

    /// <summary>
    /// Every observer of that name that still exists gets the message; destroyed ones are dropped.
    /// </summary>
    public void PostNotification(Component sender, string name)
    {
        List<Component> list;
        if (!observers.TryGetValue(name, out list))
        {
            return;
        }
        list.RemoveAll(observer => observer == null);
        foreach (Component observer in list.ToArray())
        {
            observer.SendMessage(name);
        }
    }
}
