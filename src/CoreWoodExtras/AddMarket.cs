/*
 * Registers the market build pieces with Jotunn: five stalls, twenty single-item crates, nine seed
 * sacks and eight cooked-meat trays, all built with the hammer near a workbench under the
 * CoreWood-Market category. LoadPieces is the entry point; it calls PieceAssets.Init and then
 * hands each registration method to CoreWoodPlugin.TryAddPiece. Every registration method follows
 * the same path: it loads a prefab from the CoreWoodPlugin.cwextras_new asset bundle, wraps it in
 * a CustomPiece with its build cost, overwrites its place, hit and destroy effects with the shared
 * PieceAssets ones, and adds it to PieceManager. The storage pieces then register a one-item
 * whitelist with RestrictContainers, keyed by their Container's m_name, and only the crates also
 * pass through CoreWoodPlugin.PrepareContainer before that.
 */
using System.Collections.Generic;
using BepInEx;
using HarmonyLib;
using UnityEngine;
using Jotunn;
using Jotunn.Utils;
using CoreWoodExtras.Containers;
using Logger = Jotunn.Logger;
using Jotunn.Managers;
using Jotunn.Configs;
using Jotunn.Entities;


namespace CoreWoodExtras
{
    /// <summary>
    /// Has no fields and no instance state; every member is static and writes its settings straight
    /// onto prefabs loaded from CoreWoodPlugin.cwextras_new, so that bundle must be loaded before
    /// any method here runs.
    /// </summary>
    internal class AddMarket
    {
        /// <summary>
        /// Drives the whole file: it runs PieceAssets.Init once and then registers 42 pieces in
        /// four groups, stalls, crates, seed sacks and trays, in the order listed here rather than
        /// the order the methods are declared below. A new piece needs both its own method and a
        /// line in this list, because nothing else in this class calls the registration methods.
        /// </summary>
        public static void LoadPieces()
        {
            // Must stay first: every registration method reads PieceAssets.buildWood, breakWood
            // and hitWood, so whatever Init prepares has to be in place before the first
            // TryAddPiece call reaches one of them.
            PieceAssets.Init();
            //Food Stall
            CoreWoodPlugin.TryAddPiece(AddCoreWoodMarketStallMeat);
            // Each registration is passed as a method group rather than called here, so its body
            // runs only when CoreWoodPlugin.TryAddPiece invokes that delegate.
            CoreWoodPlugin.TryAddPiece(AddCoreWoodMarketStallFish);
            CoreWoodPlugin.TryAddPiece(AddCoreWoodMarketStallVeg);
            CoreWoodPlugin.TryAddPiece(AddCoreWoodMarketStallSeeds);
            CoreWoodPlugin.TryAddPiece(AddCoreWoodMarketStallHotFood);
            //Food Crates
            CoreWoodPlugin.TryAddPiece(AddCrateAskvinMeat);
            // The crate group, begun on the line above, holds twenty crates: eight meats, six
            // fish, three berries and three root vegetables, and each crate is restricted to the
            // same item it costs to build.
            CoreWoodPlugin.TryAddPiece(AddCrateBoarMeat);
            CoreWoodPlugin.TryAddPiece(AddCrateChickenMeat);
            CoreWoodPlugin.TryAddPiece(AddCrateDeerMeat);
            CoreWoodPlugin.TryAddPiece(AddCrateHareMeat);
            CoreWoodPlugin.TryAddPiece(AddCrateLoxMeat);
            CoreWoodPlugin.TryAddPiece(AddCrateVoltureMeat);
            CoreWoodPlugin.TryAddPiece(AddCrateWolfMeat);
            CoreWoodPlugin.TryAddPiece(AddCrateAnglerFish);
            CoreWoodPlugin.TryAddPiece(AddCrateHerringFish);
            CoreWoodPlugin.TryAddPiece(AddCratePerchFish);
            CoreWoodPlugin.TryAddPiece(AddCrateSerpentFlesh);
            CoreWoodPlugin.TryAddPiece(AddCrateTrollFish);
            CoreWoodPlugin.TryAddPiece(AddCrateTunaFish);
            CoreWoodPlugin.TryAddPiece(AddCrateBlueberries);
            CoreWoodPlugin.TryAddPiece(AddCrateCloudberry);
            CoreWoodPlugin.TryAddPiece(AddCrateRaspberry);
            CoreWoodPlugin.TryAddPiece(AddCrateCarrot);
            CoreWoodPlugin.TryAddPiece(AddCrateOnion);
            CoreWoodPlugin.TryAddPiece(AddCrateTurnip);
            // The nine seed sacks close this group; unlike the crates above, their methods set a
            // restriction without first passing the prefab to CoreWoodPlugin.PrepareContainer.
            CoreWoodPlugin.TryAddPiece(AddSackBeechSeeds);
            CoreWoodPlugin.TryAddPiece(AddSackBirchSeeds);
            CoreWoodPlugin.TryAddPiece(AddSackOakSeeds);
            CoreWoodPlugin.TryAddPiece(AddSackPineSeeds);
            CoreWoodPlugin.TryAddPiece(AddSackCarrotSeeds);
            CoreWoodPlugin.TryAddPiece(AddSackOnionSeeds);
            CoreWoodPlugin.TryAddPiece(AddSackTurnipSeeds);
            CoreWoodPlugin.TryAddPiece(AddSackAncientSeeds);
            CoreWoodPlugin.TryAddPiece(AddSackMysticalSeeds);
            //Food Trays
            CoreWoodPlugin.TryAddPiece(AddAsksvinMeatTray);
            // The tray group, begun on the line above, registers eight cooked-meat trays; like the
            // sacks they get a restriction but no PrepareContainer call, and each costs Iron
            // instead of Wood or LinenThread.
            CoreWoodPlugin.TryAddPiece(AddBoarMeatTray);
            CoreWoodPlugin.TryAddPiece(AddChickenMeatTray);
            CoreWoodPlugin.TryAddPiece(AddDeerMeatTray);
            CoreWoodPlugin.TryAddPiece(AddLoxMeatTray);
            CoreWoodPlugin.TryAddPiece(AddSerpentMeatTray);
            CoreWoodPlugin.TryAddPiece(AddVoltureMeatTray);
            CoreWoodPlugin.TryAddPiece(AddWolfMeatTray);
        }

