/*
 * Thin wrappers that hand messages to Unity's Debug. LogFormat builds the text with string.Format,
 * so a format string that does not match its arguments throws FormatException.
 */
using System;
using UnityEngine;

namespace Utility
{
    /// <summary>
    /// The game's logging, handed on to Debug.
    /// </summary>
    public static class DebugLog
    {
        public static void LogFormat(string format, params object[] args)
        {
            Debug.Log(string.Format(format, args));
        }

        public static void LogWarning(object message)
        {
            Debug.LogWarning(message);
        }

        public static void LogException(Exception exception)
        {
            Debug.LogException(exception);
        }
    }
}
