// Stand-in for BepInEx's PluginInfo, Paths and Chainloader (BepInEx, BepInEx.Bootstrap), written from this project's callers; not the real BepInEx.
using System.Collections.Generic;
using System.IO;

namespace BepInEx
{
  public class PluginInfo
  {
    public BepInPlugin Metadata { get; set; }
    public BaseUnityPlugin Instance { get; set; }
  }

  public static class Paths
  {
    /// <summary>The folder of the .cfg files; the host sets it before it loads plug-ins.</summary>
    public static string ConfigPath { get; set; } = Path.Combine(Directory.GetCurrentDirectory(), "BepInEx", "config");
  }
}

namespace BepInEx.Bootstrap
{
  public static class Chainloader
  {
    /// <summary>Loaded plug-ins by GUID; filled by the host.</summary>
    public static Dictionary<string, PluginInfo> PluginInfos { get; } = new Dictionary<string, PluginInfo>();
  }
}
