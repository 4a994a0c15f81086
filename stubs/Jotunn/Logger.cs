// Stand-in for Jotunn's Logger (Jotunn), written from this project's callers; not the real Jotunn. Forwards to the engine's Debug sink.
namespace Jotunn
{
  public class Logger
  {
    public static void LogInfo(object data)
    {
      UnityEngine.Debug.Log(data);
    }

    public static void LogWarning(object data)
    {
      UnityEngine.Debug.LogWarning(data);
    }

    public static void LogError(object data)
    {
      UnityEngine.Debug.LogError(data);
    }
  }
}
