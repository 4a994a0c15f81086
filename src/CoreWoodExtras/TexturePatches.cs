using System.Collections.Generic;
using HarmonyLib;
using UnityEngine;

namespace CoreWoodExtras;

/// <summary>
/// Lowers texture filtering on Core Wood prefabs and can put the original settings back.
/// </summary>
public class TexturePatches
{
    // Switches Core Wood's textures to point filtering without anisotropy
    // when HD textures are disabled.
    [HarmonyPatch(typeof(ZNetScene), "Awake")]
    private class ZNetSceneAwakeTexturePatch
    {
        /// <summary>
        /// Low priority means this postfix runs after the others on ZNetScene.Awake.
        /// </summary>
        [HarmonyPriority(Priority.Low)]
        private static void Postfix(ZNetScene __instance)
        {
            // The scene is stored so the filter can be changed again later, for example when the
            // config is toggled.
            zNetScene = __instance;
            if (MainConfig.disableHDTextures.Value)
            {
                ChangeTextureFilter();
            }
        }
    }

    public static ZNetScene zNetScene;

    private class TextureState
    {
        public FilterMode Filter;
        public int AnisoLevel;
    }

    // Original state of every CoreWood texture we touch, keyed by the Texture object.
    private static readonly Dictionary<Texture, TextureState> OriginalStates = new();

    public static void ChangeTextureFilter()
    {
        if (!MainConfig.disableHDTextures.Value)
        {
            RestoreTextureFilter();
            return;
        }

        // Called before any scene has loaded, this does nothing and records no state.
        if (!zNetScene)
        {
            return;
        }

        foreach (GameObject prefab in zNetScene.m_prefabs)
        {
            // Case-insensitive substring match, so any prefab whose name contains this text is
            // changed, not only ones that start with it.
            if (!prefab || !prefab.name.ToLower().Contains("mm_corewood"))
            {
                continue;
            }

            MeshRenderer[] renderers = prefab.GetComponentsInChildren<MeshRenderer>(true);
            foreach (MeshRenderer mr in renderers)
            {
                // Read the material without creating an instance.
                Material material = mr.sharedMaterial;
                Texture texture = material ? material.mainTexture : null;
                if (!texture)
                {
                    continue;
                }

                // Remember the source texture's true settings the first time we see it
                // so they can be restored later.
                if (!OriginalStates.ContainsKey(texture))
                {
                    // Only the first sighting is recorded, so running the pass again never
                    // overwrites the true original with the already-lowered values.
                    OriginalStates[texture] = new TextureState
                    {
                        Filter = texture.filterMode,
                        AnisoLevel = texture.anisoLevel
                    };
                }

                // The change is made on the shared texture asset, so every other user of that
                // texture is affected as well.
                texture.anisoLevel = 0;
                texture.filterMode = FilterMode.Point;
            }
        }
    }

    private static void RestoreTextureFilter()
    {
        foreach (KeyValuePair<Texture, TextureState> pair in OriginalStates)
        {
            // Textures destroyed since they were recorded are skipped.
            if (!pair.Key)
            {
                continue;
            }

            pair.Key.filterMode = pair.Value.Filter;
            pair.Key.anisoLevel = pair.Value.AnisoLevel;
        }

        // Cleared so the next lowering pass records fresh originals.
        OriginalStates.Clear();
    }
}
