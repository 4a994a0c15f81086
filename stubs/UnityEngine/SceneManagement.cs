// Stand-in for Unity's SceneManager and Scene (UnityEngine.SceneManagement); EngineLoop.LoadScene sets the active scene.
namespace UnityEngine.SceneManagement
{
  public struct Scene
  {
    internal string m_name;

    public string name => m_name ?? "";
  }

  public static class SceneManager
  {
    private static Scene s_active;

    public static Scene GetActiveScene()
    {
      return s_active;
    }

    internal static void SetActive(string name)
    {
      s_active = new Scene { m_name = name };
    }
  }
}
