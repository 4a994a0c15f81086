/*
 * Harmony patches that make one stackable chest piece work as a labelled chest, plus two
 * scene-load hooks for the chest settings and the trough foods. A container counts as that chest
 * only when its Piece carries the name "$piece_mm_corewood_chest_stackable" and it has a Sign
 * component. On such a chest, Shift + Use edits the sign, and the hover text lists the controls.
 * When the chestStackedHotbar option is off, a hotbar key writes the name of the item in that
 * hotbar slot onto the sign. Before either action writes, IsOpenedByOther checks the network "in
 * use" flag, so another player's open chest is left alone. Showing and hiding the inventory GUI
 * moves the sign's "CanvasFront" between two depths, and placement ghosts lose their VisualStack
 * components.
 */
using HarmonyLib;
using System.Linq;
using UnityEngine;
using CoreWoodExtras.Updates;
using CoreWoodExtras.Containers;
using UnityEngine.UI;

namespace CoreWoodExtras
{
    internal class ContainerPatches
    {
        /// <summary>
        /// True only when this client is not using the chest and the synced ZDO's in-use value is
        /// 1. A null container, or a missing or invalid net view, gives false.
        /// </summary>
        internal static bool IsOpenedByOther(Container container)
        {
            // The local IsInUse check comes first, so a chest the local player has open is not
            // reported as taken by someone else.
            if (container == null || container.IsInUse()) return false;
            if (container.m_nview == null || !container.m_nview.IsValid()) return false;
            return container.m_nview.GetZDO().GetInt(ZDOVars.s_inUse, 0) == 1;
        }

        // Re-applies the chest settings to the prefabs whenever the scene loads.
        [HarmonyPatch(typeof(ZNetScene), "Awake")]
        private static class ZNetSceneAwakeContainerPatch
        {
            private static void Postfix(ZNetScene __instance)
            {
                try
                {
                    // GetPrefab is passed as a method group, so ApplyToPrefabs looks prefabs up
                    // through this scene instance.
                    UpdateChestSettings.ApplyToPrefabs(__instance.GetPrefab);
                }
                catch (System.Exception e)
                {
                    Jotunn.Logger.LogError($"Error with ZNetSceneAwakeContainerPatch: {e}");
                }
            }
        }

        // Adds the tame foods to the trough after the other scene postfixes have run.
        [HarmonyPatch(typeof(ZNetScene), "Awake")]
        private static class ZNetSceneAwakeTroughFoodPatch
        {
            /// <summary>
            /// Priority.Last runs this postfix after the other ZNetScene.Awake postfixes, including
            /// the chest settings patch above and the Low-priority material fix.
            /// </summary>
            [HarmonyPriority(Priority.Last)]
            private static void Postfix(ZNetScene __instance)
            {
                try
                {
                    AddDecor.AddTameFoodsToTrough(__instance);
                }
                catch (System.Exception e)
                {
                    Jotunn.Logger.LogError($"Error with ZNetSceneAwakeTroughFoodPatch: {e}");
                }
            }
        }

        // Applied again once the local player has spawned.
        [HarmonyPatch(typeof(Player), "OnSpawned")]
        private static class PlayerOnSpawnedTroughFoodPatch
        {
            private static void Postfix(Player __instance)
            {
                // Other players spawning, or a spawn with no scene, leave the trough as it is.
                if (__instance != Player.m_localPlayer || !ZNetScene.instance)
                {
                    return;
                }
                try
                {
                    AddDecor.AddTameFoodsToTrough(ZNetScene.instance);
                }
                catch (System.Exception e)
                {
                    Jotunn.Logger.LogError($"Error with PlayerOnSpawnedTroughFoodPatch: {e}");
                }
            }
        }

        [HarmonyPatch(typeof(Container), nameof(Container.Interact))]
        public static class ContainerInteractPatch
        {
            /// <summary>
            /// Returning true runs the original Interact (the chest opens). Returning false skips
            /// it.
            /// </summary>
            private static bool Prefix(Container __instance, Humanoid character, bool hold, bool alt, ref bool __result)
            {
                var piece = __instance.GetComponent<Piece>();
                if (piece == null || piece.m_name != "$piece_mm_corewood_chest_stackable")
                    return true;

                var sign = __instance.GetComponent<Sign>();
                if (sign == null)
                    return true;

                // Only the alternate (Shift) use goes to the sign. Plain use opens the chest as
                // usual.
                if (!alt)
                    return true;

                if (IsOpenedByOther(__instance))
                {
                    character.Message(MessageHud.MessageType.Center, "$msg_inuse");
                    // The original is skipped, so __result is set here to report the interaction
                    // as handled.
                    __result = true;
                    return false;
                }

                // alt is forced to true for the sign. If the sign does not take the interaction,
                // the chest opens normally.
                if (sign.Interact(character, hold, true))
                {
                    return false;
                }

                return true;
            }
        }

