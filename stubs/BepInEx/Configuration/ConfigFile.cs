// Stand-in for BepInEx's ConfigFile (BepInEx.Configuration): really writes and re-reads its .cfg file; written from this project's callers; not the real BepInEx.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace BepInEx.Configuration
{
  /// <summary>
  /// BepInEx's ConfigFile is a full IDictionary from definition to entry, with an indexer,
  /// ContainsKey, Remove and Keys; this stub can only be enumerated.
  /// </summary>
  public class ConfigFile : IEnumerable<KeyValuePair<ConfigDefinition, ConfigEntryBase>>
  {
    private readonly object m_ioLock = new object();
    // Bound entries in the order they were bound.
    private readonly List<ConfigEntryBase> m_order = new List<ConfigEntryBase>();
    private readonly Dictionary<ConfigDefinition, ConfigEntryBase> m_entries = new Dictionary<ConfigDefinition, ConfigEntryBase>();
    private bool m_reloading;

    /// <summary>Values read from the file that no entry has bound (yet); kept when saving.</summary>
    protected Dictionary<ConfigDefinition, string> OrphanedEntries { get; } = new Dictionary<ConfigDefinition, string>();

    public string ConfigFilePath { get; }

    public BepInPlugin OwnerMetadata { get; }

    /// <summary>When true (the default) setting any entry's value saves the file at once.</summary>
    public bool SaveOnConfigSet { get; set; } = true;

    /// <summary>The file's text as last written by Save or read by the constructor/Reload (null if none).</summary>
    internal string LastKnownContent { get; private set; }

    public ConfigFile(string configPath, bool saveOnInit) : this(configPath, saveOnInit, null)
    {
    }

    public ConfigFile(string configPath, bool saveOnInit, BepInPlugin ownerMetadata)
    {
      if (string.IsNullOrEmpty(configPath)) throw new ArgumentNullException(nameof(configPath));
      ConfigFilePath = Path.GetFullPath(configPath);
      OwnerMetadata = ownerMetadata;
      if (File.Exists(ConfigFilePath))
      {
        Reload();
      }
      else if (saveOnInit)
      {
        Save();
      }
    }

    // ---- entries ----

    public IEnumerator<KeyValuePair<ConfigDefinition, ConfigEntryBase>> GetEnumerator()
    {
      List<ConfigEntryBase> snapshot;
      lock (m_ioLock) snapshot = m_order.ToList();
      return snapshot.Select(e => new KeyValuePair<ConfigDefinition, ConfigEntryBase>(e.Definition, e)).GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }

    // ---- binding ----

    public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description)
    {
      return Bind(new ConfigDefinition(section, key), defaultValue, new ConfigDescription(description));
    }

    public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, ConfigDescription configDescription = null)
    {
      return Bind(new ConfigDefinition(section, key), defaultValue, configDescription);
    }

    public ConfigEntry<T> Bind<T>(ConfigDefinition configDefinition, T defaultValue, ConfigDescription configDescription = null)
    {
      ConfigEntry<T> entry;
      lock (m_ioLock)
      {
        ConfigEntryBase existing;
        if (m_entries.TryGetValue(configDefinition, out existing))
        {
          entry = existing as ConfigEntry<T>;
          if (entry == null)
          {
            throw new ArgumentException($"The setting {configDefinition} is already bound with type {existing.SettingType.Name}");
          }
          return entry;
        }

        entry = new ConfigEntry<T>(this, configDefinition, defaultValue, configDescription);
        string fromFile;
        if (OrphanedEntries.TryGetValue(configDefinition, out fromFile))
        {
          object parsed;
          if (entry.TryParse(fromFile, out parsed))
          {
            entry.SetQuietly(parsed);
          }
          OrphanedEntries.Remove(configDefinition);
        }
        m_entries[configDefinition] = entry;
        m_order.Add(entry);
      }
      if (SaveOnConfigSet)
      {
        Save();
      }
      return entry;
    }

    // ---- file ----

    /// <summary>Writes every bound entry and every orphaned value to the file.</summary>
    public void Save()
    {
      lock (m_ioLock)
      {
        string text = Serialize();
        string dir = Path.GetDirectoryName(ConfigFilePath);
        if (!string.IsNullOrEmpty(dir))
        {
          Directory.CreateDirectory(dir);
        }
        LastKnownContent = text;
        File.WriteAllText(ConfigFilePath, text, new UTF8Encoding(false));
      }
    }

    private string Serialize()
    {
      var writer = new StringWriter();
      writer.NewLine = "\n";
      if (OwnerMetadata != null)
      {
        writer.WriteLine($"## Settings file was created by plugin {OwnerMetadata.Name} v{OwnerMetadata.Version}");
        writer.WriteLine($"## Plugin GUID: {OwnerMetadata.GUID}");
        writer.WriteLine();
      }

      var sections = new List<string>();
      foreach (ConfigEntryBase e in m_order)
      {
        if (!sections.Contains(e.Definition.Section)) sections.Add(e.Definition.Section);
      }
      foreach (ConfigDefinition d in OrphanedEntries.Keys)
      {
        if (!sections.Contains(d.Section)) sections.Add(d.Section);
      }
      sections.Sort(StringComparer.Ordinal);

      foreach (string section in sections)
      {
        writer.WriteLine("[" + section + "]");
        writer.WriteLine();
        foreach (ConfigEntryBase entry in m_order.Where(e => e.Definition.Section == section))
        {
          entry.WriteDescription(writer);
          writer.WriteLine(entry.Definition.Key + " = " + entry.GetSerializedValue());
          writer.WriteLine();
        }
        foreach (KeyValuePair<ConfigDefinition, string> orphan in OrphanedEntries.Where(o => o.Key.Section == section))
        {
          writer.WriteLine(orphan.Key.Key + " = " + orphan.Value);
          writer.WriteLine();
        }
      }
      return writer.ToString();
    }

    /// <summary>
    /// Re-reads the file. Bound entries whose value changed are set (raising their SettingChanged)
    /// without saving; other values are kept as orphans.
    /// </summary>
    public void Reload()
    {
      Reload(File.ReadAllText(ConfigFilePath));
    }

    /// <summary>Reload with the file's text already read (by the caller).</summary>
    internal void Reload(string text)
    {
      var changed = new List<KeyValuePair<ConfigEntryBase, object>>();
      lock (m_ioLock)
      {
        LastKnownContent = text;
        OrphanedEntries.Clear();
        string section = string.Empty;
        foreach (string raw in text.Split('\n'))
        {
          string line = raw.Trim();
          if (line.Length == 0 || line.StartsWith("#"))
          {
            continue;
          }
          if (line.StartsWith("[") && line.EndsWith("]"))
          {
            section = line.Substring(1, line.Length - 2).Trim();
            continue;
          }
          int eq = line.IndexOf('=');
          if (eq <= 0 || section.Length == 0)
          {
            continue;
          }
          string key = line.Substring(0, eq).Trim();
          string value = line.Substring(eq + 1).Trim();
          if (key.Length == 0)
          {
            continue;
          }
          var definition = new ConfigDefinition(section, key);
          ConfigEntryBase entry;
          if (m_entries.TryGetValue(definition, out entry))
          {
            object parsed;
            if (entry.TryParse(value, out parsed) && !Equals(parsed, entry.BoxedValue))
            {
              changed.Add(new KeyValuePair<ConfigEntryBase, object>(entry, parsed));
            }
          }
          else
          {
            OrphanedEntries[definition] = value;
          }
        }
      }

      // Setters run outside the lock; SettingChanged handlers may read the file again.
      bool wasReloading = m_reloading;
      m_reloading = true;
      try
      {
        // BepInEx raises the ConfigFile's ConfigReloaded event once a reload ends; this stub has
        // no such event.
        foreach (KeyValuePair<ConfigEntryBase, object> c in changed)
        {
          c.Key.BoxedValue = c.Value;
        }
      }
      finally
      {
        m_reloading = wasReloading;
      }
    }

    /// <summary>Called when a bound entry's value changed.</summary>
    internal void OnSettingChanged()
    {
      // BepInEx's ConfigFile also raises its own SettingChanged event for each changed entry
      // before saving; this stub only saves.
      if (SaveOnConfigSet && !m_reloading)
      {
        Save();
      }
    }
  }
}
