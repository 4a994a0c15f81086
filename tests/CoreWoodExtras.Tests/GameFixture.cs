using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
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

    public static GameObject Prefab(string name) => ZNetScene.instance.GetPrefab(name);

    /// <summary>The local player builds the piece there, at no cost.</summary>
    public static GameObject Place(string prefab, Vector3 at)
    {
      Player player = Host.LocalPlayer;
      player.m_noPlacementCost = true;
      GameObject go = player.PlacePiece(Prefab(prefab).GetComponent<Piece>(), at, Quaternion.identity);
      player.m_noPlacementCost = false;
      return go;
    }

    /// <summary>How many log lines so far contain the text.</summary>
    public static int Logged(string text) => UnityEngine.Debug.Snapshot().Count(line => line.Contains(text));

    /// <summary>Runs the example (the host's start) in its own process with that config folder; its exit code and output.</summary>
    public static (int ExitCode, string Output) RunExample(string configPath)
    {
      var run = Process.Start(new ProcessStartInfo("dotnet", $"CoreWoodExtras.Example.dll \"{configPath}\"")
      {
        WorkingDirectory = AppContext.BaseDirectory,
        RedirectStandardOutput = true,
        RedirectStandardError = true,
      });
      string output = run.StandardOutput.ReadToEnd();
      run.WaitForExit();
      return (run.ExitCode, output);
    }
  }

  [CollectionDefinition("Game")]
  public sealed class GameCollection : ICollectionFixture<GameFixture>
  {
  }
}
