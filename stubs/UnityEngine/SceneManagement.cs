// Stand-in for Unity's SceneManager and Scene (UnityEngine.SceneManagement); EngineLoop.LoadScene sets the active scene.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
  public enum LoadSceneMode
  {
    Single,
    Additive
  }

  public struct Scene
  {
    internal string m_name;

    public string name => m_name ?? "";
  }

  public static class SceneManager
  {
    private static Scene s_active;

    public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

    public static event UnityAction<Scene, Scene> activeSceneChanged;

    public static Scene GetActiveScene()
    {
      return s_active;
    }

    internal static void SetActive(string name)
    {
      Scene old = s_active;
      s_active = new Scene { m_name = name };
      try
      {
        sceneLoaded?.Invoke(s_active, LoadSceneMode.Single);
        activeSceneChanged?.Invoke(old, s_active);
      }
      catch (System.Exception e)
      {
        Debug.LogException(e);
      }
    }
  }
}
