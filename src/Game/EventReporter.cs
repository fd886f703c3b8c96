/*
 * Thin static front for the AppMetrica SDK: each overload forwards an event name, optionally with
 * parameters, to its shared instance.
 */
using System.Collections.Generic;

namespace Game
{
    public static class EventReporter
    {
        public static void ReportEvent(string message)
        {
            AppMetrica.Instance.ReportEvent(message);
        }

        /// <summary>
        /// A single value is wrapped in a new dictionary under the key "parameter", so it appears
        /// under that name in the report.
        /// </summary>
        public static void ReportEvent(string message, object parameter)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("parameter", parameter);
            ReportEvent(message, parameters);
        }

        public static void ReportEvent(string message,
            Dictionary<string, object> parameters)
        {
            AppMetrica.Instance.ReportEvent(message, parameters);
        }
    }
}
