using System;
using System.IO;
using System.Reflection;
using BepInEx;
using BepInEx.Configuration;
using HarmonyLib;
using Jotunn.Managers;
using UnityEngine;

namespace CyvaNix.ModSettings
{
    // To embed this in another of my mods, copy the ModSettings folder into that plugin's own solution
    // and change two things:
    //   1. `Version` below - raise it by one whenever this code changes.
    //   2. namespace CyvaNix.ModSettings - anything else that keeps the one it is copied from.
    internal static class ModSettings
    {
        // Bumped by whichever copy is embedded in each plugin. The highest version loaded wins,
        // so everyone is handed over to the newest code.
        internal const int Version = 30;

        /// <summary>
        /// Each embedding plugin compiles its own copy of this class, so statics are never shared.
        /// AppDomain data is the one slot all copies read.
        /// </summary>
        private const string HostKey = "CyvaNix.ModSettings.Host";
        private const string VersionKey = "CyvaNix.ModSettings.Version";

        internal const string GuidPrefix = "CyvaNix.";
        /// <summary>
        /// The embedding assembly's name tells the copies apart when the host is chosen.
        /// </summary>
        private static readonly string s_id = typeof(ModSettings).Assembly.GetName().Name;

        private static bool s_initialised;

        internal static ConfigFile Config { get; private set; }
        internal static ConfigEntry<KeyboardShortcut> ToggleKey { get; private set; }
        internal static ConfigEntry<float> ScrollSpeed { get; private set; }

        private static ConfigEntry<float> s_panelX;
        private static ConfigEntry<float> s_panelY;

        internal static Vector2 PanelPosition
        {
            get
            {
                // Until StartHost binds the entries, this reads as the screen centre and writes
                // are dropped.
                return s_panelX == null ? Vector2.zero : new Vector2(s_panelX.Value, s_panelY.Value);
            }
            set
            {
                if (s_panelX == null)
                {
                    return;
                }
                s_panelX.Value = value.x;
                s_panelY.Value = value.y;
            }
        }

        internal static bool IsHost
        {
            get
            {
                return AppDomain.CurrentDomain.GetData(HostKey) as string == s_id;
            }
        }

        /// <summary>
        /// Call this from the mod's <c>Awake</c>. The copy with the highest version becomes the
        /// host; every copy adds a driver that checks this when it starts.
        /// </summary>
        public static void Init(BaseUnityPlugin plugin)
        {
            if (s_initialised)
            {
                return;
            }
            s_initialised = true;

            AppDomain domain = AppDomain.CurrentDomain;
            // Only a strictly higher version takes over, so among equal versions the first copy to
            // call Init stays host.
            if (!(domain.GetData(VersionKey) is int held) || Version > held)
            {
                domain.SetData(VersionKey, Version);
                domain.SetData(HostKey, s_id);
            }

            // Hosting is decided in the driver's Start, not here, so a higher version whose Init
            // runs afterwards can still take the slot.
            plugin.gameObject.AddComponent<ModSettingsDriver>();
        }

        internal static void StartHost()
        {
            // Only the host runs this, so the shared file is bound once, whichever plugin hosts.
            Config = new ConfigFile(Path.Combine(Paths.ConfigPath, "CyvaNix.ModSettings.cfg"), true);
            ToggleKey = Config.Bind("General", "Toggle Key", new KeyboardShortcut(KeyCode.F7),
                "The key that opens and closes the Mod Settings panel.");
            ScrollSpeed = Config.Bind("General", "Scroll Speed", 3f, new ConfigDescription(
                "How many setting rows the list moves for each notch of the mouse wheel.",
                new AcceptableValueRange<float>(1f, 10f)));
            s_panelX = Config.Bind("General", "Panel Position X", 0f, new ConfigDescription(
                "Where the panel was last dragged to, across from the centre of the screen.",
                null, new ConfigurationManagerAttributes { Browsable = false }));
            s_panelY = Config.Bind("General", "Panel Position Y", 0f, new ConfigDescription(
                "Where the panel was last dragged to, up from the centre of the screen.",
                null, new ConfigurationManagerAttributes { Browsable = false }));

            // A prefix returning false skips the original, so Menu.Update does nothing at all
            // while the panel is open.
            new Harmony("CyvaNix.ModSettings").Patch(
                AccessTools.Method(typeof(Menu), "Update"),
                prefix: new HarmonyMethod(typeof(ModSettings), nameof(MenuUpdatePrefix)));
        }

        // Menu.Update reads Escape to close the pause menu, and game code cannot be told this mod
        // is servicing the key - so it is suppressed while the panel is open and the key falls
        // through to everything else again once it is shut.
        private static bool MenuUpdatePrefix()
        {
            return !SettingsPanel.IsOpen;
        }
    }

    internal sealed class ModSettingsDriver : MonoBehaviour
    {
        private SettingsPanel m_panel;

        private void Start()
        {
            // Every copy embedded in a plugin gets loaded, but only one of them hosts. The rest
            // stop here.
            if (!ModSettings.IsHost)
            {
                Destroy(this);
                return;
            }

            ModSettings.StartHost();
        }

        private void Update()
        {
            // ToggleKey stays null until StartHost has run.
            if (ModSettings.ToggleKey == null || !ModSettings.ToggleKey.Value.IsDown())
            {
                return;
            }
            // A key press being recorded by the panel must not also toggle it.
            if (IsTyping() || (m_panel != null && m_panel.IsCapturingKey))
            {
                return;
            }

            if (m_panel == null)
            {
                // No panel is built on a headless server or before the GUI front exists; a later
                // press tries again.
                if (GUIManager.IsHeadless() || GUIManager.CustomGUIFront == null)
                {
                    return;
                }
                m_panel = SettingsPanel.Create();
            }
            m_panel.Toggle();
        }

        // Without this the toggle key would open the panel while a chat or console message is typed.
        private static bool IsTyping()
        {
            // Once the panel is open, the key always closes it, whatever has focus.
            if (SettingsPanel.IsOpen)
            {
                return false;
            }
            return Console.IsVisible() || TextInput.IsVisible()
                || (Chat.instance != null && Chat.instance.HasFocus());
        }
    }
}
