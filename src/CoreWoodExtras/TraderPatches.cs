using System;
using System.Collections.Generic;
using HarmonyLib;
using Jotunn.Managers;
using UnityEngine;

namespace CoreWoodExtras;

internal class TraderPatches
{
    [HarmonyPatch(typeof(Trader), nameof(Trader.GetAvailableItems))]
    public static class GetAvailableItemsPatch
    {
        [HarmonyPriority(Priority.Low)]
        private static void Postfix(Trader __instance, List<Trader.TradeItem> __result)
        {
            // Any exception is caught here, so the game still gets the vanilla list. The warning
            // id includes the message, so each distinct error is logged once.
            try
            {
                AddItems(__instance, __result);
            }
            catch (Exception ex)
            {
                WarnOnce("postfix:" + ex.Message, $"[CoreWoodExtras] Could not add items to trader '{__instance.name}': {ex.Message}");
            }
        }

        // Caches are keyed to the live ObjectDB so reloading prefabs doesn't reuse stale prefab refs.
        private static ObjectDB s_cacheDb;
        /// <summary>
        /// Caches failed lookups too, as null, so a missing prefab is not searched for again.
        /// </summary>
        private static readonly Dictionary<string, string> ResolvedNameCache = new();
        /// <summary>
        /// Keyed by "resolved|stack|price|key". The same TradeItem instance is added on every call
        /// that unlocks it.
        /// </summary>
        private static readonly Dictionary<string, Trader.TradeItem> TradeItemCache = new();
        /// <summary>
        /// Ids that have already been logged. HashSet.Add returns false for a repeat.
        /// </summary>
        private static readonly HashSet<string> Warned = new();

        private static void AddItems(Trader trader, List<Trader.TradeItem> result)
        {
            if (result == null || ObjectDB.instance == null)
            {
                return;
            }

            // A new ObjectDB makes the cached ItemDrop references unusable, so the trade items are
            // rebuilt. ResolvedNameCache only holds names and is kept.
            if (s_cacheDb != ObjectDB.instance)
            {
                s_cacheDb = ObjectDB.instance;
                TradeItemCache.Clear();
            }

            // Only Burt (the custom trader) gets the configured items; every
            // other trader gets just the mystical seed.
            if (!trader.name.Contains("Burt"))
            {
                // Stack 10, price 10, no key. The seed's result is ignored.
                TryAddItem("mm_mystical_seed", 10, 10, "", result);
                return;
            }

            if (!MainConfig.traderEnabled.Value)
            {
                return;
            }

            // With no item enabled, Burt's GameObject is switched off rather than left with an
            // empty stock.
            if (!CustomTraderItems.HasAnyEnabledItem)
            {
                trader.gameObject.SetActive(false);
                return;
            }

            // Locked items count toward the total, so Burt stays active when every item only waits
            // on a key.
            int added = 0;
            foreach (CustomTraderItems.CustomTraderItem item in CustomTraderItems.Items)
            {
                // Disabled entries, and entries with no prefab name, are skipped without a
                // warning.
                if (!item.enabled || string.IsNullOrEmpty(item.prefabName))
                {
                    continue;
                }

                AddResult res = TryAddItem(item.prefabName, item.stack, item.price, item.requiredGlobalKey, result);
                if (res != AddResult.Failed)
                {
                    added++;
                }
            }

            if (added == 0)
            {
                WarnOnce("burt", "[CoreWoodExtras] Burt's enabled trader items all failed to resolve - disabling Burt. Check the prefab names in BurtItems.json.");
                trader.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Locked means the item resolved but its key is not set yet. Failed means the prefab could
        /// not be used.
        /// </summary>
        private enum AddResult
        {
            Added,
            Locked,
            Failed
        }

        private static AddResult TryAddItem(string prefabName, int stackSize, int price, string requiredGlobalKey, List<Trader.TradeItem> result)
        {
            string resolved = GetResolvedPrefabName(prefabName);
            if (resolved == null)
            {
                WarnOnce("prefab:" + prefabName, $"[CoreWoodExtras] Trader prefab '{prefabName}' not found, skipping.");
                return AddResult.Failed;
            }

            // Empty and "none" both mean no key. For example, "mm_x", 1, 50, "none" gives the
            // cacheKey "mm_x|1|50|".
            string key = string.IsNullOrEmpty(requiredGlobalKey) || requiredGlobalKey == "none" ? "" : requiredGlobalKey;
            string cacheKey = $"{resolved}|{stackSize}|{price}|{key}";
            // A cached entry whose ItemDrop reads as null under Unity's check is rebuilt.
            if (!TradeItemCache.TryGetValue(cacheKey, out Trader.TradeItem tradeItem) || tradeItem.m_prefab == null)
            {
                GameObject prefab = ObjectDB.instance.GetItemPrefab(resolved);
                if (prefab == null)
                {
                    WarnOnce("itemdb:" + resolved, $"[CoreWoodExtras] ItemDB prefab '{resolved}' not found, skipping.");
                    return AddResult.Failed;
                }

                ItemDrop itemDrop = prefab.GetComponent<ItemDrop>();
                if (itemDrop == null)
                {
                    // A prefab without an ItemDrop fails silently, with no warning.
                    return AddResult.Failed;
                }

                tradeItem = new Trader.TradeItem
                {
                    m_prefab = itemDrop,
                    m_stack = stackSize,
                    m_price = price,
                    m_requiredGlobalKey = key,
                    m_buyPlayerEffects = new EffectList(),
                    m_levelUpEffect = false,
                    m_name = "",
                    m_tooltip = "",
                    m_buyKey = "",
                    m_incrementKey = ""
                };
                TradeItemCache[cacheKey] = tradeItem;
            }

            // Re-checked on every call: the cached instance may have been created while
            // locked and must appear without a reload once the key is set.
            if (key.Length > 0 && (ZoneSystem.instance == null || !ZoneSystem.instance.GetGlobalKey(key)))
            {
                // Locked items are built and cached but not added to the list.
                return AddResult.Locked;
            }

            result.Add(tradeItem);
            return AddResult.Added;
        }

        private static string GetResolvedPrefabName(string prefabName)
        {
            if (ResolvedNameCache.TryGetValue(prefabName, out string cached))
            {
                return cached;
            }

            // The name of the prefab found by Jotunn is what ObjectDB is asked for, not the
            // configured string.
            UnityEngine.GameObject prefab = PrefabManager.Cache.GetPrefab<UnityEngine.GameObject>(prefabName);
            string resolvedName = prefab != null ? prefab.name : null;
            ResolvedNameCache[prefabName] = resolvedName;
            return resolvedName;
        }

        private static void WarnOnce(string id, string message)
        {
            if (Warned.Add(id))
            {
                Jotunn.Logger.LogWarning(message);
            }
        }
    }
}
