/*
 * Registers the mod's extra wooden building pieces with Jotunn's piece system. LoadPieces calls
 * PieceAssets.Init first, then passes each Add method to TryAddPiece in a fixed sequence. Each Add
 * method loads one prefab by name from a bundle field on CoreWoodPlugin and wraps it in a
 * CustomPiece. That config sets the hammer table, crafting station, category, usage tags and
 * refundable costs. The method then writes the shared place, hit and destroy effects, plus door
 * open and close effects on opening pieces, onto the prefab's components before handing the piece
 * to PieceManager. The static effect values and the bundle fields are the only state these methods
 * share, and none of them returns a value.
 */
using BepInEx;
using HarmonyLib;
using Jotunn.Configs;
using Jotunn.Entities;
using Jotunn.Managers;
using System.Security;
using System.Security.Permissions;
using UnityEngine;
using static CoreWoodExtras.PieceAssets;
using Jotunn.Utils;
using static CoreWoodExtras.CoreWoodPlugin;

namespace CoreWoodExtras
{
    /// <summary>
    /// Holds LoadPieces and one static registration method per piece, with no fields of its own, so
    /// everything the methods read lives in CoreWoodPlugin and PieceAssets through the static
    /// imports above. LoadPieces must run only once the bundle fields on CoreWoodPlugin hold loaded
    /// bundles, because every Add method calls LoadAsset on one of them and then at once passes the
    /// result to CustomPiece and calls GetComponent on it. The effect values buildWood, breakWood,
    /// hitWood, breakGlass, doorOpen and doorClose must be set before any Add method runs, which is
    /// why Init is called first.
    /// </summary>
    internal class AddBuilding
    {
        // Pieces
        public static void LoadPieces()
        {
            //Need to load furst
            PieceAssets.Init();

            //Added pieces in here
            TryAddPiece(AddStakeWall);
            // Each registration is passed as a method group, so TryAddPiece receives a delegate
            // and decides when the method runs; pieces are therefore handed over in exactly the
            // order of this list, stakes and palisades first and the angled logs last. An Add
            // method below that is not listed here never runs from LoadPieces, so a new piece
            // needs both its method and an entry in this sequence.
            TryAddPiece(AddSharpStakes01);
            TryAddPiece(AddSharpStakes02);
            TryAddPiece(AddSharpStakes03);
            TryAddPiece(AddSharpStakes04);
            TryAddPiece(AddCoreWoodPalisade);
            TryAddPiece(AddCoreWoodPalisadeTall);
            // Floor pieces follow, seven entries from the 2x2 decking through the 4x4 planks, each
            // tagged with the Floor usage.
            TryAddPiece(AddCoreWoodDecking2m);
            TryAddPiece(AddCoreWoodDecking);
            TryAddPiece(AddCoreWoodFloorHalf);
            TryAddPiece(AddCoreWoodFloor);
            TryAddPiece(AddCoreWoodFloor4m);
            TryAddPiece(AddCoreWoodPlanks);
            TryAddPiece(AddCoreWoodPlanks4m);
            // The four paving entries are the only pieces in this class that cost Stone alongside
            // RoundLog.
            TryAddPiece(AddCoreWoodPavingStraight);
            TryAddPiece(AddCoreWoodPavingCross);
            TryAddPiece(AddCoreWoodPavingCorner);
            TryAddPiece(AddCoreWoodPavingCurve);
            // Roof-related pieces come in pairs of a 26 and a 45 variant, fourteen entries in all,
            // from the cross beams through the roof tops.
            TryAddPiece(AddCoreWoodCross26);
            TryAddPiece(AddCoreWoodCross45);
            TryAddPiece(AddCoreWoodWallRoof26);
            TryAddPiece(AddCoreWoodWallRoof45);
            TryAddPiece(AddCoreWoodWallRoofUpsidedown26);
            TryAddPiece(AddCoreWoodWallRoofUpsidedown45);
            TryAddPiece(AddCoreWoodRoof26);
            TryAddPiece(AddCoreWoodRoof45);
            TryAddPiece(AddCoreWoodRoofICorner26);
            TryAddPiece(AddCoreWoodRoofICorner45);
            TryAddPiece(AddCoreWoodRoofOCorner26);
            TryAddPiece(AddCoreWoodRoofOCorner45);
            TryAddPiece(AddCoreWoodRoofTop26);
            TryAddPiece(AddCoreWoodRoofTop45);
            TryAddPiece(AddCoreWoodWallQuarter);
            TryAddPiece(AddCoreWoodWallHalf);
            TryAddPiece(AddCoreWoodWallV);
            TryAddPiece(AddCoreWoodWall4m);
            // Opening pieces start here: the four gates and the trapdoor are the first entries
            // whose Add methods also write Door open and close effects.
            TryAddPiece(AddCoreWoodGateLeft);
            TryAddPiece(AddCoreWoodGateRight);
            TryAddPiece(AddCoreWoodGateSmallLeft);
            TryAddPiece(AddCoreWoodGateSmallRight);
            TryAddPiece(AddCoreWoodTrapdoor);
            // The windows and stained windows in this block are the only pieces that need a forge
            // instead of a workbench, while the shutters between them use the workbench.
            TryAddPiece(AddCoreWoodWindowSingle);
            TryAddPiece(AddCoreWoodWindowDouble);
            TryAddPiece(AddCoreWoodWindowTall);
            TryAddPiece(AddCoreWoodWindowSmallAnimated);
            TryAddPiece(AddCoreWoodWindowMediumAnimated);
            TryAddPiece(AddCoreWoodWindowLargeAnimated);
            TryAddPiece(AddCoreWoodShutterSmallAnimated);
            TryAddPiece(AddCoreWoodShutterMediumAnimated);
            TryAddPiece(AddCoreWoodShutterLargeAnimated);
            TryAddPiece(AddLargeStainedWindow01);
            TryAddPiece(AddLargeStainedWindow02);
            TryAddPiece(AddLargeStainedWindow03);
            TryAddPiece(AddMediumStainedWindow01);
            TryAddPiece(AddMediumStainedWindow02);
            TryAddPiece(AddMediumStainedWindow03);
            TryAddPiece(AddSmallStainedWindow01);
            TryAddPiece(AddSmallStainedWindow02);
            TryAddPiece(AddSmallStainedWindow03);
            TryAddPiece(AddCoreWoodWattleFence);
            TryAddPiece(AddCoreWoodPost);
            TryAddPiece(AddCoreWoodFenceLarge);
            TryAddPiece(AddCoreWoodFenceSmall);
            TryAddPiece(AddCoreWoodFenceSmallAlt);
            TryAddPiece(AddCoreWoodFenceSmallGate);
            TryAddPiece(AddCoreWoodRopeFence);
            TryAddPiece(AddCoreWoodRopeFenceAngled);
            TryAddPiece(AddCoreWoodStairs);
            TryAddPiece(AddCoreWoodStepladder);
            // The log series has sixteen entries, thick and thin poles and wall logs in 1m to 4m
            // lengths, followed by the two angled logs.
            TryAddPiece(AddWoodPoleLog1);
            TryAddPiece(AddWoodPoleLog2);
            TryAddPiece(AddWoodPoleLog3);
            TryAddPiece(AddWoodPoleLog4);
            TryAddPiece(AddWoodWallLog1);
            TryAddPiece(AddWoodWallLog2);
            TryAddPiece(AddWoodWallLog3);
            TryAddPiece(AddWoodWallLog4);
            TryAddPiece(AddWoodPoleLog1Thin);
            TryAddPiece(AddWoodPoleLog2Thin);
            TryAddPiece(AddWoodPoleLog3Thin);
            TryAddPiece(AddWoodPoleLog4Thin);
            TryAddPiece(AddWoodWallLog1Thin);
            TryAddPiece(AddWoodWallLog2Thin);
            TryAddPiece(AddWoodWallLog3Thin);
            TryAddPiece(AddWoodWallLog4Thin);
            TryAddPiece(AddWoodLog26);
            TryAddPiece(AddWoodLog45);

        }

