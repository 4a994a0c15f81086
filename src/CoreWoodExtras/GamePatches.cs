/*
 * Harmony patches for scene setup, seed bed sync and the NoMonsters effect. After ZNetScene.Awake,
 * the scene is stored and the shared materials of every "mm_corewood" prefab get their ripple and
 * noise values flattened. On the server, each ready peer that sends its peer info gets the
 * server's seed bed items, and ZNet teardown switches back to the local items. EffectArea's fixed
 * update first drops collided characters that are gone or have no valid status-effect net view.
 * The player's environment update removes the NoMonsters status effect once the player is outside
 * every NoMonsters area.
 */
using HarmonyLib;
using CoreWoodExtras.Updates;
using UnityEngine;

namespace CoreWoodExtras
{
    public class GamePatches
    {
        /// <summary>
        /// Set by the Awake postfix just before FixGameObjects runs, which reads it.
        /// </summary>
        public static ZNetScene zNetScene;
        public static void FixGameObjects()
        {
            foreach (var go in zNetScene.m_prefabs)
            {
                // Lower-casing makes the prefix match ignore case.
                if (go && go.name.ToLower().StartsWith("mm_corewood"))
                {
                    MeshRenderer[] meshRenderers = go.GetComponentsInChildren<MeshRenderer>();
                    foreach (MeshRenderer meshRenderer in meshRenderers)
                    {
                        // The edit goes to sharedMaterial, so every renderer that uses the same
                        // material changes too.
                        Material material = meshRenderer.sharedMaterial;
                        // All three values are written only when the material has
                        // "_RippleDistance".
                        if (material && material.HasProperty("_RippleDistance"))
                        {
                            material.SetFloat("_RippleDistance", 0.01f);
                            material.SetFloat("_RippleFreq", 0f);
                            material.SetFloat("_ValueNoise", 0f);
                        }
                    }
                }
            }
        }
        [HarmonyPatch(typeof(ZNetScene), "Awake")]
        private class ZNetSceneAwakeMeshPatch
        {
            /// <summary>
            /// Low priority runs this after normal-priority postfixes, but before the Last-priority
            /// trough patch.
            /// </summary>
            [HarmonyPriority(Priority.Low)]
            private static void Postfix(ZNetScene __instance)
            {
                zNetScene = __instance;
                FixGameObjects();
            }
        }

        // The server sends its seed bed items to every peer that joins, so all peers use the same list.
        [HarmonyPatch(typeof(ZNet), "RPC_PeerInfo")]
        private class ZNetPeerInfoSeedBedPatch
        {
            private static void Postfix(ZNet __instance, ZRpc rpc)
            {
                // Only the server sends its seed bed items.
                if (!__instance.IsServer())
                {
                    return;
                }
                ZNetPeer peer = __instance.GetPeer(rpc);
                // Peers that are not ready yet are skipped.
                if (peer != null && peer.IsReady())
                {
                    SeedBedConversions.SendToPeer(peer);
                }
            }
        }

        // Back to the local files on world change, so another world is not managed with the server's.
        [HarmonyPatch(typeof(ZNet), "OnDestroy")]
        private class ZNetDestroySeedBedPatch
        {
            private static void Postfix()
            {
                SeedBedConversions.UseLocalItems();
            }
        }

        [HarmonyPatch(typeof(EffectArea))]
        internal static class EffectAreaPatch
        {
            internal const string NoMonstersStatusEffect = "NoMonstersStatusEffect";
            internal static readonly int NoMonstersStatusEffectHash = NoMonstersStatusEffect.GetStableHashCode();

            /// <summary>
            /// Stored once, so every fixed update reuses the same delegate.
            /// </summary>
            private static readonly System.Predicate<Character> IsInvalidCollidedWithCharacter =
                character => !IsValidCollidedWithCharacter(character);

            [HarmonyPrefix]
            [HarmonyPatch("CustomFixedUpdate")]
            private static void CustomFixedUpdatePrefix(EffectArea __instance, float deltaTime)
            {
                // Skips the removal pass when the list is empty.
                if (__instance && __instance.m_collidedWithCharacter.Count > 0)
                {
                    __instance.m_collidedWithCharacter.RemoveAll(IsInvalidCollidedWithCharacter);
                }
            }

            private static bool IsValidCollidedWithCharacter(Character character)
            {
                // A character is invalid when it is destroyed, has no SEMan, or its SEMan's net
                // view is missing or invalid.
                if (!character || character.GetSEMan() == null 
                    || !character.GetSEMan().m_nview || !character.GetSEMan().m_nview.IsValid()) return false;
                return true;
            }
        }

        [HarmonyPatch(typeof(Player))]
        internal static class PlayerPatch
        {
            [HarmonyPostfix]
            [HarmonyPatch("UpdateEnvStatusEffects")]
            private static void UpdateEnvStatusEffectsPostFix(Player __instance)
            {
                // Basically remove the status effect if no longer inside an effect area
                var seMan = __instance.m_seman;
                if (seMan == null || !seMan.HaveStatusEffect(EffectAreaPatch.NoMonstersStatusEffectHash))
                    return;
                // The area check uses a radius of 1.
                if (!EffectArea.IsPointInsideArea(__instance.transform.position, EffectArea.Type.NoMonsters, 1f))
                {
                    seMan.RemoveStatusEffect(EffectAreaPatch.NoMonstersStatusEffectHash);
                }
            }
        }
    }
}
