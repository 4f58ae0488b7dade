using UnityEngine;

/// <summary>
/// The game's analytics events. The analytics service isn't here, so each event and its values are
/// written to the log.
/// </summary>
public static class AnalyticsEvent
{
    public static void LogEvent(string eventName)
    {
        Debug.Log("Analytics: " + eventName);
    }

    public static void LogItemClickEvent(string item)
    {
        LogEvent("item click, " + item);
    }

    public static void LogItemShowEvent(string item)
    {
        LogEvent("item show, " + item);
    }

    public static void LogItemShowMenuEvent(string item)
    {
        LogEvent("item show menu, " + item);
    }

    public static void LogUnlockGameModeShowMenu(string mode, string way)
    {
        LogEvent("unlock game mode show menu, " + mode + ", " + way);
    }

    public static void LogUnlockGameModeClick(string mode, string way)
    {
        LogEvent("unlock game mode click, " + mode + ", " + way);
    }

    public static void LogUnlockGameModeSuccess(string mode, string way)
    {
        LogEvent("unlock game mode success, " + mode + ", " + way);
    }
}
