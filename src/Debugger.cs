using UnityEngine;

public static class Debugger
{
    /// <summary>
    /// Hands the message on to the engine's error log.
    /// </summary>
    public static void LogError(string message)
    {
        Debug.LogError(message);
    }
}