        //Functions to add each peice
        public static void AddStakeWall()
        {
            // Loads the stake wall prefab by its exact asset name from cwextras_new. No
            // Instantiate happens, so every component edit below lands on the object LoadAsset
            // returned, the same object that CustomPiece wraps and PieceManager registers.
            var stakeWall = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_stake_wall");
            // Builds the Jotunn piece: it appears in the hammer's piece table under the
            // CoreWood-Building category and needs a piece_workbench nearby. It is tagged for
            // Building and Defense and costs 6 RoundLog. Recover set to true means deconstructing
            // it gives the logs back.
            CustomPiece piece = new CustomPiece(stakeWall, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building, PieceUsages.Defense },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 6, Recover = true },

                }
            });
            // Writes the shared buildWood value as the placement effect, so every piece in this
            // class plays the same effect when placed. Unity's GetComponent returns null when the
            // component is missing, so the prefab must carry a Piece or this assignment throws and
            // the method stops before registering anything.
            stakeWall.GetComponent<Piece>().m_placeEffect = buildWood;
            // WearNTear holds the damage effects: hitWood plays when the stake wall is struck and
            // breakWood when it is destroyed. The prefab must carry this component for the same
            // reason as Piece above.
            WearNTear StakeBreak = stakeWall.GetComponent<WearNTear>();
            StakeBreak.m_destroyedEffect = breakWood;
            StakeBreak.m_hitEffect = hitWood;

            // Registration comes last, after all effect writes, so the piece reaches PieceManager
            // fully configured. If any earlier line throws, this call is never reached and the
            // stake wall is not added.
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// Registers the first sharp stakes piece with the same steps as the stake wall: load, wrap
        /// with a hammer config, overwrite place, hit and destroy effects, then add. It is tagged
        /// for Building and Defense and costs 2 RoundLog instead of 6, refunded on removal.
        /// </summary>
        public static void AddSharpStakes01()
        {
            var stakes = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_stakes_01");
            CustomPiece piece = new CustomPiece(stakes, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building, PieceUsages.Defense },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 2, Recover = true },

                }
            });
            stakes.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear StakeBreak = stakes.GetComponent<WearNTear>();
            StakeBreak.m_destroyedEffect = breakWood;
            StakeBreak.m_hitEffect = hitWood;

            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// Loads mm_corewood_stakes_02 from the cwextras_fixed bundle rather than cwextras_new, the
        /// only method in this class to use that field. That bundle must therefore also be loaded
        /// and contain this asset name before LoadPieces runs. Cost is 2 RoundLog and the effects
        /// match the other stakes.
        /// </summary>
        public static void AddSharpStakes02()
        {
            var stakes = CoreWoodPlugin.cwextras_fixed.LoadAsset<GameObject>("mm_corewood_stakes_02");
            CustomPiece piece = new CustomPiece(stakes, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building, PieceUsages.Defense },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 2, Recover = true },

                }
            });
            stakes.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear StakeBreak = stakes.GetComponent<WearNTear>();
            StakeBreak.m_destroyedEffect = breakWood;
            StakeBreak.m_hitEffect = hitWood;

            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The third stakes piece follows the same pattern from cwextras_new and costs 4 RoundLog,
        /// twice the first and second stake pieces. The Defense tag and the wood effects are
        /// unchanged.
        /// </summary>
        public static void AddSharpStakes03()
        {
            var stakes = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_stakes_03");
            CustomPiece piece = new CustomPiece(stakes, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building, PieceUsages.Defense },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 4, Recover = true },

                }
            });
            stakes.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear StakeBreak = stakes.GetComponent<WearNTear>();
            StakeBreak.m_destroyedEffect = breakWood;
            StakeBreak.m_hitEffect = hitWood;

            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The prefab name breaks the stakes_0N pattern of its siblings: this method loads
        /// mm_corewood_refined_sharpstakes, so renaming the asset means editing this string, not
        /// the method name. It costs 2 RoundLog, refunded, with the usual workbench and wood
        /// effects.
        /// </summary>
        public static void AddSharpStakes04()
        {
            var stakes = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_refined_sharpstakes");
            CustomPiece piece = new CustomPiece(stakes, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building, PieceUsages.Defense },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 2, Recover = true },

                }
            });
            stakes.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear StakeBreak = stakes.GetComponent<WearNTear>();
            StakeBreak.m_destroyedEffect = breakWood;
            StakeBreak.m_hitEffect = hitWood;

            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// Registers the standard palisade fence as a Building and Defense piece costing 6
        /// RoundLog, the same as the stake wall. The prefab needs Piece and WearNTear components
        /// for the effect writes to succeed.
        /// </summary>
        public static void AddCoreWoodPalisade()
        {
            var Palisade = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_palisadefence");
            CustomPiece piece = new CustomPiece(Palisade, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building, PieceUsages.Defense },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 6, Recover = true },

                }
            });
            Palisade.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear PalisadeBreak = Palisade.GetComponent<WearNTear>();
            PalisadeBreak.m_destroyedEffect = breakWood;
            PalisadeBreak.m_hitEffect = hitWood;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The tall palisade uses the same config as the standard palisade, including the 6
        /// RoundLog cost, so the price does not grow with height. Only the asset name differs.
        /// </summary>
        public static void AddCoreWoodPalisadeTall()
        {
            var PalisadeTall = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_palisadefenceTall");
            CustomPiece piece = new CustomPiece(PalisadeTall, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building, PieceUsages.Defense },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 6, Recover = true },

                }
            });
            PalisadeTall.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear PalisadeTallBreak = PalisadeTall.GetComponent<WearNTear>();
            PalisadeTallBreak.m_destroyedEffect = breakWood;
            PalisadeTallBreak.m_hitEffect = hitWood;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The 2x2 decking is tagged Building and Floor and costs 2 RoundLog. Compared with the 4x4
        /// decking below, four times the area costs only twice the logs: 2 logs for 2x2 against 4
        /// for 4x4.
        /// </summary>
        public static void AddCoreWoodDecking2m()
        {
            var CoreWoodDecking2m = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_decking_2x2");
            CustomPiece piece = new CustomPiece(CoreWoodDecking2m, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building, PieceUsages.Floor },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 2, Recover = true },

                }
            });
            CoreWoodDecking2m.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear Decking2mBreak = CoreWoodDecking2m.GetComponent<WearNTear>();
            Decking2mBreak.m_destroyedEffect = breakWood;
            Decking2mBreak.m_hitEffect = hitWood;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The 4x4 decking loads mm_corewood_decking_4x4 and costs 4 RoundLog. Everything else,
        /// from the workbench to the wood effects and Floor tag, matches the 2x2 version.
        /// </summary>
        public static void AddCoreWoodDecking()
        {
            var CoreWoodDecking = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_decking_4x4");
            CustomPiece piece = new CustomPiece(CoreWoodDecking, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building, PieceUsages.Floor },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 4, Recover = true },

                }
            });
            CoreWoodDecking.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear DeckingBreak = CoreWoodDecking.GetComponent<WearNTear>();
            DeckingBreak.m_destroyedEffect = breakWood;
            DeckingBreak.m_hitEffect = hitWood;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The half floor is the cheapest floor piece at 1 RoundLog. The floor series below doubles
        /// at each size: half floor 1, floor 2, 4m floor 4.
        /// </summary>
        public static void AddCoreWoodFloorHalf()
        {
            var CoreWoodFloorHalf = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_floor_half");
            CustomPiece piece = new CustomPiece(CoreWoodFloorHalf, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building, PieceUsages.Floor },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 1, Recover = true },

                }
            });
            CoreWoodFloorHalf.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear FloorHalfBreak = CoreWoodFloorHalf.GetComponent<WearNTear>();
            FloorHalfBreak.m_destroyedEffect = breakWood;
            FloorHalfBreak.m_hitEffect = hitWood;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The standard floor costs 2 RoundLog, refunded on removal, and takes the same build, hit
        /// and break effects as every other wooden piece here.
        /// </summary>
        public static void AddCoreWoodFloor()
        {
            var CoreWoodFloor = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_floor");
            CustomPiece piece = new CustomPiece(CoreWoodFloor, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building, PieceUsages.Floor },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 2, Recover = true },

                }
            });
            CoreWoodFloor.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear FloorBreak = CoreWoodFloor.GetComponent<WearNTear>();
            FloorBreak.m_destroyedEffect = breakWood;
            FloorBreak.m_hitEffect = hitWood;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The 4m floor costs 4 RoundLog, double the standard floor, and is tagged Building and
        /// Floor like the decking.
        /// </summary>
        public static void AddCoreWoodFloor4m()
        {
            var CoreWoodFloor4m = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_floor_4m");
            CustomPiece piece = new CustomPiece(CoreWoodFloor4m, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building, PieceUsages.Floor },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 4, Recover = true },

                }
            });
            CoreWoodFloor4m.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear Floor4mBreak = CoreWoodFloor4m.GetComponent<WearNTear>();
            Floor4mBreak.m_destroyedEffect = breakWood;
            Floor4mBreak.m_hitEffect = hitWood;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The planks carry two requirement entries, and a player must hold both to place the
        /// piece: 1 RoundLog and 1 Wood. Both have Recover set, so deconstruction returns each
        /// material.
        /// </summary>
        public static void AddCoreWoodPlanks()
        {
            var CoreWoodPlanks = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_planks");
            CustomPiece piece = new CustomPiece(CoreWoodPlanks, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building, PieceUsages.Floor },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 1, Recover = true },
                    new RequirementConfig { Item = "Wood", Amount = 1, Recover = true },
                }
            });
            CoreWoodPlanks.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear PlanksBreak = CoreWoodPlanks.GetComponent<WearNTear>();
            PlanksBreak.m_destroyedEffect = breakWood;
            PlanksBreak.m_hitEffect = hitWood;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The 4x4 planks double both materials of the smaller planks, to 2 RoundLog and 2 Wood.
        /// The Floor tag and wood effects are the same.
        /// </summary>
        public static void AddCoreWoodPlanks4m()
        {
            var CoreWoodPlanks4m = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_planks_4x4");
            CustomPiece piece = new CustomPiece(CoreWoodPlanks4m, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building, PieceUsages.Floor },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 2, Recover = true },
                    new RequirementConfig { Item = "Wood", Amount = 2, Recover = true },
                }
            });
            CoreWoodPlanks4m.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear Planks4mBreak = CoreWoodPlanks4m.GetComponent<WearNTear>();
            Planks4mBreak.m_destroyedEffect = breakWood;
            Planks4mBreak.m_hitEffect = hitWood;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// Straight paving is tagged only as Building, with no Floor tag, and mixes materials: 1
        /// RoundLog and 5 Stone, both refunded. It still uses the wood effects rather than any
        /// stone effect.
        /// </summary>
        public static void AddCoreWoodPavingStraight()
        {
            var CoreWoodPavingStraight = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_paving_straight");
            CustomPiece piece = new CustomPiece(CoreWoodPavingStraight, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 1, Recover = true },
                    new RequirementConfig { Item = "Stone", Amount = 5, Recover = true },
                }
            });
            // Although this piece costs Stone, its place, hit and destroy effects all come from
            // the shared wood values, as in every method here.
            CoreWoodPavingStraight.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear CoreWoodPavingStraightBreak = CoreWoodPavingStraight.GetComponent<WearNTear>();
            CoreWoodPavingStraightBreak.m_destroyedEffect = breakWood;
            CoreWoodPavingStraightBreak.m_hitEffect = hitWood;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The paving cross is the costliest paving piece at 4 RoundLog and 10 Stone. That is four
        /// times the logs and twice the stone of the straight piece.
        /// </summary>
        public static void AddCoreWoodPavingCross()
        {
            var CoreWoodPavingCross = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_paving_cross");
            CustomPiece piece = new CustomPiece(CoreWoodPavingCross, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 4, Recover = true },
                    new RequirementConfig { Item = "Stone", Amount = 10, Recover = true },
                }
            });
            CoreWoodPavingCross.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear CoreWoodPavingCrossBreak = CoreWoodPavingCross.GetComponent<WearNTear>();
            CoreWoodPavingCrossBreak.m_destroyedEffect = breakWood;
            CoreWoodPavingCrossBreak.m_hitEffect = hitWood;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The paving corner costs 2 RoundLog and 8 Stone, between the straight piece and the
        /// cross.
        /// </summary>
        public static void AddCoreWoodPavingCorner()
        {
            var CoreWoodPavingCorner = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_paving_corner");
            CustomPiece piece = new CustomPiece(CoreWoodPavingCorner, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 2, Recover = true },
                    new RequirementConfig { Item = "Stone", Amount = 8, Recover = true },
                }
            });
            CoreWoodPavingCorner.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear CoreWoodPavingCornerBreak = CoreWoodPavingCorner.GetComponent<WearNTear>();
            CoreWoodPavingCornerBreak.m_destroyedEffect = breakWood;
            CoreWoodPavingCornerBreak.m_hitEffect = hitWood;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The paving curve uses the same cost as the corner, 2 RoundLog and 8 Stone. It differs
        /// from the corner only in the asset it loads.
        /// </summary>
        public static void AddCoreWoodPavingCurve()
        {
            var CoreWoodPavingCurve = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_paving_curve");
            CustomPiece piece = new CustomPiece(CoreWoodPavingCurve, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 2, Recover = true },
                    new RequirementConfig { Item = "Stone", Amount = 8, Recover = true },
                }
            });
            CoreWoodPavingCurve.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear CoreWoodPavingCurveBreak = CoreWoodPavingCurve.GetComponent<WearNTear>();
            CoreWoodPavingCurveBreak.m_destroyedEffect = breakWood;
            CoreWoodPavingCurveBreak.m_hitEffect = hitWood;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// Registers the 26 variant of the cross piece, Building tag only, for 2 RoundLog. The 45
        /// variant below is identical apart from the asset name.
        /// </summary>
        public static void AddCoreWoodCross26()
        {
            var CoreWoodCross26 = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_cross26");
            CustomPiece piece = new CustomPiece(CoreWoodCross26, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 2, Recover = true },
               
                }
            });
            CoreWoodCross26.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear Cross26break = CoreWoodCross26.GetComponent<WearNTear>();
            Cross26break.m_destroyedEffect = breakWood;
            Cross26break.m_hitEffect = hitWood;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The 45 cross costs 2 RoundLog like its 26 counterpart and shares the workbench
        /// requirement and wood effects.
        /// </summary>
        public static void AddCoreWoodCross45()
        {
            var CoreWoodCross45 = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_cross45");
            CustomPiece piece = new CustomPiece(CoreWoodCross45, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 2, Recover = true },

                }
            });
            CoreWoodCross45.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear Cross45break = CoreWoodCross45.GetComponent<WearNTear>();
            Cross45break.m_destroyedEffect = breakWood;
            Cross45break.m_hitEffect = hitWood;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The 26 roof wall is tagged Building and Roof and costs a single RoundLog, refunded when
        /// deconstructed.
        /// </summary>
        public static void AddCoreWoodWallRoof26()
        {
            var CoreWoodWallRoof26 = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_wallroof26");
            CustomPiece piece = new CustomPiece(CoreWoodWallRoof26, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building, PieceUsages.Roof },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 1, Recover = true },

                }
            });
            CoreWoodWallRoof26.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear RoofWall26break = CoreWoodWallRoof26.GetComponent<WearNTear>();
            RoofWall26break.m_destroyedEffect = breakWood;
            RoofWall26break.m_hitEffect = hitWood;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The 45 roof wall mirrors the 26 one: Roof tag, 1 RoundLog, the same effects.
        /// </summary>
        public static void AddCoreWoodWallRoof45()
        {
            var CoreWoodWallRoof45 = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_wallroof45");
            CustomPiece piece = new CustomPiece(CoreWoodWallRoof45, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building, PieceUsages.Roof },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 1, Recover = true },

                }
            });
            CoreWoodWallRoof45.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear RoofWall45break = CoreWoodWallRoof45.GetComponent<WearNTear>();
            RoofWall45break.m_destroyedEffect = breakWood;
            RoofWall45break.m_hitEffect = hitWood;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The upside-down 26 roof wall follows the same single-log config as the upright roof
        /// walls. Only the loaded asset differs.
        /// </summary>
        public static void AddCoreWoodWallRoofUpsidedown26()
        {
            var CoreWoodWallRoofUpsidedown26 = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_wallroof_upsidedown26");
            CustomPiece piece = new CustomPiece(CoreWoodWallRoofUpsidedown26, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building, PieceUsages.Roof },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 1, Recover = true },

                }
            });
            CoreWoodWallRoofUpsidedown26.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear RoofWallUB26break = CoreWoodWallRoofUpsidedown26.GetComponent<WearNTear>();
            RoofWallUB26break.m_destroyedEffect = breakWood;
            RoofWallUB26break.m_hitEffect = hitWood;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The upside-down 45 roof wall finishes the roof wall group, again at 1 RoundLog with the
        /// Roof tag.
        /// </summary>
        public static void AddCoreWoodWallRoofUpsidedown45()
        {
            var CoreWoodWallRoofUpsidedown45 = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_wallroof_upsidedown45");
            CustomPiece piece = new CustomPiece(CoreWoodWallRoofUpsidedown45, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building, PieceUsages.Roof },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 1, Recover = true },

                }
            });
            CoreWoodWallRoofUpsidedown45.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear RoofWallUB45break = CoreWoodWallRoofUpsidedown45.GetComponent<WearNTear>();
            RoofWallUB45break.m_destroyedEffect = breakWood;
            RoofWallUB45break.m_hitEffect = hitWood;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The 26 roof costs 2 RoundLog. All roof surfaces, corners and tops in this class, in both
        /// angles, use that same 2-log price.
        /// </summary>
        public static void AddCoreWoodRoof26()
        {
            var CoreWoodRoof26 = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_roof26");
            CustomPiece piece = new CustomPiece(CoreWoodRoof26, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building, PieceUsages.Roof },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 2, Recover = true },
                    
                }
            });
            CoreWoodRoof26.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear Roof26break = CoreWoodRoof26.GetComponent<WearNTear>();
            Roof26break.m_destroyedEffect = breakWood;
            Roof26break.m_hitEffect = hitWood;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The 45 roof has the same config as the 26 roof: Roof tag, 2 RoundLog, workbench, wood
        /// effects.
        /// </summary>
        public static void AddCoreWoodRoof45()
        {
            var CoreWoodRoof45 = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_roof45");
            CustomPiece piece = new CustomPiece(CoreWoodRoof45, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building, PieceUsages.Roof },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 2, Recover = true },

                }
            });
            CoreWoodRoof45.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear Roof45break = CoreWoodRoof45.GetComponent<WearNTear>();
            Roof45break.m_destroyedEffect = breakWood;
            Roof45break.m_hitEffect = hitWood;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The inner corner for the 26 roof loads mm_corewood_roofICorner26; the capitalisation in
        /// the asset name must match the bundle exactly.
        /// </summary>
        public static void AddCoreWoodRoofICorner26()
        {
            var CoreWoodRoofICorner26 = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_roofICorner26");
            CustomPiece piece = new CustomPiece(CoreWoodRoofICorner26, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building, PieceUsages.Roof },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 2, Recover = true },

                }
            });
            CoreWoodRoofICorner26.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear RoofICorner26break = CoreWoodRoofICorner26.GetComponent<WearNTear>();
            RoofICorner26break.m_destroyedEffect = breakWood;
            RoofICorner26break.m_hitEffect = hitWood;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The inner corner for the 45 roof uses the same 2 RoundLog cost and Roof tag as the other
        /// roof pieces.
        /// </summary>
        public static void AddCoreWoodRoofICorner45()
        {
            var CoreWoodRoofICorner45 = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_roofICorner45");
            CustomPiece piece = new CustomPiece(CoreWoodRoofICorner45, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building, PieceUsages.Roof },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 2, Recover = true },

                }
            });
            CoreWoodRoofICorner45.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear RoofICorner45break = CoreWoodRoofICorner45.GetComponent<WearNTear>();
            RoofICorner45break.m_destroyedEffect = breakWood;
            RoofICorner45break.m_hitEffect = hitWood;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The outer corner for the 26 roof loads mm_corewood_roofOCorner26 and is otherwise
        /// configured like the inner corners.
        /// </summary>
        public static void AddCoreWoodRoofOCorner26()
        {
            var CoreWoodRoofOCorner26 = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_roofOCorner26");
            CustomPiece piece = new CustomPiece(CoreWoodRoofOCorner26, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building, PieceUsages.Roof },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 2, Recover = true },

                }
            });
            CoreWoodRoofOCorner26.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear RoofOCorner26break = CoreWoodRoofOCorner26.GetComponent<WearNTear>();
            RoofOCorner26break.m_destroyedEffect = breakWood;
            RoofOCorner26break.m_hitEffect = hitWood;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The outer corner for the 45 roof, 2 RoundLog, completes the corner set of four.
        /// </summary>
        public static void AddCoreWoodRoofOCorner45()
        {
            var CoreWoodRoofOCorner45 = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_roofOCorner45");
            CustomPiece piece = new CustomPiece(CoreWoodRoofOCorner45, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building, PieceUsages.Roof },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 2, Recover = true },

                }
            });
            CoreWoodRoofOCorner45.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear RoofOCorner45break = CoreWoodRoofOCorner45.GetComponent<WearNTear>();
            RoofOCorner45break.m_destroyedEffect = breakWood;
            RoofOCorner45break.m_hitEffect = hitWood;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The 26 roof top uses the same 2-log Roof config as the surfaces and corners.
        /// </summary>
        public static void AddCoreWoodRoofTop26()
        {
            var CoreWoodRoofTop26 = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_roofTop26");
            CustomPiece piece = new CustomPiece(CoreWoodRoofTop26, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building, PieceUsages.Roof },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 2, Recover = true },

                }
            });
            CoreWoodRoofTop26.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear RoofTop26break = CoreWoodRoofTop26.GetComponent<WearNTear>();
            RoofTop26break.m_destroyedEffect = breakWood;
            RoofTop26break.m_hitEffect = hitWood;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The 45 roof top is the last of the fourteen roof-related registrations and matches the
        /// 26 top apart from the asset.
        /// </summary>
        public static void AddCoreWoodRoofTop45()
        {
            var CoreWoodRoofTop45 = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_roofTop45");
            CustomPiece piece = new CustomPiece(CoreWoodRoofTop45, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building, PieceUsages.Roof },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 2, Recover = true },

                }
            });
            CoreWoodRoofTop45.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear RoofTop45break = CoreWoodRoofTop45.GetComponent<WearNTear>();
            RoofTop45break.m_destroyedEffect = breakWood;
            RoofTop45break.m_hitEffect = hitWood;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The quarter wall is tagged Building and Wall and costs 1 RoundLog. It loads
        /// mm_corewood_quarterwall, whose word order differs from the method name.
        /// </summary>
        public static void AddCoreWoodWallQuarter()
        {
            var CoreWoodWallQuarter = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_quarterwall");
            CustomPiece piece = new CustomPiece(CoreWoodWallQuarter, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building, PieceUsages.Wall },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 1, Recover = true },

                }
            });
            CoreWoodWallQuarter.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear WallQuarterBreak = CoreWoodWallQuarter.GetComponent<WearNTear>();
            WallQuarterBreak.m_destroyedEffect = breakWood;
            WallQuarterBreak.m_hitEffect = hitWood;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The half wall costs the same single RoundLog as the quarter wall, so the two small wall
        /// sizes share a price.
        /// </summary>
        public static void AddCoreWoodWallHalf()
        {
            var CoreWoodWallHalf = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_halfwall");
            CustomPiece piece = new CustomPiece(CoreWoodWallHalf, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building, PieceUsages.Wall },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 1, Recover = true },

                }
            });
            CoreWoodWallHalf.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear HalfWallBreak = CoreWoodWallHalf.GetComponent<WearNTear>();
            HalfWallBreak.m_destroyedEffect = breakWood;
            HalfWallBreak.m_hitEffect = hitWood;
            PieceManager.Instance.AddPiece(piece);
        }

        /// <summary>
        /// The V wall costs 2 RoundLog, twice the quarter and half walls, and otherwise matches
        /// them.
        /// </summary>
        public static void AddCoreWoodWallV()
        {
            var CoreWoodWallV = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_wall_v");
            CustomPiece piece = new CustomPiece(CoreWoodWallV, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building, PieceUsages.Wall },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 2, Recover = true },

                }
            });
            CoreWoodWallV.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear VWallBreak = CoreWoodWallV.GetComponent<WearNTear>();
            VWallBreak.m_destroyedEffect = breakWood;
            VWallBreak.m_hitEffect = hitWood;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The 4m wall is the costliest wall at 4 RoundLog. The wall series runs 1, 1, 2, 4 logs
        /// from quarter to 4m.
        /// </summary>
        public static void AddCoreWoodWall4m()
        {
            var CoreWoodWall4m = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_wall_4m");
            CustomPiece piece = new CustomPiece(CoreWoodWall4m, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building, PieceUsages.Wall },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 4, Recover = true },

                }
            });
            CoreWoodWall4m.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear Wall4mBreak = CoreWoodWall4m.GetComponent<WearNTear>();
            Wall4mBreak.m_destroyedEffect = breakWood;
            Wall4mBreak.m_hitEffect = hitWood;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The large left gate costs 6 RoundLog and is tagged Building and Doors. Besides the usual
        /// place, hit and destroy effects, it also writes open and close effects onto the prefab's
        /// Door component.
        /// </summary>
        public static void AddCoreWoodGateLeft()
        {
            var CoreWoodGateLeft = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_gate_left");
            CustomPiece piece = new CustomPiece(CoreWoodGateLeft, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building, PieceUsages.Doors },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 6, Recover = true },

                }
            });
            CoreWoodGateLeft.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear GateLeftBreak = CoreWoodGateLeft.GetComponent<WearNTear>();
            GateLeftBreak.m_destroyedEffect = breakWood;
            GateLeftBreak.m_hitEffect = hitWood;
            // GetComponent returns null if the gate prefab has no Door, in which case the next
            // assignment throws and the gate is never registered. doorOpen and doorClose are
            // shared with the other gates, the trapdoor, the animated windows and the shutters.
            Door GateLeftSounds = CoreWoodGateLeft.GetComponent<Door>();
            GateLeftSounds.m_openEffects = doorOpen;
            GateLeftSounds.m_closeEffects = doorClose;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The large right gate mirrors the left one: 6 RoundLog, Doors tag, wood effects and the
        /// shared door sounds on its Door component.
        /// </summary>
        public static void AddCoreWoodGateRight()
        {
            var CoreWoodGateRight = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_gate_right");
            CustomPiece piece = new CustomPiece(CoreWoodGateRight, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building, PieceUsages.Doors },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 6, Recover = true },

                }
            });
            CoreWoodGateRight.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear GateRightBreak = CoreWoodGateRight.GetComponent<WearNTear>();
            GateRightBreak.m_destroyedEffect = breakWood;
            GateRightBreak.m_hitEffect = hitWood;
            Door GateRightSounds = CoreWoodGateRight.GetComponent<Door>();
            GateRightSounds.m_openEffects = doorOpen;
            GateRightSounds.m_closeEffects = doorClose;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The small left gate costs 4 RoundLog, two less than the large gates. It still needs a
        /// Door component because the open and close effects are written the same way.
        /// </summary>
        public static void AddCoreWoodGateSmallLeft()
        {
            var CoreWoodGateSmallLeft = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_gate_small_left");
            CustomPiece piece = new CustomPiece(CoreWoodGateSmallLeft, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building, PieceUsages.Doors },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 4, Recover = true },

                }
            });
            CoreWoodGateSmallLeft.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear GateSmallLeftBreak = CoreWoodGateSmallLeft.GetComponent<WearNTear>();
            GateSmallLeftBreak.m_destroyedEffect = breakWood;
            GateSmallLeftBreak.m_hitEffect = hitWood;
            Door GateSmallLeftSounds = CoreWoodGateSmallLeft.GetComponent<Door>();
            GateSmallLeftSounds.m_openEffects = doorOpen;
            GateSmallLeftSounds.m_closeEffects = doorClose;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The small right gate matches the small left one at 4 RoundLog, with the same Door effect
        /// writes.
        /// </summary>
        public static void AddCoreWoodGateSmallRight()
        {
            var CoreWoodGateSmallRight = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_gate_small_right");
            CustomPiece piece = new CustomPiece(CoreWoodGateSmallRight, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building, PieceUsages.Doors },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 4, Recover = true },

                }
            });
            CoreWoodGateSmallRight.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear GateSmallRightBreak = CoreWoodGateSmallRight.GetComponent<WearNTear>();
            GateSmallRightBreak.m_destroyedEffect = breakWood;
            GateSmallRightBreak.m_hitEffect = hitWood;
            Door GateSmallRightSounds = CoreWoodGateSmallRight.GetComponent<Door>();
            GateSmallRightSounds.m_openEffects = doorOpen;
            GateSmallRightSounds.m_closeEffects = doorClose;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The trapdoor is tagged as a door and costs 4 RoundLog. It needs Piece, WearNTear and
        /// Door components on its prefab, since all three are read below.
        /// </summary>
        public static void AddCoreWoodTrapdoor()
        {
            var CoreWoodTrapdoor = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_trapDoor");
            CustomPiece piece = new CustomPiece(CoreWoodTrapdoor, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building, PieceUsages.Doors },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 4, Recover = true },

                }
            });
            CoreWoodTrapdoor.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear TrapdoorBreak = CoreWoodTrapdoor.GetComponent<WearNTear>();
            TrapdoorBreak.m_destroyedEffect = breakWood;
            TrapdoorBreak.m_hitEffect = hitWood;
            Door TrapdoorSounds = CoreWoodTrapdoor.GetComponent<Door>();
            TrapdoorSounds.m_openEffects = doorOpen;
            TrapdoorSounds.m_closeEffects = doorClose;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The single window is the first piece that needs a forge rather than a workbench, and it
        /// costs 1 RoundLog and 1 Crystal. It has no Door component write, so only placement and
        /// damage effects are set.
        /// </summary>
        public static void AddCoreWoodWindowSingle()
        {
            var CoreWoodWindowSingle = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_window_single");
            CustomPiece piece = new CustomPiece(CoreWoodWindowSingle, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "forge",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building, PieceUsages.Doors },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 1, Recover = true },
                    new RequirementConfig { Item = "Crystal", Amount = 1, Recover = true },
                }
            });
            CoreWoodWindowSingle.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear SingleWindowBreak = CoreWoodWindowSingle.GetComponent<WearNTear>();
            // The hit effect stays wooden while the destroyed effect is breakGlass, so striking
            // the window sounds like wood but breaking it plays the glass effect. Every glazed
            // piece in this class uses this mix.
            SingleWindowBreak.m_hitEffect = hitWood;
            SingleWindowBreak.m_destroyedEffect = breakGlass;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The double window doubles the single window's materials to 2 RoundLog and 2 Crystal,
        /// built at the forge with the same wood-hit and glass-break pairing.
        /// </summary>
        public static void AddCoreWoodWindowDouble()
        {
            var CoreWoodWindowDouble = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_window_double");
            CustomPiece piece = new CustomPiece(CoreWoodWindowDouble, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "forge",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building, PieceUsages.Doors },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 2, Recover = true },
                    new RequirementConfig { Item = "Crystal", Amount = 2, Recover = true },

                }
            });
            CoreWoodWindowDouble.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear DoubleWindowBreak = CoreWoodWindowDouble.GetComponent<WearNTear>();
            DoubleWindowBreak.m_hitEffect = hitWood;
            DoubleWindowBreak.m_destroyedEffect = breakGlass;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The tall window costs the same as the double window, 2 RoundLog and 2 Crystal. Only the
        /// asset differs.
        /// </summary>
        public static void AddCoreWoodWindowTall()
        {
            var CoreWoodWindowTall = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_window_tall");
            CustomPiece piece = new CustomPiece(CoreWoodWindowTall, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "forge",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building, PieceUsages.Doors },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 2, Recover = true },
                    new RequirementConfig { Item = "Crystal", Amount = 2, Recover = true },

                }
            });
            CoreWoodWindowTall.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear TallWindowBreak = CoreWoodWindowTall.GetComponent<WearNTear>();
            TallWindowBreak.m_hitEffect = hitWood;
            TallWindowBreak.m_destroyedEffect = breakGlass;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The small animated window combines both window and door handling: it needs the forge,
        /// costs 1 RoundLog and 1 Crystal, breaks with the glass effect, and writes doorOpen and
        /// doorClose onto its Door component.
        /// </summary>
        public static void AddCoreWoodWindowSmallAnimated()
        {
            var CoreWoodWindowSmallAnimated = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_window_animated_s");
            CustomPiece piece = new CustomPiece(CoreWoodWindowSmallAnimated, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "forge",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building, PieceUsages.Doors },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 1, Recover = true },
                    new RequirementConfig { Item = "Crystal", Amount = 1, Recover = true },

                }
            });
            CoreWoodWindowSmallAnimated.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear WindowAnimationSmallBreak = CoreWoodWindowSmallAnimated.GetComponent<WearNTear>();
            WindowAnimationSmallBreak.m_hitEffect = hitWood;
            WindowAnimationSmallBreak.m_destroyedEffect = breakGlass;
            // The animated windows open and close through a Door component, so the prefab must
            // have one or this method throws before registering.
            Door WindowAnimationSmallSounds = CoreWoodWindowSmallAnimated.GetComponent<Door>();
            WindowAnimationSmallSounds.m_openEffects = doorOpen;
            WindowAnimationSmallSounds.m_closeEffects = doorClose;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The medium animated window costs 2 RoundLog and 2 Crystal. The animated window costs run
        /// 1, 2, 3 of each material from small to large.
        /// </summary>
        public static void AddCoreWoodWindowMediumAnimated()
        {
            var CoreWoodWindowMediumAnimated = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_window_animated_m");
            CustomPiece piece = new CustomPiece(CoreWoodWindowMediumAnimated, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "forge",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building, PieceUsages.Doors },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 2, Recover = true },
                    new RequirementConfig { Item = "Crystal", Amount = 2, Recover = true },

                }
            });
            CoreWoodWindowMediumAnimated.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear WindowAnimationMediumBreak = CoreWoodWindowMediumAnimated.GetComponent<WearNTear>();
            WindowAnimationMediumBreak.m_hitEffect = hitWood;
            WindowAnimationMediumBreak.m_destroyedEffect = breakGlass;
            Door WindowAnimationMediumSounds = CoreWoodWindowMediumAnimated.GetComponent<Door>();
            WindowAnimationMediumSounds.m_openEffects = doorOpen;
            WindowAnimationMediumSounds.m_closeEffects = doorClose;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The large animated window costs 3 RoundLog and 3 Crystal at the forge, with glass
        /// destruction and the shared door sounds.
        /// </summary>
        public static void AddCoreWoodWindowLargeAnimated()
        {
            var CoreWoodWindowLargeAnimated = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_window_animated_l");
            CustomPiece piece = new CustomPiece(CoreWoodWindowLargeAnimated, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "forge",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building, PieceUsages.Doors },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 3, Recover = true },
                    new RequirementConfig { Item = "Crystal", Amount = 3, Recover = true },

                }
            });
            CoreWoodWindowLargeAnimated.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear WindowAnimationLargeBreak = CoreWoodWindowLargeAnimated.GetComponent<WearNTear>();
            WindowAnimationLargeBreak.m_hitEffect = hitWood;
            WindowAnimationLargeBreak.m_destroyedEffect = breakGlass;
            Door WindowAnimationLargeSounds = CoreWoodWindowLargeAnimated.GetComponent<Door>();
            WindowAnimationLargeSounds.m_openEffects = doorOpen;
            WindowAnimationLargeSounds.m_closeEffects = doorClose;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The small shutter is an opening piece with no glass: a workbench suffices, it costs only
        /// 2 RoundLog, and its destroyed effect is breakWood, yet it still writes the door effects
        /// like the animated windows.
        /// </summary>
        public static void AddCoreWoodShutterSmallAnimated()
        {
            var CoreWoodShutterSmallAnimated = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_shutter_animated_s");
            CustomPiece piece = new CustomPiece(CoreWoodShutterSmallAnimated, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building, PieceUsages.Doors },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 2, Recover = true },

                }
            });
            CoreWoodShutterSmallAnimated.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear ShutterAnimationSmallBreak = CoreWoodShutterSmallAnimated.GetComponent<WearNTear>();
            ShutterAnimationSmallBreak.m_hitEffect = hitWood;
            ShutterAnimationSmallBreak.m_destroyedEffect = breakWood;
            Door ShutterAnimationSmallSounds = CoreWoodShutterSmallAnimated.GetComponent<Door>();
            ShutterAnimationSmallSounds.m_openEffects = doorOpen;
            ShutterAnimationSmallSounds.m_closeEffects = doorClose;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The medium shutter costs 3 RoundLog. The shutter series runs 2, 3, 4 logs, one more log
        /// per size than the animated windows' log count.
        /// </summary>
        public static void AddCoreWoodShutterMediumAnimated()
        {
            var CoreWoodShutterMediumAnimated = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_shutter_animated_m");
            CustomPiece piece = new CustomPiece(CoreWoodShutterMediumAnimated, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building, PieceUsages.Doors },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 3, Recover = true },

                }
            });
            CoreWoodShutterMediumAnimated.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear ShutterAnimationMediumBreak = CoreWoodShutterMediumAnimated.GetComponent<WearNTear>();
            ShutterAnimationMediumBreak.m_hitEffect = hitWood;
            ShutterAnimationMediumBreak.m_destroyedEffect = breakWood;
            Door ShutterAnimationMediumSounds = CoreWoodShutterMediumAnimated.GetComponent<Door>();
            ShutterAnimationMediumSounds.m_openEffects = doorOpen;
            ShutterAnimationMediumSounds.m_closeEffects = doorClose;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The large shutter costs 4 RoundLog and completes the shutters. Like the other two, it
        /// needs a Door component for the open and close effects.
        /// </summary>
        public static void AddCoreWoodShutterLargeAnimated()
        {
            var CoreWoodShutterLargeAnimated = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_shutter_animated_l");
            CustomPiece piece = new CustomPiece(CoreWoodShutterLargeAnimated, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building, PieceUsages.Doors },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 4, Recover = true },

                }
            });
            CoreWoodShutterLargeAnimated.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear ShutterAnimationLargeBreak = CoreWoodShutterLargeAnimated.GetComponent<WearNTear>();
            ShutterAnimationLargeBreak.m_hitEffect = hitWood;
            ShutterAnimationLargeBreak.m_destroyedEffect = breakWood;
            Door ShutterAnimationLargeSounds = CoreWoodShutterLargeAnimated.GetComponent<Door>();
            ShutterAnimationLargeSounds.m_openEffects = doorOpen;
            ShutterAnimationLargeSounds.m_closeEffects = doorClose;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The first large stained window needs the forge and costs 4 RoundLog and 4 Crystal, the
        /// highest Crystal cost in this class. Damage uses wood hits and glass breaking, and no
        /// Door component is read.
        /// </summary>
        public static void AddLargeStainedWindow01()
        {
            var LargeStainedWindow01 = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_window_large_01");
            CustomPiece piece = new CustomPiece(LargeStainedWindow01, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "forge",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building, PieceUsages.Doors },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 4, Recover = true },
                    new RequirementConfig { Item = "Crystal", Amount = 4, Recover = true },

                }
            });
            LargeStainedWindow01.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear LargeStainedWindow01Break = LargeStainedWindow01.GetComponent<WearNTear>();
            LargeStainedWindow01Break.m_hitEffect = hitWood;
            LargeStainedWindow01Break.m_destroyedEffect = breakGlass;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The second large stained window has the same config and cost as the first, 4 RoundLog
        /// and 4 Crystal. Only its asset name differs.
        /// </summary>
        public static void AddLargeStainedWindow02()
        {
            var LargeStainedWindow02 = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_window_large_02");
            CustomPiece piece = new CustomPiece(LargeStainedWindow02, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "forge",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building, PieceUsages.Doors },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 4, Recover = true },
                    new RequirementConfig { Item = "Crystal", Amount = 4, Recover = true },

                }
            });
            LargeStainedWindow02.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear LargeStainedWindow02Break = LargeStainedWindow02.GetComponent<WearNTear>();
            LargeStainedWindow02Break.m_hitEffect = hitWood;
            LargeStainedWindow02Break.m_destroyedEffect = breakGlass;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The third large stained window completes the large set, again at 4 of each material.
        /// </summary>
        public static void AddLargeStainedWindow03()
        {
            var LargeStainedWindow03 = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_window_large_03");
            CustomPiece piece = new CustomPiece(LargeStainedWindow03, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "forge",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building, PieceUsages.Doors },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 4, Recover = true },
                    new RequirementConfig { Item = "Crystal", Amount = 4, Recover = true },

                }
            });
            LargeStainedWindow03.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear LargeStainedWindow03Break = LargeStainedWindow03.GetComponent<WearNTear>();
            LargeStainedWindow03Break.m_hitEffect = hitWood;
            LargeStainedWindow03Break.m_destroyedEffect = breakGlass;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The medium stained windows halve the large cost to 2 RoundLog and 2 Crystal, the same
        /// price as the double and tall plain windows.
        /// </summary>
        public static void AddMediumStainedWindow01()
        {
            var MediumStainedWindow01 = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_window_medium_01");
            CustomPiece piece = new CustomPiece(MediumStainedWindow01, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "forge",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building, PieceUsages.Doors },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 2, Recover = true },
                    new RequirementConfig { Item = "Crystal", Amount = 2, Recover = true },

                }
            });
            MediumStainedWindow01.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear MediumStainedWindow01Break = MediumStainedWindow01.GetComponent<WearNTear>();
            MediumStainedWindow01Break.m_hitEffect = hitWood;
            MediumStainedWindow01Break.m_destroyedEffect = breakGlass;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The second medium stained window matches the first, including forge placement and the
        /// glass destroyed effect.
        /// </summary>
        public static void AddMediumStainedWindow02()
        {
            var MediumStainedWindow02 = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_window_medium_02");
            CustomPiece piece = new CustomPiece(MediumStainedWindow02, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "forge",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building, PieceUsages.Doors },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 2, Recover = true },
                    new RequirementConfig { Item = "Crystal", Amount = 2, Recover = true },

                }
            });
            MediumStainedWindow02.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear MediumStainedWindow02Break = MediumStainedWindow02.GetComponent<WearNTear>();
            MediumStainedWindow02Break.m_hitEffect = hitWood;
            MediumStainedWindow02Break.m_destroyedEffect = breakGlass;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The third medium stained window is configured identically to the other two, 2 of each
        /// material.
        /// </summary>
        public static void AddMediumStainedWindow03()
        {
            var MediumStainedWindow03 = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_window_medium_03");
            CustomPiece piece = new CustomPiece(MediumStainedWindow03, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "forge",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building, PieceUsages.Doors },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 2, Recover = true },
                    new RequirementConfig { Item = "Crystal", Amount = 2, Recover = true },

                }
            });
            MediumStainedWindow03.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear MediumStainedWindow03Break = MediumStainedWindow03.GetComponent<WearNTear>();
            MediumStainedWindow03Break.m_hitEffect = hitWood;
            MediumStainedWindow03Break.m_destroyedEffect = breakGlass;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The small stained windows cost 1 RoundLog and 1 Crystal. Across sizes the stained set
        /// follows 1, 2, 4 of each material for small, medium and large.
        /// </summary>
        public static void AddSmallStainedWindow01()
        {
            var SmallStainedWindow01 = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_window_small_01");
            CustomPiece piece = new CustomPiece(SmallStainedWindow01, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "forge",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building, PieceUsages.Doors },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 1, Recover = true },
                    new RequirementConfig { Item = "Crystal", Amount = 1, Recover = true },

                }
            });
            SmallStainedWindow01.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear SmallStainedWindow01Break = SmallStainedWindow01.GetComponent<WearNTear>();
            SmallStainedWindow01Break.m_hitEffect = hitWood;
            SmallStainedWindow01Break.m_destroyedEffect = breakGlass;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The second small stained window has the same single-unit cost and effects as the first.
        /// </summary>
        public static void AddSmallStainedWindow02()
        {
            var SmallStainedWindow02 = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_window_small_02");
            CustomPiece piece = new CustomPiece(SmallStainedWindow02, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "forge",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building, PieceUsages.Doors },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 1, Recover = true },
                    new RequirementConfig { Item = "Crystal", Amount = 1, Recover = true },

                }
            });
            SmallStainedWindow02.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear SmallStainedWindow02Break = SmallStainedWindow02.GetComponent<WearNTear>();
            SmallStainedWindow02Break.m_hitEffect = hitWood;
            SmallStainedWindow02Break.m_destroyedEffect = breakGlass;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The third small stained window is the last of nine stained windows, all built at the
        /// forge with glass breaking.
        /// </summary>
        public static void AddSmallStainedWindow03()
        {
            var SmallStainedWindow03 = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_window_small_03");
            CustomPiece piece = new CustomPiece(SmallStainedWindow03, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "forge",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building, PieceUsages.Doors },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 1, Recover = true },
                    new RequirementConfig { Item = "Crystal", Amount = 1, Recover = true },

                }
            });
            SmallStainedWindow03.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear SmallStainedWindow03Break = SmallStainedWindow03.GetComponent<WearNTear>();
            SmallStainedWindow03Break.m_hitEffect = hitWood;
            SmallStainedWindow03Break.m_destroyedEffect = breakGlass;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The wattle fence is tagged only as Building and mixes 1 RoundLog with 4 Wood, the most
        /// Wood any piece here requires. Both are refunded on deconstruction.
        /// </summary>
        public static void AddCoreWoodWattleFence()
        {
            var CoreWoodWattleFence = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_wattle_fence");
            CustomPiece piece = new CustomPiece(CoreWoodWattleFence, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 1, Recover = true },
                    new RequirementConfig { Item = "Wood", Amount = 4, Recover = true },

                }
            });
            CoreWoodWattleFence.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear WattleFenceBreak = CoreWoodWattleFence.GetComponent<WearNTear>();
            WattleFenceBreak.m_destroyedEffect = breakWood;
            WattleFenceBreak.m_hitEffect = hitWood;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The fence post is the simplest fence piece: a Building tag, a workbench and 1 RoundLog.
        /// </summary>
        public static void AddCoreWoodPost()
        {
            var CoreWoodPost = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_fencepost");
            CustomPiece piece = new CustomPiece(CoreWoodPost, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 1, Recover = true },

                }
            });
            CoreWoodPost.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear PostBreak = CoreWoodPost.GetComponent<WearNTear>();
            PostBreak.m_destroyedEffect = breakWood;
            PostBreak.m_hitEffect = hitWood;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The large fence costs 2 RoundLog with the usual wood effects and Building tag.
        /// </summary>
        public static void AddCoreWoodFenceLarge()
        {
            var CoreWoodFenceLarge = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_fence_large");
            CustomPiece piece = new CustomPiece(CoreWoodFenceLarge, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 2, Recover = true },

                }
            });
            CoreWoodFenceLarge.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear FenceLargeBreak = CoreWoodFenceLarge.GetComponent<WearNTear>();
            FenceLargeBreak.m_destroyedEffect = breakWood;
            FenceLargeBreak.m_hitEffect = hitWood;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The small fence costs the same 2 RoundLog as the large fence, so fence size does not
        /// change its price here.
        /// </summary>
        public static void AddCoreWoodFenceSmall()
        {
            var FenceSmall = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_fence_small");
            CustomPiece piece = new CustomPiece(FenceSmall, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 2, Recover = true },

                }
            });
            FenceSmall.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear FenceSmallBreak = FenceSmall.GetComponent<WearNTear>();
            FenceSmallBreak.m_destroyedEffect = breakWood;
            FenceSmallBreak.m_hitEffect = hitWood;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The alternate small fence loads mm_corewood_fence_small_alt and is otherwise configured
        /// like the small fence.
        /// </summary>
        public static void AddCoreWoodFenceSmallAlt()
        {
            var CoreWoodFenceSmallAlt = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_fence_small_alt");
            CustomPiece piece = new CustomPiece(CoreWoodFenceSmallAlt, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 2, Recover = true },

                }
            });
            CoreWoodFenceSmallAlt.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear FenceSmallAltBreak = CoreWoodFenceSmallAlt.GetComponent<WearNTear>();
            FenceSmallAltBreak.m_destroyedEffect = breakWood;
            FenceSmallAltBreak.m_hitEffect = hitWood;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// This is configured like the small fences: Building tag only, 2 RoundLog, and only place,
        /// hit and destroy effects. No Door component is read, unlike the gates above.
        /// </summary>
        public static void AddCoreWoodFenceSmallGate()
        {
            var FenceSmallGate = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_fence_small_alt_gate");
            CustomPiece piece = new CustomPiece(FenceSmallGate, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 2, Recover = true },

                }
            });
            FenceSmallGate.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear FenceSmallGateBreak = FenceSmallGate.GetComponent<WearNTear>();
            FenceSmallGateBreak.m_destroyedEffect = breakWood;
            FenceSmallGateBreak.m_hitEffect = hitWood;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The rope fence adds a second material, 1 LinenThread on top of 2 RoundLog. Both have
        /// Recover set, so the thread comes back on deconstruction too.
        /// </summary>
        public static void AddCoreWoodRopeFence()
        {
            var FenceRope = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_rope_fence");
            CustomPiece piece = new CustomPiece(FenceRope, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 2, Recover = true },
                    new RequirementConfig { Item = "LinenThread", Amount = 1, Recover = true },

                }
            });
            FenceRope.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear FenceRopeBreak = FenceRope.GetComponent<WearNTear>();
            FenceRopeBreak.m_destroyedEffect = breakWood;
            FenceRopeBreak.m_hitEffect = hitWood;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The angled rope fence shares the rope fence's cost of 2 RoundLog and 1 LinenThread and
        /// differs only in the loaded asset.
        /// </summary>
        public static void AddCoreWoodRopeFenceAngled()
        {
            var FenceRopeAngled = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_rope_fence_angled");
            CustomPiece piece = new CustomPiece(FenceRopeAngled, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 2, Recover = true },
                    new RequirementConfig { Item = "LinenThread", Amount = 1, Recover = true },

                }
            });
            FenceRopeAngled.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear FenceRopeAngledBreak = FenceRopeAngled.GetComponent<WearNTear>();
            FenceRopeAngledBreak.m_destroyedEffect = breakWood;
            FenceRopeAngledBreak.m_hitEffect = hitWood;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The stairs are tagged Building and Stairs and cost 4 RoundLog, double the stepladder
        /// below.
        /// </summary>
        public static void AddCoreWoodStairs()
        {
            var CoreWoodStairs = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_stairs");
            CustomPiece piece = new CustomPiece(CoreWoodStairs, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building, PieceUsages.Stairs },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 4, Recover = true },

                }
            });
            CoreWoodStairs.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear StairsBreak = CoreWoodStairs.GetComponent<WearNTear>();
            StairsBreak.m_destroyedEffect = breakWood;
            StairsBreak.m_hitEffect = hitWood;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The stepladder costs 2 RoundLog and carries the same Stairs tag as the stairs.
        /// </summary>
        public static void AddCoreWoodStepladder()
        {
            var CoreWoodStepladder = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_stepladder");
            CustomPiece piece = new CustomPiece(CoreWoodStepladder, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building, PieceUsages.Stairs },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 2, Recover = true },

                }
            });
            CoreWoodStepladder.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear StepladderBreak = CoreWoodStepladder.GetComponent<WearNTear>();
            StepladderBreak.m_destroyedEffect = breakWood;
            StepladderBreak.m_hitEffect = hitWood;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The thick 1m pole costs 1 RoundLog. Pole and wall-log costs follow length divided by
        /// two, rounded up: 1m gives 1, 2m gives 1, 3m gives 2, 4m gives 2.
        /// </summary>
        public static void AddWoodPoleLog1()
        {
            var WoodPoleLog1 = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_wood_pole_log_1m");
            CustomPiece piece = new CustomPiece(WoodPoleLog1, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 1, Recover = true },

                }
            });
            WoodPoleLog1.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear WoodPoleLog1Break = WoodPoleLog1.GetComponent<WearNTear>();
            WoodPoleLog1Break.m_destroyedEffect = breakWood;
            WoodPoleLog1Break.m_hitEffect = hitWood;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The thick 2m pole costs 1 RoundLog, the same as the 1m pole, since 2 divided by 2 is 1.
        /// </summary>
        public static void AddWoodPoleLog2()
        {
            var WoodPoleLog2 = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_wood_pole_log_2m");
            CustomPiece piece = new CustomPiece(WoodPoleLog2, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 1, Recover = true },

                }
            });
            WoodPoleLog2.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear WoodPoleLog2Break = WoodPoleLog2.GetComponent<WearNTear>();
            WoodPoleLog2Break.m_destroyedEffect = breakWood;
            WoodPoleLog2Break.m_hitEffect = hitWood;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The thick 3m pole costs 2 RoundLog, since 3 divided by 2 is 1.5, rounded up to 2.
        /// </summary>
        public static void AddWoodPoleLog3()
        {
            var WoodPoleLog3 = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_wood_pole_log_3m");
            CustomPiece piece = new CustomPiece(WoodPoleLog3, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 2, Recover = true },

                }
            });
            WoodPoleLog3.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear WoodPoleLog3Break = WoodPoleLog3.GetComponent<WearNTear>();
            WoodPoleLog3Break.m_destroyedEffect = breakWood;
            WoodPoleLog3Break.m_hitEffect = hitWood;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The thick 4m pole costs 2 RoundLog, the same as the 3m pole.
        /// </summary>
        public static void AddWoodPoleLog4()
        {
            var WoodPoleLog4 = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_wood_pole_log_4m");
            CustomPiece piece = new CustomPiece(WoodPoleLog4, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 2, Recover = true },

                }
            });
            WoodPoleLog4.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear WoodPoleLog4Break = WoodPoleLog4.GetComponent<WearNTear>();
            WoodPoleLog4Break.m_destroyedEffect = breakWood;
            WoodPoleLog4Break.m_hitEffect = hitWood;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The 1m wall log costs 1 RoundLog and uses the same length-based pricing as the poles.
        /// Unlike the wall pieces above, it has only the Building tag and no Wall tag.
        /// </summary>
        public static void AddWoodWallLog1()
        {
            var WoodWallLog1 = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_wood_wall_log_1m");
            CustomPiece piece = new CustomPiece(WoodWallLog1, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 1, Recover = true },

                }
            });
            WoodWallLog1.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear WoodWallLog1Break = WoodWallLog1.GetComponent<WearNTear>();
            WoodWallLog1Break.m_destroyedEffect = breakWood;
            WoodWallLog1Break.m_hitEffect = hitWood;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The 2m wall log costs 1 RoundLog, matching the 2m pole.
        /// </summary>
        public static void AddWoodWallLog2()
        {
            var WoodWallLog2 = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_wood_wall_log_2m");
            CustomPiece piece = new CustomPiece(WoodWallLog2, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 1, Recover = true },

                }
            });
            WoodWallLog2.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear WoodWallLog2Break = WoodWallLog2.GetComponent<WearNTear>();
            WoodWallLog2Break.m_destroyedEffect = breakWood;
            WoodWallLog2Break.m_hitEffect = hitWood;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The 3m wall log costs 2 RoundLog, following the same rounding as the 3m pole.
        /// </summary>
        public static void AddWoodWallLog3()
        {
            var WoodWallLog3 = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_wood_wall_log_3m");
            CustomPiece piece = new CustomPiece(WoodWallLog3, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 2, Recover = true },

                }
            });
            WoodWallLog3.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear WoodWallLog3Break = WoodWallLog3.GetComponent<WearNTear>();
            WoodWallLog3Break.m_destroyedEffect = breakWood;
            WoodWallLog3Break.m_hitEffect = hitWood;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The 4m wall log costs 2 RoundLog and closes the thick log set.
        /// </summary>
        public static void AddWoodWallLog4()
        {
            var WoodWallLog4 = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_wood_wall_log_4m");
            CustomPiece piece = new CustomPiece(WoodWallLog4, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 2, Recover = true },

                }
            });
            WoodWallLog4.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear WoodWallLog4Break = WoodWallLog4.GetComponent<WearNTear>();
            WoodWallLog4Break.m_destroyedEffect = breakWood;
            WoodWallLog4Break.m_hitEffect = hitWood;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The thin 1m pole loads a thin_ variant of the asset name but costs exactly the same as
        /// the thick 1m pole, 1 RoundLog, so thickness does not affect price.
        /// </summary>
        public static void AddWoodPoleLog1Thin()
        {
            var WoodPoleLog1Thin = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_wood_pole_log_thin_1m");
            CustomPiece piece = new CustomPiece(WoodPoleLog1Thin, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 1, Recover = true },

                }
            });
            WoodPoleLog1Thin.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear WoodPoleLog1ThinBreak = WoodPoleLog1Thin.GetComponent<WearNTear>();
            WoodPoleLog1ThinBreak.m_destroyedEffect = breakWood;
            WoodPoleLog1ThinBreak.m_hitEffect = hitWood;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The thin 2m pole costs 1 RoundLog like its thick counterpart.
        /// </summary>
        public static void AddWoodPoleLog2Thin()
        {
            var WoodPoleLog2Thin = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_wood_pole_log_thin_2m");
            CustomPiece piece = new CustomPiece(WoodPoleLog2Thin, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 1, Recover = true },

                }
            });
            WoodPoleLog2Thin.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear WoodPoleLog2ThinBreak = WoodPoleLog2Thin.GetComponent<WearNTear>();
            WoodPoleLog2ThinBreak.m_destroyedEffect = breakWood;
            WoodPoleLog2ThinBreak.m_hitEffect = hitWood;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The thin 3m pole costs 2 RoundLog, matching the thick 3m pole.
        /// </summary>
        public static void AddWoodPoleLog3Thin()
        {
            var WoodPoleLog3Thin = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_wood_pole_log_thin_3m");
            CustomPiece piece = new CustomPiece(WoodPoleLog3Thin, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 2, Recover = true },

                }
            });
            WoodPoleLog3Thin.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear WoodPoleLog3ThinBreak = WoodPoleLog3Thin.GetComponent<WearNTear>();
            WoodPoleLog3ThinBreak.m_destroyedEffect = breakWood;
            WoodPoleLog3ThinBreak.m_hitEffect = hitWood;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The thin 4m pole costs 2 RoundLog and finishes the thin poles.
        /// </summary>
        public static void AddWoodPoleLog4Thin()
        {
            var WoodPoleLog4Thin = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_wood_pole_log_thin_4m");
            CustomPiece piece = new CustomPiece(WoodPoleLog4Thin, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 2, Recover = true },

                }
            });
            WoodPoleLog4Thin.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear WoodPoleLog4ThinBreak = WoodPoleLog4Thin.GetComponent<WearNTear>();
            WoodPoleLog4ThinBreak.m_destroyedEffect = breakWood;
            WoodPoleLog4ThinBreak.m_hitEffect = hitWood;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The thin 1m wall log mirrors the thick 1m wall log, 1 RoundLog, with the Building tag
        /// and wood effects.
        /// </summary>
        public static void AddWoodWallLog1Thin()
        {
            var WoodWallLog1Thin = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_wood_wall_log_thin_1m");
            CustomPiece piece = new CustomPiece(WoodWallLog1Thin, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 1, Recover = true },

                }
            });
            WoodWallLog1Thin.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear WoodWallLog1ThinBreak = WoodWallLog1Thin.GetComponent<WearNTear>();
            WoodWallLog1ThinBreak.m_destroyedEffect = breakWood;
            WoodWallLog1ThinBreak.m_hitEffect = hitWood;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The thin 2m wall log costs 1 RoundLog.
        /// </summary>
        public static void AddWoodWallLog2Thin()
        {
            var WoodWallLog2Thin = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_wood_wall_log_thin_2m");
            CustomPiece piece = new CustomPiece(WoodWallLog2Thin, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 1, Recover = true },

                }
            });
            WoodWallLog2Thin.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear WoodWallLog2ThinBreak = WoodWallLog2Thin.GetComponent<WearNTear>();
            WoodWallLog2ThinBreak.m_destroyedEffect = breakWood;
            WoodWallLog2ThinBreak.m_hitEffect = hitWood;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The thin 3m wall log costs 2 RoundLog.
        /// </summary>
        public static void AddWoodWallLog3Thin()
        {
            var WoodWallLog3Thin = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_wood_wall_log_thin_3m");
            CustomPiece piece = new CustomPiece(WoodWallLog3Thin, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 2, Recover = true },

                }
            });
            WoodWallLog3Thin.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear WoodWallLog3ThinBreak = WoodWallLog3Thin.GetComponent<WearNTear>();
            WoodWallLog3ThinBreak.m_destroyedEffect = breakWood;
            WoodWallLog3ThinBreak.m_hitEffect = hitWood;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The thin 4m wall log costs 2 RoundLog and completes the sixteen straight log pieces.
        /// </summary>
        public static void AddWoodWallLog4Thin()
        {
            var WoodWallLog4Thin = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_wood_wall_log_thin_4m");
            CustomPiece piece = new CustomPiece(WoodWallLog4Thin, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 2, Recover = true },

                }
            });
            WoodWallLog4Thin.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear WoodWallLog4ThinBreak = WoodWallLog4Thin.GetComponent<WearNTear>();
            WoodWallLog4ThinBreak.m_destroyedEffect = breakWood;
            WoodWallLog4ThinBreak.m_hitEffect = hitWood;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The 26 angled log costs 2 RoundLog with the Building tag, following the same load,
        /// configure, set effects and register steps as every other method here.
        /// </summary>
        public static void AddWoodLog26()
        {
            var WoodLog26 = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_wood_log_26");
            CustomPiece piece = new CustomPiece(WoodLog26, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 2, Recover = true },

                }
            });
            WoodLog26.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear WoodLog26Break = WoodLog26.GetComponent<WearNTear>();
            WoodLog26Break.m_destroyedEffect = breakWood;
            WoodLog26Break.m_hitEffect = hitWood;
            PieceManager.Instance.AddPiece(piece);
        }
        /// <summary>
        /// The 45 angled log matches the 26 one at 2 RoundLog and is the final entry in the
        /// LoadPieces sequence, so it is handed to TryAddPiece last.
        /// </summary>
        public static void AddWoodLog45()
        {
            var WoodLog45 = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_wood_log_45");
            CustomPiece piece = new CustomPiece(WoodLog45, true, new PieceConfig
            {
                PieceTable = "_HammerPieceTable",
                CraftingStation = "piece_workbench",
                Category = "CoreWood-Building",
                Usage = new[] { PieceUsages.Building },
                Requirements = new[]
                {
                    new RequirementConfig { Item = "RoundLog", Amount = 2, Recover = true },

                }
            });
            WoodLog45.GetComponent<Piece>().m_placeEffect = buildWood;
            WearNTear WoodLog45Break = WoodLog45.GetComponent<WearNTear>();
            WoodLog45Break.m_destroyedEffect = breakWood;
            WoodLog45Break.m_hitEffect = hitWood;
            PieceManager.Instance.AddPiece(piece);
        }
    }



}
