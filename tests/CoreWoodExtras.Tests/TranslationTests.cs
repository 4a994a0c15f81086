/*
 * Checks the plug-in's texts: built-in English, per-language JSON files under
 * Translations/<language> that are present at start, files written while the game runs, and a
 * broken file at start. A single German file from WriteStartFiles gives one German text, while
 * keys it lacks fall back to English. While running, a watcher reloads after a burst of writes has
 * been quiet for a while, so the tests sleep real time and then run engine time.
 */
using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

namespace CoreWoodExtras.Tests
{
  [Collection("Game")]
  public class TranslationTests
  {
    /// <summary>
    /// The German folder in the shared fixture, where WriteStartFiles put pieces.json.
    /// </summary>
    private readonly string m_german;

    public TranslationTests(GameFixture game)
    {
      m_german = Path.Combine(game.ConfigPath, "CoreWoodExtras", "Translations", "German");
    }

    /// <summary>Called by the fixture before the start: the files a user put there beforehand.</summary>
    internal static void WriteStartFiles(string configPath)
    {
      string german = Path.Combine(configPath, "CoreWoodExtras", "Translations", "German");
      Directory.CreateDirectory(german);
      File.WriteAllText(Path.Combine(german, "pieces.json"), "{ \"piece_mm_first_pictureframe\": \"Bilderrahmen\" }");
    }

    private static string Text(string token) => Localization.instance.Localize(token);

    /// <summary>Lets the watcher's thread report the file events, then runs engine time.</summary>
    private static void SettleAndRun(float seconds)
    {
      // Sleeps real time first, because the file events arrive on the watcher's own thread.
      Thread.Sleep(300);
      EngineLoop.Run(seconds);
    }

    [Fact]
    public void BuiltInEnglishTextsResolve()
    {
      Assert.Equal("picture Frame", Text("$piece_mm_first_pictureframe"));
      Assert.Equal("Mystical Seed", Text("$item_mm_mystical_seed"));
      Assert.Equal("Open (Hold to quick stack)", Text("$text_chest_open"));
    }

    [Fact]
    public void TranslationFilePresentAtStartGivesItsLanguage()
    {
      try
      {
        Localization.instance.SetLanguage("German");
        Assert.Equal("Bilderrahmen", Text("$piece_mm_first_pictureframe"));
        // A key missing from the German file keeps its English text.
        Assert.Equal("Mystical Seed", Text("$item_mm_mystical_seed"));
      }
      finally
      {
        Localization.instance.SetLanguage("English");
      }
      Assert.Equal("picture Frame", Text("$piece_mm_first_pictureframe"));
    }

    [Fact]
    public void FileWrittenWhileRunningIsReloadedOnceTheBurstSettles()
    {
      string file = Path.Combine(m_german, "live.json");
      try
      {
        Localization.instance.SetLanguage("German");
        File.WriteAllText(file, "{ \"text_chest_edit\": \"Eins\" }");
        SettleAndRun(0.3f);
        File.WriteAllText(file, "{ \"text_chest_edit\": \"Text bearbeiten\" }");
        // The second write comes 0.3 s after the first and restarts the wait; 0.3 s after it the
        // old English text is still shown.
        SettleAndRun(0.3f);
        // Without the second save the reload would have run 0.5 s after the first one.
        Assert.Equal("Edit text", Text("$text_chest_edit"));
        EngineLoop.Run(0.3f);
        // Another 0.3 s, 0.6 s after the last write, and the German text is loaded.
        Assert.Equal("Text bearbeiten", Text("$text_chest_edit"));
      }
      finally
      {
        Localization.instance.SetLanguage("English");
        File.Delete(file);
        // Waits for the reload caused by the deletion, so the next test starts from the German
        // texts of start.
        SettleAndRun(0.6f);
      }
    }

    [Fact]
    public void BrokenTranslationFileAtStartWarnsAndTheRestLoads()
    {
      string configPath = Path.Combine(Path.GetTempPath(), "corewood-broken-" + Guid.NewGuid().ToString("N"));
      WriteStartFiles(configPath);
      // A truncated JSON file is added beside the valid pieces.json.
      File.WriteAllText(Path.Combine(configPath, "CoreWoodExtras", "Translations", "German", "broken.json"), "{ \"piece_mm_x\": ");

      var (exitCode, output) = GameFixture.RunExample(configPath);

      Assert.Equal(0, exitCode);
      // The warning names the language, no general load failure appears, and pieces are still
      // created.
      Assert.Contains("[Warning] Could not read the German translation JSON", output);
      Assert.DoesNotContain("Could not load the translation files", output);
      Assert.Contains("CoreWood-Structure: ", output);
    }
  }
}
