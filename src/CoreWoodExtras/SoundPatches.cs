using System;
using HarmonyLib;
using Jotunn.Managers;
using UnityEngine;
using Logger = Jotunn.Logger;

namespace CoreWoodExtras;

/// <summary>
/// Routes these mod sound prefabs through the ambient audio mixer when the scene loads.
/// </summary>
public class SoundPatches
{
    // SFX prefabs that play three-dimensional ambient sounds and should use the
    // ambient audio mixer so their volume follows the ambient slider in AudioMan.
    private static readonly string[] SfxPrefabs = new[]
    {
        "sfx_open_gate_mm",
        "sfx_close_gate_mm",
        "sfx_open_bridge_mm",
        "sfx_break_glass_mm",
        "sfx_tower_bridge_mm",
        "sfx_elevator_mm",
        "sfx_elevator_long_mm",
        "sfx_water_fountain",
        "sfx_frog_croaking",
        "sfx_water_bucket",
        "sfx_bartender_bye",
        "sfx_bartender_greet",
        "sfx_bartender_random",
        "sfx_bartender_trade",
        // CoreWoodExtras (CWE) sounds.
        "sfx_shower_cwe",
        "sfx_elevator_cwe_01",
        "sfx_elevator_cwe_02",
        "sfx_elevator_cwe_03",
        "sfx_elevator_cwe_04"
    };

    [HarmonyPatch(typeof(ZNetScene), "Awake")]
    private static class ZNetSceneAwakePatch
    {
        private static void Postfix(ZNetScene __instance)
        {
            try
            {
                // Route each SFX prefab's AudioSource through the ambient mixer so the
                // ambient volume slider effectively controls these sounds.
                foreach (string prefabName in SfxPrefabs)
                {
                    GameObject prefab = __instance.GetPrefab(prefabName);
                    // Only the first AudioSource is rerouted. Any other sources in the prefab keep
                    // their own mixer group.
                    AudioSource audioSource = prefab ? prefab.GetComponentInChildren<AudioSource>() : null;
                    if (!audioSource)
                    {
                        // A missing prefab and a prefab without an AudioSource both produce this
                        // warning, and the loop moves on.
                        Logger.LogWarning($"[CoreWoodExtras] No AudioSource found on '{prefabName}', skipping mixer assignment.");
                        continue;
                    }

                    // This needs AudioMan.instance to be set already. If it is null, the exception
                    // is caught below and every remaining prefab is skipped.
                    audioSource.outputAudioMixerGroup = global::AudioMan.instance.m_ambientMixer;
                }
            }
            catch (Exception ex)
            {
                Logger.LogError("Error with SoundPatches ZNetSceneAwakePatch: " + ex);
            }
        }
    }
}