        /// <summary>
        /// Registers the meat stall as a Building piece; it reads no Container and sets no item
        /// restriction, which is what separates the five stalls from the storage pieces. Cost from
        /// the config: 8 RoundLog + 6 LinenThread + 4 FreezeGland = 18 items, and because every
        /// line sets Recover = true, all 18 are handed back when the stall is deconstructed.
        /// </summary>
        public static void AddCoreWoodMarketStallMeat()
        {
            // The string must match an asset in the bundle exactly; LoadAsset returns null for an
            // unknown name, and the component lookups below would then fail on a null reference.
            var market_stall_meat = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_market_stall_meat");
            // The true argument asks Jotunn to resolve mock references inside the prefab; all five
            // stalls pass true, while every crate, sack and tray passes false. The config puts the
            // stall in the hammer's CoreWood-Market tab and requires a workbench in range to build
            // it.
            var CoreWood_market_stall_meat = new CustomPiece(market_stall_meat, true, new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Market",
                Usage = new[] { PieceUsages.Building },
                
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 8, Recover = true },
                    new RequirementConfig { Item = "LinenThread", Amount = 6, Recover = true },
                    new RequirementConfig { Item = "FreezeGland", Amount = 4, Recover = true },
                }
            });

            // Effects are written on the prefab after the CustomPiece wraps it and before
            // AddPiece, so the registered piece already carries them; the prefab must have a Piece
            // component, or GetComponent returns null and this assignment throws.
            market_stall_meat.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
            // WearNTear is the component that takes damage; swapping its hit and destroyed effects
            // for the PieceAssets ones gives this stall the same effects as every other piece
            // registered in this file.
            var wnt = market_stall_meat.GetComponent<WearNTear>();
            wnt.m_destroyedEffect = PieceAssets.breakWood;
            wnt.m_hitEffect = PieceAssets.hitWood;

            // Adding comes last, so an exception in any earlier line keeps this stall out of
            // PieceManager.
            PieceManager.Instance.AddPiece(CoreWood_market_stall_meat);
        }

        /// <summary>
        /// Fish stall; it matches the meat stall in every setting, including the 8 RoundLog, 6
        /// LinenThread and 4 FreezeGland cost, and differs only in the bundle asset it loads.
        /// </summary>
        public static void AddCoreWoodMarketStallFish()
        {
            // This asset name is the only value in the method that distinguishes the fish stall
            // from the meat stall.
            var market_stall_fish = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_market_stall_fish");
            // True again, as for every stall, so Jotunn resolves mock references in this prefab
            // too.
            var CoreWood_market_stall_fish = new CustomPiece(market_stall_fish, true, new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Market",
                Usage = new[] { PieceUsages.Building },
                
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 8, Recover = true },
                    new RequirementConfig { Item = "LinenThread", Amount = 6, Recover = true },
                    new RequirementConfig { Item = "FreezeGland", Amount = 4, Recover = true },
                }
            });

            // Same effect wiring as the meat stall; a prefab missing Piece or WearNTear would
            // throw here, before AddPiece is reached.
            market_stall_fish.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
            var wnt = market_stall_fish.GetComponent<WearNTear>();
            wnt.m_destroyedEffect = PieceAssets.breakWood;
            wnt.m_hitEffect = PieceAssets.hitWood;

            // No restriction call follows, as with every stall; the piece is finished once it is
            // added.
            PieceManager.Instance.AddPiece(CoreWood_market_stall_fish);
        }

        /// <summary>
        /// Vegetable stall, the cheapest of the stalls: it needs only 8 RoundLog and 6 LinenThread,
        /// 14 items in all, and has no FreezeGland line.
        /// </summary>
        public static void AddCoreWoodMarketStallVeg()
        {
            // A typo in this asset name shows up as a null prefab at run time rather than as a
            // compile error.
            var market_stall_veg = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_market_stall_veg");
            // Two requirement lines instead of three; each still has Recover = true, so removing
            // the stall returns all 14 items.
            var CoreWood_market_stall_veg = new CustomPiece(market_stall_veg, true, new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Market",
                Usage = new[] { PieceUsages.Building },
                
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 8, Recover = true },
                    new RequirementConfig { Item = "LinenThread", Amount = 6, Recover = true },
                }
            });

            // Whatever PieceAssets.buildWood holds when this line runs becomes the stall's place
            // effect, which is why Init has to run first in LoadPieces.
            market_stall_veg.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
            var wnt = market_stall_veg.GetComponent<WearNTear>();
            wnt.m_destroyedEffect = PieceAssets.breakWood;
            wnt.m_hitEffect = PieceAssets.hitWood;

            // Registered with no container step, like the other stalls.
            PieceManager.Instance.AddPiece(CoreWood_market_stall_veg);
        }

        /// <summary>
        /// Seed stall; it has the same two-line cost as the vegetable stall, 8 RoundLog and 6
        /// LinenThread, and is likewise a Building piece with no item whitelist.
        /// </summary>
        public static void AddCoreWoodMarketStallSeeds()
        {
            // The seed stall is a separate asset from the nine seed sacks registered later, and
            // only the sacks get a restriction.
            var market_stall_seeds = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_market_stall_seeds");
            var CoreWood_market_stall_seeds = new CustomPiece(market_stall_seeds, true, new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Market",
                Usage = new[] { PieceUsages.Building },
               
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 8, Recover = true },
                    new RequirementConfig { Item = "LinenThread", Amount = 6, Recover = true },
                }
            });

            // The shared effects are applied the same way here as on the other four stalls.
            market_stall_seeds.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
            var wnt = market_stall_seeds.GetComponent<WearNTear>();
            wnt.m_destroyedEffect = PieceAssets.breakWood;
            wnt.m_hitEffect = PieceAssets.hitWood;

            PieceManager.Instance.AddPiece(CoreWood_market_stall_seeds);
        }

        /// <summary>
        /// Hot food stall, the most expensive piece in the file by item count: 8 RoundLog + 6
        /// LinenThread + 4 Iron + 4 SurtlingCore = 22 items, all returned on removal because every
        /// line sets Recover. It is still a Building piece with no container restriction.
        /// </summary>
        public static void AddCoreWoodMarketStallHotFood()
        {
            var market_stall_hot_food = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_market_stall_hot_food");
            // Four requirement lines; the workbench, hammer table and category match the other
            // stalls, so the extra Iron and SurtlingCore are the only change in how it is built.
            var CoreWood_market_stall_hot_food = new CustomPiece(market_stall_hot_food, true, new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Market",
                Usage = new[] { PieceUsages.Building },
                
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 8, Recover = true },
                    new RequirementConfig { Item = "LinenThread", Amount = 6, Recover = true },
                    new RequirementConfig { Item = "Iron", Amount = 4, Recover = true },
                    new RequirementConfig { Item = "SurtlingCore", Amount = 4, Recover = true },
                }
            });

            // The wood place, hit and break effects are applied here as well, even though part of
            // the cost is Iron.
            market_stall_hot_food.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
            var wnt = market_stall_hot_food.GetComponent<WearNTear>();
            wnt.m_destroyedEffect = PieceAssets.breakWood;
            wnt.m_hitEffect = PieceAssets.hitWood;

            PieceManager.Instance.AddPiece(CoreWood_market_stall_hot_food);
        }


        /// <summary>
        /// Registers a crate restricted to LoxMeat. The same item name is both the second build
        /// requirement and the single whitelist entry, so the crate costs 2 Wood + 1 LoxMeat = 3
        /// items, all recovered on removal, and is then limited to that item.
        /// </summary>
        public static void AddCrateLoxMeat()
        {
            // Each crate loads its own bundle asset; a wrong name leaves this method unable to
            // reach AddPiece.
            var crate_lox_meat = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_crate_lox_meat");
            // False, unlike the stalls, so Jotunn does not resolve mock references in this prefab;
            // the config marks the crate as Storage.
            var coreWood_crate_lox_meat = new CustomPiece(crate_lox_meat, false, new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Market",
                Usage = new[] { PieceUsages.Storage },
                Requirements = new[]
                {
                    new RequirementConfig {Item = "Wood", Amount = 2, Recover = true},
                    new RequirementConfig {Item = "LoxMeat", Amount = 1, Recover = true},
                }
            });

            // The effects go onto the prefab before registration, exactly as for the stalls.
            crate_lox_meat.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
            var piece_crate_lox_meat = crate_lox_meat.GetComponent<WearNTear>();
            piece_crate_lox_meat.m_destroyedEffect = PieceAssets.breakWood;
            piece_crate_lox_meat.m_hitEffect = PieceAssets.hitWood;

            // The crate is added first; PrepareContainer and SetRestriction then work from the
            // prefab object, not from the CustomPiece.
            PieceManager.Instance.AddPiece(coreWood_crate_lox_meat);

            // Only the twenty crates call PrepareContainer, and they pass it the prefab itself;
            // the sacks and trays skip this step.
            CoreWoodPlugin.PrepareContainer(crate_lox_meat);
            // The key is the Container's m_name read from the prefab, not the asset name, and the
            // set holds one item name. If the prefab had no Container, GetComponent would return
            // null and reading m_name would throw after the piece had already been added.
            RestrictContainers.SetRestriction(crate_lox_meat.GetComponent<Container>().m_name, new HashSet<string> { "LoxMeat" });
        }


        /// <summary>
        /// ChickenMeat crate; it follows the lox crate step for step: 2 Wood plus 1 ChickenMeat to
        /// build, then registration, PrepareContainer and a one-item restriction.
        /// </summary>
        public static void AddCrateChickenMeat()
        {
            var crate_chicken_meat = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_crate_chicken_meat");
            var coreWood_crate_chicken_meat = new CustomPiece(crate_chicken_meat, false, new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Market",
                Usage = new[] { PieceUsages.Storage },
                Requirements = new[]
                {
                    new RequirementConfig {Item = "Wood", Amount = 2, Recover = true},
                    new RequirementConfig {Item = "ChickenMeat", Amount = 1, Recover = true},
                }
            });

            crate_chicken_meat.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
            var piece_crate_chicken_meat = crate_chicken_meat.GetComponent<WearNTear>();
            piece_crate_chicken_meat.m_destroyedEffect = PieceAssets.breakWood;
            piece_crate_chicken_meat.m_hitEffect = PieceAssets.hitWood;

            PieceManager.Instance.AddPiece(coreWood_crate_chicken_meat);

            CoreWoodPlugin.PrepareContainer(crate_chicken_meat);
            // The whitelist string and the requirement string are separate literals, so changing
            // one does not change the other; both read ChickenMeat here.
            RestrictContainers.SetRestriction(crate_chicken_meat.GetComponent<Container>().m_name, new HashSet<string> { "ChickenMeat" });
        }

        /// <summary>
        /// DeerMeat crate, 3 items to build: 2 Wood and 1 DeerMeat, each recovered on removal.
        /// </summary>
        public static void AddCrateDeerMeat()
        {
            var crate_deer_meat = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_crate_deer_meat");
            var coreWood_crate_deer_meat = new CustomPiece(crate_deer_meat, false, new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Market",
                Usage = new[] { PieceUsages.Storage },
                Requirements = new[]
                {
                    new RequirementConfig {Item = "Wood", Amount = 2, Recover = true},
                    new RequirementConfig {Item = "DeerMeat", Amount = 1, Recover = true},
                }
            });

            crate_deer_meat.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
            var piece_crate_deer_meat = crate_deer_meat.GetComponent<WearNTear>();
            piece_crate_deer_meat.m_destroyedEffect = PieceAssets.breakWood;
            piece_crate_deer_meat.m_hitEffect = PieceAssets.hitWood;

            PieceManager.Instance.AddPiece(coreWood_crate_deer_meat);

            // PrepareContainer runs before SetRestriction, the same order every crate uses.
            CoreWoodPlugin.PrepareContainer(crate_deer_meat);
            // Restricts this crate's Container name to the single item DeerMeat.
            RestrictContainers.SetRestriction(crate_deer_meat.GetComponent<Container>().m_name, new HashSet<string> { "DeerMeat" });
        }

        /// <summary>
        /// HareMeat crate; it has the same shape as the other crates and whitelists the HareMeat
        /// item it costs.
        /// </summary>
        public static void AddCrateHareMeat()
        {
            var crate_hare_meat = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_crate_hare_meat");
            var coreWood_crate_hare_meat = new CustomPiece(crate_hare_meat, false, new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Market",
                Usage = new[] { PieceUsages.Storage },
                Requirements = new[]
                {
                    new RequirementConfig {Item = "Wood", Amount = 2, Recover = true},
                    new RequirementConfig {Item = "HareMeat", Amount = 1, Recover = true},
                }
            });

            crate_hare_meat.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
            var piece_crate_hare_meat = crate_hare_meat.GetComponent<WearNTear>();
            piece_crate_hare_meat.m_destroyedEffect = PieceAssets.breakWood;
            piece_crate_hare_meat.m_hitEffect = PieceAssets.hitWood;

            PieceManager.Instance.AddPiece(coreWood_crate_hare_meat);

            CoreWoodPlugin.PrepareContainer(crate_hare_meat);
            // The restriction key comes from the prefab's Container, so it follows whatever m_name
            // the asset carries.
            RestrictContainers.SetRestriction(crate_hare_meat.GetComponent<Container>().m_name, new HashSet<string> { "HareMeat" });
        }

        /// <summary>
        /// VoltureMeat crate: 2 Wood + 1 VoltureMeat to build, then restricted to VoltureMeat.
        /// </summary>
        public static void AddCrateVoltureMeat()
        {
            // Asset name for the volture crate; it must exist in cwextras_new.
            var crate_volture_meat = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_crate_volture_meat");
            var coreWood_crate_volture_meat = new CustomPiece(crate_volture_meat, false, new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Market",
                Usage = new[] { PieceUsages.Storage },
                Requirements = new[]
                {
                    new RequirementConfig {Item = "Wood", Amount = 2, Recover = true},
                    new RequirementConfig {Item = "VoltureMeat", Amount = 1, Recover = true},
                }
            });

            crate_volture_meat.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
            var piece_crate_volture_meat = crate_volture_meat.GetComponent<WearNTear>();
            piece_crate_volture_meat.m_destroyedEffect = PieceAssets.breakWood;
            piece_crate_volture_meat.m_hitEffect = PieceAssets.hitWood;

            PieceManager.Instance.AddPiece(coreWood_crate_volture_meat);

            CoreWoodPlugin.PrepareContainer(crate_volture_meat);
            // A one-element set: VoltureMeat is the only item name passed for this crate.
            RestrictContainers.SetRestriction(crate_volture_meat.GetComponent<Container>().m_name, new HashSet<string> { "VoltureMeat" });
        }
        /// <summary>
        /// WolfMeat crate built from 2 Wood and 1 WolfMeat; as on every crate, both requirement
        /// lines set Recover.
        /// </summary>
        public static void AddCrateWolfMeat()
        {
            var crate_wolf_meat = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_crate_wolf_meat");
            var CoreWood_crate_wolf_meat = new CustomPiece(crate_wolf_meat, false, new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Market",
                Usage = new[] { PieceUsages.Storage },
                Requirements = new[]
                {
                    new RequirementConfig {Item = "Wood", Amount = 2, Recover = true},
                    new RequirementConfig {Item = "WolfMeat", Amount = 1, Recover = true},
                }
            });

            crate_wolf_meat.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
            var piece_crate_wolf_meat = crate_wolf_meat.GetComponent<WearNTear>();
            piece_crate_wolf_meat.m_destroyedEffect = PieceAssets.breakWood;
            piece_crate_wolf_meat.m_hitEffect = PieceAssets.hitWood;

            PieceManager.Instance.AddPiece(CoreWood_crate_wolf_meat);

            CoreWoodPlugin.PrepareContainer(crate_wolf_meat);
            // Registers WolfMeat as the sole entry for this crate's Container name.
            RestrictContainers.SetRestriction(crate_wolf_meat.GetComponent<Container>().m_name, new HashSet<string> { "WolfMeat" });
        }

        /// <summary>
        /// Boar meat crate. Its item string is RawMeat, used for both the cost and the whitelist,
        /// and its asset name ends in _new, so both strings have to stay as written for the bundle
        /// lookup and the item match to work.
        /// </summary>
        public static void AddCrateBoarMeat()
        {
            // The _new suffix is part of the bundle asset name; dropping it would make LoadAsset
            // look for a different asset.
            var crate_boar_meat = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_crate_boar_meat_new");
            var CoreWood_crate_boar_meat = new CustomPiece(crate_boar_meat, false, new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Market",
                Usage = new[] { PieceUsages.Storage },
                Requirements = new[]
                {
                    new RequirementConfig {Item = "Wood", Amount = 2, Recover = true},
                    new RequirementConfig {Item = "RawMeat", Amount = 1, Recover = true},
                }
            });

            crate_boar_meat.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
            var piece_crate_boar_meat = crate_boar_meat.GetComponent<WearNTear>();
            piece_crate_boar_meat.m_destroyedEffect = PieceAssets.breakWood;
            piece_crate_boar_meat.m_hitEffect = PieceAssets.hitWood;

            PieceManager.Instance.AddPiece(CoreWood_crate_boar_meat);

            CoreWoodPlugin.PrepareContainer(crate_boar_meat);
            // RawMeat here must match the requirement above for the crate to accept what it costs.
            RestrictContainers.SetRestriction(crate_boar_meat.GetComponent<Container>().m_name, new HashSet<string> { "RawMeat" });
        }

        /// <summary>
        /// AsksvinMeat crate: 2 Wood + 1 AsksvinMeat. Only the asset and item strings reach the
        /// bundle and the game; the method name plays no part in either lookup.
        /// </summary>
        public static void AddCrateAskvinMeat()
        {
            var crate_askvin_meat = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_crate_asksvin_meat");
            var CoreWood_crate_askvin_meat = new CustomPiece(crate_askvin_meat, false, new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Market",
                Usage = new[] { PieceUsages.Storage },
                Requirements = new[]
                {
                    new RequirementConfig {Item = "Wood", Amount = 2, Recover = true},
                    new RequirementConfig {Item = "AsksvinMeat", Amount = 1, Recover = true},
                }
            });

            crate_askvin_meat.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
            var piece_crate_askvin_meat = crate_askvin_meat.GetComponent<WearNTear>();
            piece_crate_askvin_meat.m_destroyedEffect = PieceAssets.breakWood;
            piece_crate_askvin_meat.m_hitEffect = PieceAssets.hitWood;

            PieceManager.Instance.AddPiece(CoreWood_crate_askvin_meat);

            CoreWoodPlugin.PrepareContainer(crate_askvin_meat);
            // The whitelist holds AsksvinMeat, the same string as the second requirement.
            RestrictContainers.SetRestriction(crate_askvin_meat.GetComponent<Container>().m_name, new HashSet<string> { "AsksvinMeat" });
        }

        /// <summary>
        /// Crate for the item Fish9; that string is used as given for both the 1-item cost and the
        /// whitelist.
        /// </summary>
        public static void AddCrateAnglerFish()
        {
            var crate_angler_fish = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_crate_angler_fish");
            var CoreWood_crate_angler_fish = new CustomPiece(crate_angler_fish, false, new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Market",
                Usage = new[] { PieceUsages.Storage },
                Requirements = new[]
                {
                    new RequirementConfig {Item = "Wood", Amount = 2, Recover = true},
                    new RequirementConfig {Item = "Fish9", Amount = 1, Recover = true},
                }
            });

            crate_angler_fish.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
            var piece_crate_angler_fish = crate_angler_fish.GetComponent<WearNTear>();
            piece_crate_angler_fish.m_destroyedEffect = PieceAssets.breakWood;
            piece_crate_angler_fish.m_hitEffect = PieceAssets.hitWood;

            PieceManager.Instance.AddPiece(CoreWood_crate_angler_fish);

            CoreWoodPlugin.PrepareContainer(crate_angler_fish);
            // Restricts the crate to Fish9, the same literal as in its requirement.
            RestrictContainers.SetRestriction(crate_angler_fish.GetComponent<Container>().m_name, new HashSet<string> { "Fish9" });
        }

        /// <summary>
        /// Crate for the item Fish5, built from 2 Wood and 1 Fish5 like the other fish crates.
        /// </summary>
        public static void AddCrateTrollFish()
        {
            var crate_trollfish = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_crate_trollfish");
            var CoreWood_crate_trollfish = new CustomPiece(crate_trollfish, false, new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Market",
                Usage = new[] { PieceUsages.Storage },
                Requirements = new[]
                {
                    new RequirementConfig {Item = "Wood", Amount = 2, Recover = true},
                    new RequirementConfig {Item = "Fish5", Amount = 1, Recover = true},
                }
            });

            crate_trollfish.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
            var piece_crate_trollfish = crate_trollfish.GetComponent<WearNTear>();
            piece_crate_trollfish.m_destroyedEffect = PieceAssets.breakWood;
            piece_crate_trollfish.m_hitEffect = PieceAssets.hitWood;

            PieceManager.Instance.AddPiece(CoreWood_crate_trollfish);

            CoreWoodPlugin.PrepareContainer(crate_trollfish);
            // Fish5 is the only entry in this crate's set.
            RestrictContainers.SetRestriction(crate_trollfish.GetComponent<Container>().m_name, new HashSet<string> { "Fish5" });
        }

        /// <summary>
        /// Crate for the item Fish6: 2 Wood + 1 Fish6 = 3 items, all recovered on removal.
        /// </summary>
        public static void AddCrateHerringFish()
        {
            var crate_herring_fish = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_crate_herring_fish");
            var CoreWood_crate_herring_fish = new CustomPiece(crate_herring_fish, false, new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Market",
                Usage = new[] { PieceUsages.Storage },
                Requirements = new[]
                {
                    new RequirementConfig {Item = "Wood", Amount = 2, Recover = true},
                    new RequirementConfig {Item = "Fish6", Amount = 1, Recover = true},
                }
            });

            crate_herring_fish.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
            var piece_crate_herring_fish = crate_herring_fish.GetComponent<WearNTear>();
            piece_crate_herring_fish.m_destroyedEffect = PieceAssets.breakWood;
            piece_crate_herring_fish.m_hitEffect = PieceAssets.hitWood;

            PieceManager.Instance.AddPiece(CoreWood_crate_herring_fish);

            CoreWoodPlugin.PrepareContainer(crate_herring_fish);
            // Registers Fish6 under this crate's Container name.
            RestrictContainers.SetRestriction(crate_herring_fish.GetComponent<Container>().m_name, new HashSet<string> { "Fish6" });
        }

        /// <summary>
        /// Crate for the item Fish1; it follows the same build, register, prepare and restrict
        /// order as every crate.
        /// </summary>
        public static void AddCratePerchFish()
        {
            var crate_perch_fish = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_crate_perch_fish");
            var CoreWood_crate_perch_fish = new CustomPiece(crate_perch_fish, false, new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Market",
                Usage = new[] { PieceUsages.Storage },
                Requirements = new[]
                {
                    new RequirementConfig {Item = "Wood", Amount = 2, Recover = true},
                    new RequirementConfig {Item = "Fish1", Amount = 1, Recover = true},
                }
            });

            crate_perch_fish.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
            var piece_crate_perch_fish = crate_perch_fish.GetComponent<WearNTear>();
            piece_crate_perch_fish.m_destroyedEffect = PieceAssets.breakWood;
            piece_crate_perch_fish.m_hitEffect = PieceAssets.hitWood;

            PieceManager.Instance.AddPiece(CoreWood_crate_perch_fish);

            CoreWoodPlugin.PrepareContainer(crate_perch_fish);
            // Fish1 here matches the requirement string above.
            RestrictContainers.SetRestriction(crate_perch_fish.GetComponent<Container>().m_name, new HashSet<string> { "Fish1" });
        }

        /// <summary>
        /// Crate for the item Fish3, costing 2 Wood and 1 Fish3.
        /// </summary>
        public static void AddCrateTunaFish()
        {
            var crate_tuna_fish = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_crate_tuna_fish");
            var CoreWood_crate_tuna_fish = new CustomPiece(crate_tuna_fish, false, new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Market",
                Usage = new[] { PieceUsages.Storage },
                Requirements = new[]
                {
                    new RequirementConfig {Item = "Wood", Amount = 2, Recover = true},
                    new RequirementConfig {Item = "Fish3", Amount = 1, Recover = true},
                }
            });

            crate_tuna_fish.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
            var piece_crate_tuna_fish = crate_tuna_fish.GetComponent<WearNTear>();
            piece_crate_tuna_fish.m_destroyedEffect = PieceAssets.breakWood;
            piece_crate_tuna_fish.m_hitEffect = PieceAssets.hitWood;

            PieceManager.Instance.AddPiece(CoreWood_crate_tuna_fish);

            CoreWoodPlugin.PrepareContainer(crate_tuna_fish);
            // One-item restriction to Fish3.
            RestrictContainers.SetRestriction(crate_tuna_fish.GetComponent<Container>().m_name, new HashSet<string> { "Fish3" });
        }

        /// <summary>
        /// Crate for the raw SerpentMeat item; the serpent tray further down uses the separate
        /// SerpentMeatCooked string, so the two pieces get different whitelists.
        /// </summary>
        public static void AddCrateSerpentFlesh()
        {
            var crate_serpent_flesh = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_crate_serpent_flesh");
            var coreWood_crate_serpent_flesh = new CustomPiece(crate_serpent_flesh, false, new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Market",
                Usage = new[] { PieceUsages.Storage },
                Requirements = new[]
                {
                    new RequirementConfig {Item = "Wood", Amount = 2, Recover = true},
                    new RequirementConfig {Item = "SerpentMeat", Amount = 1, Recover = true},
                }
            });

            crate_serpent_flesh.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
            var piece_crate_serpent_flesh = crate_serpent_flesh.GetComponent<WearNTear>();
            piece_crate_serpent_flesh.m_destroyedEffect = PieceAssets.breakWood;
            piece_crate_serpent_flesh.m_hitEffect = PieceAssets.hitWood;

            PieceManager.Instance.AddPiece(coreWood_crate_serpent_flesh);

            CoreWoodPlugin.PrepareContainer(crate_serpent_flesh);
            // SerpentMeat is the only item name allowed for this crate.
            RestrictContainers.SetRestriction(crate_serpent_flesh.GetComponent<Container>().m_name, new HashSet<string> { "SerpentMeat" });
        }

        /// <summary>
        /// Blueberries crate: 2 Wood + 1 Blueberries. The item string is plural while the asset
        /// name is singular; each is checked against its own source, the item name against the
        /// game's items and the asset name against the bundle.
        /// </summary>
        public static void AddCrateBlueberries()
        {
            var crate_blueberry = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_crate_blueberry");
            var CoreWood_crate_blueberry = new CustomPiece(crate_blueberry, false, new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Market",
                Usage = new[] { PieceUsages.Storage },
                Requirements = new[]
                {
                    new RequirementConfig {Item = "Wood", Amount = 2, Recover = true},
                    new RequirementConfig {Item = "Blueberries", Amount = 1, Recover = true},
                }
            });

            crate_blueberry.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
            var piece_crate_blueberry = crate_blueberry.GetComponent<WearNTear>();
            piece_crate_blueberry.m_destroyedEffect = PieceAssets.breakWood;
            piece_crate_blueberry.m_hitEffect = PieceAssets.hitWood;

            PieceManager.Instance.AddPiece(CoreWood_crate_blueberry);
            
            CoreWoodPlugin.PrepareContainer(crate_blueberry);
            // The whitelist repeats the plural Blueberries string used in the requirement.
            RestrictContainers.SetRestriction(crate_blueberry.GetComponent<Container>().m_name, new HashSet<string> { "Blueberries" });
        }

        /// <summary>
        /// Raspberry crate, 3 items to build: 2 Wood and 1 Raspberry.
        /// </summary>
        public static void AddCrateRaspberry()
        {
            var crate_raspberry = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_crate_raspberry");
            var CoreWood_crate_raspberry = new CustomPiece(crate_raspberry, false, new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Market",
                Usage = new[] { PieceUsages.Storage },
                Requirements = new[]
                {
                    new RequirementConfig {Item = "Wood", Amount = 2, Recover = true},
                    new RequirementConfig {Item = "Raspberry", Amount = 1, Recover = true},
                }
            });

            crate_raspberry.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
            var piece_crate_raspberry = crate_raspberry.GetComponent<WearNTear>();
            piece_crate_raspberry.m_destroyedEffect = PieceAssets.breakWood;
            piece_crate_raspberry.m_hitEffect = PieceAssets.hitWood;

            PieceManager.Instance.AddPiece(CoreWood_crate_raspberry);

            CoreWoodPlugin.PrepareContainer(crate_raspberry);
            // Restricts the crate to Raspberry alone.
            RestrictContainers.SetRestriction(crate_raspberry.GetComponent<Container>().m_name, new HashSet<string> { "Raspberry" });
        }

        /// <summary>
        /// Cloudberry crate; same cost pattern and same five steps as the other crates.
        /// </summary>
        public static void AddCrateCloudberry()
        {
            var crate_cloudberry = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_crate_cloudberry");
            var CoreWood_crate_cloudberry = new CustomPiece(crate_cloudberry, false, new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Market",
                Usage = new[] { PieceUsages.Storage },
                Requirements = new[]
                {
                    new RequirementConfig {Item = "Wood", Amount = 2, Recover = true},
                    new RequirementConfig {Item = "Cloudberry", Amount = 1, Recover = true},
                }
            });

            crate_cloudberry.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
            var piece_crate_cloudberry = crate_cloudberry.GetComponent<WearNTear>();
            piece_crate_cloudberry.m_destroyedEffect = PieceAssets.breakWood;
            piece_crate_cloudberry.m_hitEffect = PieceAssets.hitWood;

            PieceManager.Instance.AddPiece(CoreWood_crate_cloudberry);

            CoreWoodPlugin.PrepareContainer(crate_cloudberry);
            // Cloudberry is the single whitelisted item.
            RestrictContainers.SetRestriction(crate_cloudberry.GetComponent<Container>().m_name, new HashSet<string> { "Cloudberry" });
        }

        /// <summary>
        /// Onion crate. It holds Onion, while the onion seed sack further down holds OnionSeeds, so
        /// the distinct strings give each piece its own whitelist.
        /// </summary>
        public static void AddCrateOnion()
        {
            var crate_onion = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_crate_onion");
            var CoreWood_crate_onion = new CustomPiece(crate_onion, false, new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Market",
                Usage = new[] { PieceUsages.Storage },
                Requirements = new[]
                {
                    new RequirementConfig {Item = "Wood", Amount = 2, Recover = true},
                    new RequirementConfig {Item = "Onion", Amount = 1, Recover = true},
                }
            });

            crate_onion.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
            var piece_crate_onion = crate_onion.GetComponent<WearNTear>();
            piece_crate_onion.m_destroyedEffect = PieceAssets.breakWood;
            piece_crate_onion.m_hitEffect = PieceAssets.hitWood;

            PieceManager.Instance.AddPiece(CoreWood_crate_onion);

            CoreWoodPlugin.PrepareContainer(crate_onion);
            // Restricts this crate to Onion.
            RestrictContainers.SetRestriction(crate_onion.GetComponent<Container>().m_name, new HashSet<string> { "Onion" });
        }

        /// <summary>
        /// Turnip crate, built from 2 Wood and 1 Turnip; TurnipSeeds belongs to a separate sack.
        /// </summary>
        public static void AddCrateTurnip()
        {
            var crate_turnip = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_crate_turnip");
            var CoreWood_crate_turnip = new CustomPiece(crate_turnip, false, new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Market",
                Usage = new[] { PieceUsages.Storage },
                Requirements = new[]
                {
                    new RequirementConfig {Item = "Wood", Amount = 2, Recover = true},
                    new RequirementConfig {Item = "Turnip", Amount = 1, Recover = true},
                }
            });

            crate_turnip.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
            var piece_crate_turnip = crate_turnip.GetComponent<WearNTear>();
            piece_crate_turnip.m_destroyedEffect = PieceAssets.breakWood;
            piece_crate_turnip.m_hitEffect = PieceAssets.hitWood;

            PieceManager.Instance.AddPiece(CoreWood_crate_turnip);

            CoreWoodPlugin.PrepareContainer(crate_turnip);
            // Turnip is the only entry for this crate.
            RestrictContainers.SetRestriction(crate_turnip.GetComponent<Container>().m_name, new HashSet<string> { "Turnip" });
        }

        /// <summary>
        /// Carrot crate, the last of the twenty in declaration order; 2 Wood + 1 Carrot, all
        /// recovered on removal.
        /// </summary>
        public static void AddCrateCarrot()
        {
            var crate_carrot = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_crate_carrot");
            var CoreWood_crate_carrot = new CustomPiece(crate_carrot, false, new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Market",
                Usage = new[] { PieceUsages.Storage },
                Requirements = new[]
                {
                    new RequirementConfig {Item = "Wood", Amount = 2, Recover = true},
                    new RequirementConfig {Item = "Carrot", Amount = 1, Recover = true},
                }
            });

            crate_carrot.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
            var piece_crate_carrot = crate_carrot.GetComponent<WearNTear>();
            piece_crate_carrot.m_destroyedEffect = PieceAssets.breakWood;
            piece_crate_carrot.m_hitEffect = PieceAssets.hitWood;

            PieceManager.Instance.AddPiece(CoreWood_crate_carrot);

            CoreWoodPlugin.PrepareContainer(crate_carrot);
            // Restricts this crate to Carrot, separate from the CarrotSeeds sack.
            RestrictContainers.SetRestriction(crate_carrot.GetComponent<Container>().m_name, new HashSet<string> { "Carrot" });
        }

        /// <summary>
        /// Seed sack for Acorn: 2 LinenThread + 1 Acorn = 3 items, using thread where the crates
        /// use Wood. After AddPiece it goes straight to SetRestriction, with no PrepareContainer
        /// call.
        /// </summary>
        public static void AddSackOakSeeds()
        {
            var sack_oak_seeds = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_sack_oak_seeds");
            // False, as for the crates and trays, and marked as Storage.
            var CoreWood_sack_oak_seeds = new CustomPiece(sack_oak_seeds, false, new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Market",
                Usage = new[] { PieceUsages.Storage },
                Requirements = new[]
                {
                    new RequirementConfig {Item = "LinenThread", Amount = 2, Recover = true},
                    new RequirementConfig {Item = "Acorn", Amount = 1, Recover = true},
                }
            });

            sack_oak_seeds.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
            var piece_sack_oak_seeds = sack_oak_seeds.GetComponent<WearNTear>();
            piece_sack_oak_seeds.m_destroyedEffect = PieceAssets.breakWood;
            piece_sack_oak_seeds.m_hitEffect = PieceAssets.hitWood;

            PieceManager.Instance.AddPiece(CoreWood_sack_oak_seeds);

            // Acorn is both the second requirement and the only whitelisted item.
            RestrictContainers.SetRestriction(sack_oak_seeds.GetComponent<Container>().m_name, new HashSet<string> { "Acorn" });
        }

        /// <summary>
        /// Seed sack for BirchSeeds, built from 2 LinenThread and 1 BirchSeeds.
        /// </summary>
        public static void AddSackBirchSeeds()
        {
            var sack_birch_seeds = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_sack_birch_seeds");
            var CoreWood_sack_birch_seeds = new CustomPiece(sack_birch_seeds, false, new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Market",
                Usage = new[] { PieceUsages.Storage },
                Requirements = new[]
                {
                    new RequirementConfig {Item = "LinenThread", Amount = 2, Recover = true},
                    new RequirementConfig {Item = "BirchSeeds", Amount = 1, Recover = true},
                }
            });

            sack_birch_seeds.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
            var piece_sack_birch_seeds = sack_birch_seeds.GetComponent<WearNTear>();
            piece_sack_birch_seeds.m_destroyedEffect = PieceAssets.breakWood;
            piece_sack_birch_seeds.m_hitEffect = PieceAssets.hitWood;

            PieceManager.Instance.AddPiece(CoreWood_sack_birch_seeds);

            // Restriction follows AddPiece directly, as in every sack.
            RestrictContainers.SetRestriction(sack_birch_seeds.GetComponent<Container>().m_name, new HashSet<string> { "BirchSeeds" });
        }

        /// <summary>
        /// Seed sack for BeechSeeds; same cost pattern and step order as the oak sack.
        /// </summary>
        public static void AddSackBeechSeeds()
        {
            var sack_beech_seeds = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_sack_beech_seeds");
            var CoreWood_sack_beech_seeds = new CustomPiece(sack_beech_seeds, false, new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Market",
                Usage = new[] { PieceUsages.Storage },
                Requirements = new[]
                {
                    new RequirementConfig {Item = "LinenThread", Amount = 2, Recover = true},
                    new RequirementConfig {Item = "BeechSeeds", Amount = 1, Recover = true},
                }
            });

            sack_beech_seeds.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
            var piece_sack_beech_seeds = sack_beech_seeds.GetComponent<WearNTear>();
            piece_sack_beech_seeds.m_destroyedEffect = PieceAssets.breakWood;
            piece_sack_beech_seeds.m_hitEffect = PieceAssets.hitWood;

            PieceManager.Instance.AddPiece(CoreWood_sack_beech_seeds);

            // BeechSeeds is the single allowed item.
            RestrictContainers.SetRestriction(sack_beech_seeds.GetComponent<Container>().m_name, new HashSet<string> { "BeechSeeds" });
        }

        /// <summary>
        /// Seed sack for PineCone: 2 LinenThread + 1 PineCone, all returned on removal.
        /// </summary>
        public static void AddSackPineSeeds()
        {
            var sack_pine_seeds = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_sack_pine_seeds");
            var CoreWood_sack_pine_seeds = new CustomPiece(sack_pine_seeds, false, new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Market",
                Usage = new[] { PieceUsages.Storage },
                Requirements = new[]
                {
                    new RequirementConfig {Item = "LinenThread", Amount = 2, Recover = true},
                    new RequirementConfig {Item = "PineCone", Amount = 1, Recover = true},
                }
            });

            sack_pine_seeds.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
            var piece_sack_pine_seeds = sack_pine_seeds.GetComponent<WearNTear>();
            piece_sack_pine_seeds.m_destroyedEffect = PieceAssets.breakWood;
            piece_sack_pine_seeds.m_hitEffect = PieceAssets.hitWood;

            PieceManager.Instance.AddPiece(CoreWood_sack_pine_seeds);

            // PineCone is the whitelist entry, matching the requirement string.
            RestrictContainers.SetRestriction(sack_pine_seeds.GetComponent<Container>().m_name, new HashSet<string> { "PineCone" });
        }

        /// <summary>
        /// Seed sack for CarrotSeeds, separate from the Carrot crate.
        /// </summary>
        public static void AddSackCarrotSeeds()
        {
            var sack_carrot_seeds = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_sack_carrot_seeds");
            var CoreWood_sack_carrot_seeds = new CustomPiece(sack_carrot_seeds, false, new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Market",
                Usage = new[] { PieceUsages.Storage },
                Requirements = new[]
                {
                    new RequirementConfig {Item = "LinenThread", Amount = 2, Recover = true},
                    new RequirementConfig {Item = "CarrotSeeds", Amount = 1, Recover = true},
                }
            });

            sack_carrot_seeds.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
            var piece_sack_carrot_seeds = sack_carrot_seeds.GetComponent<WearNTear>();
            piece_sack_carrot_seeds.m_destroyedEffect = PieceAssets.breakWood;
            piece_sack_carrot_seeds.m_hitEffect = PieceAssets.hitWood;

            PieceManager.Instance.AddPiece(CoreWood_sack_carrot_seeds);

            // Restricts this sack to CarrotSeeds.
            RestrictContainers.SetRestriction(sack_carrot_seeds.GetComponent<Container>().m_name, new HashSet<string> { "CarrotSeeds" });
        }

        /// <summary>
        /// Seed sack for TurnipSeeds, 3 items to build: 2 LinenThread and 1 TurnipSeeds.
        /// </summary>
        public static void AddSackTurnipSeeds()
        {
            var sack_turnip_seeds = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_sack_turnip_seeds");
            var CoreWood_sack_turnip_seeds = new CustomPiece(sack_turnip_seeds, false, new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Market",
                Usage = new[] { PieceUsages.Storage },
                Requirements = new[]
                {
                    new RequirementConfig {Item = "LinenThread", Amount = 2, Recover = true},
                    new RequirementConfig {Item = "TurnipSeeds", Amount = 1, Recover = true},
                }
            });

            sack_turnip_seeds.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
            var piece_sack_turnip_seeds = sack_turnip_seeds.GetComponent<WearNTear>();
            piece_sack_turnip_seeds.m_destroyedEffect = PieceAssets.breakWood;
            piece_sack_turnip_seeds.m_hitEffect = PieceAssets.hitWood;

            PieceManager.Instance.AddPiece(CoreWood_sack_turnip_seeds);

            // TurnipSeeds is the only item name in the set.
            RestrictContainers.SetRestriction(sack_turnip_seeds.GetComponent<Container>().m_name, new HashSet<string> { "TurnipSeeds" });
        }

        /// <summary>
        /// Seed sack for OnionSeeds; the Onion crate has its own separate restriction.
        /// </summary>
        public static void AddSackOnionSeeds()
        {
            var sack_onion_seeds = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_sack_onion_seeds");
            var CoreWood_sack_onion_seeds = new CustomPiece(sack_onion_seeds, false, new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Market",
                Usage = new[] { PieceUsages.Storage },
                Requirements = new[]
                {
                    new RequirementConfig {Item = "LinenThread", Amount = 2, Recover = true},
                    new RequirementConfig {Item = "OnionSeeds", Amount = 1, Recover = true},
                }
            });

            sack_onion_seeds.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
            var piece_sack_onion_seeds = sack_onion_seeds.GetComponent<WearNTear>();
            piece_sack_onion_seeds.m_destroyedEffect = PieceAssets.breakWood;
            piece_sack_onion_seeds.m_hitEffect = PieceAssets.hitWood;

            PieceManager.Instance.AddPiece(CoreWood_sack_onion_seeds);

            // One-item restriction to OnionSeeds.
            RestrictContainers.SetRestriction(sack_onion_seeds.GetComponent<Container>().m_name, new HashSet<string> { "OnionSeeds" });
        }

        /// <summary>
        /// Seed sack for the item mm_mystical_seed, built from 2 LinenThread and 1 of that item.
        /// </summary>
        public static void AddSackMysticalSeeds()
        {
            var sack_mystical_seeds = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_sack_mystical_seeds");
            var CoreWood_sack_mystical_seeds = new CustomPiece(sack_mystical_seeds, false, new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Market",
                Usage = new[] { PieceUsages.Storage },
                Requirements = new[]
                {
                    new RequirementConfig {Item = "LinenThread", Amount = 2, Recover = true},
                    new RequirementConfig {Item = "mm_mystical_seed", Amount = 1, Recover = true},
                }
            });

            sack_mystical_seeds.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
            var piece_sack_mystical_seeds = sack_mystical_seeds.GetComponent<WearNTear>();
            piece_sack_mystical_seeds.m_destroyedEffect = PieceAssets.breakWood;
            piece_sack_mystical_seeds.m_hitEffect = PieceAssets.hitWood;

            PieceManager.Instance.AddPiece(CoreWood_sack_mystical_seeds);

            // The whitelist string mm_mystical_seed matches the requirement above character for
            // character.
            RestrictContainers.SetRestriction(sack_mystical_seeds.GetComponent<Container>().m_name, new HashSet<string> { "mm_mystical_seed" });
        }

        /// <summary>
        /// Seed sack for AncientSeed, the last sack in declaration order; same 2 LinenThread + 1
        /// item cost.
        /// </summary>
        public static void AddSackAncientSeeds()
        {
            var sack_ancient_seeds = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_sack_ancient_seeds");
            var CoreWood_sack_ancient_seeds = new CustomPiece(sack_ancient_seeds, false, new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Market",
                Usage = new[] { PieceUsages.Storage },
                Requirements = new[]
                {
                    new RequirementConfig {Item = "LinenThread", Amount = 2, Recover = true},
                    new RequirementConfig {Item = "AncientSeed", Amount = 1, Recover = true},
                }
            });

            sack_ancient_seeds.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
            var piece_sack_ancient_seeds = sack_ancient_seeds.GetComponent<WearNTear>();
            piece_sack_ancient_seeds.m_destroyedEffect = PieceAssets.breakWood;
            piece_sack_ancient_seeds.m_hitEffect = PieceAssets.hitWood;

            PieceManager.Instance.AddPiece(CoreWood_sack_ancient_seeds);

            // Restricts this sack to AncientSeed.
            RestrictContainers.SetRestriction(sack_ancient_seeds.GetComponent<Container>().m_name, new HashSet<string> { "AncientSeed" });
        }

        /// <summary>
        /// Tray for CookedAsksvinMeat, built from 1 Iron + 1 CookedAsksvinMeat = 2 items, which
        /// makes the trays the cheapest pieces in the file by count. Despite the Iron cost it keeps
        /// the shared wood effects, and like the sacks it is restricted without a PrepareContainer
        /// call.
        /// </summary>
        public static void AddAsksvinMeatTray()
        {
            var tray_asksvin = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_tray_asksvin");
            // False and Storage, the same as the crates and sacks.
            var CoreWood_tray_asksvin = new CustomPiece(tray_asksvin, false, new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Market",
                Usage = new[] { PieceUsages.Storage },
                Requirements = new[]
                {
                    new RequirementConfig {Item = "Iron", Amount = 1, Recover = true},
                    new RequirementConfig {Item = "CookedAsksvinMeat", Amount = 1, Recover = true},
                }
            });

            tray_asksvin.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
            var piece_tray_asksvin = tray_asksvin.GetComponent<WearNTear>();
            piece_tray_asksvin.m_destroyedEffect = PieceAssets.breakWood;
            piece_tray_asksvin.m_hitEffect = PieceAssets.hitWood;

            PieceManager.Instance.AddPiece(CoreWood_tray_asksvin);
            // The restriction comes straight after AddPiece, the same order all eight trays use.
            RestrictContainers.SetRestriction(tray_asksvin.GetComponent<Container>().m_name, new HashSet<string> { "CookedAsksvinMeat" });
        }

        /// <summary>
        /// Tray for CookedMeat: 1 Iron and 1 CookedMeat, both recovered on removal.
        /// </summary>
        public static void AddBoarMeatTray()
        {
            var tray_boar = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_tray_boar");
            var CoreWood_tray_boar = new CustomPiece(tray_boar, false, new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Market",
                Usage = new[] { PieceUsages.Storage },
                Requirements = new[]
                {
                    new RequirementConfig {Item = "Iron", Amount = 1, Recover = true},
                    new RequirementConfig {Item = "CookedMeat", Amount = 1, Recover = true},
                }
            });
            
            tray_boar.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
            var piece_tray_boar = tray_boar.GetComponent<WearNTear>();
            piece_tray_boar.m_destroyedEffect = PieceAssets.breakWood;
            piece_tray_boar.m_hitEffect = PieceAssets.hitWood;

            PieceManager.Instance.AddPiece(CoreWood_tray_boar);
            // CookedMeat is the single allowed item.
            RestrictContainers.SetRestriction(tray_boar.GetComponent<Container>().m_name, new HashSet<string> { "CookedMeat" });
        }

        /// <summary>
        /// Tray for CookedLoxMeat; same cost shape and step order as the other trays.
        /// </summary>
        public static void AddLoxMeatTray()
        {
            var tray_lox = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_tray_lox");
            var CoreWood_tray_lox = new CustomPiece(tray_lox, false, new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Market",
                Usage = new[] { PieceUsages.Storage },
                Requirements = new[]
                {
                    new RequirementConfig {Item = "Iron", Amount = 1, Recover = true},
                    new RequirementConfig {Item = "CookedLoxMeat", Amount = 1, Recover = true},
                }
            });

            tray_lox.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
            var piece_tray_lox = tray_lox.GetComponent<WearNTear>();
            piece_tray_lox.m_destroyedEffect = PieceAssets.breakWood;
            piece_tray_lox.m_hitEffect = PieceAssets.hitWood;

            PieceManager.Instance.AddPiece(CoreWood_tray_lox);
            // Restricts this tray to CookedLoxMeat.
            RestrictContainers.SetRestriction(tray_lox.GetComponent<Container>().m_name, new HashSet<string> { "CookedLoxMeat" });
        }

        /// <summary>
        /// Tray for CookedWolfMeat, costing 1 Iron plus 1 CookedWolfMeat.
        /// </summary>
        public static void AddWolfMeatTray()
        {
            var tray_wolf = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_tray_wolf");
            var CoreWood_tray_wolf = new CustomPiece(tray_wolf, false, new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Market",
                Usage = new[] { PieceUsages.Storage },
                Requirements = new[]
                {
                    new RequirementConfig {Item = "Iron", Amount = 1, Recover = true},
                    new RequirementConfig {Item = "CookedWolfMeat", Amount = 1, Recover = true},
                }
            });

            tray_wolf.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
            var piece_tray_wolf = tray_wolf.GetComponent<WearNTear>();
            piece_tray_wolf.m_destroyedEffect = PieceAssets.breakWood;
            piece_tray_wolf.m_hitEffect = PieceAssets.hitWood;

            PieceManager.Instance.AddPiece(CoreWood_tray_wolf);
            // CookedWolfMeat is the only whitelist entry.
            RestrictContainers.SetRestriction(tray_wolf.GetComponent<Container>().m_name, new HashSet<string> { "CookedWolfMeat" });
        }

        /// <summary>
        /// Tray for CookedDeerMeat: 2 items to build, both returned on removal.
        /// </summary>
        public static void AddDeerMeatTray()
        {
            var tray_deer = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_tray_deer");
            var CoreWood_tray_deer = new CustomPiece(tray_deer, false, new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Market",
                Usage = new[] { PieceUsages.Storage },
                Requirements = new[]
                {
                    new RequirementConfig {Item = "Iron", Amount = 1, Recover = true},
                    new RequirementConfig {Item = "CookedDeerMeat", Amount = 1, Recover = true},
                }
            });

            tray_deer.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
            var piece_tray_deer = tray_deer.GetComponent<WearNTear>();
            piece_tray_deer.m_destroyedEffect = PieceAssets.breakWood;
            piece_tray_deer.m_hitEffect = PieceAssets.hitWood;

            PieceManager.Instance.AddPiece(CoreWood_tray_deer);
            // One-item restriction to CookedDeerMeat.
            RestrictContainers.SetRestriction(tray_deer.GetComponent<Container>().m_name, new HashSet<string> { "CookedDeerMeat" });
        }

        /// <summary>
        /// Tray for CookedChickenMeat; it follows the same load, wrap, effects, add and restrict
        /// order.
        /// </summary>
        public static void AddChickenMeatTray()
        {
            var tray_chicken = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_tray_chicken");
            var CoreWood_tray_chicken = new CustomPiece(tray_chicken, false, new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Market",
                Usage = new[] { PieceUsages.Storage },
                Requirements = new[]
                {
                    new RequirementConfig {Item = "Iron", Amount = 1, Recover = true},
                    new RequirementConfig {Item = "CookedChickenMeat", Amount = 1, Recover = true},
                }
            });

            tray_chicken.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
            var piece_tray_chicken = tray_chicken.GetComponent<WearNTear>();
            piece_tray_chicken.m_destroyedEffect = PieceAssets.breakWood;
            piece_tray_chicken.m_hitEffect = PieceAssets.hitWood;

            PieceManager.Instance.AddPiece(CoreWood_tray_chicken);
            // CookedChickenMeat matches the requirement string above.
            RestrictContainers.SetRestriction(tray_chicken.GetComponent<Container>().m_name, new HashSet<string> { "CookedChickenMeat" });
        }

        /// <summary>
        /// Tray for CookedVoltureMeat, built from 1 Iron and 1 CookedVoltureMeat.
        /// </summary>
        public static void AddVoltureMeatTray()
        {
            var tray_volture = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_tray_volture");
            var CoreWood_tray_volture = new CustomPiece(tray_volture, false, new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Market",
                Usage = new[] { PieceUsages.Storage },
                Requirements = new[]
                {
                    new RequirementConfig {Item = "Iron", Amount = 1, Recover = true},
                    new RequirementConfig {Item = "CookedVoltureMeat", Amount = 1, Recover = true},
                }
            });

            tray_volture.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
            var piece_tray_volture = tray_volture.GetComponent<WearNTear>();
            piece_tray_volture.m_destroyedEffect = PieceAssets.breakWood;
            piece_tray_volture.m_hitEffect = PieceAssets.hitWood;

            PieceManager.Instance.AddPiece(CoreWood_tray_volture);
            // Restricts this tray to CookedVoltureMeat.
            RestrictContainers.SetRestriction(tray_volture.GetComponent<Container>().m_name, new HashSet<string> { "CookedVoltureMeat" });
        }

        /// <summary>
        /// Tray for SerpentMeatCooked, the last piece in the file; its item name puts Cooked at the
        /// end, unlike the other tray items, and it is used exactly as written.
        /// </summary>
        public static void AddSerpentMeatTray()
        {
            var tray_serpent = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_tray_serpent");
            var CoreWood_tray_serpent = new CustomPiece(tray_serpent, false, new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Market",
                Usage = new[] { PieceUsages.Storage },
                Requirements = new[]
                {
                    new RequirementConfig {Item = "Iron", Amount = 1, Recover = true},
                    new RequirementConfig {Item = "SerpentMeatCooked", Amount = 1, Recover = true},
                }
            });

            tray_serpent.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
            var piece_tray_serpent = tray_serpent.GetComponent<WearNTear>();
            piece_tray_serpent.m_destroyedEffect = PieceAssets.breakWood;
            piece_tray_serpent.m_hitEffect = PieceAssets.hitWood;

            PieceManager.Instance.AddPiece(CoreWood_tray_serpent);
            // SerpentMeatCooked is both the cost item and the sole whitelisted item, separate from
            // the raw SerpentMeat crate.
            RestrictContainers.SetRestriction(tray_serpent.GetComponent<Container>().m_name, new HashSet<string> { "SerpentMeatCooked" });
        }
    }
}
