/*
 * Tests the mod settings panel: the toggle key opens and closes it, it lists config entries
 * grouped by section with an editor for each, edits are checked and saved to the file when it
 * closes, the toggle key can be rebound, and scrolling and dragging work. Press holds a key for
 * one frame, and Panel and Editor find the panel and its rows by name under Jotunn's front GUI,
 * with editor paths of the form Section/Key/Editor. Open uses the default F7 while Close uses the
 * current key, because one test rebinds it. Each test closes the panel and resets its settings in
 * finally.
 */
using System.IO;
using BepInEx.Configuration;
using CyvaNix.ModSettings;
using Jotunn.Managers;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace CoreWoodExtras.Tests
{
  [Collection("Game")]
  public class SettingsPanelTests
  {
    private readonly GameFixture m_game;

    public SettingsPanelTests(GameFixture game)
    {
      m_game = game;
    }

    private static void Press(KeyCode key)
    {
      // The frame between press and release lets the panel's update see the key down.
      EngineLoop.PressKey(key);
      EngineLoop.Step(0.02f);
      EngineLoop.ReleaseKey(key);
    }

    private static Transform Panel => GUIManager.CustomGUIFront.transform.Find("CyvaNix.ModSettings.Panel");

    private static Transform Editor(string path) => Panel.Find("Viewport/Content/" + path + "/Editor");

    /// <summary>
    /// Calls the Button's click handler directly, with no raycast or event system needed.
    /// </summary>
    private static void Click(Component target) => target.GetComponent<Button>().OnPointerClick(new PointerEventData(null));

    private static void Open()
    {
      if (!SettingsPanel.IsOpen)
      {
        Press(KeyCode.F7);
      }
      Assert.True(SettingsPanel.IsOpen);
    }

    private static void Close()
    {
      if (SettingsPanel.IsOpen)
      {
        Press(ModSettings.ToggleKey.Value.MainKey);
      }
    }

    private string File(string name) => System.IO.File.ReadAllText(Path.Combine(m_game.ConfigPath, name));

    [Fact]
    public void ToggleKeyOpensTheListBySectionAndClosesItButNotWhileChatting()
    {
      try
      {
        // While chat has focus the key is ignored and the panel stays shut.
        Chat.instance.m_focused = true;
        Press(KeyCode.F7);
        Assert.False(SettingsPanel.IsOpen);
        Chat.instance.m_focused = false;

        Press(KeyCode.F7);
        Assert.True(SettingsPanel.IsOpen);
        Assert.True(Panel.gameObject.activeSelf);
        Transform content = Panel.Find("Viewport/Content");
        Assert.NotNull(content.Find("CoreWoodExtras"));
        Assert.Equal("General Settings", content.Find("General Settings/Heading").GetComponent<Text>().text);
        Assert.True(Editor("General Settings/Toilet Effects").GetComponent<Toggle>().isOn);
        Assert.Equal("F7", Editor("General/Toggle Key").Find("Text").GetComponent<Text>().text);
        // Scroll speed is listed, but the stored panel position entries are not shown.
        Assert.NotNull(content.Find("General/Scroll Speed"));
        Assert.Null(content.Find("General/Panel Position X"));
        Assert.Null(content.Find("General/Panel Position Y"));

        Press(KeyCode.F7);
        Assert.False(SettingsPanel.IsOpen);
        Assert.False(Panel.gameObject.activeSelf);
      }
      finally
      {
        Chat.instance.m_focused = false;
        Close();
      }
    }

    [Fact]
    public void EditsAreClampedResetAndSavedWhenThePanelCloses()
    {
      try
      {
        Open();
        // A toggle click applies at once, both to the config and to the outhouse prefab's effects.
        Editor("General Settings/Toilet Effects").GetComponent<Toggle>().OnPointerClick(new PointerEventData(null));
        Assert.False(MainConfig.toiletEffects.Value);
        Assert.False(PrefabManager.Instance.GetPrefab("mm_corewood_outhouse").transform.Find("Effects").gameObject.activeSelf);

        InputField columns = Editor("Chest Settings/Chest Columns").GetComponent<InputField>();
        // 99 is clamped to the maximum of 8 when editing ends, and the text is rewritten to match.
        columns.text = "99";
        columns.DeactivateInputField();
        Assert.Equal(8, MainConfig.chestColumns.Value);
        Assert.Equal("8", columns.text);

        InputField range = Editor("Auto-Feed Settings/Container Range").GetComponent<InputField>();
        // Text that is not a number puts back the previous value of 15; 20.5 is accepted.
        range.text = "lots";
        range.DeactivateInputField();
        Assert.Equal(15f, MainConfig.ContainerRange.Value);
        Assert.Equal("15", range.text);
        range.text = "20.5";
        range.DeactivateInputField();
        Assert.Equal(20.5f, MainConfig.ContainerRange.Value);

        InputField key = Editor("Boar Roaster Settings/Required Key").GetComponent<InputField>();
        key.text = "defeated_bonemass";
        key.DeactivateInputField();
        Assert.Equal("defeated_bonemass", MainConfig.HogRoastRequiredKey.Value);

        Transform shadows = Editor("Skull Light Settings/Skulls Shadow Type");
        // The first click opens the dropdown and choosing Hard sets the value and closes it; two
        // more clicks open it and close it again.
        Click(shadows);
        Click(shadows.Find("DropDown/Hard"));
        Assert.Equal(MainConfig.ShadowsType.Hard, MainConfig.skullLightShadows.Value);
        Assert.Null(shadows.Find("DropDown"));
        Assert.Equal("Hard", shadows.Find("Text").GetComponent<Text>().text);
        Click(shadows);
        Click(shadows);
        Assert.Null(shadows.Find("DropDown"));

        // Reset puts back the default of 6 and updates the field text.
        Click(Panel.Find("Viewport/Content/Chest Settings/Chest Columns/Reset"));
        Assert.Equal(6, MainConfig.chestColumns.Value);
        Assert.Equal("6", columns.text);

        // Nothing reaches the file until the panel closes (SaveOnConfigSet is off).
        Assert.Contains("Toilet Effects = true", File("CyvaNix.CoreWoodExtras.cfg"));
        Click(Panel.Find("Close"));
        Assert.False(SettingsPanel.IsOpen);
        string cfg = File("CyvaNix.CoreWoodExtras.cfg");
        Assert.Contains("Toilet Effects = false", cfg);
        Assert.Contains("Skulls Shadow Type = Hard", cfg);
        Assert.Contains("Container Range = 20.5", cfg);
        Assert.Contains("Chest Columns = 6", cfg);
      }
      finally
      {
        // Closing saves nothing else, so the values are reset here and the file is saved
        // explicitly.
        Close();
        MainConfig.toiletEffects.Value = true;
        MainConfig.chestColumns.Value = 6;
        MainConfig.ContainerRange.Value = 15f;
        MainConfig.HogRoastRequiredKey.Value = "defeated_eikthyr";
        MainConfig.skullLightShadows.Value = MainConfig.ShadowsType.Soft;
        MainConfig.toiletEffects.ConfigFile.Save();
      }
    }

    [Fact]
    public void ANewToggleKeyIsCapturedWithoutClosingThePanel()
    {
      try
      {
        Open();
        Transform toggleKey = Editor("General/Toggle Key");
        // Clicking starts key capture; Escape cancels it without closing the panel or changing the
        // key.
        Click(toggleKey);
        Press(KeyCode.Escape);
        Assert.True(SettingsPanel.IsOpen);
        Assert.Equal("F7", toggleKey.Find("Text").GetComponent<Text>().text);

        Click(toggleKey);
        // Capturing F7 itself does not close the panel; a new click starts capture again.
        Press(KeyCode.F7);
        Assert.True(SettingsPanel.IsOpen);
        Click(toggleKey);
        Assert.Equal("Press a key", toggleKey.Find("Text").GetComponent<Text>().text);
        // F8 becomes the toggle key and is written to the settings file straight away.
        Press(KeyCode.F8);
        Assert.True(SettingsPanel.IsOpen);
        Assert.Equal(new KeyboardShortcut(KeyCode.F8), ModSettings.ToggleKey.Value);
        Assert.Contains("Toggle Key = F8", File("CyvaNix.ModSettings.cfg"));

        // F7 no longer toggles the panel, and F8 closes it.
        Press(KeyCode.F7);
        Assert.True(SettingsPanel.IsOpen);
        Press(KeyCode.F8);
        Assert.False(SettingsPanel.IsOpen);
      }
      finally
      {
        Close();
        ModSettings.ToggleKey.Value = new KeyboardShortcut(KeyCode.F7);
      }
    }

    [Fact]
    public void MenuUpdateDoesNotRunWhileThePanelIsOpen()
    {
      try
      {
        // Each frame runs Menu's update once while the panel is closed.
        int runs = Menu.s_updateCount;
        EngineLoop.Step(0.02f);
        Assert.Equal(runs + 1, Menu.s_updateCount);

        Open();
        runs = Menu.s_updateCount;
        EngineLoop.Step(0.02f);
        // While the panel is open the menu update is skipped, so Escape closes the panel without
        // showing the menu.
        Press(KeyCode.Escape);
        Assert.Equal(runs, Menu.s_updateCount);
        Assert.False(Menu.instance.m_visible);
        Assert.False(SettingsPanel.IsOpen);

        EngineLoop.Step(0.02f);
        Assert.Equal(runs + 1, Menu.s_updateCount);
      }
      finally
      {
        Close();
      }
    }

    [Fact]
    public void WheelMovesScrollSpeedRowsAndTheDraggedPositionIsKept()
    {
      SettingsPanel next = null;
      try
      {
        Open();
        var content = (RectTransform)Panel.Find("Viewport/Content");
        var row = (RectTransform)content.Find("General Settings/Toilet Effects");
        float rowHeight = row.sizeDelta.y;
        // One wheel notch down at the default speed of 3 scrolls three rows.
        EngineLoop.Scroll(-1f);
        EngineLoop.Step(0.02f);
        Assert.Equal(3 * rowHeight, content.anchoredPosition.y, 3);
        ModSettings.ScrollSpeed.Value = 2f;
        EngineLoop.Scroll(1f);
        EngineLoop.Step(0.02f);
        // At speed 2, one notch up moves back two rows: 3 - 2 = 1 row.
        Assert.Equal(rowHeight, content.anchoredPosition.y, 3);
        EngineLoop.Scroll(5f);
        EngineLoop.Step(0.02f);
        // A large scroll up stops at the top, 0.
        Assert.Equal(0f, content.anchoredPosition.y);
        EngineLoop.Scroll(-1000f);
        EngineLoop.Step(0.02f);
        // A large scroll down stops at the content height minus the viewport height.
        float bottom = content.sizeDelta.y - ((RectTransform)content.parent).sizeDelta.y;
        Assert.Equal(bottom, content.anchoredPosition.y, 3);

        var panel = Panel.GetComponent<SettingsPanel>();
        // Drag deltas add up: (40 + 10, -20 + 0) gives (50, -20), and ending the drag writes it to
        // the config.
        panel.OnDrag(new PointerEventData(null) { delta = new Vector2(40f, -20f) });
        panel.OnDrag(new PointerEventData(null) { delta = new Vector2(10f, 0f) });
        panel.OnEndDrag(new PointerEventData(null));
        Assert.Equal(new Vector2(50f, -20f), ((RectTransform)Panel).anchoredPosition);
        string cfg = File("CyvaNix.ModSettings.cfg");
        Assert.Contains("Panel Position X = 50", cfg);
        Assert.Contains("Panel Position Y = -20", cfg);
        // A newly created panel starts at the saved position.
        next = SettingsPanel.Create();
        Assert.Equal(new Vector2(50f, -20f), ((RectTransform)next.transform).anchoredPosition);
      }
      finally
      {
        if (next != null)
        {
          Object.Destroy(next.gameObject);
        }
        Close();
        ModSettings.ScrollSpeed.Value = 3f;
        // Resets the stored position and both transforms so the next test starts at the origin.
        ModSettings.PanelPosition = Vector2.zero;
        ((RectTransform)Panel).anchoredPosition = Vector2.zero;
        ((RectTransform)Panel.Find("Viewport/Content")).anchoredPosition = Vector2.zero;
      }
    }
  }
}
