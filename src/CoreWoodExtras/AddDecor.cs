/*
 * Registers the mod's storage, furniture, lighting and decor pieces with Jotunn's PieceManager,
 * one static method per piece, and keeps the set of item names the trough container accepts.
 * LoadPieces calls PieceAssets.Init and then passes every per-piece method to
 * CoreWoodPlugin.TryAddPiece in a fixed order. Each per-piece method loads a prefab from an asset
 * bundle and wraps it in a CustomPiece whose PieceConfig names the crafting station, hammer table,
 * category, usage tags and recoverable costs. It then swaps the effect lists on the prefab's
 * components and calls AddPiece. A few pieces also add components, size their containers from
 * MainConfig, or register item restrictions keyed by container name, and AddTameFoodsToTrough
 * grows the shared troughItems set from tameable creatures' food lists.
 */
using System.Collections.Generic;
using Jotunn.Configs;
using Jotunn.Entities;
using Jotunn.Managers;
using TMPro;
using UnityEngine;

namespace CoreWoodExtras;

/// <summary>
/// Static-only class whose one piece of state is the troughItems set, written by
/// AddTameFoodsToTrough and handed to the container restriction in AddCoreWoodTrough. Every piece
/// in it goes to the same _HammerPieceTable under the CoreWood-Decor category, so a new piece
/// method only needs its own asset name, station, usage tags, costs and effect family.
/// </summary>
internal class AddDecor
{
    // Default tame foods; extended at runtime from tameable creatures.
    private static readonly HashSet<string> troughItems = new()
    {
        "Carrot", "Turnip", "Onion", "Raspberry", "Blueberries"
    };

    /// <summary>
    /// Walks every prefab known to the ZNetScene passed in and adds to troughItems the object name
    /// of each item that a tameable creature's MonsterAI will consume. Because troughItems is a
    /// HashSet, names already present, including the five defaults, are ignored. A second call with
    /// the same scene therefore adds nothing and, by the check at the end, logs nothing.
    /// </summary>
    public static void AddTameFoodsToTrough(ZNetScene zNetScene)
    {
        // The count is taken before the scan so the log can report only the new names. Example:
        // the 5 defaults are present, tameable creatures list Carrot plus two names not yet in the
        // set, the count goes from 5 to 7, and the message reads 7 tame foods with 2 added.
        var before = troughItems.Count;
        // m_prefabs is read, not changed; each entry is checked on its own, so one bad entry does
        // not stop the scan.
        foreach (var prefab in zNetScene.m_prefabs)
        {
            // The implicit bool on a Unity Object is false for null and for destroyed objects, so
            // empty slots are skipped. Prefabs without a Tameable component are skipped too, so
            // the food lists of monsters that cannot be tamed never reach the trough.
            if (!prefab || !prefab.GetComponent<Tameable>()) continue;
            var monsterAI = prefab.GetComponent<MonsterAI>();
            // A tameable prefab may have no MonsterAI, or a MonsterAI whose consume list is null;
            // both cases move on to the next prefab instead of throwing.
            if (!monsterAI || monsterAI.m_consumeItems == null) continue;
            // The consume list can name the same food for many creatures; duplicates collapse in
            // the set, so each name is counted once in the log.
            foreach (var item in monsterAI.m_consumeItems)
            {
                // Null entries in the list are skipped. The stored string is the item's GameObject
                // name, the same kind of prefab name as the defaults, and not the localized
                // display name a player sees.
                if (item) troughItems.Add(item.gameObject.name);
            }
        }
        // Logs only when the set grew, so a scene whose tameable creatures eat only the default
        // foods stays silent.
        if (troughItems.Count > before)
        {
            // The first number is the set's full size and the second is the growth measured
            // against the count taken at the start.
            Jotunn.Logger.LogInfo($"[CoreWoodExtras] Trough accepts {troughItems.Count} tame foods " +
                                  $"({troughItems.Count - before} added from tameable creatures).");
        }
    }

    /// <summary>
    /// Registration entry point. Every per-piece method below is passed as a delegate to
    /// CoreWoodPlugin.TryAddPiece, so pieces are registered in exactly the listed order: 104 calls,
    /// running from storage and furniture through signs, trophies, tableware and lights to banners
    /// and rugs.
    /// </summary>
    public static void LoadPieces()
    {
        // Runs before any TryAddPiece call, because each per-piece method reads effect lists and
        // fuel items from PieceAssets at the moment it runs, not later.
        PieceAssets.Init();

        // Storage pieces come first: the three chests, the trough and both log stacks. The
        // trough's restriction is handed the troughItems set at this point, whatever
        // AddTameFoodsToTrough has added to it by then.
        CoreWoodPlugin.TryAddPiece(AddCoreWoodChest);
        CoreWoodPlugin.TryAddPiece(AddCoreWoodPrivateChest);
        CoreWoodPlugin.TryAddPiece(AddCoreWoodStackableChest);
        CoreWoodPlugin.TryAddPiece(AddCoreWoodTrough);
        // The dynamic log stack is registered before the fixed one; each method works on its own
        // prefab, so swapping these two lines changes only the registration order.
        CoreWoodPlugin.TryAddPiece(AddCoreWoodStackDynamic);
        CoreWoodPlugin.TryAddPiece(AddCoreWoodStack);
        CoreWoodPlugin.TryAddPiece(AddCoreWoodRoaster);
        CoreWoodPlugin.TryAddPiece(AddWaterFountain);
        CoreWoodPlugin.TryAddPiece(AddWaterFountain02);
        CoreWoodPlugin.TryAddPiece(AddCoreWoodBench);
        CoreWoodPlugin.TryAddPiece(AddCoreWoodBench2);
        CoreWoodPlugin.TryAddPiece(AddCoreWoodStump);
        CoreWoodPlugin.TryAddPiece(AddCoreWoodThrone);
        CoreWoodPlugin.TryAddPiece(AddCoreWoodChair);
        CoreWoodPlugin.TryAddPiece(AddCoreWoodTable);
        CoreWoodPlugin.TryAddPiece(AddCoreWoodLogChair);
        CoreWoodPlugin.TryAddPiece(AddCoreWoodLogTable);
        CoreWoodPlugin.TryAddPiece(AddCoreWoodBed);
        CoreWoodPlugin.TryAddPiece(AddCoreWoodBed4Poster);
        CoreWoodPlugin.TryAddPiece(AddCoreWoodBookshelfSmall);
        CoreWoodPlugin.TryAddPiece(AddCoreWoodBookshelfMedium);
        CoreWoodPlugin.TryAddPiece(AddCoreWoodBookshelfLarge);
        CoreWoodPlugin.TryAddPiece(AddCoreWoodCabinetWall);
        CoreWoodPlugin.TryAddPiece(AddCoreWoodCabinetTall);
        CoreWoodPlugin.TryAddPiece(AddCoreWoodCabinetTallDouble);
        CoreWoodPlugin.TryAddPiece(AddCoreWoodCabinetArmor);
        CoreWoodPlugin.TryAddPiece(AddCoreWoodDisplaycase);
        CoreWoodPlugin.TryAddPiece(AddCoreWoodDisplaycaseLarge);
        // Pieces from here down share no state with each other; each method touches only its own
        // prefab and the static PieceAssets values.
        CoreWoodPlugin.TryAddPiece(AddAquarium);
        CoreWoodPlugin.TryAddPiece(AddFootbridgeSmall);
        CoreWoodPlugin.TryAddPiece(AddFootbridgeLarge);
        CoreWoodPlugin.TryAddPiece(AddParasol);
        CoreWoodPlugin.TryAddPiece(AddBarrel01);
        CoreWoodPlugin.TryAddPiece(AddKeg01);
        CoreWoodPlugin.TryAddPiece(AddKeg02);
        CoreWoodPlugin.TryAddPiece(AddPrivatePropertySign);
        CoreWoodPlugin.TryAddPiece(AddRestingAreaSign);
        CoreWoodPlugin.TryAddPiece(AddRepairStationSign);
        CoreWoodPlugin.TryAddPiece(AddDocksSign);
        CoreWoodPlugin.TryAddPiece(AddTavernSign);
        CoreWoodPlugin.TryAddPiece(AddHaldorSign);
        CoreWoodPlugin.TryAddPiece(AddHildirSign);
        CoreWoodPlugin.TryAddPiece(AddNoticeBoard);
        CoreWoodPlugin.TryAddPiece(AddPictureFrame);
        CoreWoodPlugin.TryAddPiece(AddPictureFrameVertical);
        CoreWoodPlugin.TryAddPiece(AddPictureFrameSquare);
        CoreWoodPlugin.TryAddPiece(AddWoodCarving01);
        CoreWoodPlugin.TryAddPiece(AddWoodCarving02);
        CoreWoodPlugin.TryAddPiece(AddStuffedCrow);
        CoreWoodPlugin.TryAddPiece(AddStuffedSeagul);
        CoreWoodPlugin.TryAddPiece(AddStuffedBoar);
        CoreWoodPlugin.TryAddPiece(AddStuffedDeer);
        CoreWoodPlugin.TryAddPiece(AddStuffedWolf);
        CoreWoodPlugin.TryAddPiece(AddStuffedVulture);
        CoreWoodPlugin.TryAddPiece(AddStuffedWerewolf);
        CoreWoodPlugin.TryAddPiece(AddCreatureStandSmall);
        CoreWoodPlugin.TryAddPiece(AddCreatureStandMedium);
        CoreWoodPlugin.TryAddPiece(AddCreatureStandLarge);
        CoreWoodPlugin.TryAddPiece(AddBookStack01);
        CoreWoodPlugin.TryAddPiece(AddBookStack02);
        CoreWoodPlugin.TryAddPiece(AddBookStack03);
        CoreWoodPlugin.TryAddPiece(AddBookStack04);
        CoreWoodPlugin.TryAddPiece(AddBookStack05);
        CoreWoodPlugin.TryAddPiece(AddBookStack06);
        CoreWoodPlugin.TryAddPiece(AddBowlStack01);
        CoreWoodPlugin.TryAddPiece(AddBowlStack02);
        CoreWoodPlugin.TryAddPiece(AddPlateStack01);
        CoreWoodPlugin.TryAddPiece(AddPlateStack02);
        CoreWoodPlugin.TryAddPiece(AddSaucepan01);
        CoreWoodPlugin.TryAddPiece(AddSaucepan02);
        CoreWoodPlugin.TryAddPiece(AddDecoGoblet);
        CoreWoodPlugin.TryAddPiece(AddDecoPitcher);
        CoreWoodPlugin.TryAddPiece(AddDecoPlate);
        CoreWoodPlugin.TryAddPiece(AddDecoBowl);
        CoreWoodPlugin.TryAddPiece(AddDecoPlateLarge);
        CoreWoodPlugin.TryAddPiece(AddDecoBowlLarge);
        CoreWoodPlugin.TryAddPiece(AddCutlerySet);
        CoreWoodPlugin.TryAddPiece(AddHayBale);
        // The four pieces whose methods load from the cwextras_fixed bundle and configure a
        // Fireplace are spread through the lighting group: wall torch, deer chandelier, skull
        // candles and brazier.
        CoreWoodPlugin.TryAddPiece(AddWallTorch);
        CoreWoodPlugin.TryAddPiece(AddDeerChandelier);
        CoreWoodPlugin.TryAddPiece(AddSkullCandles);
        CoreWoodPlugin.TryAddPiece(AddLavaLantern);
        CoreWoodPlugin.TryAddPiece(AddSurtlingLantern);
        CoreWoodPlugin.TryAddPiece(AddSurtlingLamppostSingle);
        CoreWoodPlugin.TryAddPiece(AddSurtlingLamppostDouble);
        CoreWoodPlugin.TryAddPiece(AddCrystalLight);
        CoreWoodPlugin.TryAddPiece(AddRopeLights);
        CoreWoodPlugin.TryAddPiece(AddBrazier);
        // Nine banner methods follow with one shared recipe, then four wall banners with a larger
        // cloth cost, then the three rugs.
        CoreWoodPlugin.TryAddPiece(AddBonemassBanner);
        CoreWoodPlugin.TryAddPiece(AddEikthyrBanner);
        CoreWoodPlugin.TryAddPiece(AddElderBanner);
        CoreWoodPlugin.TryAddPiece(AddFaderBanner);
        CoreWoodPlugin.TryAddPiece(AddModerBanner);
        CoreWoodPlugin.TryAddPiece(AddQueenBanner);
        CoreWoodPlugin.TryAddPiece(AddYagluthBanner);
        CoreWoodPlugin.TryAddPiece(AddHaldorBanner);
        CoreWoodPlugin.TryAddPiece(AddHildirBanner);
        CoreWoodPlugin.TryAddPiece(AddWallBanner01);
        CoreWoodPlugin.TryAddPiece(AddWallBanner02);
        CoreWoodPlugin.TryAddPiece(AddWallBanner03);
        CoreWoodPlugin.TryAddPiece(AddWallBanner04);
        CoreWoodPlugin.TryAddPiece(AddRug01);
        CoreWoodPlugin.TryAddPiece(AddRug02);
        CoreWoodPlugin.TryAddPiece(AddRug03);
    }

