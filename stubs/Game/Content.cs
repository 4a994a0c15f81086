// Stand-in for the game's own content (its vanilla prefabs), written from this project's callers; not the real game. Read once from the embedded vanilla.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

internal static class GameContent
{
  private static readonly object s_lock = new object();
  private static AssetBundle s_bundle;
  private static bool s_loading;

  // The content bundle, read on first use.
  internal static AssetBundle Bundle
  {
    get
    {
      Load();
      return s_bundle;
    }
  }

  internal static void Load()
  {
    lock (s_lock)
    {
      if (s_bundle != null || s_loading) return;
      s_loading = true;
      try
      {
        using Stream stream = typeof(GameContent).Assembly.GetManifestResourceStream("vanilla");
        if (stream == null)
        {
          Debug.LogError("Game content 'vanilla' is not embedded in the Stubs assembly.");
          return;
        }
        s_bundle = AssetBundle.Read("vanilla", stream);
      }
      finally
      {
        s_loading = false;
      }
    }
  }

  // Every GameObject prefab of the content.
  internal static IEnumerable<GameObject> Prefabs
  {
    get
    {
      var bundle = Bundle;
      return bundle != null ? bundle.LoadAllAssets<GameObject>() : Enumerable.Empty<GameObject>();
    }
  }

  // The status effects the content defines (non-GameObject assets).
  internal static IEnumerable<StatusEffect> StatusEffects
  {
    get
    {
      var bundle = Bundle;
      return bundle != null ? bundle.LoadAllAssets<StatusEffect>() : Enumerable.Empty<StatusEffect>();
    }
  }

  internal static GameObject GetPrefab(string name)
  {
    if (string.IsNullOrEmpty(name)) return null;
    var bundle = Bundle;
    return bundle != null ? bundle.LoadAsset<GameObject>(name) : null;
  }

  // A game prefab by name: the scene's, else an item, else the content's own.
  internal static GameObject ResolvePrefab(string name)
  {
    if (ZNetScene.instance != null)
    {
      var found = ZNetScene.instance.GetPrefab(name);
      if (found != null) return found;
    }
    if (ObjectDB.instance != null)
    {
      var found = ObjectDB.instance.GetItemPrefab(name);
      if (found != null) return found;
    }
    return GetPrefab(name);
  }
}
