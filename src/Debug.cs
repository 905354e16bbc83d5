/*
 * Declares empty static methods with the signatures of the usual UnityEngine.Debug logging calls
 * and DrawLine. Calls that bind to this class compile unchanged but log and draw nothing, though
 * the caller still evaluates their arguments.
 */
using System;
using UnityEngine;

// replaces UnityEngine.Debug with methods that do nothing

public class Debug {
    public static void LogWarning (System.Object message, UnityEngine.Object context) {}
    public static void LogWarning (System.Object message) {}
    public static void LogError (System.Object message, UnityEngine.Object context) {}
    public static void LogError (System.Object message) {}
    public static void Log (System.Object message, UnityEngine.Object context) {}
    public static void Log (System.Object message) {}
    public static void LogException (System.Exception exception) {}
    public static void LogException (System.Exception exception, UnityEngine.Object context) {}
    public static void DrawLine (Vector3 start, Vector3 end, Color color) {}
}
