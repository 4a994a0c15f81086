using System;
using System.IO;
using CoreWoodExtras.Example;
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
  }

  [CollectionDefinition("Game")]
  public sealed class GameCollection : ICollectionFixture<GameFixture>
  {
  }
}
