using System.Collections.Generic;
using HarmonyLib;

namespace CoreWoodExtras.Containers;

/// <summary>
/// The items each restricted container takes, keyed by the container's name.
/// </summary>
public static class RestrictContainers
{
    private static readonly Dictionary<string, HashSet<string>> s_restrictions = new();

    /// <summary>
    /// A later call for the same name replaces the earlier set.
    /// </summary>
    public static void SetRestriction(string containerName, HashSet<string> allowedPrefabNames)
    {
        s_restrictions[containerName] = allowedPrefabNames;
    }

    public static bool IsRestrictedContainer(string containerName, out HashSet<string> allowed)
    {
        return s_restrictions.TryGetValue(containerName, out allowed);
    }

    // A player's item enters a container's inventory here (the inventory screen's drag onto a slot); an item
    // the container does not take is refused and stays where it was.
    [HarmonyPatch(typeof(Inventory), nameof(Inventory.MoveItemToThis),
        new[] { typeof(Inventory), typeof(ItemDrop.ItemData), typeof(int), typeof(int), typeof(int) })]
    private static class InventoryMoveItemToThisPatch
    {
        private static bool Prefix(Inventory __instance, Inventory fromInventory, ItemDrop.ItemData item, ref bool __result)
        {
            if (!Refuses(__instance, fromInventory, item))
                return true;
            __result = false;
            return false;
        }
    }

    // The inventory screen's quick move of a whole stack; refused the same way.
    [HarmonyPatch(typeof(Inventory), nameof(Inventory.MoveItemToThis), new[] { typeof(Inventory), typeof(ItemDrop.ItemData) })]
    private static class InventoryQuickMovePatch
    {
        private static bool Prefix(Inventory __instance, Inventory fromInventory, ItemDrop.ItemData item)
        {
            return !Refuses(__instance, fromInventory, item);
        }
    }

    private static bool Refuses(Inventory container, Inventory fromInventory, ItemDrop.ItemData item)
    {
        if (fromInventory == container || item == null ||
            !IsRestrictedContainer(container.m_name, out HashSet<string> allowed) || allowed.Contains(item.PrefabName()))
            return false;

        if (Player.m_localPlayer)
            Player.m_localPlayer.Message(MessageHud.MessageType.Center, "$message_restricted");
        return true;
    }
}
