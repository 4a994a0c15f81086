// Stand-in for BepInEx's BaseUnityPlugin, written from this project's callers; not the real BepInEx.
using System;
using System.IO;
using BepInEx.Bootstrap;
using BepInEx.Configuration;

namespace BepInEx
{
  public abstract class BaseUnityPlugin : UnityEngine.MonoBehaviour
  {
    public PluginInfo Info { get; }
    public ConfigFile Config { get; }

    protected BaseUnityPlugin()
    {
      BepInPlugin metadata = BepInPlugin.FromType(GetType());
      if (metadata == null)
      {
        throw new InvalidOperationException($"{GetType().FullName} has no [BepInPlugin] attribute");
      }

      PluginInfo info;
      if (!Chainloader.PluginInfos.TryGetValue(metadata.GUID, out info) || info == null)
      {
        info = new PluginInfo(metadata, null, GetType().Assembly.Location);
        Chainloader.PluginInfos[metadata.GUID] = info;
      }
      if (info.Metadata == null)
      {
        info.Metadata = metadata;
      }
      if (string.IsNullOrEmpty(info.Location))
      {
        info.Location = GetType().Assembly.Location;
      }
      info.Instance = this;
      Info = info;

      Config = new ConfigFile(Path.Combine(Paths.ConfigPath, metadata.GUID + ".cfg"), false, metadata);
    }
  }
}
