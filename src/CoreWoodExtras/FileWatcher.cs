using System;
using System.Collections.Generic;
using System.IO;

namespace CoreWoodExtras;

/// <summary>
/// The static list keeps a reference to every watcher, so none is collected while it still raises
/// events.
/// </summary>
internal class FileWatcher
{
    private static readonly List<FileSystemWatcher> Watchers = new();

    public static void WatchFileChanges(string path, Action onChanged, bool includeSubdirectories = false)
    {
        var fileSystemWatcher = new FileSystemWatcher();
        
        // FileSystemWatcher needs a directory path and a filter, so the
        // given path is split into its directory and file name.
        string dir = Path.GetDirectoryName(path);
        string filter = Path.GetFileName(path);
        fileSystemWatcher.Path = dir;
        fileSystemWatcher.Filter = filter;
        
        fileSystemWatcher.IncludeSubdirectories = includeSubdirectories;
        // Reports content writes and creates, deletes and renames. Changes to attributes alone are
        // ignored.
        fileSystemWatcher.NotifyFilter = NotifyFilters.LastWrite | NotifyFilters.FileName;

        // All four events call the same callback, and one save can fire it several times, so
        // onChanged must cope with repeated calls.
        fileSystemWatcher.Changed += (_, _) => RaiseChanged(onChanged);
        fileSystemWatcher.Deleted += (_, _) => RaiseChanged(onChanged);
        fileSystemWatcher.Created += (_, _) => RaiseChanged(onChanged);
        fileSystemWatcher.Renamed += (_, _) => RaiseChanged(onChanged);
        
        fileSystemWatcher.EnableRaisingEvents = true;
        Watchers.Add(fileSystemWatcher);
    }

    public static void WatchTranslationChanges(string path, Action onChanged)
    {
        // Nothing is watched when the plugin's translation folder is missing.
        if (!Directory.Exists(CoreWoodPlugin.TranslationFilePath))
            return;

        // Watch everything inside the translation folder; a failing watcher
        // must not break startup.
        try
        {
            // "*.*" becomes the filter and path becomes the watched directory. Subfolders are
            // watched too.
            WatchFileChanges(Path.Combine(path, "*.*"), onChanged, true);
        }
        catch
        {
            Jotunn.Logger.LogError("There was an issue loading Translation files!");
        }
    }

    // Fires onChanged, but keeps an exception from escaping onto the
    // watcher's own thread.
    private static void RaiseChanged(Action onChanged)
    {
        try
        {
            onChanged?.Invoke();
        }
        catch (Exception e)
        {
            Jotunn.Logger.LogWarning($"[CoreWoodExtras] Failed to reload changed file: {e.Message}");
        }
    }
}
