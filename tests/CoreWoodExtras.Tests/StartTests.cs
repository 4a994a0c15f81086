/*
 * Checks what the plug-in's start leaves in the shared game fixture: both settings files with
 * their defaults, the CoreWoodExtras data folder with its JSON files, and Harmony patches on
 * Menu.Update and ZNetScene.Awake. A second test starts the example in its own process on a fresh
 * config folder, where Enable Plugin is false, and checks that only the settings are written.
 */
using System.IO;
using HarmonyLib;
using Xunit;

namespace CoreWoodExtras.Tests
{
  [Collection("Game")]
  public class StartTests
  {
    private readonly GameFixture m_game;

    public StartTests(GameFixture game)
    {
      m_game = game;
    }

    [Fact]
    public void StartWritesSettingsFoldersFilesTextsAndPatches()
    {
      string cfg = File.ReadAllText(Path.Combine(m_game.ConfigPath, "CyvaNix.CoreWoodExtras.cfg"));
      Assert.Contains("[General Settings]", cfg);
      Assert.Contains("Toilet Effects = true", cfg);
      Assert.Contains("[Picture Frame Settings]", cfg);
      Assert.Contains("# Default value: defeated_eikthyr", cfg);
      Assert.Contains("Chest Columns = 6", cfg);

      string modSettings = File.ReadAllText(Path.Combine(m_game.ConfigPath, "CyvaNix.ModSettings.cfg"));
      Assert.Contains("Toggle Key = F7", modSettings);
      Assert.Contains("Scroll Speed = 3", modSettings);
      // Harmony.GetPatchInfo returns null for a method that has no patches, so a non-null result
      // means Menu.Update was patched.
      Assert.NotNull(Harmony.GetPatchInfo(AccessTools.Method(typeof(Menu), "Update")));

      string basePath = Path.Combine(m_game.ConfigPath, "CoreWoodExtras");
      Assert.True(Directory.Exists(Path.Combine(basePath, "Translations")));
      Assert.True(File.Exists(Path.Combine(basePath, "BurtItems.json")));
      Assert.True(File.Exists(Path.Combine(basePath, "SeedBedItems.json")));

      var sceneAwake = Harmony.GetPatchInfo(AccessTools.Method(typeof(ZNetScene), "Awake"));
      // The postfix must belong to the plug-in's Harmony id, not to some other patcher.
      Assert.Contains(sceneAwake.Postfixes, p => p.owner == "CyvaNix.CoreWoodExtras");
      Assert.True(Game.isModded);
    }

    [Fact]
    public void DisabledPluginOnlySavesItsSettings()
    {
      // A unique temporary folder, so the child run starts from only the file written below.
      string configPath = Path.Combine(Path.GetTempPath(), "corewood-disabled-" + System.Guid.NewGuid().ToString("N"));
      Directory.CreateDirectory(configPath);
      File.WriteAllText(Path.Combine(configPath, "CyvaNix.CoreWoodExtras.cfg"), "[General Settings]\nEnable Plugin = false\n");

      var (exitCode, output) = GameFixture.RunExample(configPath);

      // The example process must exit with code 0, so the disabled plug-in did not stop the game.
      Assert.Equal(0, exitCode);
      string cfg = File.ReadAllText(Path.Combine(configPath, "CyvaNix.CoreWoodExtras.cfg"));
      Assert.Contains("Enable Plugin = false", cfg);
      // Settings missing from the hand-written file are saved with their defaults even though the
      // plug-in is disabled.
      Assert.Contains("Toilet Effects = true", cfg);
      Assert.False(Directory.Exists(Path.Combine(configPath, "CoreWoodExtras")));
      Assert.DoesNotContain("CoreWood-", output);
      // No "CoreWood-" output and no data folder, yet the example still lists hammer pieces, so
      // the game itself ran.
      Assert.Contains("Hammer pieces: ", output);
    }
  }
}
