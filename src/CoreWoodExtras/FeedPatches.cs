using CoreWoodExtras.Containers;
using HarmonyLib;
using UnityEngine;

namespace CoreWoodExtras
{
    internal class FeedPatches
    {
        [HarmonyPatch(typeof(Container), "Awake")]
        public static class Container_Awake_Patch
        {
            private static void Postfix(Container __instance)
            {
                // Hopefully ensures at least that the object is instantiated and not just etheral, plus a area like a container (registered prefab)
                // Otherwise, not worth anything.
                // Plus a check to make sure it isn't already added.
                if (!UtilityMethods.VerifyValid(__instance))
                    return;
                // Only containers that pass VerifyValid are registered, the same check used before
                // deregistering.
                UtilityMethods.RegisterContainer(__instance);
            }
        }

        [HarmonyPatch(typeof(Container), "OnDestroyed")]
        public static class Container_OnDestroyed_Patch
        {
            private static void Prefix(Container __instance)
            {
                // Hopefully ensures at least that the object is instantiated and not just etheral, plus a area like a container (registered prefab)
                // Otherwise, not worth anything.
                if (!UtilityMethods.VerifyValid(__instance))
                    return;

                UtilityMethods.DeRegisterContainer(__instance);
            }
        }

        [HarmonyPatch(typeof(Player), "UpdateTeleport")]
        public static class PlayerUpdateTeleportPatchCleanupContainers
        {
            public static void Prefix(float dt)
            {
                // This runs only while the local player is mid-teleport. At that point, destroyed
                // or inventory-less containers are dropped and all feed cooldowns restart.
                if (!Player.m_localPlayer || !Player.m_localPlayer.m_teleporting)
                {
                    return;
                }

                // Unity's == null also matches destroyed objects, so containers unloaded along
                // with the old area are removed too.
                UtilityMethods.RegisteredContainers.RemoveWhere((container) => container == null || container.GetInventory() == null);
                UtilityMethods.LastFeedCheckTimes.Clear();
            }
        }

        [HarmonyPatch(typeof(Tameable), "IsHungry")]
        public static class Tameable_IsHungry_Patch
        {
            /// <summary>
            /// Only a hungry animal whose network view this peer owns is handled, and nothing runs
            /// while IsFeeding is set.
            /// </summary>
            public static void Postfix(Tameable __instance, ref bool __result)
            {
                // Fast exit conditions
                if (!__result || UtilityMethods.IsFeeding || !__instance.m_nview.IsOwner())
                    return;

                if (__instance.m_monsterAI == null || __instance.m_character == null)
                    return;

                float now = Time.time;
                // The first check for an animal has no entry and goes straight on. After that,
                // checks wait FeedCheckCooldown seconds.
                if (UtilityMethods.LastFeedCheckTimes.TryGetValue(__instance.m_character, out float lastCheck))
                {
                    if (now - lastCheck < MainConfig.FeedCheckCooldown.Value)
                        return;
                }

                // The time is stored before the feed attempt, so a failed attempt also waits out
                // the cooldown.
                UtilityMethods.LastFeedCheckTimes[__instance.m_character] = now;

                UtilityMethods.TryFeedAnimal(__instance.m_monsterAI, __instance, __instance.m_character);
            }
        }

        [HarmonyPatch(typeof(Tameable), "OnDeath")]
        public static class Tameable_OnDeath_Patch
        {
            public static void Prefix(Tameable __instance)
            {
                if (__instance.m_character == null)
                    return;

                // Releases the entry early; Character.OnDestroy removes it as well.
                UtilityMethods.SafeRemoveFeedCheckTime(__instance.m_character);
            }
        }

        [HarmonyPatch(typeof(Character), "OnDestroy")]
        private static class CharacterOnDestroyPatch
        {
            static void Prefix(Character __instance)
            {
                // Removing the entry on destroy stops the dictionary from holding characters that
                // no longer exist.
                UtilityMethods.SafeRemoveFeedCheckTime(__instance);
            }
        }
    }
}
