// Stand-in for BepInEx's BaseUnityPlugin, written from this project's callers; not the real BepInEx.
using System;
using System.IO;
using System.Reflection;
using BepInEx.Configuration;

namespace BepInEx
{
  public abstract class BaseUnityPlugin : UnityEngine.MonoBehaviour
  {
    public ConfigFile Config { get; }

    // The host registers the plug-in's PluginInfo (and its Instance) in Chainloader.PluginInfos.
    protected BaseUnityPlugin()
    {
      BepInPlugin metadata = GetType().GetCustomAttribute<BepInPlugin>();
      if (metadata == null)
      {
        throw new InvalidOperationException($"{GetType().FullName} has no [BepInPlugin] attribute");
      }
      Config = new ConfigFile(Path.Combine(Paths.ConfigPath, metadata.GUID + ".cfg"), false, metadata);
    }
  }
}
