/*
 * Fetches effect prefabs from Jotunn's prefab cache, wraps them in EffectList objects held in
 * public static fields, and caches the Coal and Resin item drops. Init fills every field in one
 * pass and needs the cache to already hold those prefabs. Effects and CreateEffect build the
 * lists, and CreateSFX clones a prefab under a new name and registers it with ZNetScene so it can
 * back its own effect.
 */
using UnityEngine;
using Jotunn.Managers;

namespace CoreWoodExtras;

internal static partial class PieceAssets
{
    /// <summary>
    /// Every field below is null until Init assigns it, since none has an initializer.
    /// </summary>
    public static EffectList buildWood;
    public static EffectList breakWood;
    public static EffectList hitWood;
    public static EffectList buildStone;
    public static EffectList breakStone;
    public static EffectList hitStone;
    public static EffectList buildMetal;
    public static EffectList breakMetal;
    public static EffectList hitMetal;
    public static EffectList breakGlass;

    public static EffectList doorOpen;
    public static EffectList doorClose;
    public static EffectList gateOpen;
    public static EffectList gateClose;
    public static EffectList chestOpen;
    public static EffectList chestClose;
    public static EffectList bridgeOC;
    public static EffectList towerOC;
    public static EffectList elevator;
    public static EffectList elevatorLong;
    public static EffectList addFuel;
    public static EffectList m_activateSFX;
    public static EffectList m_deactivateSFX;

    public static EffectList placeWorkbench;

    public static EffectList addEffects;
    public static EffectList harvestEffects;
    public static EffectList spawnEffects;
    
    public static ItemDrop fuelCoal;
    public static ItemDrop fuelResin;

    public static EffectList doorInteract;
    public static EffectList bridgeOUT;

    private static GameObject elevatorsmallSFX;
    private static GameObject elevatorlongSFX;
    private static GameObject lifttowerSFX;

    private static bool s_built;

    /// <summary>
    /// Runs once: s_built is set only after the last step, so a call that throws partway leaves it
    /// false, and a later call runs the whole body again and reassigns every field.
    /// </summary>
    public static void Init()
    {
        if (s_built) return;

        buildWood     = Effects("sfx_build_hammer_wood");
        breakWood     = Effects("sfx_wood_break");
        hitWood       = Effects("sfx_wood_hit");
        buildStone    = Effects("sfx_build_hammer_stone");
        breakStone    = Effects("sfx_rock_destroyed");
        hitStone      = Effects("sfx_rock_hit");
        buildMetal    = Effects("sfx_build_hammer_metal");
        // breakMetal and hitMetal use the same prefab name, and each gets its own EffectList object.
        breakMetal    = Effects("sfx_metal_blocked");
        hitMetal      = Effects("sfx_metal_blocked");
        breakGlass    = Effects("sfx_break_glass_mm");
        doorOpen      = Effects("sfx_door_open");
        doorClose     = Effects("sfx_door_close");
        gateOpen      = Effects("sfx_open_gate_mm");
        gateClose     = Effects("sfx_close_gate_mm");
        chestOpen     = Effects("sfx_chest_open");
        chestClose    = Effects("sfx_chest_close");
        bridgeOC      = Effects("sfx_open_bridge_mm");
        towerOC       = Effects("sfx_tower_bridge_mm");
        elevator      = Effects("sfx_elevator_mm");
        elevatorLong  = Effects("sfx_elevator_long_mm");
        // Two names give one list with two entries, in this order.
        addFuel       = Effects("vfx_walltorch_addFuel", "sfx_FireAddFuel");
        m_activateSFX = Effects("fx_guardstone_activate");
        m_deactivateSFX = Effects("fx_guardstone_deactivate");
        placeWorkbench  = Effects("vfx_Place_workbench");
        addEffects    = Effects("vfx_fermenter_add");
        harvestEffects = Effects("sfx_pickable_pick");
        spawnEffects = Effects("vfx_lootspawn", "sfx_lootspawn");
        
        fuelCoal = PrefabManager.Cache.GetPrefab<GameObject>("Coal").GetComponent<ItemDrop>();
        fuelResin = PrefabManager.Cache.GetPrefab<GameObject>("Resin").GetComponent<ItemDrop>();

        doorInteract = CreateEffect(PrefabManager.Cache.GetPrefab<GameObject>("sfx_Door_interact"));
        elevatorsmallSFX = PrefabManager.Cache.GetPrefab<GameObject>("sfx_pull_lever");
        elevatorlongSFX = PrefabManager.Cache.GetPrefab<GameObject>("sfx_ObjectDone_error");
        // The ladder bridge sound is cloned from this one door sound; only the name differs.
        lifttowerSFX = PrefabManager.Cache.GetPrefab<GameObject>("sfx_Door_interact");
        // Clones the source prefab under a new name, so this runs after the source prefab above
        // has been fetched.
        bridgeOUT = CreateEffect(CreateSFX(lifttowerSFX, "sfx_ladderbridge_out"));
        
        s_built = true;
    }

    // Builds an EffectList whose data entries are the named cached prefabs.
    public static EffectList Effects(params string[] prefabNames)
    {
        // One EffectData per name, in the given order; with no names the list gets an empty array.
        var datas = new EffectList.EffectData[prefabNames.Length];
        for (int i = 0; i < prefabNames.Length; i++)
        {
            datas[i] = new EffectList.EffectData
            {
                m_prefab = PrefabManager.Cache.GetPrefab<GameObject>(prefabNames[i])
            };
        }

        return new EffectList { m_effectPrefabs = datas };
    }

    /// <summary>
    /// Wraps one prefab in an EffectList with m_enabled set true, unlike Effects. A missing or
    /// destroyed prefab, tested with Unity's object truth check, gives a list with no entries set
    /// here.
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
    /// Returns the cached prefab named effectName if one exists, so repeat calls reuse the first
    /// clone; otherwise it instantiates original, renames it and adds it to ZNetScene's prefab
    /// list, which needs ZNetScene.instance to exist. A missing original logs an error and returns
    /// null, which CreateEffect then turns into an empty list for bridgeOUT.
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

        if (original.GetComponent<ZNetView>())
        {
            Jotunn.Logger.LogWarning($"Source prefab {original.name} has a ZNetView, destroying to create a temporary effect");
        }

        prefab = GameObject.Instantiate(original);

        // Sets the clone's name to effectName in place of the name Instantiate gives the copy.
        prefab.name = effectName;

        ZNetScene.instance.m_prefabs.Add(prefab);

        return prefab;
    }
}
