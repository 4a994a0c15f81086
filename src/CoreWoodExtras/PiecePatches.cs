/*
 * Trims the build menu after PieceTable.UpdateAvailable, using three independent rules. The hog
 * roast is hidden while its global key is locked, unless placement is free. The elevator pieces
 * are hidden when elevators are disabled in config. Pieces that CoreWood Fortified replaces are
 * hidden when Fortified is installed. A piece is hidden when any enabled rule matches its
 * GameObject name exactly.
 */
using System.Collections.Generic;
using HarmonyLib;

namespace CoreWoodExtras;

/// <summary>
///     Prefabs in CoreWood Fortified that replace the same-named CoreWoodExtras prefab.
///     When Fortified is installed, CoreWoodExtras hides the matching entry so
///     the build menu doesn't show two same-named pieces.
/// </summary>
internal class PiecePatches
{
    /// <summary>
    /// Hidden as a group when enableElevators is false. Names are compared case-sensitively.
    /// </summary>
    private static readonly HashSet<string> ElevatorPrefabs = new()
    {
        "mm_corewood_elevator_small",
        "mm_corewood_elevator_small_9m",
        "mm_corewood_elevator_large",
        "mm_corewood_elevator_large_9m",
        "mm_corewood_elevator_01",
        "mm_corewood_elevator_02",
        "mm_corewood_elevator_03",
        "mm_corewood_elevator_04"
    };

    private static readonly HashSet<string> FortifiedReplacedPrefabs = new()
    {
        "mm_corewood_palisade_entrance",
        "mm_corewood_palisade_wall",
        "mm_corewood_palisade_corner",
        "mm_corewood_palisadefence_gates",
        "mm_corewood_liftgate",
        "mm_corewood_palisadefence",
        "mm_corewood_palisadefenceTall",
        "mm_corewood_drawbridge2"
    };

    [HarmonyPatch(typeof(PieceTable), nameof(PieceTable.UpdateAvailable))]
    public static class PieceTable_UpdateAvailable_Patch
    {
        // Runs after the vanilla implementation so the requirement wins.
        private static void Postfix(PieceTable __instance, bool noPlacementCost)
        {
            // noPlacementCost bypasses the key check, so the roast stays listed when placement is
            // free.
            bool hideRoast = !noPlacementCost
                             && !IsUnlocked(MainConfig.HogRoastRequiredKey.Value);

            bool hideElevators = !MainConfig.enableElevators.Value;
            bool hideFortified = CoreWoodPlugin.FortifiedInstalled;

            // With no rule active, nothing is filtered.
            if (!hideRoast && !hideElevators && !hideFortified)
            {
                return;
            }

            // Null entries are kept, so removal never dereferences them.
            bool ShouldHide(Piece piece)
            {
                if (piece == null)
                {
                    return false;
                }

                string name = piece.gameObject.name;
                return (hideRoast && name == HogRoastPrefab)
                    || (hideElevators && ElevatorPrefabs.Contains(name))
                    || (hideFortified && FortifiedReplacedPrefabs.Contains(name));
            }

            // All three collections are filtered with the same predicate, so the category tabs
            // match the overall available and enabled sets.
            __instance.m_availablePieces.RemoveWhere(ShouldHide);
            __instance.m_enabledPieces.RemoveWhere(ShouldHide);
            foreach (List<Piece> pieces in __instance.m_availablePiecesByCategory)
            {
                pieces.RemoveAll(ShouldHide);
            }
        }
    }

    private const string HogRoastPrefab = "mm_corewood_hog_roast";

    // Unlocked when the key is blank or already set.
    private static bool IsUnlocked(string key) =>
        string.IsNullOrWhiteSpace(key) || (ZoneSystem.instance != null && ZoneSystem.instance.GetGlobalKey(key.Trim()));
}
