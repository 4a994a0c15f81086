/*
 * Reacts to main setting changes by updating texture filtering and switching the outhouse's
 * "Effects" child on or off from config. The switch is applied both to the prefab and to each
 * matching networked instance found in the scene.
 */
using Jotunn.Managers;
using UnityEngine;

namespace CoreWoodExtras.Updates;

internal class UpdateMainSettings
{
    private const string ToiletPrefab = "mm_corewood_outhouse";

    public static void MainSettingsChanged()
    {
        TexturePatches.ChangeTextureFilter();
        ApplyToiletEffects();
    }

    private static void ApplyToiletEffects()
    {
        bool enabled = MainConfig.toiletEffects.Value;

        SetToiletEffects(PrefabManager.Instance.GetPrefab(ToiletPrefab), enabled);

        // Changing the prefab alone would not reach placed outhouses, so they are found by prefab
        // name among all scene network views.
        foreach (ZNetView netView in Object.FindObjectsByType<ZNetView>(FindObjectsSortMode.None))
        {
            if (Utils.GetPrefabName(netView.gameObject) == ToiletPrefab)
            {
                SetToiletEffects(netView.gameObject, enabled);
            }
        }
    }

    private static void SetToiletEffects(GameObject toilet, bool enabled)
    {
        if (!toilet)
        {
            return;
        }

        Transform effects = Utils.FindChild(toilet.transform, "Effects");
        if (effects)
        {
            effects.gameObject.SetActive(enabled);
        }
    }
}
