/*
 * Copies the configured column and row counts onto the width and height of three chest prefabs'
 * Container. ChestSettingsChanged supplies Jotunn's prefab lookup, ApplyToPrefabs accepts any
 * lookup, and ApplySize skips a missing prefab or one without a Container.
 */
using Jotunn.Managers;
using UnityEngine;

namespace CoreWoodExtras.Updates;

internal class UpdateChestSettings
{
    public static void ChestSettingsChanged()
    {
        ApplyToPrefabs(PrefabManager.Instance.GetPrefab);
    }

    internal static void ApplyToPrefabs(System.Func<string, GameObject> getPrefab)
    {
        ApplySize(getPrefab("mm_corewood_chest_public"), MainConfig.chestColumns.Value, MainConfig.chestRows.Value);
        ApplySize(getPrefab("mm_corewood_chest_private"), MainConfig.chestPrivateColumns.Value, MainConfig.chestPrivateRows.Value);
        ApplySize(getPrefab("mm_corewood_stackable_chest"), MainConfig.chestStackedColumns.Value, MainConfig.chestStackedRows.Value);
    }

    private static void ApplySize(GameObject prefab, int columns, int rows)
    {
        if (!prefab)
        {
            return;
        }

        Container chest = prefab.GetComponent<Container>();
        if (!chest)
        {
            return;
        }

        // Only the prefab changes here; chests already placed are not touched.
        chest.m_width = columns;
        chest.m_height = rows;
    }
}
