/*
 * Tunes the Light components on a fixed list of CoreWood prefabs from config values, once in a
 * postfix on ZNetScene.Awake and again on demand for objects already spawned in the scene. Both
 * passes rebuild the entry table from GetEntries, find a target GameObject and hand it to
 * ApplyToObject. ApplyToObject picks either every Light under the target or only the first one.
 * ApplyLight then writes intensity, range and shadows, and also the stored base values of
 * LightFlicker and LightLod. No state is kept between calls.
 */
using System;
using HarmonyLib;
using Jotunn.Managers;
using UnityEngine;

namespace CoreWoodExtras;

public class LightPatches
{
    /// <summary>
    /// One row of the light table: the prefab name, plus the settings written onto its lights.
    /// </summary>
    private class LightEntry
    {
        public readonly string PrefabName;
        public readonly float Intensity;
        public readonly float Range;
        public readonly LightShadows Shadows;
        public readonly bool AllChildren;

        public LightEntry(string prefabName, float intensity, float range, MainConfig.ShadowsType shadows, bool allChildren)
        {
            PrefabName = prefabName;
            Intensity = intensity;
            Range = range;
            // The config enum is converted here once, so ApplyLight can copy the Unity value
            // directly.
            Shadows = ToLightShadows(shadows);
            AllChildren = allChildren;
        }
    }

    /// <summary>
    /// Builds a new array on each call. Every prefab name appears once, so the dictionary in
    /// ApplyToLiveInstances loses nothing.
    /// </summary>
    private static LightEntry[] GetEntries() => new LightEntry[]
    {
        // Values are read at call time so changed configs apply on next patch pass.
        new LightEntry("mm_corewood_skull_candles",             MainConfig.skullLightIntensity.Value,     MainConfig.skullLightRange.Value,     MainConfig.skullLightShadows.Value,     true),
        new LightEntry("mm_deerchandelier",                     MainConfig.chandelierLightIntensity.Value, MainConfig.chandelierLightRange.Value, MainConfig.chandelierLightShadows.Value, true),
        new LightEntry("mm_corewood_surtling_lantern",          MainConfig.surtlingLanternLightIntensity.Value,  MainConfig.surtlingLanternLightRange.Value,  MainConfig.surtlingLanternLightShadows.Value,  false),
        new LightEntry("mm_corewood_surtling_lamppost_single",  MainConfig.surtlingSingleLightIntensity.Value,   MainConfig.surtlingSingleLightRange.Value,   MainConfig.surtlingSingleLightShadows.Value,   false),
        new LightEntry("mm_corewood_surtling_lamppost_double",  MainConfig.surtlingDoubleLightIntensity.Value,   MainConfig.surtlingDoubleLightRange.Value,   MainConfig.surtlingDoubleLightShadows.Value,   true),
        new LightEntry("mm_horn_walltorch",                     MainConfig.wallLightIntensity.Value,       MainConfig.wallLightRange.Value,       MainConfig.wallLightShadows.Value,       false),
        new LightEntry("mm_corewood_lavalantern",               MainConfig.lavaLightIntensity.Value,       MainConfig.lavaLightRange.Value,       MainConfig.lavaLightShadows.Value,       false),
        new LightEntry("mm_corewood_crystal_light",             MainConfig.crystalLightIntensity.Value,    MainConfig.crystalLightRange.Value,    MainConfig.crystalLightShadows.Value,    false),
        new LightEntry("mm_corewood_rope_lights",               MainConfig.ropeLightIntensity.Value,       MainConfig.ropeLightRange.Value,       MainConfig.ropeLightShadows.Value,       true),
        new LightEntry("mm_corewood_brazier",                   MainConfig.brazierLightIntensity.Value,    MainConfig.brazierLightRange.Value,    MainConfig.brazierLightShadows.Value,    false),
        new LightEntry("mm_corewood_palisade_beacon",           MainConfig.beaconLightIntensity.Value,     MainConfig.beaconLightRange.Value,     MainConfig.beaconLightShadows.Value,     false)
    };

