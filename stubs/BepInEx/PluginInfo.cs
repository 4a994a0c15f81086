// Stand-in for BepInEx's PluginInfo, Paths and Chainloader (BepInEx, BepInEx.Bootstrap), written from this project's callers; not the real BepInEx.
using System.Collections.Generic;
using System.IO;

namespace BepInEx
{
  public class PluginInfo
  {
    public BepInPlugin Metadata { get; set; }
    public BaseUnityPlugin Instance { get; set; }
    public string Location { get; set; }

    public PluginInfo()
    {
    }

    public PluginInfo(BepInPlugin metadata, BaseUnityPlugin instance, string location)
    {
      Metadata = metadata;
      Instance = instance;
      Location = location;
    }

    public override string ToString()
    {
      return Metadata == null ? "(unknown plugin)" : $"{Metadata.Name} {Metadata.Version}";
    }
  }

  public static class Paths
  {
    private static string s_configPath = Path.Combine(Directory.GetCurrentDirectory(), "BepInEx", "config");

    /// <summary>The folder of the .cfg files; the host sets it before it loads plug-ins.</summary>
    public static string ConfigPath
    {
      get { return s_configPath; }
      set { s_configPath = value; }
    }
  }
}

namespace BepInEx.Bootstrap
{
  public static class Chainloader
  {
    /// <summary>Loaded plug-ins by GUID; filled by the host (and by BaseUnityPlugin when the host did not).</summary>
    public static Dictionary<string, PluginInfo> PluginInfos { get; } = new Dictionary<string, PluginInfo>();
  }
}