        [HarmonyPatch(typeof(Container), nameof(Container.GetHoverText))]
        public static class ContainerGetHoverTextPatch
        {
            /// <summary>
            /// For the stackable chest this replaces the whole hover text and skips the original.
            /// </summary>
            private static bool Prefix(Container __instance, ref string __result)
            {
                // First, verify if it uses our custom prefab setup, that if a vanilla chest, it'll just use default.
                var piece = __instance.GetComponent<Piece>();
                if (piece == null || piece.m_name != "$piece_mm_corewood_chest_stackable")
                    return true;

                var sign = __instance.GetComponent<Sign>();
                if (sign == null)
                    return true;

                // The "1-8" line is shown only when chestStackedHotbar is off, because that is the
                // only case where InterceptUseHotbarItemOnNamedChest acts on hotbar keys.
                if (!MainConfig.chestStackedHotbar.Value)
                {
                    __result = Localization.instance.Localize("$piece_mm_corewood_chest_stackable\n[<color=yellow><b>$KEY_Use</b></color>] $text_chest_open\n[<color=yellow><b>Shift + $KEY_Use</b></color>] $text_chest_edit\n[<color=yellow><b>1-8</b></color>] $text_chest_set\n");
                }
                else
                {
                    __result = Localization.instance.Localize("$piece_mm_corewood_chest_stackable\n[<color=yellow><b>$KEY_Use</b></color>] $text_chest_open\n[<color=yellow><b>Shift + $KEY_Use</b></color>] $text_chest_edit\n");
                }
                return false;
            }
        }

        [HarmonyPatch(typeof(Player), nameof(Player.UseHotbarItem))]
        public static class InterceptUseHotbarItemOnNamedChest
        {
            /// <summary>
            /// Returning false here stops the hotbar item from being used while the player looks at
            /// the chest.
            /// </summary>
            private static bool Prefix(Player __instance, int index)
            {
                var hover = __instance.GetHoverObject();
                if (hover == null)
                {
                    return true;
                }

                // The search goes up the parents because the hovered object can be a child of the
                // piece.
                var piece = hover.GetComponentInParent<Piece>();
                if (piece == null || piece.m_name != "$piece_mm_corewood_chest_stackable" || MainConfig.chestStackedHotbar.Value)
                {
                    return true;
                }

                var sign = piece.GetComponent<Sign>();
                if (sign == null)
                {
                    return true;
                }

                // Grab item at hotbar position (0-based)
                var item = __instance.GetInventory()?.GetItemAt(index - 1, 0);
                if (item == null)
                {
                    return true;
                }

                // And another check to not open while it is already opened by another..
                if (IsOpenedByOther(piece.GetComponent<Container>()))
                {
                    __instance.Message(MessageHud.MessageType.Center, "$msg_inuse");
                    return false;
                }

                // The drop prefab's name is preferred. The shared name is used only when the item
                // has no drop prefab.
                var dataText = item.m_dropPrefab ? item.m_dropPrefab.name : item.m_shared.m_name;

                // The sign text becomes the chest's label. The original hotbar use is then
                // skipped.
                sign.SetText(dataText);

                return false;
            }
        }

        [HarmonyPatch(typeof(InventoryGui), "Show")]
        public static class InventoryGui_Show_Patch
        {
            public static void Postfix(Container ___m_currentContainer)
            {
                // This match uses the GameObject name, not the piece name checked by the other
                // patches.
                if (___m_currentContainer && ___m_currentContainer.name.Contains("mm_corewood_stackable_chest"))
                {
                    Sign sign = ___m_currentContainer.gameObject.GetComponentInParent<Sign>();
                    Transform canvasFront = sign != null ? Utils.FindChild(sign.transform, "CanvasFront") : null;
                    if (canvasFront != null)
                    {
                        // While the inventory is open, the sign canvas moves forward to z 1.795.
                        // The Hide patch puts it back at 1.003.
                        canvasFront.localPosition = new Vector3(0f, 0.666f, 1.795f);
                    }
                }
            }
            
        }

        [HarmonyPatch(typeof(InventoryGui), "Hide")]
        public static class InventoryGui_Hide_Patch
        {
            /// <summary>
            /// As a prefix, this reads the current container before the original Hide runs.
            /// </summary>
            public static void Prefix(InventoryGui __instance, Container ___m_currentContainer)
            {
                // This will ensure that the "hide" is currently animated visible, as it will call hide anytime, even when not visible.
                if (!__instance.m_animator.GetBool("visible"))
                {
                    return;
                }

                if (___m_currentContainer && ___m_currentContainer.name.Contains("mm_corewood_stackable_chest"))
                {
                    Sign sign = ___m_currentContainer.gameObject.GetComponentInParent<Sign>();
                    Transform canvasFront = sign != null ? Utils.FindChild(sign.transform, "CanvasFront") : null;
                    if (canvasFront != null && Player.m_localPlayer)
                    {
                        // Puts the canvas back at z 1.003, the depth used while the inventory is
                        // closed.
                        canvasFront.localPosition = new Vector3(0f, 0.666f, 1.003f);
                    }
                }
            }
        }

        [HarmonyPatch]
        public class PlacementPatch
        {
            [HarmonyPatch(typeof(Player), "SetupPlacementGhost")]
            [HarmonyPostfix]
            public static void SetupPlacementGhostPatch(Player __instance)
            {
                // Only the ghost instance loses its VisualStack components. The real placed piece
                // keeps them.
                if (__instance.m_placementGhost)
                {
                    foreach (var visualComponent in __instance.m_placementGhost.GetComponentsInChildren<VisualStack>())
                    {
                        Object.Destroy(visualComponent);
                    }
                }
            }
        }
    }
}
