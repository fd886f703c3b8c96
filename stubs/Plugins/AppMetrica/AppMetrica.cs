// Stand-in for the analytics SDK: logs each event and keeps it in memory instead of sending it.
using System.Collections.Generic;

/// <summary>
/// Analytics service that records reported events, in order, in <see cref="Events"/>.
/// </summary>
public class AppMetrica
{
    private static AppMetrica _instance;

    public static AppMetrica Instance
    {
        get { return _instance ?? (_instance = new AppMetrica()); }
    }

    /// <summary>
    /// Each event's message and parameters (null for the one-argument form).
    /// </summary>
    public readonly List<KeyValuePair<string, Dictionary<string, object>>> Events =
        new List<KeyValuePair<string, Dictionary<string, object>>>();

    public void ReportEvent(string message)
    {
        ReportEvent(message, null);
    }

    public void ReportEvent(string message, Dictionary<string, object> parameters)
    {
        UnityEngine.Debug.Log("Event: " + message);
        Events.Add(new KeyValuePair<string, Dictionary<string, object>>(message, parameters));
    }
}
