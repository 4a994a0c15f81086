// Stand-in for Unity's Debug log (UnityEngine): prints to the console and keeps every line for Debug.Snapshot().
using System;
using System.Collections.Generic;

namespace UnityEngine
{
  public static class Debug
  {
    private static readonly object s_lock = new object();

    // "[Level] text" for every line logged, oldest first; read it through Snapshot().
    private static readonly List<string> s_history = new List<string>();

    internal static string[] Snapshot()
    {
      lock (s_lock)
      {
        return s_history.ToArray();
      }
    }

    internal static void Write(string level, object message)
    {
      string line = "[" + level + "] " + (message?.ToString() ?? "Null");
      lock (s_lock)
      {
        s_history.Add(line);
        System.Console.WriteLine(line);
      }
    }

    public static void Log(object message)
    {
      Write("Info", message);
    }

    public static void LogWarning(object message)
    {
      Write("Warning", message);
    }

    public static void LogError(object message)
    {
      Write("Error", message);
    }

    public static void LogException(Exception exception)
    {
      Write("Exception", exception);
    }
  }
}
