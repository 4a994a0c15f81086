// Stand-in for Jotunn's utilities (Jotunn.Utils: NetworkCompatibility, ConfigFileWatcher, AssetUtils, sync event args), written from this project's callers; not the real Jotunn.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using BepInEx.Configuration;
using UnityEngine;

namespace Jotunn.Utils
{
  public enum CompatibilityLevel
  {
    NotEnforced = 0,
    VersionCheckOnly = 1,
    EveryoneMustHaveMod = 2,
    ClientMustHaveMod = 3,
    ServerMustHaveMod = 4
  }

  public enum VersionStrictness
  {
    None = 0,
    Major = 1,
    Minor = 2,
    Patch = 3
  }

  [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
  public class NetworkCompatibilityAttribute : Attribute
  {
    // Nothing here reads the levels: there is no version check with other peers.
    public NetworkCompatibilityAttribute(CompatibilityLevel enforceModOnClients, VersionStrictness enforceSameVersion)
    {
    }
  }

  public class ConfigurationSynchronizationEventArgs : EventArgs
  {
  }

  /// <summary>
  /// Watches a config file and reloads it once edits have settled. The watcher thread only records
  /// the time of the last change; the reload runs on the engine loop (main thread).
  /// </summary>
  public class ConfigFileWatcher
  {
    public ConfigFile ConfigFile { get; }
    public long ReloadDelay { get; }

    /// <summary>Raised on the main thread after the file was reloaded.</summary>
    public event Action OnConfigFileReloaded;

    private readonly FileSystemWatcher m_watcher;
    // DateTime.UtcNow.Ticks of the last change event; 0 when no reload is pending.
    private long m_lastChangeTicks;

    public ConfigFileWatcher(ConfigFile configFile, long reloadDelay = 1000)
    {
      ConfigFile = configFile ?? throw new ArgumentNullException(nameof(configFile));
      ReloadDelay = reloadDelay;

      string path = configFile.ConfigFilePath;
      string dir = Path.GetDirectoryName(path);
      Directory.CreateDirectory(dir);
      m_watcher = new FileSystemWatcher(dir, Path.GetFileName(path));
      m_watcher.NotifyFilter = NotifyFilters.LastWrite | NotifyFilters.Size | NotifyFilters.FileName | NotifyFilters.CreationTime;
      m_watcher.Changed += OnFileEvent;
      m_watcher.Created += OnFileEvent;
      m_watcher.Renamed += OnFileEvent;
      m_watcher.IncludeSubdirectories = false;
      m_watcher.EnableRaisingEvents = true;

      var driverObject = new GameObject("_JotunnConfigFileWatcher");
      driverObject.AddComponent<ConfigFileWatcherDriver>().Watcher = this;
    }

    private void OnFileEvent(object sender, FileSystemEventArgs e)
    {
      MarkChanged();
    }

    // Starts (again) the wait before the reload.
    private void MarkChanged()
    {
      Interlocked.Exchange(ref m_lastChangeTicks, DateTime.UtcNow.Ticks);
    }

    /// <summary>Runs from the engine loop: reloads once the last change is ReloadDelay ms old.</summary>
    internal void Poll()
    {
      long last = Interlocked.Read(ref m_lastChangeTicks);
      if (last == 0 || (DateTime.UtcNow.Ticks - last) < ReloadDelay * TimeSpan.TicksPerMillisecond)
      {
        return;
      }
      // A newer event while this runs leaves its own timestamp for the next poll.
      if (Interlocked.CompareExchange(ref m_lastChangeTicks, 0, last) != last)
      {
        return;
      }

      string path = ConfigFile.ConfigFilePath;
      if (!File.Exists(path))
      {
        return;
      }
      string text;
      try
      {
        text = File.ReadAllText(path);
      }
      catch (IOException)
      {
        MarkChanged();
        return;
      }
      // The file's own Save (or an identical rewrite) is not an edit.
      if (text == ConfigFile.LastKnownContent)
      {
        return;
      }

      try
      {
        Logger.LogInfo($"Reloading config file {Path.GetFileName(path)}");
        ConfigFile.Reload(text);
      }
      catch (Exception e)
      {
        Logger.LogError($"Error reloading config file {path}: {e}");
        return;
      }
      OnConfigFileReloaded?.Invoke();
    }
  }

  internal sealed class ConfigFileWatcherDriver : MonoBehaviour
  {
    internal ConfigFileWatcher Watcher;

    private void Update()
    {
      Watcher?.Poll();
    }
  }

  public static class AssetUtils
  {
    /// <summary>
    /// Loads an asset bundle embedded in the assembly: the manifest resource whose name ends with
    /// bundleName. Null (and an error in the log) when there is none.
    /// </summary>
    public static AssetBundle LoadAssetBundleFromResources(string bundleName, Assembly resourceAssembly)
    {
      if (resourceAssembly == null)
      {
        throw new ArgumentNullException(nameof(resourceAssembly));
      }
      string resourceName = resourceAssembly.GetManifestResourceNames().FirstOrDefault(n => n.EndsWith(bundleName, StringComparison.Ordinal));
      if (resourceName == null)
      {
        Logger.LogError($"AssetBundle {bundleName} not found in assembly manifest");
        return null;
      }
      using (Stream stream = resourceAssembly.GetManifestResourceStream(resourceName))
      {
        return AssetBundle.LoadFromStream(stream);
      }
    }
  }
}
