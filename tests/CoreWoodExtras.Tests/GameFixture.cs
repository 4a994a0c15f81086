using System;
using System.IO;
using CoreWoodExtras.Example;
using UnityEngine;
using Xunit;

namespace CoreWoodExtras.Tests
{
  /// <summary>
  /// One start for the whole run, as the example does it: engine, game and plug-in state is static.
  /// </summary>
  public sealed class GameFixture
  {
    public string ConfigPath { get; }

    /// <summary>The log lines written by the start, before any test ran.</summary>
    public string[] StartLog { get; }

    public GameFixture()
    {
      ConfigPath = Path.Combine(Path.GetTempPath(), "corewood-tests-" + Guid.NewGuid().ToString("N"), "config");
      TranslationTests.WriteStartFiles(ConfigPath);
      Host.Start(ConfigPath);
      StartLog = UnityEngine.Debug.Snapshot();
    }

    /// <summary>The local player builds the piece there, at no cost.</summary>
    public static GameObject Place(string prefab, Vector3 at)
    {
      Player player = Host.LocalPlayer;
      player.m_noPlacementCost = true;
      GameObject go = player.PlacePiece(ZNetScene.instance.GetPrefab(prefab).GetComponent<Piece>(), at, Quaternion.identity);
      player.m_noPlacementCost = false;
      return go;
    }
  }

  [CollectionDefinition("Game")]
  public sealed class GameCollection : ICollectionFixture<GameFixture>
  {
  }
}
