using Jotunn.Managers;
using UnityEngine;

namespace CoreWoodExtras
{
    /// <summary>
    /// Holds the shared effect lists and fuel item that the piece setup code assigns to prefabs.
    /// Init must run before any piece is configured, or every field below is still null.
    /// </summary>
    internal class PieceAssets
    {
        public static EffectList buildWood;
        public static EffectList breakWood;
        public static EffectList hitWood;
        public static EffectList doorInteract;
        public static EffectList doorClose;
        public static EffectList doorOpen;

        /// <summary>
        /// These three hold raw base game prefabs that are only used as sources to clone named
        /// sound effects from in Init.
        /// </summary>
        private static GameObject elevatorsmallSFX;
        private static GameObject elevatorlongSFX;
        private static GameObject lifttowerSFX;

        public static EffectList addFuel;
        public static ItemDrop fuelCoal;

        public static EffectList elevator;
        public static EffectList elevatorLong;
        public static EffectList towerOC;
        public static EffectList gateOpen;
        public static EffectList gateClose;
        public static EffectList bridgeOC;
        public static EffectList bridgeOUT;

        /// <summary>
        /// Each lookup below relies on the base game prefab being in the Jotunn cache. A missing
        /// name does not throw; CreateEffect turns it into an empty effect list.
        /// </summary>
        public static void Init()
        {
            buildWood = CreateEffect(PrefabManager.Cache.GetPrefab<GameObject>("vfx_Place_wood_beam"));
            breakWood = CreateEffect(PrefabManager.Cache.GetPrefab<GameObject>("sfx_beehive_destroyed"));

            hitWood = CreateEffect(PrefabManager.Cache.GetPrefab<GameObject>("vfx_beehive_hit"));
            doorInteract = CreateEffect(PrefabManager.Cache.GetPrefab<GameObject>("sfx_Door_interact"));
            doorClose = CreateEffect(PrefabManager.Cache.GetPrefab<GameObject>("sfx_Door_close"));
            doorOpen = CreateEffect(PrefabManager.Cache.GetPrefab<GameObject>("sfx_Door_open"));

            elevatorsmallSFX = PrefabManager.Cache.GetPrefab<GameObject>("sfx_pull_lever");
            elevatorlongSFX = PrefabManager.Cache.GetPrefab<GameObject>("sfx_ObjectDone_error");
            // The tower, gate and bridge sounds are all cloned from this one door sound; only the
            // names differ.
            lifttowerSFX = PrefabManager.Cache.GetPrefab<GameObject>("sfx_Door_interact");
            addFuel = CreateEffect(PrefabManager.Cache.GetPrefab<GameObject>("sfx_fire_add_fuel"));
            fuelCoal = PrefabManager.Cache.GetPrefab<ItemDrop>("Coal");

            // Each call clones the source prefab under a new name, so these run after the source
            // prefabs above have been fetched.
            elevator = CreateEffect(CreateSFX(elevatorsmallSFX, "sfx_pull_lever"));
            elevatorLong = CreateEffect(CreateSFX(elevatorlongSFX, "sfx_elevator"));
            towerOC = CreateEffect(CreateSFX(lifttowerSFX, "sfx_towerbridge"));
            gateOpen = CreateEffect(CreateSFX(lifttowerSFX, "sfx_gate_open"));
            gateClose = CreateEffect(CreateSFX(lifttowerSFX, "sfx_gate_close"));
            bridgeOC = CreateEffect(CreateSFX(lifttowerSFX, "sf_ladderbridge"));
            bridgeOUT = CreateEffect(CreateSFX(lifttowerSFX, "sfx_ladderbridge_out"));
        }

        /// <summary>
        /// A missing prefab gives an empty EffectList rather than null, so pieces that get it
        /// simply play no effect.
        /// </summary>
        private static EffectList CreateEffect(GameObject prefab)
        {
            if (!prefab)
            {
                return new EffectList();
            }

            return new EffectList
            {
                m_effectPrefabs = new[] { new EffectList.EffectData { m_prefab = prefab, m_enabled = true } }
            };
        }

        /// <summary>
        /// Returns an existing prefab of the same name if the cache already has one, so calling
        /// Init again does not add a second copy.
        /// </summary>
        private static GameObject CreateSFX(GameObject original, string effectName)
        {
            if (!original)
            {
                Jotunn.Logger.LogError("Source prefab not loaded");
                return null;
            }

            if (PrefabManager.Cache.GetPrefab<GameObject>(effectName) is GameObject prefab)
            {
                return prefab;
            }

            // This only logs a warning; the copy below is made from the original either way.
            if (original.GetComponent<ZNetView>())
            {
                Jotunn.Logger.LogWarning($"Source prefab {original.name} has a ZNetView, destroying to create a temporary effect");
            }

            // The copy is a live scene object, not a prefab asset.
            prefab = GameObject.Instantiate(original);

            prefab.name = effectName;

            // The copy is added to the scene's prefab list so the effect can be spawned by name
            // across the network. ZNetScene.instance must already exist when this runs.
            ZNetScene.instance.m_prefabs.Add(prefab);

            return prefab;
        }
    }
}
