using Jotunn.Managers;
using UnityEngine;

namespace CyvaNix.ModSettings
{
    /// <summary>
    /// The Mod Settings panel, built under Jotunn's front GUI canvas.
    /// </summary>
    internal sealed class SettingsPanel : MonoBehaviour
    {
        internal static bool IsOpen { get; private set; }

        internal bool IsCapturingKey { get; private set; }

        internal static SettingsPanel Create()
        {
            var root = new GameObject("CyvaNix.ModSettings.Panel", typeof(RectTransform));
            root.transform.SetParent(GUIManager.CustomGUIFront.transform);
            root.SetActive(false);
            return root.AddComponent<SettingsPanel>();
        }

        internal void Toggle()
        {
            IsOpen = !IsOpen;
            gameObject.SetActive(IsOpen);
        }
    }
}