    /// <summary>
    /// HarmonyAfter orders this postfix after any Jotunn postfix on the same Awake method.
    /// </summary>
    [HarmonyPatch(typeof(ZNetScene), "Awake")]
    [HarmonyAfter("com.jotunn.jotunn")]
    public static class CustomLightPatch
    {
        [HarmonyPostfix]
        public static void Postfix(ZNetScene __instance)
        {
            // The scene's GetPrefab is passed as the lookup. A name it cannot resolve gives no
            // usable object, and ApplyToObject skips it.
            ApplyAll(__instance.GetPrefab);
        }
    }

    /// <summary>
    /// The lookup is a parameter, so callers can apply the table against any name-to-GameObject
    /// source.
    /// </summary>
    internal static void ApplyAll(Func<string, GameObject> getPrefab)
    {
        foreach (LightEntry entry in GetEntries())
        {
            ApplyToObject(getPrefab(entry.PrefabName), entry);
        }
    }

    // Covers objects already spawned in the scene, which the prefab pass does not reach.
    internal static void ApplyToLiveInstances()
    {
        // Indexes the entries by prefab name so each spawned object costs one dictionary lookup.
        System.Collections.Generic.Dictionary<string, LightEntry> byPrefab =
            new System.Collections.Generic.Dictionary<string, LightEntry>();
        foreach (LightEntry entry in GetEntries())
        {
            byPrefab[entry.PrefabName] = entry;
        }

        // Gathers every active ZNetView in no particular order. Each networked object is matched
        // by its prefab name.
        ZNetView[] views = UnityEngine.Object.FindObjectsByType<ZNetView>(FindObjectsSortMode.None);
        foreach (ZNetView netView in views)
        {
            // Converts the instance's name to its prefab name, so it can be compared with the
            // table keys.
            string name = Utils.GetPrefabName(netView.gameObject);
            if (byPrefab.TryGetValue(name, out LightEntry entry))
            {
                ApplyToObject(netView.gameObject, entry);
            }
        }
    }

    private static void ApplyToObject(GameObject target, LightEntry entry)
    {
        // Unity's bool conversion treats both null and destroyed objects as false.
        if (!target)
        {
            return;
        }

        if (entry.AllChildren)
        {
            // Passing true includes inactive children. The target's own Light also counts, if it
            // has one.
            Light[] lights = target.GetComponentsInChildren<Light>(true);
            foreach (Light light in lights)
            {
                ApplyLight(light, entry);
            }
        }
        else
        {
            // Only the first Light found in the hierarchy changes. Any others keep their prefab
            // values.
            ApplyLight(target.GetComponentInChildren<Light>(true), entry);
        }
    }

    private static void ApplyLight(Light light, LightEntry entry)
    {
        if (!light)
        {
            return;
        }

        // These three writes alone would be overridden each frame by the helper components below.
        light.intensity = entry.Intensity;
        light.range = entry.Range;
        light.shadows = entry.Shadows;

        // LightFlicker and LightLod capture these base values at Awake and drive
        // intensity/range from them every frame, so they must be updated too.
        LightFlicker flicker = light.GetComponent<LightFlicker>();
        if (flicker)
        {
            // m_baseIntensity is written by field name through Traverse, because it is not
            // reachable otherwise from here.
            Traverse.Create(flicker).Field("m_baseIntensity").SetValue(entry.Intensity);
        }

        LightLod lightLod = light.GetComponent<LightLod>();
        if (lightLod)
        {
            // Same as above for LightLod's m_baseRange, which drives the range.
            Traverse.Create(lightLod).Field("m_baseRange").SetValue(entry.Range);
        }
    }

    /// <summary>
    /// Hard and Soft map to their Unity values. Any other config value turns shadows off.
    /// </summary>
    private static LightShadows ToLightShadows(MainConfig.ShadowsType type) => type switch
    {
        MainConfig.ShadowsType.Hard => LightShadows.Hard,
        MainConfig.ShadowsType.Soft => LightShadows.Soft,
        _ => LightShadows.None
    };
}