    /// <summary>
    /// Public chest built at the workbench for 2 RoundLog and 1 Bronze. Because Recover is true on
    /// both, the materials are given back when the piece is removed. The grid size comes from
    /// MainConfig when this method runs.
    /// </summary>
    public static void AddCoreWoodChest()
    {
        // Loaded from cwextras_new like most pieces here. Only the four pieces with a Fireplace
        // load from cwextras_fixed.
        GameObject chest = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_chest_public");

        // fixReference: true tells Jotunn to resolve mock references in the prefab to the game's
        // own assets when the piece is added. The stands, book stacks and rugs pass false and keep
        // their references as loaded.
        CustomPiece customPiece = new(
            chest,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Storage },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 2, Recover = true },
                    new RequirementConfig { Item = "Bronze",   Amount = 1, Recover = true },
                }
            }
        );

        // These edits come after the CustomPiece is constructed and before AddPiece. They act on
        // the chest object itself, so they reach the registered piece without being
        // passed in through PieceConfig.
        chest.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        // WearNTear holds the hit and destroy effects; both are replaced with the shared wood
        // lists from PieceAssets, the same pair most pieces in this class use.
        var wnt = chest.GetComponent<WearNTear>();
        // The destroy effect is the one assigned here; the place effect on the Piece component
        // above is set separately, so the two can come from different PieceAssets fields if
        // needed.
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;
        // The prefab is expected to carry a Container; its size and sounds are set here on the
        // prefab, so every placed public chest starts with the same grid.
        var container = chest.GetComponent<Container>();
        // Columns and rows are read from their config entries when this method runs; a later
        // change to chestColumns or chestRows does not reach this prefab through this code.
        // Example: 8 columns and 4 rows give 32 slots.
        container.m_width  = MainConfig.chestColumns.Value;
        container.m_height = MainConfig.chestRows.Value;
        // The open and close effects come from the chest set. The cabinets further down use the
        // door set on a Door component instead.
        container.m_openEffects  = PieceAssets.chestOpen;
        container.m_closeEffects = PieceAssets.chestClose;

        // Registers with PieceManager under the CoreWood-Decor category on the hammer's table
        // named in the config.
        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Private chest: needs the forge instead of the workbench and costs 2 RoundLog plus 2 Iron, 4
    /// recovered items in all. Its grid reads the separate chestPrivate settings, so it can be
    /// sized apart from the public chest.
    /// </summary>
    public static void AddCoreWoodPrivateChest()
    {
        // The asset is a different prefab from the public chest. Its Container is a separate
        // component, so setting its size does not change the public chest's grid.
        GameObject chest = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_chest_private");

        CustomPiece customPiece = new(
            chest,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "forge",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Storage },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 2, Recover = true },
                    new RequirementConfig { Item = "Iron",     Amount = 2, Recover = true },
                }
            }
        );

        // The wood place, hit and destroy effects are the same as the public chest's. Only the
        // station, the costs and the config pair differ between the two methods.
        chest.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = chest.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;
        var container = chest.GetComponent<Container>();
        // Example: with chestPrivateColumns at 6 and chestPrivateRows at 3, the container holds 18
        // stacks. The public chest's settings play no part here.
        container.m_width  = MainConfig.chestPrivateColumns.Value;
        container.m_height = MainConfig.chestPrivateRows.Value;
        // Same chest open and close lists as the public chest, so both chests give the same
        // feedback when used.
        container.m_openEffects  = PieceAssets.chestOpen;
        container.m_closeEffects = PieceAssets.chestClose;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Stackable chest that also carries a Sign and a NamedChest component, both built on the
    /// prefab at load time. It is the only method here that checks for a missing asset. If its
    /// asset or the game's sign prefab cannot be found, it returns before registering anything and
    /// raises no error.
    /// </summary>
    public static void AddCoreWoodStackableChest()
    {
        GameObject chest = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_stackable_chest");
        // Unity's null check; a missing asset ends the method before any component is added, so
        // nothing half-built is left on a prefab.
        if (chest == null) return;

        // The game's sign prefab is looked up only to borrow its TextMeshPro font and material.
        // Without it the method stops before any text object is created.
        GameObject signPrefab = PrefabManager.Instance.GetPrefab("sign");
        if (signPrefab == null) return;

        // A 1 by 1 canvas at the chest's origin holds the text widget that the Sign component
        // edits. It is parented to the chest transform, so every placed chest instance carries its
        // own copy.
        var customText = SignHelper.CreateText(
            SignHelper.CreateSignCanvas("SignCanvas", chest.transform, new Vector3(), Quaternion.identity, new Vector2(1f, 1f)).transform,
            "Text");
        // Together with the fully transparent colour on the next line, a font size of 0 keeps this
        // widget from being seen. The Sign still has a widget to write its text into.
        customText.fontSize = 0;
        customText.color = new Color(0f, 0f, 0f, 0f); // transparent at start

        // Copy font from the original sign prefab
        var originalText = signPrefab.GetComponentInChildren<TextMeshProUGUI>(true);
        // If the sign prefab has no text child, customText keeps whatever font and material
        // SignHelper.CreateText gave it, and the method carries on.
        if (originalText != null)
        {
            // The font asset and the sign's fontMaterial are copied as a pair, so the hidden
            // widget uses the game sign's typeface with that sign's material.
            customText.font = originalText.font;
            customText.material = originalText.fontMaterial;
        }

        // The Sign is added to the chest prefab itself, and its m_textWidget points at the hidden
        // widget built above, not at the visible front label.
        var sign = chest.AddComponent<Sign>();
        sign.m_textWidget = customText;
        // These values live on the prefab's Sign, so each placed chest starts with the three-dot
        // default text and the same 80-character cap.
        sign.m_defaultText = "...";
        sign.m_characterLimit = 80;

        // NamedChest receives two references: the Sign just configured and, below, the visible
        // front text. This method only wires them; it does not write any label text itself.
        var namedChest = chest.AddComponent<NamedChest>();
        namedChest.sign = sign;

        // A second canvas holds the visible label, placed 0.666 up and 1.003 forward in the
        // chest's local space, with a size of 0.75 wide and 0 high as passed in the Vector2.
        GameObject frontTextGO = SignHelper.CreateSignCanvas("CanvasFront", chest.transform, new Vector3(0f, 0.666f, 1.003f), Quaternion.identity, new Vector2(0.75f, 0f));
        // The TextMeshPro object returned here is stored straight into NamedChest.textFront. The
        // rotation and font size below are applied to that same object.
        namedChest.textFront = SignHelper.CreateText(frontTextGO.transform, "TextFront");
        // Turning the text 180 degrees about Y flips which side of the canvas it reads correctly
        // from. Removing this line would leave the label facing the other way.
        namedChest.textFront.rectTransform.localEulerAngles = new Vector3(0f, 180f, 0f);
        // Unlike the hidden widget's size of 0, the front label gets a visible size of 0.13,
        // scaled for the small canvas it sits on.
        namedChest.textFront.fontSize = 0.13f;

        // Costs 4 RoundLog, 4 Wood and 1 Coal at the workbench, 9 recovered items in all. The Sign
        // and NamedChest work above happens before the CustomPiece is built, and the effect swaps
        // below happen after it.
        CustomPiece customPiece = new(
            chest,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Storage },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 4, Recover = true },
                    new RequirementConfig { Item = "Wood",     Amount = 4, Recover = true },
                    new RequirementConfig { Item = "Coal",     Amount = 1, Recover = true },
                }
            }
        );

        // Wood effects as on the other chests; the Sign and NamedChest additions do not change
        // which effect lists the Piece and WearNTear use.
        chest.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = chest.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;
        var container = chest.GetComponent<Container>();
        // The grid reads the chestStacked settings, a third pair independent of the public and
        // private chest sizes.
        container.m_width  = MainConfig.chestStackedColumns.Value;
        container.m_height = MainConfig.chestStackedRows.Value;
        container.m_openEffects  = PieceAssets.chestOpen;
        container.m_closeEffects = PieceAssets.chestClose;

        // Only reached when both the chest asset and the sign prefab were found, so this chest is
        // either registered in full or not at all.
        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Dynamic log stack, tagged both Storage and Stacks, costing a single recovered RoundLog.
    /// After registration it is restricted so its container takes only RoundLog.
    /// </summary>
    public static void AddCoreWoodStackDynamic()
    {
        // This method reads m_name from the prefab's Container further down, so the asset must
        // carry a Container for the restriction step to run.
        GameObject stack = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_dynamic_stack");

        CustomPiece customPiece = new(
            stack,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Storage, PieceUsages.Stacks },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 1, Recover = true },
                }
            }
        );

        // Only the wood place, hit and destroy effects are set here. The container's size is not
        // taken from MainConfig, unlike the chests.
        stack.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = stack.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;

        // The order differs from most pieces: AddPiece runs first, and only then do
        // CoreWoodPlugin.PrepareContainer and the restriction act on the same prefab object.
        PieceManager.Instance.AddPiece(customPiece);
        CoreWoodPlugin.PrepareContainer(stack);
        // The restriction is keyed by the container's m_name, not by the prefab name, and uses a
        // fresh one-item set holding RoundLog. Any other container sharing that m_name would map
        // to the same key.
        CoreWoodExtras.Containers.RestrictContainers.SetRestriction(
            stack.GetComponent<Container>().m_name,
            new HashSet<string> { "RoundLog" });
    }

    /// <summary>
    /// Trough: a storage piece costing 2 RoundLog whose accepted items come from troughItems. The
    /// two trough components are added before the CustomPiece is built, so they are part of the
    /// prefab that every placed trough copies.
    /// </summary>
    public static void AddCoreWoodTrough()
    {
        GameObject trough = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_trough");
        // TroughVisualState and TroughAutoCollect are added with AddComponent without first
        // checking for an existing copy, unlike the HogRoast lookup in AddCoreWoodRoaster.
        trough.AddComponent<CoreWoodExtras.Containers.TroughVisualState>();
        trough.AddComponent<CoreWoodExtras.Containers.TroughAutoCollect>();

        CustomPiece customPiece = new(
            trough,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Storage },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 2, Recover = true },
                }
            }
        );

        // Wood effects like the other wooden storage. No MainConfig sizing is applied, so the
        // trough keeps the grid its asset was built with.
        trough.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = trough.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;

        // Registered before the restriction is set, the same order as the dynamic stack.
        PieceManager.Instance.AddPiece(customPiece);
        // The shared static troughItems set is passed itself, not a new set. At this call it holds
        // the five defaults plus whatever AddTameFoodsToTrough has added by then.
        CoreWoodExtras.Containers.RestrictContainers.SetRestriction(
            trough.GetComponent<Container>().m_name,
            troughItems);
    }

    /// <summary>
    /// Fixed log stack costing 50 RoundLog, all recovered, tagged Storage and Stacks. Unlike the
    /// dynamic stack, it gets no PrepareContainer call and no item restriction from this method.
    /// </summary>
    public static void AddCoreWoodStack()
    {
        GameObject stack = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_stack");

        CustomPiece customPiece = new(
            stack,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Storage, PieceUsages.Stacks },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 50, Recover = true },
                }
            }
        );

        stack.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = stack.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;

        // With no restriction registered here, the container on this stack keeps whatever rules
        // its prefab already has.
        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// The roaster is the only piece in this class that sets Name and Description in its
    /// PieceConfig, as localization tokens starting with $. Its only usage tag is Crafting. It
    /// costs 2 recovered RoundLog at the workbench.
    /// </summary>
    public static void AddCoreWoodRoaster()
    {
        GameObject roast = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_hog_roast");
        CustomPiece customPiece = new CustomPiece(
            roast,
            fixReference: true,
            new PieceConfig
            {
                Name           = "$piece_mm_corewood_hog_roast",
                Description    = "$piece_mm_corewood_hog_roast_desc",
                CraftingStation = "piece_workbench",
                PieceTable     = "_HammerPieceTable",
                Category       = "CoreWood-Decor",
                Usage          = new[] { PieceUsages.Crafting },
                Requirements   = new[] { new RequirementConfig { Item = "RoundLog", Amount = 2, Recover = true } }
            });

        // Wood place, hit and destroy effects as for the furniture; the cooking effects are
        // handled separately through HogRoast below.
        roast.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = roast.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;

        // An existing HogRoast on the prefab is reused, and one is added only when absent, so the
        // prefab never carries two.
        var hogRoast = roast.GetComponent<HogRoast>();
        if (hogRoast == null) hogRoast = roast.AddComponent<HogRoast>();

        // The add and done effects are borrowed from the game's cooking station prefab. If that
        // prefab or its CookingStation cannot be found, HogRoast keeps whatever effects it already
        // had.
        var cookingStation = PrefabManager.Instance.GetPrefab("piece_cookingstation")?.GetComponent<CookingStation>();
        if (cookingStation != null)
        {
            // The station's single m_addEffect and m_doneEffect are copied into HogRoast's
            // plural-named fields. Both sides are effect lists, so the same entries play for the
            // roast.
            hogRoast.m_addEffects  = cookingStation.m_addEffect;
            hogRoast.m_doneEffects = cookingStation.m_doneEffect;
        }

        // Registration comes after the HogRoast setup, so the registered prefab already carries
        // the borrowed effects when they were found.
        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Stone fountain built at the stonecutter for 50 Stone, all recovered. It takes the stone
    /// place, hit and destroy effects instead of the wood ones most pieces get.
    /// </summary>
    public static void AddWaterFountain()
    {
        GameObject fountain = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_water_fountain");
        CustomPiece customPiece = new CustomPiece(
            fountain,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_stonecutter",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor },
                Requirements = new[] { new RequirementConfig { Item = "Stone", Amount = 50, Recover = true } }
            }
        );

        // Stone effects go with the stone recipe here. Elsewhere the effect family and the station
        // are chosen independently, as the aquarium shows.
        fountain.GetComponent<Piece>().m_placeEffect = PieceAssets.buildStone;
        var wnt = fountain.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakStone;
        wnt.m_hitEffect = PieceAssets.hitStone;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Second fountain model with the same stonecutter recipe, 50 Stone, and the same stone effects
    /// as AddWaterFountain; only the loaded asset differs.
    /// </summary>
    public static void AddWaterFountain02()
    {
        GameObject fountain = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_water_fountain_02");
        CustomPiece customPiece = new CustomPiece(
            fountain,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_stonecutter",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor },
                Requirements = new[] { new RequirementConfig { Item = "Stone", Amount = 50, Recover = true } }
            }
        );

        // Kept in step with the first fountain; changing the effect family on one does not affect
        // the other, since each method edits its own prefab.
        fountain.GetComponent<Piece>().m_placeEffect = PieceAssets.buildStone;
        var wnt = fountain.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakStone;
        wnt.m_hitEffect = PieceAssets.hitStone;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Log bench costing 2 RoundLog at the workbench, tagged Decor and Furniture, with the standard
    /// wood effects.
    /// </summary>
    public static void AddCoreWoodBench()
    {
        GameObject bench = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_logbench");
        CustomPiece customPiece = new CustomPiece(
            bench,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor, PieceUsages.Furniture },
                Requirements = new[] { new RequirementConfig { Item = "RoundLog", Amount = 2, Recover = true } }
            }
        );

        // Sets no seating or other behaviour components; anything the bench does beyond being
        // placeable comes from its asset.
        bench.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = bench.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Large bench with a mixed recipe of 4 RoundLog, 4 WolfPelt and 10 LeatherScraps, 18 items in
    /// all, each given back on removal.
    /// </summary>
    public static void AddCoreWoodBench2()
    {
        GameObject bench = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_large_bench");
        CustomPiece customPiece = new CustomPiece(
            bench,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor, PieceUsages.Furniture },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog",    Amount = 4, Recover = true },
                    new RequirementConfig { Item = "WolfPelt",    Amount = 4, Recover = true },
                    new RequirementConfig { Item = "LeatherScraps", Amount = 10, Recover = true },
                }
            }
        );

        // Despite the pelts and leather in the recipe, the effects chosen are the wood ones, since
        // the effect lists are set by hand and not derived from the costs.
        bench.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = bench.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Stump seat costing 2 RoundLog plus 4 LeatherScraps, 6 items. The prefab is held in a
    /// variable called chair, and the asset loaded is the stump chair model.
    /// </summary>
    public static void AddCoreWoodStump()
    {
        GameObject chair = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_stump_chair");
        CustomPiece customPiece = new CustomPiece(
            chair,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor, PieceUsages.Furniture },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog",      Amount = 2, Recover = true },
                    new RequirementConfig { Item = "LeatherScraps", Amount = 4, Recover = true },
                }
            }
        );

        // Same wood effect trio as every other seat in this class.
        chair.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = chair.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Throne costing 3 RoundLog at the workbench; its config matches AddCoreWoodChair's exactly,
    /// and only the asset differs.
    /// </summary>
    public static void AddCoreWoodThrone()
    {
        GameObject throne = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_throne");
        CustomPiece customPiece = new CustomPiece(
            throne,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor, PieceUsages.Furniture },
                Requirements = new[] { new RequirementConfig { Item = "RoundLog", Amount = 3, Recover = true } }
            }
        );

        // Wood effects; no extra components are added to the throne here.
        throne.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = throne.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Chair costing 3 RoundLog, the same cost as the throne. The two methods differ only in the
    /// asset they load.
    /// </summary>
    public static void AddCoreWoodChair()
    {
        GameObject chair = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_chair");
        CustomPiece customPiece = new CustomPiece(
            chair,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor, PieceUsages.Furniture },
                Requirements = new[] { new RequirementConfig { Item = "RoundLog", Amount = 3, Recover = true } }
            }
        );

        // Wood effects set on this chair's own prefab; the other chair-like methods each edit
        // their own loaded object.
        chair.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = chair.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Table costing 4 RoundLog, one more than the chair and the throne, tagged Decor and
    /// Furniture.
    /// </summary>
    public static void AddCoreWoodTable()
    {
        GameObject table = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_table");
        CustomPiece customPiece = new CustomPiece(
            table,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor, PieceUsages.Furniture },
                Requirements = new[] { new RequirementConfig { Item = "RoundLog", Amount = 4, Recover = true } }
            }
        );

        // Standard wood place, hit and destroy effects.
        table.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = table.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// The cheapest seat in the set at 1 RoundLog. The asset is a log stump model held in a
    /// variable called chair.
    /// </summary>
    public static void AddCoreWoodLogChair()
    {
        GameObject chair = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_log_stump_01");
        CustomPiece customPiece = new CustomPiece(
            chair,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor, PieceUsages.Furniture },
                Requirements = new[] { new RequirementConfig { Item = "RoundLog", Amount = 1, Recover = true } }
            }
        );

        // Wood effects; the method carries no seat-specific setup beyond the shared steps.
        chair.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = chair.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Log table costing 2 RoundLog, half the cost of the plain table above.
    /// </summary>
    public static void AddCoreWoodLogTable()
    {
        GameObject table = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_log_table_02");
        CustomPiece customPiece = new CustomPiece(
            table,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor, PieceUsages.Furniture },
                Requirements = new[] { new RequirementConfig { Item = "RoundLog", Amount = 2, Recover = true } }
            }
        );

        // Wood effects as on the matching log stump seat.
        table.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = table.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Bed costing 8 RoundLog, 4 DeerHide, 4 WolfPelt and 10 Feathers, 26 recovered items in all,
    /// at the workbench.
    /// </summary>
    public static void AddCoreWoodBed()
    {
        GameObject bed = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_bed");
        CustomPiece customPiece = new CustomPiece(
            bed,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor, PieceUsages.Furniture },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 8,  Recover = true },
                    new RequirementConfig { Item = "DeerHide", Amount = 4,  Recover = true },
                    new RequirementConfig { Item = "WolfPelt", Amount = 4,  Recover = true },
                    new RequirementConfig { Item = "Feathers", Amount = 10, Recover = true },
                }
            }
        );

        // Bed-specific behaviour, if any, comes from the asset; this method only swaps effects and
        // registers.
        bed.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = bed.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Four-poster bed with the same hides, pelts and feathers as AddCoreWoodBed but 12 RoundLog
    /// instead of 8, so 30 items in total against 26.
    /// </summary>
    public static void AddCoreWoodBed4Poster()
    {
        GameObject bed = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_4poster_bed");
        CustomPiece customPiece = new CustomPiece(
            bed,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor, PieceUsages.Furniture },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 12, Recover = true },
                    new RequirementConfig { Item = "DeerHide", Amount = 4,  Recover = true },
                    new RequirementConfig { Item = "WolfPelt", Amount = 4,  Recover = true },
                    new RequirementConfig { Item = "Feathers", Amount = 10, Recover = true },
                }
            }
        );

        // Wood effects, identical to the plain bed.
        bed.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = bed.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Small bookshelf costing 2 RoundLog. The three shelves scale their cost with size: 2, 3 and 4
    /// RoundLog.
    /// </summary>
    public static void AddCoreWoodBookshelfSmall()
    {
        GameObject shelf = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_bookshelf_small");
        CustomPiece customPiece = new CustomPiece(
            shelf,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor, PieceUsages.Furniture },
                Requirements = new[] { new RequirementConfig { Item = "RoundLog", Amount = 2, Recover = true } }
            }
        );

        // Wood effects; the shelves add no container, so they are decor only in this code.
        shelf.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = shelf.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Medium bookshelf costing 3 RoundLog, the middle step between the small and large shelves.
    /// </summary>
    public static void AddCoreWoodBookshelfMedium()
    {
        GameObject shelf = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_bookshelf_medium");
        CustomPiece customPiece = new CustomPiece(
            shelf,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor, PieceUsages.Furniture },
                Requirements = new[] { new RequirementConfig { Item = "RoundLog", Amount = 3, Recover = true } }
            }
        );

        // Same wood effect lists as the other two shelves.
        shelf.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = shelf.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Large bookshelf costing 4 RoundLog, the top of the 2, 3, 4 progression.
    /// </summary>
    public static void AddCoreWoodBookshelfLarge()
    {
        GameObject shelf = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_bookshelf_large");
        CustomPiece customPiece = new CustomPiece(
            shelf,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor, PieceUsages.Furniture },
                Requirements = new[] { new RequirementConfig { Item = "RoundLog", Amount = 4, Recover = true } }
            }
        );

        // Wood effects, set before registration like every shelf.
        shelf.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = shelf.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Wall cabinet costing 2 RoundLog, 2 Wood and 1 Bronze, 5 items. Like the other three cabinet
    /// methods, it expects a Door component on the prefab and gives it the door open and close
    /// effects.
    /// </summary>
    public static void AddCoreWoodCabinetWall()
    {
        GameObject cabinet = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_wall_cabinet");

        CustomPiece customPiece = new(
            cabinet,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor, PieceUsages.Furniture },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 2, Recover = true },
                    new RequirementConfig { Item = "Wood",     Amount = 2, Recover = true },
                    new RequirementConfig { Item = "Bronze",   Amount = 1, Recover = true },
                }
            }
        );

        // Wood effects for placing, hitting and breaking; the door sounds are set separately on
        // the next component.
        cabinet.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = cabinet.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;
        // The cabinets get their open and close effects through a Door component, while the chests
        // use their Container. All four cabinet methods do this.
        var door = cabinet.GetComponent<Door>();
        door.m_openEffects  = PieceAssets.doorOpen;
        door.m_closeEffects = PieceAssets.doorClose;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Tall cabinet costing 2 RoundLog and 1 Bronze, one Wood fewer than the wall cabinet.
    /// </summary>
    public static void AddCoreWoodCabinetTall()
    {
        GameObject cabinet = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_tall_cabinet");

        CustomPiece customPiece = new(
            cabinet,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor, PieceUsages.Furniture },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 2, Recover = true },
                    new RequirementConfig { Item = "Bronze",   Amount = 1, Recover = true },
                }
            }
        );

        // Same wood effect trio as the wall cabinet.
        cabinet.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = cabinet.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;
        // Door open and close effects, matching the other cabinets so all cabinet doors share one
        // set.
        var door = cabinet.GetComponent<Door>();
        door.m_openEffects  = PieceAssets.doorOpen;
        door.m_closeEffects = PieceAssets.doorClose;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Double tall cabinet costing 5 RoundLog and 1 Bronze, 6 items in all.
    /// </summary>
    public static void AddCoreWoodCabinetTallDouble()
    {
        GameObject cabinet = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_tall_cabinet_double");

        CustomPiece customPiece = new(
            cabinet,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor, PieceUsages.Furniture },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 5, Recover = true },
                    new RequirementConfig { Item = "Bronze",   Amount = 1, Recover = true },
                }
            }
        );

        // Wood effects.
        cabinet.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = cabinet.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;
        // The double cabinet still reads a single Door component through GetComponent, so only the
        // Door that call returns gets these effects.
        var door = cabinet.GetComponent<Door>();
        door.m_openEffects  = PieceAssets.doorOpen;
        door.m_closeEffects = PieceAssets.doorClose;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Armor cabinet, the most expensive cabinet at 6 RoundLog plus 1 Bronze.
    /// </summary>
    public static void AddCoreWoodCabinetArmor()
    {
        GameObject cabinet = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_cabinet_armor");

        CustomPiece customPiece = new(
            cabinet,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor, PieceUsages.Furniture },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 6, Recover = true },
                    new RequirementConfig { Item = "Bronze",   Amount = 1, Recover = true },
                }
            }
        );

        // Wood effects set on the armor cabinet prefab.
        cabinet.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = cabinet.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;
        // Door effects like the other cabinets; this method adds no item slots of its own.
        var door = cabinet.GetComponent<Door>();
        door.m_openEffects  = PieceAssets.doorOpen;
        door.m_closeEffects = PieceAssets.doorClose;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Display case costing 6 RoundLog at the workbench, tagged Decor and Furniture, with no Door
    /// or Container setup in this method.
    /// </summary>
    public static void AddCoreWoodDisplaycase()
    {
        GameObject displayCase = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_displaycase");
        CustomPiece customPiece = new CustomPiece(
            displayCase,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor, PieceUsages.Furniture },
                Requirements = new[] { new RequirementConfig { Item = "RoundLog", Amount = 6, Recover = true } }
            }
        );

        // Wood effects only.
        displayCase.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = displayCase.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Large display case costing 10 RoundLog, the largest single-material RoundLog cost in the
    /// furniture group apart from the 50-log stack.
    /// </summary>
    public static void AddCoreWoodDisplaycaseLarge()
    {
        GameObject displayCase = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_displaycase_large");
        CustomPiece customPiece = new CustomPiece(
            displayCase,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor, PieceUsages.Furniture },
                Requirements = new[] { new RequirementConfig { Item = "RoundLog", Amount = 10, Recover = true } }
            }
        );
        // Effect setup and registration sit directly after the config with no blank line, but the
        // steps and their order are the same as the small case.
        displayCase.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = displayCase.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;
        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Aquarium built at the stonecutter for 6 RoundLog and 2 Crystal. The station is the
    /// stonecutter while the effects are the wood set, since the two are chosen independently.
    /// </summary>
    public static void AddAquarium()
    {
        GameObject aquarium = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_aquarium");
        CustomPiece customPiece = new CustomPiece(
            aquarium,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_stonecutter",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 6, Recover = true },
                    new RequirementConfig { Item = "Crystal",  Amount = 2, Recover = true },
                }
            }
        );

        // Wood effects, even though the crafting station is the stonecutter.
        aquarium.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = aquarium.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Small footbridge tagged Building rather than Decor, costing 6 RoundLog and 4 Wood, 10 items.
    /// </summary>
    public static void AddFootbridgeSmall()
    {
        GameObject footbridge = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_footbridge_small");
        CustomPiece customPiece = new CustomPiece(
            footbridge,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Building },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 6, Recover = true },
                    new RequirementConfig { Item = "Wood",     Amount = 4, Recover = true },
                }
            }
        );

        // Wood effects, as with the furniture.
        footbridge.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = footbridge.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Large footbridge tagged Building, costing 10 RoundLog and 6 Wood, 16 items against the small
    /// bridge's 10.
    /// </summary>
    public static void AddFootbridgeLarge()
    {
        GameObject footbridge = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_footbridge_large");
        CustomPiece customPiece = new CustomPiece(
            footbridge,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Building },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 10, Recover = true },
                    new RequirementConfig { Item = "Wood",     Amount = 6,  Recover = true },
                }
            }
        );

        // Wood effects set on the large bridge prefab.
        footbridge.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = footbridge.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Parasol costing 2 RoundLog, 1 Flax and 1 Barley, 4 recovered items, at the workbench.
    /// </summary>
    public static void AddParasol()
    {
        GameObject parasol = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_parasol");
        CustomPiece customPiece = new CustomPiece(
            parasol,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 2, Recover = true },
                    new RequirementConfig { Item = "Flax",     Amount = 1, Recover = true },
                    new RequirementConfig { Item = "Barley",   Amount = 1, Recover = true },
                }
            }
        );

        // Wood effects; the flax and barley in the recipe do not change the effect family.
        parasol.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = parasol.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Barrel costing 6 Wood and 1 Iron. It is built at the workbench even though iron is in the
    /// recipe, because the station is set separately from the costs.
    /// </summary>
    public static void AddBarrel01()
    {
        GameObject barrel = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_barrel_01");
        CustomPiece customPiece = new CustomPiece(
            barrel,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "Wood", Amount = 6, Recover = true },
                    new RequirementConfig { Item = "Iron", Amount = 1, Recover = true },
                }
            }
        );

        // Wood effects, not the metal set the forge items use.
        barrel.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = barrel.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Keg with the same recipe as the barrel, 6 Wood and 1 Iron, at the workbench.
    /// </summary>
    public static void AddKeg01()
    {
        GameObject keg = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_keg_01");
        CustomPiece customPiece = new CustomPiece(
            keg,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "Wood", Amount = 6, Recover = true },
                    new RequirementConfig { Item = "Iron", Amount = 1, Recover = true },
                }
            }
        );

        // Wood effects matching the barrel.
        keg.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = keg.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Second keg, slightly cheaper at 4 Wood plus 1 Iron.
    /// </summary>
    public static void AddKeg02()
    {
        GameObject keg = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_keg_02");
        CustomPiece customPiece = new CustomPiece(
            keg,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "Wood", Amount = 4, Recover = true },
                    new RequirementConfig { Item = "Iron", Amount = 1, Recover = true },
                }
            }
        );

        // Wood effects.
        keg.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = keg.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Private property sign. The seven sign methods and the notice board share one recipe of 2
    /// RoundLog and 2 Wood at the workbench. None of them adds a Sign component here, unlike the
    /// stackable chest.
    /// </summary>
    public static void AddPrivatePropertySign()
    {
        GameObject sign = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_private_sign");
        CustomPiece customPiece = new CustomPiece(
            sign,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 2, Recover = true },
                    new RequirementConfig { Item = "Wood",     Amount = 2, Recover = true },
                }
            }
        );

        // Wood effects; whatever wording the sign shows is part of its asset, since this method
        // sets no text.
        sign.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = sign.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Resting area sign with the shared sign recipe of 2 RoundLog and 2 Wood.
    /// </summary>
    public static void AddRestingAreaSign()
    {
        GameObject sign = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_rest_sign");
        CustomPiece customPiece = new CustomPiece(
            sign,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 2, Recover = true },
                    new RequirementConfig { Item = "Wood",     Amount = 2, Recover = true },
                }
            }
        );

        // Wood effects, same as every sign in this group.
        sign.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = sign.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Repair station sign; only the loaded asset separates it from the other signs.
    /// </summary>
    public static void AddRepairStationSign()
    {
        GameObject sign = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_repair_sign");
        CustomPiece customPiece = new CustomPiece(
            sign,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 2, Recover = true },
                    new RequirementConfig { Item = "Wood",     Amount = 2, Recover = true },
                }
            }
        );

        // Wood effects.
        sign.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = sign.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Docks sign with the standard sign cost, 4 recovered items in total.
    /// </summary>
    public static void AddDocksSign()
    {
        GameObject sign = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_docks_sign");
        CustomPiece customPiece = new CustomPiece(
            sign,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 2, Recover = true },
                    new RequirementConfig { Item = "Wood",     Amount = 2, Recover = true },
                }
            }
        );

        // Wood effects set on the docks sign prefab.
        sign.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = sign.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Tavern sign, again 2 RoundLog and 2 Wood.
    /// </summary>
    public static void AddTavernSign()
    {
        GameObject sign = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_tavern_sign");
        CustomPiece customPiece = new CustomPiece(
            sign,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 2, Recover = true },
                    new RequirementConfig { Item = "Wood",     Amount = 2, Recover = true },
                }
            }
        );

        // Wood effects.
        sign.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = sign.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Haldor sign with the shared sign recipe; the matching banner further down has its own
    /// separate method.
    /// </summary>
    public static void AddHaldorSign()
    {
        GameObject sign = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_haldor_sign");
        CustomPiece customPiece = new CustomPiece(
            sign,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 2, Recover = true },
                    new RequirementConfig { Item = "Wood",     Amount = 2, Recover = true },
                }
            }
        );

        // Wood effects.
        sign.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = sign.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Hildir sign, the last of the seven fixed signs, with the same cost as the others.
    /// </summary>
    public static void AddHildirSign()
    {
        GameObject sign = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_hildir_sign");
        CustomPiece customPiece = new CustomPiece(
            sign,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 2, Recover = true },
                    new RequirementConfig { Item = "Wood",     Amount = 2, Recover = true },
                }
            }
        );

        // Wood effects.
        sign.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = sign.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Notice board with the same 2 RoundLog and 2 Wood recipe as the signs, tagged Decor only.
    /// </summary>
    public static void AddNoticeBoard()
    {
        GameObject noticeBoard = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_noticeboard");
        CustomPiece customPiece = new CustomPiece(
            noticeBoard,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 2, Recover = true },
                    new RequirementConfig { Item = "Wood",     Amount = 2, Recover = true },
                }
            }
        );

        // Wood effects; no Sign or text component is added, so the board has no writable text from
        // this code.
        noticeBoard.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = noticeBoard.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Picture frame costing 1 RoundLog, 4 LinenThread and 1 BronzeNails. After the effect swaps it
    /// adds a PictureFrame component before registration.
    /// </summary>
    public static void AddPictureFrame()
    {
        GameObject frame = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_picture_frame");
        CustomPiece customPiece = new CustomPiece(
            frame,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog",    Amount = 1, Recover = true },
                    new RequirementConfig { Item = "LinenThread", Amount = 4, Recover = true },
                    new RequirementConfig { Item = "BronzeNails", Amount = 1, Recover = true },
                }
            }
        );

        // Wood effects, set before the frame component is added; the two steps do not depend on
        // each other's order.
        frame.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = frame.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;
        // Added after the CustomPiece is built but before AddPiece, so the registered prefab
        // carries the component. The vertical and square frames each add their own component type
        // instead.
        frame.AddComponent<PictureFrame>();

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Vertical frame with the same recipe as the plain frame, set apart by the
    /// PictureFrameVertical component it receives.
    /// </summary>
    public static void AddPictureFrameVertical()
    {
        GameObject frame = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_picture_frame_vertical");
        CustomPiece customPiece = new CustomPiece(
            frame,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog",    Amount = 1, Recover = true },
                    new RequirementConfig { Item = "LinenThread", Amount = 4, Recover = true },
                    new RequirementConfig { Item = "BronzeNails", Amount = 1, Recover = true },
                }
            }
        );

        // Wood effects.
        frame.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = frame.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;
        // Uses the vertical-specific component rather than PictureFrame; swapping the two would
        // attach the wrong frame behaviour to this asset.
        frame.AddComponent<PictureFrameVertical>();

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Square frame, same cost again, set apart by PictureFrameSquare.
    /// </summary>
    public static void AddPictureFrameSquare()
    {
        GameObject frame = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_picture_frame_square");
        CustomPiece customPiece = new CustomPiece(
            frame,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog",    Amount = 1, Recover = true },
                    new RequirementConfig { Item = "LinenThread", Amount = 4, Recover = true },
                    new RequirementConfig { Item = "BronzeNails", Amount = 1, Recover = true },
                }
            }
        );

        // Wood effects.
        frame.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = frame.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;
        // The square-specific component type; each frame shape pairs with its own class.
        frame.AddComponent<PictureFrameSquare>();

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// First wood carving, 2 RoundLog at the workbench, Decor only.
    /// </summary>
    public static void AddWoodCarving01()
    {
        GameObject carving = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_wood_carving_01");
        CustomPiece customPiece = new CustomPiece(
            carving,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor },
                Requirements = new[] { new RequirementConfig { Item = "RoundLog", Amount = 2, Recover = true } }
            }
        );

        // Wood effects.
        carving.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = carving.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Second carving with the same cost and setup; only the asset differs.
    /// </summary>
    public static void AddWoodCarving02()
    {
        GameObject carving = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_wood_carving_02");
        CustomPiece customPiece = new CustomPiece(
            carving,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor },
                Requirements = new[] { new RequirementConfig { Item = "RoundLog", Amount = 2, Recover = true } }
            }
        );

        // Wood effects.
        carving.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = carving.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Stuffed crow costing 40 Feathers and 2 RawMeat, 42 items, at the workbench. The stuffed
    /// creatures all use the wood effect set.
    /// </summary>
    public static void AddStuffedCrow()
    {
        GameObject stuffedCreature = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_stuffed_crow");
        CustomPiece customPiece = new CustomPiece(
            stuffedCreature,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "Feathers", Amount = 40, Recover = true },
                    new RequirementConfig { Item = "RawMeat",  Amount = 2,  Recover = true },
                }
            }
        );

        // Wood effects, though nothing in the recipe is wood.
        stuffedCreature.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = stuffedCreature.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Stuffed seagull with the same 40 Feathers and 2 RawMeat recipe as the crow.
    /// </summary>
    public static void AddStuffedSeagul()
    {
        GameObject stuffedCreature = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_stuffed_seagul");
        CustomPiece customPiece = new CustomPiece(
            stuffedCreature,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "Feathers", Amount = 40, Recover = true },
                    new RequirementConfig { Item = "RawMeat",  Amount = 2,  Recover = true },
                }
            }
        );

        // Wood effects.
        stuffedCreature.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = stuffedCreature.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Stuffed boar: 1 TrophyBoar, 10 RawMeat and 10 LeatherScraps, 21 items, all returned on
    /// removal, the trophy included.
    /// </summary>
    public static void AddStuffedBoar()
    {
        GameObject stuffedCreature = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_stuffed_boar");
        CustomPiece customPiece = new CustomPiece(
            stuffedCreature,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "TrophyBoar",    Amount = 1,  Recover = true },
                    new RequirementConfig { Item = "RawMeat",       Amount = 10, Recover = true },
                    new RequirementConfig { Item = "LeatherScraps", Amount = 10, Recover = true },
                }
            }
        );

        // Wood effects.
        stuffedCreature.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = stuffedCreature.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Stuffed deer: 1 TrophyDeer, 10 DeerMeat and 10 DeerHide, 21 items.
    /// </summary>
    public static void AddStuffedDeer()
    {
        GameObject stuffedCreature = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_stuffed_deer");
        CustomPiece customPiece = new CustomPiece(
            stuffedCreature,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "TrophyDeer", Amount = 1,  Recover = true },
                    new RequirementConfig { Item = "DeerMeat",   Amount = 10, Recover = true },
                    new RequirementConfig { Item = "DeerHide",   Amount = 10, Recover = true },
                }
            }
        );

        // Wood effects.
        stuffedCreature.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = stuffedCreature.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Stuffed wolf: 1 TrophyWolf, 10 WolfMeat and 5 WolfPelt, 16 items.
    /// </summary>
    public static void AddStuffedWolf()
    {
        GameObject stuffedCreature = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_stuffed_wolf");
        CustomPiece customPiece = new CustomPiece(
            stuffedCreature,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "TrophyWolf", Amount = 1,  Recover = true },
                    new RequirementConfig { Item = "WolfMeat",   Amount = 10, Recover = true },
                    new RequirementConfig { Item = "WolfPelt",   Amount = 5,  Recover = true },
                }
            }
        );

        // Wood effects.
        stuffedCreature.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = stuffedCreature.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Stuffed vulture: 1 TrophyVolture, 10 VoltureMeat and 20 Feathers, 31 items. The item names
    /// are used exactly as the game spells them.
    /// </summary>
    public static void AddStuffedVulture()
    {
        GameObject stuffedCreature = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_stuffed_vulture");
        CustomPiece customPiece = new CustomPiece(
            stuffedCreature,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "TrophyVolture", Amount = 1,  Recover = true },
                    new RequirementConfig { Item = "VoltureMeat",   Amount = 10, Recover = true },
                    new RequirementConfig { Item = "Feathers",      Amount = 20, Recover = true },
                }
            }
        );

        // Wood effects.
        stuffedCreature.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = stuffedCreature.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Stuffed werewolf: 1 TrophyFenring, 10 WolfMeat and 8 WolfPelt, 19 items.
    /// </summary>
    public static void AddStuffedWerewolf()
    {
        GameObject stuffedCreature = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_stuffed_werewolf");
        CustomPiece customPiece = new CustomPiece(
            stuffedCreature,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "TrophyFenring", Amount = 1,  Recover = true },
                    new RequirementConfig { Item = "WolfMeat",      Amount = 10, Recover = true },
                    new RequirementConfig { Item = "WolfPelt",      Amount = 8,  Recover = true },
                }
            }
        );

        // Wood effects.
        stuffedCreature.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = stuffedCreature.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Small creature stand costing 2 RoundLog. The three stands pass fixReference: false, so
    /// Jotunn leaves their prefab references as loaded.
    /// </summary>
    public static void AddCreatureStandSmall()
    {
        GameObject stand = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_creature_stand_small");
        CustomPiece customPiece = new CustomPiece(
            stand,
            fixReference: false,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor },
                Requirements = new[] { new RequirementConfig { Item = "RoundLog", Amount = 2, Recover = true } }
            }
        );

        // Wood effects; these are assigned directly on the prefab whatever the fixReference
        // setting.
        stand.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = stand.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Medium stand costing 3 RoundLog, also with fixReference: false.
    /// </summary>
    public static void AddCreatureStandMedium()
    {
        GameObject stand = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_creature_stand_medium");
        CustomPiece customPiece = new CustomPiece(
            stand,
            fixReference: false,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor },
                Requirements = new[] { new RequirementConfig { Item = "RoundLog", Amount = 3, Recover = true } }
            }
        );

        // Wood effects.
        stand.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = stand.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Large stand costing 4 RoundLog, completing the 2, 3, 4 stand progression.
    /// </summary>
    public static void AddCreatureStandLarge()
    {
        GameObject stand = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_creature_stand_large");
        CustomPiece customPiece = new CustomPiece(
            stand,
            fixReference: false,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor },
                Requirements = new[] { new RequirementConfig { Item = "RoundLog", Amount = 4, Recover = true } }
            }
        );

        // Wood effects.
        stand.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = stand.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// First of six book stacks, each costing 1 Wood and each passing fixReference: false, unlike
    /// the bowl and plate stacks that follow.
    /// </summary>
    public static void AddBookStack01()
    {
        GameObject stack = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_bookstack_01");
        CustomPiece customPiece = new CustomPiece(
            stack,
            fixReference: false,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor },
                Requirements = new[] { new RequirementConfig { Item = "Wood", Amount = 1, Recover = true } }
            }
        );

        // Wood effects.
        stack.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = stack.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Book stack two; the config is identical to the first and only the asset changes.
    /// </summary>
    public static void AddBookStack02()
    {
        GameObject stack = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_bookstack_02");
        CustomPiece customPiece = new CustomPiece(
            stack,
            fixReference: false,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor },
                Requirements = new[] { new RequirementConfig { Item = "Wood", Amount = 1, Recover = true } }
            }
        );

        // Wood effects.
        stack.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = stack.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Book stack three, 1 Wood, fixReference false.
    /// </summary>
    public static void AddBookStack03()
    {
        GameObject stack = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_bookstack_03");
        CustomPiece customPiece = new CustomPiece(
            stack,
            fixReference: false,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor },
                Requirements = new[] { new RequirementConfig { Item = "Wood", Amount = 1, Recover = true } }
            }
        );

        // Wood effects.
        stack.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = stack.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Book stack four, same config.
    /// </summary>
    public static void AddBookStack04()
    {
        GameObject stack = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_bookstack_04");
        CustomPiece customPiece = new CustomPiece(
            stack,
            fixReference: false,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor },
                Requirements = new[] { new RequirementConfig { Item = "Wood", Amount = 1, Recover = true } }
            }
        );

        // Wood effects.
        stack.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = stack.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Book stack five, same config.
    /// </summary>
    public static void AddBookStack05()
    {
        GameObject stack = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_bookstack_05");
        CustomPiece customPiece = new CustomPiece(
            stack,
            fixReference: false,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor },
                Requirements = new[] { new RequirementConfig { Item = "Wood", Amount = 1, Recover = true } }
            }
        );

        // Wood effects.
        stack.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = stack.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Book stack six, the last of the group.
    /// </summary>
    public static void AddBookStack06()
    {
        GameObject stack = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_bookstack_06");
        CustomPiece customPiece = new CustomPiece(
            stack,
            fixReference: false,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor },
                Requirements = new[] { new RequirementConfig { Item = "Wood", Amount = 1, Recover = true } }
            }
        );

        // Wood effects.
        stack.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = stack.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Bowl stack costing 1 Wood. Unlike the book stacks, it passes fixReference: true, so Jotunn
    /// resolves any mock references in it.
    /// </summary>
    public static void AddBowlStack01()
    {
        GameObject stack = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_bowlstack_01");
        CustomPiece customPiece = new CustomPiece(
            stack,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor },
                Requirements = new[] { new RequirementConfig { Item = "Wood", Amount = 1, Recover = true } }
            }
        );

        // Wood effects.
        stack.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = stack.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Second bowl stack with the same cost and fixReference setting.
    /// </summary>
    public static void AddBowlStack02()
    {
        GameObject stack = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_bowlstack_02");
        CustomPiece customPiece = new CustomPiece(
            stack,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor },
                Requirements = new[] { new RequirementConfig { Item = "Wood", Amount = 1, Recover = true } }
            }
        );

        // Wood effects.
        stack.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = stack.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Plate stack, 1 Wood, fixReference true like the bowls.
    /// </summary>
    public static void AddPlateStack01()
    {
        GameObject stack = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_platestack_01");
        CustomPiece customPiece = new CustomPiece(
            stack,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor },
                Requirements = new[] { new RequirementConfig { Item = "Wood", Amount = 1, Recover = true } }
            }
        );

        // Wood effects.
        stack.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = stack.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Second plate stack, identical config.
    /// </summary>
    public static void AddPlateStack02()
    {
        GameObject stack = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_platestack_02");
        CustomPiece customPiece = new CustomPiece(
            stack,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor },
                Requirements = new[] { new RequirementConfig { Item = "Wood", Amount = 1, Recover = true } }
            }
        );

        // Wood effects.
        stack.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = stack.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Saucepan forged from 1 Iron. The forge-made tableware gets the metal place, hit and destroy
    /// effects instead of the wood ones.
    /// </summary>
    public static void AddSaucepan01()
    {
        GameObject saucepan = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_saucepan_01");
        CustomPiece customPiece = new CustomPiece(
            saucepan,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "forge",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor },
                Requirements = new[] { new RequirementConfig { Item = "Iron", Amount = 1, Recover = true } }
            }
        );

        // Metal place effect from PieceAssets; the hit and destroy effects below also come from
        // the metal set.
        saucepan.GetComponent<Piece>().m_placeEffect = PieceAssets.buildMetal;
        var wnt = saucepan.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakMetal;
        wnt.m_hitEffect = PieceAssets.hitMetal;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Second saucepan, same forge recipe and metal effects.
    /// </summary>
    public static void AddSaucepan02()
    {
        GameObject saucepan = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_saucepan_02");
        CustomPiece customPiece = new CustomPiece(
            saucepan,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "forge",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor },
                Requirements = new[] { new RequirementConfig { Item = "Iron", Amount = 1, Recover = true } }
            }
        );

        // Metal effects.
        saucepan.GetComponent<Piece>().m_placeEffect = PieceAssets.buildMetal;
        var wnt = saucepan.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakMetal;
        wnt.m_hitEffect = PieceAssets.hitMetal;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Goblet forged from 1 Bronze, with metal effects.
    /// </summary>
    public static void AddDecoGoblet()
    {
        GameObject goblet = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_decorative_goblet");
        CustomPiece customPiece = new CustomPiece(
            goblet,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "forge",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor },
                Requirements = new[] { new RequirementConfig { Item = "Bronze", Amount = 1, Recover = true } }
            }
        );

        // Metal effects.
        goblet.GetComponent<Piece>().m_placeEffect = PieceAssets.buildMetal;
        var wnt = goblet.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakMetal;
        wnt.m_hitEffect = PieceAssets.hitMetal;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Pitcher forged from 1 Bronze.
    /// </summary>
    public static void AddDecoPitcher()
    {
        GameObject pitcher = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_decorative_pitcher");
        CustomPiece customPiece = new CustomPiece(
            pitcher,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "forge",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor },
                Requirements = new[] { new RequirementConfig { Item = "Bronze", Amount = 1, Recover = true } }
            }
        );

        // Metal effects.
        pitcher.GetComponent<Piece>().m_placeEffect = PieceAssets.buildMetal;
        var wnt = pitcher.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakMetal;
        wnt.m_hitEffect = PieceAssets.hitMetal;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Bowl forged from 1 Bronze. LoadPieces calls the plate before this bowl even though the
    /// method is defined here first.
    /// </summary>
    public static void AddDecoBowl()
    {
        GameObject bowl = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_decorative_bowl");
        CustomPiece customPiece = new CustomPiece(
            bowl,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "forge",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor },
                Requirements = new[] { new RequirementConfig { Item = "Bronze", Amount = 1, Recover = true } }
            }
        );

        // Metal effects.
        bowl.GetComponent<Piece>().m_placeEffect = PieceAssets.buildMetal;
        var wnt = bowl.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakMetal;
        wnt.m_hitEffect = PieceAssets.hitMetal;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Large bowl, still 1 Bronze, the same as the small bowl.
    /// </summary>
    public static void AddDecoBowlLarge()
    {
        GameObject bowl = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_decorative_bowl_large");
        CustomPiece customPiece = new CustomPiece(
            bowl,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "forge",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor },
                Requirements = new[] { new RequirementConfig { Item = "Bronze", Amount = 1, Recover = true } }
            }
        );

        // Metal effects.
        bowl.GetComponent<Piece>().m_placeEffect = PieceAssets.buildMetal;
        var wnt = bowl.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakMetal;
        wnt.m_hitEffect = PieceAssets.hitMetal;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Plate forged from 2 Bronze, twice the cost of the bowls.
    /// </summary>
    public static void AddDecoPlate()
    {
        GameObject plate = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_decorative_plate");
        CustomPiece customPiece = new CustomPiece(
            plate,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "forge",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor },
                Requirements = new[] { new RequirementConfig { Item = "Bronze", Amount = 2, Recover = true } }
            }
        );

        // Metal effects.
        plate.GetComponent<Piece>().m_placeEffect = PieceAssets.buildMetal;
        var wnt = plate.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakMetal;
        wnt.m_hitEffect = PieceAssets.hitMetal;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Large plate, also 2 Bronze.
    /// </summary>
    public static void AddDecoPlateLarge()
    {
        GameObject plate = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_decorative_plate_large");
        CustomPiece customPiece = new CustomPiece(
            plate,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "forge",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor },
                Requirements = new[] { new RequirementConfig { Item = "Bronze", Amount = 2, Recover = true } }
            }
        );

        // Metal effects.
        plate.GetComponent<Piece>().m_placeEffect = PieceAssets.buildMetal;
        var wnt = plate.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakMetal;
        wnt.m_hitEffect = PieceAssets.hitMetal;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Cutlery set forged from 1 Bronze, the last of the metal tableware.
    /// </summary>
    public static void AddCutlerySet()
    {
        GameObject cutlery = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_cutlery_set");
        CustomPiece customPiece = new CustomPiece(
            cutlery,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "forge",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor },
                Requirements = new[] { new RequirementConfig { Item = "Bronze", Amount = 1, Recover = true } }
            }
        );

        // Metal effects.
        cutlery.GetComponent<Piece>().m_placeEffect = PieceAssets.buildMetal;
        var wnt = cutlery.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakMetal;
        wnt.m_hitEffect = PieceAssets.hitMetal;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Hay bale costing 10 Barley and 10 Flax, 20 items, at the workbench. It uses the wood effect
    /// set.
    /// </summary>
    public static void AddHayBale()
    {
        GameObject hayBale = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_haybale");
        CustomPiece customPiece = new CustomPiece(
            hayBale,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "Barley", Amount = 10, Recover = true },
                    new RequirementConfig { Item = "Flax",   Amount = 10, Recover = true },
                }
            }
        );

        // Wood effects; there is no separate plant or hay set among the PieceAssets fields used
        // here.
        hayBale.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = hayBale.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Wall torch, one of the four pieces loaded from cwextras_fixed and the first with a
    /// Fireplace. It costs 1 each of RoundLog, Iron, BoneFragments and Resin at the forge.
    /// </summary>
    public static void AddWallTorch()
    {
        GameObject torch = CoreWoodPlugin.cwextras_fixed.LoadAsset<GameObject>("mm_horn_walltorch");

        CustomPiece customPiece = new(
            torch,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "forge",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor, PieceUsages.Lighting },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog",      Amount = 1, Recover = true },
                    new RequirementConfig { Item = "Iron",          Amount = 1, Recover = true },
                    new RequirementConfig { Item = "BoneFragments", Amount = 1, Recover = true },
                    new RequirementConfig { Item = "Resin",         Amount = 1, Recover = true },
                }
            }
        );

        // Wood effects for placing and breaking; the fire side is configured on the Fireplace
        // below.
        torch.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = torch.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;
        // The prefab is expected to carry a Fireplace. Its fuel item and fuel-added effects are
        // set from PieceAssets, so refuelling asks for the fuelResin item.
        var fireplace = torch.GetComponent<Fireplace>();
        fireplace.m_fuelItem = PieceAssets.fuelResin;
        fireplace.m_fuelAddedEffects = PieceAssets.addFuel;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Deer chandelier from cwextras_fixed: 4 TrophyDeer, 3 Iron, 4 BoneFragments and 4 Resin, 15
    /// items, at the forge.
    /// </summary>
    public static void AddDeerChandelier()
    {
        GameObject chandelier = CoreWoodPlugin.cwextras_fixed.LoadAsset<GameObject>("mm_deerchandelier");

        CustomPiece customPiece = new(
            chandelier,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "forge",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor, PieceUsages.Lighting },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "TrophyDeer",    Amount = 4, Recover = true },
                    new RequirementConfig { Item = "Iron",          Amount = 3, Recover = true },
                    new RequirementConfig { Item = "BoneFragments", Amount = 4, Recover = true },
                    new RequirementConfig { Item = "Resin",         Amount = 4, Recover = true },
                }
            }
        );

        // Wood effects.
        chandelier.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = chandelier.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;
        // Same Fireplace wiring as the wall torch: resin fuel and the shared add-fuel effect.
        var fireplace = chandelier.GetComponent<Fireplace>();
        fireplace.m_fuelItem = PieceAssets.fuelResin;
        fireplace.m_fuelAddedEffects = PieceAssets.addFuel;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Skull candles from cwextras_fixed: 1 RoundLog, 6 BoneFragments and 3 Resin. They are the
    /// only Fireplace piece here built at the workbench rather than the forge.
    /// </summary>
    public static void AddSkullCandles()
    {
        GameObject candles = CoreWoodPlugin.cwextras_fixed.LoadAsset<GameObject>("mm_corewood_skull_candles");

        CustomPiece customPiece = new(
            candles,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor, PieceUsages.Lighting },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog",      Amount = 1, Recover = true },
                    new RequirementConfig { Item = "BoneFragments", Amount = 6, Recover = true },
                    new RequirementConfig { Item = "Resin",         Amount = 3, Recover = true },
                }
            }
        );

        // Wood effects.
        candles.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = candles.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;
        // Resin fuel and the add-fuel effect, matching the torch and chandelier.
        var fireplace = candles.GetComponent<Fireplace>();
        fireplace.m_fuelItem = PieceAssets.fuelResin;
        fireplace.m_fuelAddedEffects = PieceAssets.addFuel;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Lava lantern from cwextras_new: 1 RoundLog, 1 FlametalOreNew and 1 SurtlingCore at the
    /// forge. No Fireplace is configured, so this code sets no fuel for it.
    /// </summary>
    public static void AddLavaLantern()
    {
        GameObject lantern = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_lavalantern");

        CustomPiece customPiece = new(
            lantern,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "forge",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor, PieceUsages.Lighting },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog",        Amount = 1, Recover = true },
                    new RequirementConfig { Item = "FlametalOreNew",  Amount = 1, Recover = true },
                    new RequirementConfig { Item = "SurtlingCore",    Amount = 1, Recover = true },
                }
            }
        );

        // Wood effects only; the lantern's light, if any, comes from its asset.
        lantern.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = lantern.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Surtling lantern: 1 RoundLog, 2 Iron and 1 SurtlingCore, 4 items, at the forge, with no fuel
    /// setup.
    /// </summary>
    public static void AddSurtlingLantern()
    {
        GameObject lantern = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_surtling_lantern");

        CustomPiece customPiece = new(
            lantern,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "forge",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor, PieceUsages.Lighting },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog",     Amount = 1, Recover = true },
                    new RequirementConfig { Item = "Iron",         Amount = 2, Recover = true },
                    new RequirementConfig { Item = "SurtlingCore", Amount = 1, Recover = true },
                }
            }
        );

        // Wood effects.
        lantern.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = lantern.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Single lamppost: 3 RoundLog, 2 Iron and 1 SurtlingCore, 6 items.
    /// </summary>
    public static void AddSurtlingLamppostSingle()
    {
        GameObject lamppost = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_surtling_lamppost_single");

        CustomPiece customPiece = new(
            lamppost,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "forge",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor, PieceUsages.Lighting },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog",     Amount = 3, Recover = true },
                    new RequirementConfig { Item = "Iron",         Amount = 2, Recover = true },
                    new RequirementConfig { Item = "SurtlingCore", Amount = 1, Recover = true },
                }
            }
        );

        // Wood effects.
        lamppost.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = lamppost.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Double lamppost: 4 RoundLog, 2 Iron and 2 SurtlingCore, 8 items, one extra core compared
    /// with the single post.
    /// </summary>
    public static void AddSurtlingLamppostDouble()
    {
        GameObject lamppost = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_surtling_lamppost_double");

        CustomPiece customPiece = new(
            lamppost,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "forge",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor, PieceUsages.Lighting },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog",     Amount = 4, Recover = true },
                    new RequirementConfig { Item = "Iron",         Amount = 2, Recover = true },
                    new RequirementConfig { Item = "SurtlingCore", Amount = 2, Recover = true },
                }
            }
        );

        // Wood effects.
        lamppost.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = lamppost.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Crystal light: 4 RoundLog, 2 Wood and 2 Crystal, 8 items, at the forge. The local is named
    /// light and holds the loaded GameObject.
    /// </summary>
    public static void AddCrystalLight()
    {
        GameObject light = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_crystal_light");

        CustomPiece customPiece = new(
            light,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "forge",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor, PieceUsages.Lighting },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 4, Recover = true },
                    new RequirementConfig { Item = "Wood",     Amount = 2, Recover = true },
                    new RequirementConfig { Item = "Crystal",  Amount = 2, Recover = true },
                }
            }
        );

        // Wood effects.
        light.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = light.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Rope lights: 2 RoundLog, 2 LinenThread and 3 Crystal, 7 items, at the forge.
    /// </summary>
    public static void AddRopeLights()
    {
        GameObject lights = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_rope_lights");

        CustomPiece customPiece = new(
            lights,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "forge",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor, PieceUsages.Lighting },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog",    Amount = 2, Recover = true },
                    new RequirementConfig { Item = "LinenThread", Amount = 2, Recover = true },
                    new RequirementConfig { Item = "Crystal",     Amount = 3, Recover = true },
                }
            }
        );

        // Wood effects.
        lights.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = lights.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Brazier from cwextras_fixed: 4 RoundLog, 2 Stone, 2 Iron and 5 Coal, 13 items, at the forge.
    /// It is the only Fireplace piece fed coal instead of resin.
    /// </summary>
    public static void AddBrazier()
    {
        GameObject brazier = CoreWoodPlugin.cwextras_fixed.LoadAsset<GameObject>("mm_corewood_brazier");

        CustomPiece customPiece = new(
            brazier,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "forge",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor, PieceUsages.Lighting },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 4, Recover = true },
                    new RequirementConfig { Item = "Stone",    Amount = 2, Recover = true },
                    new RequirementConfig { Item = "Iron",     Amount = 2, Recover = true },
                    new RequirementConfig { Item = "Coal",     Amount = 5, Recover = true },
                }
            }
        );
        // Wood effects, despite the stone and iron in the recipe.
        brazier.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = brazier.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;
        // Fuel is fuelCoal rather than fuelResin; the add-fuel effect is the same one the resin
        // lights use.
        var fireplace = brazier.GetComponent<Fireplace>();
        fireplace.m_fuelItem = PieceAssets.fuelCoal;
        fireplace.m_fuelAddedEffects = PieceAssets.addFuel;

        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// First of nine boss and trader banners that share one recipe: 2 RoundLog and 5 LinenThread at
    /// the workbench, Decor only.
    /// </summary>
    public static void AddBonemassBanner()
    {
        GameObject banner = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_bonemass_banner");

        CustomPiece customPiece = new CustomPiece(
            banner,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog",    Amount = 2, Recover = true },
                    new RequirementConfig { Item = "LinenThread", Amount = 5, Recover = true },
                }
            }
        );
        // Wood effects, then registration immediately after with no other setup.
        banner.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = banner.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;
        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Eikthyr banner, same recipe; only the asset differs.
    /// </summary>
    public static void AddEikthyrBanner()
    {
        GameObject banner = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_eikthyr_banner");

        CustomPiece customPiece = new CustomPiece(
            banner,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog",    Amount = 2, Recover = true },
                    new RequirementConfig { Item = "LinenThread", Amount = 5, Recover = true },
                }
            }
        );
        // Wood effects.
        banner.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = banner.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;
        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Elder banner, same recipe.
    /// </summary>
    public static void AddElderBanner()
    {
        GameObject banner = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_elder_banner");

        CustomPiece customPiece = new CustomPiece(
            banner,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog",    Amount = 2, Recover = true },
                    new RequirementConfig { Item = "LinenThread", Amount = 5, Recover = true },
                }
            }
        );
        // Wood effects.
        banner.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = banner.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;
        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Fader banner, same recipe.
    /// </summary>
    public static void AddFaderBanner()
    {
        GameObject banner = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_fader_banner");

        CustomPiece customPiece = new CustomPiece(
            banner,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog",    Amount = 2, Recover = true },
                    new RequirementConfig { Item = "LinenThread", Amount = 5, Recover = true },
                }
            }
        );
        // Wood effects.
        banner.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = banner.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;
        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Moder banner, same recipe.
    /// </summary>
    public static void AddModerBanner()
    {
        GameObject banner = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_moder_banner");

        CustomPiece customPiece = new CustomPiece(
            banner,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog",    Amount = 2, Recover = true },
                    new RequirementConfig { Item = "LinenThread", Amount = 5, Recover = true },
                }
            }
        );
        // Wood effects.
        banner.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = banner.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;
        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Queen banner, same recipe.
    /// </summary>
    public static void AddQueenBanner()
    {
        GameObject banner = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_queen_banner");

        CustomPiece customPiece = new CustomPiece(
            banner,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog",    Amount = 2, Recover = true },
                    new RequirementConfig { Item = "LinenThread", Amount = 5, Recover = true },
                }
            }
        );
        // Wood effects.
        banner.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = banner.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;
        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Yagluth banner, same recipe.
    /// </summary>
    public static void AddYagluthBanner()
    {
        GameObject banner = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_yagluth_banner");

        CustomPiece customPiece = new CustomPiece(
            banner,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog",    Amount = 2, Recover = true },
                    new RequirementConfig { Item = "LinenThread", Amount = 5, Recover = true },
                }
            }
        );
        // Wood effects.
        banner.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = banner.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;
        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Haldor banner, same 2 RoundLog and 5 LinenThread cost as the boss banners.
    /// </summary>
    public static void AddHaldorBanner()
    {
        GameObject banner = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_haldor_banner");

        CustomPiece customPiece = new CustomPiece(
            banner,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog",    Amount = 2, Recover = true },
                    new RequirementConfig { Item = "LinenThread", Amount = 5, Recover = true },
                }
            }
        );
        // Wood effects.
        banner.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = banner.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;
        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Hildir banner, the last of the nine banners sharing this recipe.
    /// </summary>
    public static void AddHildirBanner()
    {
        GameObject banner = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_hildir_banner");

        CustomPiece customPiece = new CustomPiece(
            banner,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog",    Amount = 2, Recover = true },
                    new RequirementConfig { Item = "LinenThread", Amount = 5, Recover = true },
                }
            }
        );
        // Wood effects.
        banner.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = banner.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;
        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// First of four wall banners, which cost 8 LinenThread instead of 5 along with the same 2
    /// RoundLog.
    /// </summary>
    public static void AddWallBanner01()
    {
        GameObject banner = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_wall_banner_01");

        CustomPiece customPiece = new CustomPiece(
            banner,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog",    Amount = 2, Recover = true },
                    new RequirementConfig { Item = "LinenThread", Amount = 8, Recover = true },
                }
            }
        );
        // Wood effects.
        banner.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = banner.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;
        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Second wall banner, same 10-item cost.
    /// </summary>
    public static void AddWallBanner02()
    {
        GameObject banner = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_wall_banner_02");

        CustomPiece customPiece = new CustomPiece(
            banner,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog",    Amount = 2, Recover = true },
                    new RequirementConfig { Item = "LinenThread", Amount = 8, Recover = true },
                }
            }
        );
        // Wood effects.
        banner.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = banner.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;
        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Third wall banner, same cost.
    /// </summary>
    public static void AddWallBanner03()
    {
        GameObject banner = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_wall_banner_03");

        CustomPiece customPiece = new CustomPiece(
            banner,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog",    Amount = 2, Recover = true },
                    new RequirementConfig { Item = "LinenThread", Amount = 8, Recover = true },
                }
            }
        );
        // Wood effects.
        banner.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = banner.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;
        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Fourth wall banner, same cost.
    /// </summary>
    public static void AddWallBanner04()
    {
        GameObject banner = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_wall_banner_04");

        CustomPiece customPiece = new CustomPiece(
            banner,
            fixReference: true,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog",    Amount = 2, Recover = true },
                    new RequirementConfig { Item = "LinenThread", Amount = 8, Recover = true },
                }
            }
        );
        // Wood effects.
        banner.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = banner.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;
        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// First rug, costing 10 LinenThread and passing fixReference: false like the stands and book
    /// stacks.
    /// </summary>
    public static void AddRug01()
    {
        GameObject rug = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_rug_01");

        CustomPiece customPiece = new CustomPiece(
            rug,
            fixReference: false,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "LinenThread", Amount = 10, Recover = true },
                }
            }
        );
        // Wood effects, though the rug is cloth, as there is no cloth set among the PieceAssets
        // fields used here.
        rug.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = rug.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;
        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Second rug, same 10 LinenThread cost and fixReference false.
    /// </summary>
    public static void AddRug02()
    {
        GameObject rug = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_rug_02");

        CustomPiece customPiece = new CustomPiece(
            rug,
            fixReference: false,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "LinenThread", Amount = 10, Recover = true },
                }
            }
        );
        // Wood effects.
        rug.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = rug.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;
        PieceManager.Instance.AddPiece(customPiece);
    }

    /// <summary>
    /// Third rug and the last method LoadPieces passes to TryAddPiece, so it is the final piece
    /// registered.
    /// </summary>
    public static void AddRug03()
    {
        GameObject rug = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_rug_03");

        CustomPiece customPiece = new CustomPiece(
            rug,
            fixReference: false,
            new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Decor",
                Usage = new[] { PieceUsages.Decor },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "LinenThread", Amount = 10, Recover = true },
                }
            }
        );
        // Wood effects, then AddPiece; nothing runs after this in the registration order.
        rug.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
        var wnt = rug.GetComponent<WearNTear>();
        wnt.m_destroyedEffect = PieceAssets.breakWood;
        wnt.m_hitEffect = PieceAssets.hitWood;
        PieceManager.Instance.AddPiece(customPiece);
    }

}
