// Stand-in for Jotunn's ConfigFileExtensions (Jotunn.Extensions), written from this project's callers; not the real Jotunn.
using System;
using BepInEx.Configuration;

namespace Jotunn.Extensions
{
  public static class ConfigFileExtensions
  {
    /// <summary>
    /// Binds an entry with its description, acceptable values and settings-window hints; nothing here
    /// reads the order flags or syncs a value.
    /// </summary>
    public static ConfigEntry<T> BindConfigInOrder<T>(this ConfigFile config, string section, string key, T defaultValue,
      string description, bool synced = true, bool sectionOrder = true, bool settingOrder = true,
      AcceptableValueBase acceptableValues = null, Action<ConfigEntryBase> customDrawer = null,
      ConfigurationManagerAttributes configAttributes = null)
    {
      return config.Bind(section, key, defaultValue, new ConfigDescription(description, acceptableValues, configAttributes));
    }
  }
}
