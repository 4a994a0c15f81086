// Stand-in for Jotunn's ConfigFileExtensions (Jotunn.Extensions), written from this project's callers; not the real Jotunn.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using BepInEx.Configuration;

namespace Jotunn.Extensions
{
  public static class ConfigFileExtensions
  {
    private static readonly ConditionalWeakTable<ConfigFile, Dictionary<string, int>> s_nextOrder = new ConditionalWeakTable<ConfigFile, Dictionary<string, int>>();

    /// <summary>
    /// Binds an entry whose ConfigurationManagerAttributes.Order counts down per section (0, -1,
    /// -2, ...) in the order of binding when settingOrder is set. synced marks the entry admin-only.
    /// </summary>
    public static ConfigEntry<T> BindConfigInOrder<T>(this ConfigFile config, string section, string key, T defaultValue,
      string description, bool synced = true, bool sectionOrder = true, bool settingOrder = true,
      AcceptableValueBase acceptableValues = null, Action<ConfigEntryBase> customDrawer = null,
      ConfigurationManagerAttributes configAttributes = null)
    {
      configAttributes = configAttributes ?? new ConfigurationManagerAttributes();
      configAttributes.IsAdminOnly = synced;
      if (settingOrder)
      {
        Dictionary<string, int> next = s_nextOrder.GetValue(config, _ => new Dictionary<string, int>());
        next.TryGetValue(section, out int order);
        configAttributes.Order = order;
        next[section] = order - 1;
      }

      return config.Bind(section, key, defaultValue, new ConfigDescription(description, acceptableValues, configAttributes));
    }
  }
}
