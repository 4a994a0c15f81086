/*
 * Gives an item's drop prefab name, falling back to its shared name with a warning when no prefab
 * is set.
 */
using Jotunn;

namespace CoreWoodExtras.Containers;

public static class InventoryHelper
{
    public static string PrefabName(this ItemDrop.ItemData item)
    {
        if (item.m_dropPrefab)
        {
            return item.m_dropPrefab.name;
        }

        Logger.LogWarning("Item has missing prefab " + item.m_shared.m_name);

        return item.m_shared.m_name;
    }
}
