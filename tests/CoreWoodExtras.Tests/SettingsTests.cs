/*
 * Checks that the plug-in's settings reach the game, both on prefabs and on pieces placed before
 * the change. The first test edits the .cfg on disk and polls until a file watcher reloads it. The
 * second sets the config entries in code; these apply at once in the main scene but not while the
 * start scene is loaded. Both tests share the "Game" collection fixture with other classes, so
 * each test ends by putting back 6 columns, HD textures, default lantern values and toilet
 * effects.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using Xunit;

namespace CoreWoodExtras.Tests
{
  [Collection("Game")]
  public class SettingsTests
  {
    /// <summary>
    /// The plug-in's own config file inside the fixture's config folder; EditConfig reads and
    /// rewrites it in place.
    /// </summary>
    private readonly string m_cfgPath;

    public SettingsTests(GameFixture game)
    {
      m_cfgPath = Path.Combine(game.ConfigPath, "CyvaNix.CoreWoodExtras.cfg");
    }


    /// <summary>
    /// Reads the shared prefab, not a placed chest, so it shows the width new chests get.
    /// </summary>
    private static int ChestWidth() => GameFixture.Prefab("mm_corewood_chest_public").GetComponent<Container>().m_width;

    private static Light LanternLight(GameObject lantern) => lantern.GetComponentInChildren<Light>(true);

    private static bool EffectsOn(GameObject outhouse) => Utils.FindChild(outhouse.transform, "Effects").gameObject.activeSelf;

    /// <summary>
    /// The first test keeps the Texture this returns and watches its filterMode and anisoLevel
    /// change on that same object.
    /// </summary>
    private static Texture CoreWoodTexture() => GameFixture.Prefab("mm_corewood_outhouse").GetComponent<MeshRenderer>().sharedMaterial.mainTexture;

    /// <summary>Writes "key = value" lines into the .cfg on disk, as a user editing it would.</summary>
    private string EditConfig(params string[] keyValues)
    {
      string text = File.ReadAllText(m_cfgPath);
      // keyValues holds pairs: keyValues[i] is a key and keyValues[i + 1] its new value, so an odd
      // count would index past the end.
      for (int i = 0; i < keyValues.Length; i += 2)
      {
        // Multiline makes ^ and $ match per line, so only a line that begins with exactly "key = "
        // is rewritten; for example, "Chest Columns", "7" turns "Chest Columns = 6" into "Chest
        // Columns = 7". A key not in the file leaves the text unchanged.
        text = Regex.Replace(text, "^" + Regex.Escape(keyValues[i]) + " = .*$", keyValues[i] + " = " + keyValues[i + 1], RegexOptions.Multiline);
      }
      // A hand-written comment, which the plug-in's own Save would drop.
      text = text.Replace("# edited by hand\n", "") + "# edited by hand\n";
      File.WriteAllText(m_cfgPath, text);
      // The caller compares this text with the file after the reload, to show the plug-in did not
      // save over the hand edit.
      return text;
    }

    /// <summary>Runs engine frames while real time passes (the watcher's delay is wall-clock) until done.</summary>
    private static void WaitFor(Func<bool> done)
    {
      var clock = Stopwatch.StartNew();
      // Polls for at most 6000 ms of wall-clock time; each round sleeps 50 ms and steps one 0.02 s
      // engine frame.
      while (!done() && clock.ElapsedMilliseconds < 6000)
      {
        Thread.Sleep(50);
        EngineLoop.Step(0.02f);
      }
      // Checked once more, so a timeout fails with this message instead of returning.
      Assert.True(done(), "the edited config file was not reloaded in time");
      EngineLoop.Step(0.02f);
    }

    [Fact]
    public void ConfigFileEditedOnDiskIsReloadedAndApplied()
    {
      var lantern = UnityEngine.Object.Instantiate(GameFixture.Prefab("mm_corewood_surtling_lantern"), new Vector3(40, 0, 0), Quaternion.identity);
      var outhouse = UnityEngine.Object.Instantiate(GameFixture.Prefab("mm_corewood_outhouse"), new Vector3(44, 0, 0), Quaternion.identity);
      EngineLoop.Step(0.02f);
      Texture texture = CoreWoodTexture();
      // Starting state with HD textures on.
      Assert.Equal(FilterMode.Trilinear, texture.filterMode);
      try
      {
        string written = EditConfig("Chest Columns", "7", "Surtling Lantern Intensity", "3.5", "Surtling Lantern Range", "5",
          "Surtling Lantern Shadow Type", "Hard", "Disable HD", "true", "Toilet Effects", "false");
        EngineLoop.Step(0.02f);
        // One frame right after the write still shows the old 6, because the watcher waits a
        // wall-clock delay before reloading.
        Assert.Equal(6, MainConfig.chestColumns.Value);
        WaitFor(() => MainConfig.chestColumns.Value == 7);

        // The file still holds the hand-written comment, so reloading did not rewrite it.
        Assert.Equal(written, File.ReadAllText(m_cfgPath));
        Assert.Equal(7, ChestWidth());
        // Both the prefab and a lantern placed before the edit get the new light values.
        foreach (Light light in new[] { LanternLight(GameFixture.Prefab("mm_corewood_surtling_lantern")), LanternLight(lantern) })
        {
          Assert.Equal(3.5f, light.intensity);
          Assert.Equal(5f, light.range);
          Assert.Equal(LightShadows.Hard, light.shadows);
        }
        Assert.Equal(FilterMode.Point, texture.filterMode);
        // Disable HD gives point filtering and an anisotropy level of 0.
        Assert.Equal(0, texture.anisoLevel);
        Assert.False(EffectsOn(GameFixture.Prefab("mm_corewood_outhouse")));
        Assert.False(EffectsOn(outhouse));

        // Writes the defaults back through the file, which also returns the shared fixture to its
        // starting state.
        EditConfig("Chest Columns", "6", "Surtling Lantern Intensity", "2", "Surtling Lantern Range", "15",
          "Surtling Lantern Shadow Type", "Soft", "Disable HD", "false", "Toilet Effects", "true");
        WaitFor(() => MainConfig.chestColumns.Value == 6);
        Assert.Equal(6, ChestWidth());
        Assert.Equal(2f, LanternLight(lantern).intensity);
        Assert.Equal(LightShadows.Soft, LanternLight(lantern).shadows);
        Assert.Equal(FilterMode.Trilinear, texture.filterMode);
        // With HD back on, the anisotropy level returns to 4.
        Assert.Equal(4, texture.anisoLevel);
        Assert.True(EffectsOn(GameFixture.Prefab("mm_corewood_outhouse")));
        Assert.True(EffectsOn(outhouse));
      }
      finally
      {
        UnityEngine.Object.Destroy(lantern);
        UnityEngine.Object.Destroy(outhouse);
      }
    }

    [Fact]
    public void SettingsChangedInGameApplyOnlyInTheMainScene()
    {
      var lantern = UnityEngine.Object.Instantiate(GameFixture.Prefab("mm_corewood_surtling_lantern"), new Vector3(40, 0, 0), Quaternion.identity);
      var outhouse = UnityEngine.Object.Instantiate(GameFixture.Prefab("mm_corewood_outhouse"), new Vector3(44, 0, 0), Quaternion.identity);
      EngineLoop.Step(0.02f);
      try
      {
        // Set through the entries, with no file involved; one engine frame is enough for these
        // changes to apply.
        MainConfig.chestColumns.Value = 3;
        MainConfig.surtlingLanternLightRange.Value = 8f;
        MainConfig.disableHDTextures.Value = true;
        MainConfig.toiletEffects.Value = false;
        EngineLoop.Step(0.02f);
        Assert.Equal(3, ChestWidth());
        Assert.Equal(8f, LanternLight(lantern).range);
        Assert.Equal(8f, LanternLight(GameFixture.Prefab("mm_corewood_surtling_lantern")).range);
        Assert.Equal(FilterMode.Point, CoreWoodTexture().filterMode);
        Assert.False(EffectsOn(outhouse));

        MainConfig.disableHDTextures.Value = false;
        MainConfig.toiletEffects.Value = true;
        // No frame is stepped after the change, so the texture and the effects switch as soon as
        // the value is set.
        Assert.Equal(FilterMode.Trilinear, CoreWoodTexture().filterMode);
        Assert.True(EffectsOn(GameFixture.Prefab("mm_corewood_outhouse")));

        // In the start scene the values are stored but not applied. After main loads again,
        // chestColumns reads 5 while the chest stays at 3, the lantern at 8 and the effects on.
        EngineLoop.LoadScene("start");
        MainConfig.chestColumns.Value = 5;
        MainConfig.surtlingLanternLightRange.Value = 12f;
        MainConfig.toiletEffects.Value = false;
        EngineLoop.LoadScene("main");
        Assert.Equal(5, MainConfig.chestColumns.Value);
        Assert.Equal(3, ChestWidth());
        Assert.Equal(8f, LanternLight(lantern).range);
        Assert.True(EffectsOn(outhouse));
      }
      finally
      {
        // Returns to main first, so the defaults set next are applied; the asserts after the
        // finally block confirm 6 columns and a 15 range on the prefab.
        EngineLoop.LoadScene("main");
        MainConfig.chestColumns.Value = (int)MainConfig.chestColumns.DefaultValue;
        MainConfig.surtlingLanternLightRange.Value = (float)MainConfig.surtlingLanternLightRange.DefaultValue;
        MainConfig.disableHDTextures.Value = false;
        MainConfig.toiletEffects.Value = true;
        UnityEngine.Object.Destroy(lantern);
        UnityEngine.Object.Destroy(outhouse);
      }
      Assert.Equal(6, ChestWidth());
      Assert.Equal(15f, LanternLight(GameFixture.Prefab("mm_corewood_surtling_lantern")).range);
    }
  }
}
