/*
 * Replaces UnityEngine.Debug for code in the global namespace: a global type named Debug is found
 * before one brought in by a using directive, so calls like Debug.Log land here. Each method
 * except LogException returns early when isEnable is false and otherwise forwards its arguments
 * unchanged to UnityEngine.Debug. Because isEnable always returns true, every call currently
 * reaches Unity.
 */
using UnityEngine;

public static class Debug
{
    public static void Break()
    {
        if (isEnable == false)
        {
            return;
        }

        UnityEngine.Debug.Break();
    }

    public static void Log(object message)
    {
        if (isEnable == false)
        {
            return;
        }

        UnityEngine.Debug.Log(message);
    }


    /// <summary>
    /// Object here is UnityEngine.Object, since only UnityEngine is imported, so the context must
    /// be a Unity object.
    /// </summary>
    public static void Log(object message, Object context)
    {
        if (isEnable == false)
        {
            return;
        }

        UnityEngine.Debug.Log(message, context);
    }


    public static void LogWarning(object message)
    {
        if (isEnable == false)
        {
            return;
        }

        UnityEngine.Debug.LogWarning(message);
    }


    public static void LogWarning(object message, Object context)
    {
        if (isEnable == false)
        {
            return;
        }

        UnityEngine.Debug.LogWarning(message, context);
    }


    public static void LogError(object message)
    {
        if (isEnable == false)
        {
            return;
        }

        UnityEngine.Debug.LogError(message);
    }


    public static void LogError(object message, Object context)
    {
        if (isEnable == false)
        {
            return;
        }

        UnityEngine.Debug.LogError(message, context);
    }


    public static void DrawLine(Vector3 start, Vector3 end, Color color)
    {
        if (isEnable == false)
        {
            return;
        }

        UnityEngine.Debug.DrawLine(start, end, color);
    }


    /// <summary>
    /// This method has no isEnable check, so exceptions are logged even when the other methods are
    /// silenced.
    /// </summary>
    public static void LogException(System.Exception exception)
    {
        UnityEngine.Debug.LogException(exception);
    }


    /// <summary>
    /// This is the single switch for the whole class; returning false would mute every method
    /// except LogException.
    /// </summary>
    private static bool isEnable
    {
        get
        {
            return true;
        }
    }
}
