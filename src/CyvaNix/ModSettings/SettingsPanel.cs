/*
 * Builds and runs a draggable settings panel on Jotunn's front GUI canvas. Create builds the
 * frame, and BuildList adds one row per browsable config entry; each row registers a refresh
 * action that copies the entry's current value into its editor. Every edit goes through Set, which
 * writes the boxed value, marks the entry's ConfigFile as changed and reruns every refresh action.
 * Changed files are saved only when Toggle closes the panel. LateUpdate handles three inputs: a
 * key press for a shortcut waiting for one, Escape to close, and the mouse wheel, which scrolls by
 * moving the content inside a masked viewport.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BepInEx;
using BepInEx.Bootstrap;
using BepInEx.Configuration;
using Jotunn.Managers;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace CyvaNix.ModSettings
{
    /// <summary>
    /// The Mod Settings panel, built under Jotunn's front GUI canvas. It lists the settings of every
    /// loaded plugin whose GUID starts with <see cref="ModSettings.GuidPrefix"/>, and its own, by
    /// section, with one editor per setting type.
    /// </summary>
    internal sealed class SettingsPanel : MonoBehaviour, IDragHandler, IEndDragHandler
    {
        private const float Width = 560f;
        private const float Height = 600f;
        /// <summary>
        /// Every file name, section heading, setting row and drop-down option is this tall, and the
        /// wheel scrolls in multiples of it.
        /// </summary>
        private const float RowHeight = 30f;
        private const float ListTop = 48f;
        /// <summary>
        /// Editors start this far from a row's left edge, which leaves the label EditorX - 20 = 240
        /// units.
        /// </summary>
        private const float EditorX = 260f;
        private const float EditorWidth = 220f;

        /// <summary>
        /// Also used for the drop-down lists, so they cover the rows beneath them.
        /// </summary>
        private static readonly Color Background = new Color(0.1f, 0.1f, 0.1f, 0.95f);
        private static readonly Color Field = new Color(0.25f, 0.25f, 0.25f, 1f);

        /// <summary>
        /// Only Toggle sets this, and it always sets it together with the panel's active state.
        /// </summary>
        internal static bool IsOpen { get; private set; }

        /// <summary>
        /// True from a click on a shortcut editor until the next key press, which LateUpdate reads.
        /// </summary>
        internal bool IsCapturingKey
        {
            get
            {
                return m_capturing != null;
            }
        }

        // CoreWoodPlugin turns SaveOnConfigSet off, so the files edited here are saved on close.
        private readonly HashSet<ConfigFile> m_changed = new HashSet<ConfigFile>();
        // One per setting row: shows the entry's current value in its editor.
        private readonly List<Action> m_refresh = new List<Action>();
        private RectTransform m_content;
        /// <summary>
        /// The shortcut entry waiting for a key, or null when none is.
        /// </summary>
        private ConfigEntry<KeyboardShortcut> m_capturing;
        /// <summary>
        /// The one open enum list, if any. Opening another list or closing the panel destroys it.
        /// </summary>
        private GameObject m_dropDown;

        internal static SettingsPanel Create()
        {
            var root = new GameObject("CyvaNix.ModSettings.Panel", typeof(RectTransform));
            root.transform.SetParent(GUIManager.CustomGUIFront.transform, false);
            // The panel is built inactive, so nothing shows and LateUpdate does not run until
            // Toggle first opens it.
            root.SetActive(false);
            var rect = (RectTransform)root.transform;
            rect.sizeDelta = new Vector2(Width, Height);
            rect.anchoredPosition = ModSettings.PanelPosition;
            root.AddComponent<Image>().color = Background;
            SettingsPanel panel = root.AddComponent<SettingsPanel>();

            // The title is Width - 64 wide so that it stops short of the close button at Width -
            // 40.
            AddText(rect, "Title", "Mod Settings", 12f, 8f, Width - 64f, 32f).fontSize = 22;
            RectTransform close = Add(rect, "Close", Width - 40f, 10f, 28f, 28f);
            close.gameObject.AddComponent<Button>().targetGraphic = close.gameObject.AddComponent<CloseIcon>();
            close.GetComponent<Button>().onClick.AddListener(panel.Toggle);

            // The mask keeps the rows that are scrolled out of the list from being drawn.
            RectTransform viewport = Add(rect, "Viewport", 12f, ListTop, Width - 24f, Height - ListTop - 12f);
            viewport.gameObject.AddComponent<RectMask2D>();
            // Content starts zero tall. BuildList sets its height to the total of all rows, and
            // LateUpdate limits scrolling by that height.
            panel.m_content = Add(viewport, "Content", 0f, 0f, Width - 24f, 0f);
            panel.BuildList();
            return panel;
        }

        internal void Toggle()
        {
            IsOpen = !IsOpen;
            if (IsOpen)
            {
                // Values may have changed in the files or by server sync while the panel was shut.
                Refresh();
            }
            else
            {
                // Closing drops any pending key capture and any open list. It then saves each file
                // edited since opening, once per file.
                m_capturing = null;
                if (m_dropDown != null)
                {
                    Destroy(m_dropDown);
                }
                foreach (ConfigFile file in m_changed)
                {
                    file.Save();
                }
                m_changed.Clear();
            }
            // Activation follows IsOpen, so LateUpdate and dragging only work while the panel is
            // open.
            gameObject.SetActive(IsOpen);
        }

        // Keys are read after every Update, so the driver has already seen that a key is being
        // captured and does not toggle the panel with it.
        private void LateUpdate()
        {
            if (m_capturing != null)
            {
                // Only KeyCodes below Mouse0 are tried, so mouse and joystick buttons are never
                // captured. The first key found down in this frame wins.
                foreach (KeyCode key in Enum.GetValues(typeof(KeyCode)))
                {
                    if (key != KeyCode.None && key < KeyCode.Mouse0 && Input.GetKeyDown(key))
                    {
                        // Escape gives up and keeps the old key.
                        ConfigEntry<KeyboardShortcut> entry = m_capturing;
                        m_capturing = null;
                        // Set also refreshes every editor, which replaces "Press a key" with the
                        // shortcut's text, even when Escape kept the old key.
                        Set(entry, key == KeyCode.Escape ? entry.Value : new KeyboardShortcut(key));
                        return;
                    }
                }
                // While a key is awaited, the Escape and scroll handling below is skipped, so the
                // Escape that cancels does not also close the panel.
                return;
            }
            // Menu.Update is skipped while the panel is open, so Escape is this panel's to use.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Toggle();
                return;
            }

            // Wheel up (positive) moves back towards the top of the list.
            float notches = Input.mouseScrollDelta.y;
            if (notches != 0f)
            {
                // hidden is how far the content reaches below the viewport. For example, 900 units
                // of content in the 540-unit viewport (600 - 48 - 12) gives 360, so y is clamped
                // to 0..360.
                float hidden = Mathf.Max(0f, m_content.sizeDelta.y - ((RectTransform)m_content.parent).sizeDelta.y);
                // For example, one notch down (-1) with ScrollSpeed 3 raises y by 3 × 30 = 90,
                // which moves the content up to show lower rows.
                float y = m_content.anchoredPosition.y - notches * ModSettings.ScrollSpeed.Value * RowHeight;
                m_content.anchoredPosition = new Vector2(0f, Mathf.Clamp(y, 0f, hidden));
            }
        }

        public void OnDrag(PointerEventData eventData)
        {
            // The pointer moves in screen pixels, the panel in the scaled canvas' units.
            ((RectTransform)transform).anchoredPosition += eventData.delta / GUIManager.CustomGUIFront.GetComponent<Canvas>().scaleFactor;
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            // The position is stored only when a drag ends. Create reads it back, so a panel built
            // later opens where this one was left.
            ModSettings.PanelPosition = ((RectTransform)transform).anchoredPosition;
        }

        private void BuildList()
        {
            var files = new List<KeyValuePair<string, ConfigFile>>();
            // Only plugins with a live instance and the matching GUID prefix are listed, in the
            // order PluginInfos yields them. This module's own file is always appended last.
            foreach (PluginInfo info in Chainloader.PluginInfos.Values)
            {
                if (info.Instance != null && info.Metadata.GUID.StartsWith(ModSettings.GuidPrefix, StringComparison.Ordinal))
                {
                    files.Add(new KeyValuePair<string, ConfigFile>(info.Metadata.Name, info.Instance.Config));
                }
            }
            files.Add(new KeyValuePair<string, ConfigFile>("Mod Settings", ModSettings.Config));

            float width = Width - 24f;
            float y = 0f;
            foreach (KeyValuePair<string, ConfigFile> file in files)
            {
                AddText(m_content, file.Key, file.Key, 0f, y, width, RowHeight).fontSize = 20;
                y += RowHeight;
                // Entries tagged with a ConfigurationManagerAttributes whose Browsable is false
                // are hidden; all other entries are shown.
                IEnumerable<ConfigEntryBase> shown = file.Value.Select(pair => pair.Value).Where(entry =>
                    !entry.Description.Tags.OfType<ConfigurationManagerAttributes>().Any(a => a.Browsable == false));
                // GroupBy keeps first-seen order, so sections appear in the order their first
                // entry is enumerated.
                foreach (IGrouping<string, ConfigEntryBase> section in shown.GroupBy(entry => entry.Definition.Section))
                {
                    // Each section is a child rect one row taller than its entries, with the extra
                    // top row holding the heading. For example, 4 entries give 5 × 30 = 150 units.
                    RectTransform sectionRect = Add(m_content, section.Key, 0f, y, width, (section.Count() + 1) * RowHeight);
                    AddText(sectionRect, "Heading", section.Key, 4f, 0f, width, RowHeight).fontStyle = FontStyle.Bold;
                    float rowY = RowHeight;
                    foreach (ConfigEntryBase entry in section)
                    {
                        AddRow(Add(sectionRect, entry.Definition.Key, 0f, rowY, width, RowHeight), entry);
                        rowY += RowHeight;
                    }
                    // After the loops, y is the full height: one row per file name plus one per
                    // heading and one per entry.
                    y += rowY;
                }
            }
            m_content.sizeDelta = new Vector2(width, y);
        }

        /// <summary>
        /// Each row gets a label, a reset button and one editor chosen by the setting's type. Each
        /// editor adds exactly one refresh action, and each change it makes goes through Set.
        /// </summary>
        private void AddRow(RectTransform row, ConfigEntryBase entry)
        {
            AddText(row, "Label", entry.Definition.Key, 16f, 0f, EditorX - 20f, RowHeight);
            RectTransform reset = Add(row, "Reset", EditorX + EditorWidth + 12f, 3f, 24f, 24f);
            reset.gameObject.AddComponent<Button>().targetGraphic = reset.gameObject.AddComponent<ResetIcon>();
            reset.GetComponent<Button>().onClick.AddListener(() => Set(entry, entry.DefaultValue));

            RectTransform editor = Add(row, "Editor", EditorX, 2f, EditorWidth, RowHeight - 4f);
            Type type = entry.SettingType;
            if (type == typeof(bool))
            {
                editor.sizeDelta = new Vector2(RowHeight - 4f, RowHeight - 4f);
                Image check = Add(editor, "Check", 5f, 5f, RowHeight - 14f, RowHeight - 14f).gameObject.AddComponent<Image>();
                Toggle toggle = editor.gameObject.AddComponent<Toggle>();
                toggle.targetGraphic = editor.gameObject.AddComponent<Image>();
                toggle.targetGraphic.color = Field;
                toggle.graphic = check;
                toggle.onValueChanged.AddListener(on => Set(entry, on));
                // SetIsOnWithoutNotify keeps Refresh from firing onValueChanged, which would call
                // Set, and so Refresh, again.
                m_refresh.Add(() => toggle.SetIsOnWithoutNotify((bool)entry.BoxedValue));
                return;
            }
            if (type.IsEnum || type == typeof(KeyboardShortcut))
            {
                Button button = editor.gameObject.AddComponent<Button>();
                button.targetGraphic = editor.gameObject.AddComponent<Image>();
                button.targetGraphic.color = Field;
                Text label = AddText(editor, "Text", "", 6f, 0f, EditorWidth - 30f, RowHeight - 4f);
                if (type.IsEnum)
                {
                    Add(editor, "Arrow", EditorWidth - 20f, 9f, 12f, 8f).gameObject.AddComponent<DownArrowIcon>();
                    button.onClick.AddListener(() => OpenDropDown(editor, entry));
                }
                else
                {
                    button.onClick.AddListener(() =>
                    {
                        // This cast holds because this branch only handles entries whose
                        // SettingType is KeyboardShortcut.
                        m_capturing = (ConfigEntry<KeyboardShortcut>)entry;
                        label.text = "Press a key";
                    });
                }
                m_refresh.Add(() => label.text = entry.BoxedValue.ToString());
                return;
            }

            // Whole numbers, decimals and text: the entry reads the text as its own file would, so
            // text that is not a number keeps the old value and a number out of range is clamped.
            editor.gameObject.AddComponent<Image>().color = Field;
            InputField field = editor.gameObject.AddComponent<InputField>();
            field.textComponent = AddText(editor, "Text", "", 6f, 0f, EditorWidth - 12f, RowHeight - 4f);
            // The content type only limits what can be typed: int gets whole numbers, float gets
            // decimals, and any other type gets free text.
            field.contentType = type == typeof(int) ? InputField.ContentType.IntegerNumber
                : type == typeof(float) ? InputField.ContentType.DecimalNumber : InputField.ContentType.Standard;
            field.onEndEdit.AddListener(text =>
            {
                // SetSerializedValue bypasses Set. The Set that follows marks the file as changed
                // and refreshes the editors, which also restores the field's text when the typed
                // text was rejected.
                entry.SetSerializedValue(text);
                Set(entry, entry.BoxedValue);
            });
            // Shows the entry in its serialized form, the same form that onEndEdit parses back.
            m_refresh.Add(() => field.SetTextWithoutNotify(entry.GetSerializedValue()));
        }

        // A list of the enum's names under its button; picking one sets it. A second click shuts it.
        private void OpenDropDown(RectTransform editor, ConfigEntryBase entry)
        {
            // same must be read before the old list is destroyed. This way, clicking the button
            // that owns the open list only closes it.
            bool same = m_dropDown != null && m_dropDown.transform.parent == editor;
            if (m_dropDown != null)
            {
                Destroy(m_dropDown);
            }
            if (same)
            {
                return;
            }
            string[] names = Enum.GetNames(entry.SettingType);
            // The list hangs just below the button, one row per name. For example, an enum with 3
            // names gives a 90-unit list.
            RectTransform list = Add(editor, "DropDown", 0f, RowHeight - 4f, EditorWidth, names.Length * RowHeight);
            list.gameObject.AddComponent<Image>().color = Background;
            // Drawn over the rows below it.
            editor.parent.SetAsLastSibling();
            // The section is raised as well, because raising the row alone only puts it over its
            // own siblings, and later sections would still cover the list.
            editor.parent.parent.SetAsLastSibling();
            for (int i = 0; i < names.Length; i++)
            {
                // name is declared inside the loop, so each option's listener keeps its own name
                // rather than a shared loop variable.
                string name = names[i];
                RectTransform option = Add(list, name, 0f, i * RowHeight, EditorWidth, RowHeight);
                option.gameObject.AddComponent<Button>().targetGraphic = AddText(option, "Text", name, 6f, 0f, EditorWidth - 12f, RowHeight);
                option.GetComponent<Button>().onClick.AddListener(() =>
                {
                    Destroy(list.gameObject);
                    // Enum.Parse turns the chosen name back into a boxed value of the setting's
                    // enum type.
                    Set(entry, Enum.Parse(entry.SettingType, name));
                });
            }
            m_dropDown = list.gameObject;
        }

        private void Set(ConfigEntryBase entry, object value)
        {
            // Every editor, the reset button and key capture all assign values here.
            entry.BoxedValue = value;
            // The set keeps each file once, however many of its entries change before closing.
            m_changed.Add(entry.ConfigFile);
            Refresh();
        }

        private void Refresh()
        {
            // Every row is rewritten, not only the one that changed.
            foreach (Action refresh in m_refresh)
            {
                refresh();
            }
        }

        // A child placed from its parent's top-left corner, x to the right and y down.
        private static RectTransform Add(Transform parent, string name, float x, float y, float width, float height)
        {
            var child = new GameObject(name, typeof(RectTransform));
            child.transform.SetParent(parent, false);
            var rect = (RectTransform)child.transform;
            rect.anchorMin = new Vector2(0f, 1f);
            rect.anchorMax = new Vector2(0f, 1f);
            rect.pivot = new Vector2(0f, 1f);
            // y is negated because anchoredPosition grows upward. For example, x 16 and y 30 put
            // the child's top-left corner 16 units right of and 30 units below the parent's
            // top-left corner.
            rect.anchoredPosition = new Vector2(x, -y);
            rect.sizeDelta = new Vector2(width, height);
            return rect;
        }

        private static Text AddText(Transform parent, string name, string text, float x, float y, float width, float height)
        {
            // Labels start as 16-point white text, left-aligned and centred vertically. Callers
            // change fontSize or fontStyle on the returned Text.
            Text label = Add(parent, name, x, y, width, height).gameObject.AddComponent<Text>();
            label.font = GUIManager.Instance.AveriaSerifBold;
            label.fontSize = 16;
            label.color = Color.white;
            label.alignment = TextAnchor.MiddleLeft;
            label.text = text;
            return label;
        }
    }
}
