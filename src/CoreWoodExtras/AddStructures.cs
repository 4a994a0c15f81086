/*
 * Registers this mod's wooden building pieces with the game's hammer through Jotunn. LoadPieces
 * calls PieceAssets.Init first and then hands each builder method to CoreWoodPlugin.TryAddPiece.
 * Every builder follows the same path: it loads a prefab from an asset bundle, wraps it in a
 * CustomPiece whose PieceConfig sets the crafting station, hammer table, category, usage tags and
 * material costs, and replaces the prefab's place, hit and destroy effects with the shared lists
 * held in PieceAssets. It then adjusts any extra component such as a Door, Fireplace or
 * AudioSource, and passes the piece to PieceManager last.
 */
using BepInEx;
using BepInEx.Bootstrap;
using Jotunn.Configs;
using Jotunn.Entities;
using Jotunn.Managers;
using Jotunn.Utils;
using UnityEngine;

namespace CoreWoodExtras
{
	/// <summary>
	/// Static-only holder with no state of its own. It depends on the cwextras_new and
	/// cwextras_fixed bundles exposed by CoreWoodPlugin being loaded, and on the effect fields in
	/// PieceAssets.
	/// </summary>
	internal class AddStructures
	{
		/// <summary>
		/// Entry point for structure registration. Init is called before any builder runs, and
		/// every builder reads PieceAssets fields such as buildWood. Each builder is passed as a
		/// method group, so TryAddPiece decides how a failing builder is handled. The call order
		/// here differs from the declaration order below, and this list is the order in which
		/// builders are handed over.
		/// </summary>
		public static void LoadPieces()
		{
			PieceAssets.Init();

			CoreWoodPlugin.TryAddPiece(AddCoreWoodBar);
			CoreWoodPlugin.TryAddPiece(AddCoreWoodPalisadeTower);
			CoreWoodPlugin.TryAddPiece(AddCoreWoodPalisadeBeacon);
			CoreWoodPlugin.TryAddPiece(AddCoreWoodPalisadeEntrance);
			CoreWoodPlugin.TryAddPiece(AddCoreWoodPalisadeWall);
			CoreWoodPlugin.TryAddPiece(AddCoreWoodPalisadeCorner);
			CoreWoodPlugin.TryAddPiece(AddCoreWoodPalisadeGates);
			CoreWoodPlugin.TryAddPiece(AddCoreWoodBridgePart);
			CoreWoodPlugin.TryAddPiece(AddCoreWoodBridgePart02);
			CoreWoodPlugin.TryAddPiece(AddCoreWoodBridgeTjunction);
			CoreWoodPlugin.TryAddPiece(AddCoreWoodBridgeCrossjunction);
			CoreWoodPlugin.TryAddPiece(AddCoreWoodBridgeFoundation);
			CoreWoodPlugin.TryAddPiece(AddCoreWoodBridgeFoundation02);
			CoreWoodPlugin.TryAddPiece(AddCoreWoodBridgeRamp);
			CoreWoodPlugin.TryAddPiece(AddCoreWoodBridgeDrawbridge);
			CoreWoodPlugin.TryAddPiece(AddCoreWoodTowerDrawbridge);
			CoreWoodPlugin.TryAddPiece(AddCoreWoodDrawbridge);
			CoreWoodPlugin.TryAddPiece(AddCoreWoodDrawbridge2);
			CoreWoodPlugin.TryAddPiece(AddCoreWoodLiftGate);
			CoreWoodPlugin.TryAddPiece(AddCoreWoodElevatorSmall);
			CoreWoodPlugin.TryAddPiece(AddCoreWoodElevatorSmall9);
			CoreWoodPlugin.TryAddPiece(AddCoreWoodElevatorLarge);
			CoreWoodPlugin.TryAddPiece(AddCoreWoodElevatorLarge9);
			CoreWoodPlugin.TryAddPiece(AddCoreWoodElevator01);
			CoreWoodPlugin.TryAddPiece(AddCoreWoodElevator02);
			CoreWoodPlugin.TryAddPiece(AddCoreWoodElevator03);
			CoreWoodPlugin.TryAddPiece(AddCoreWoodElevator04);
			CoreWoodPlugin.TryAddPiece(AddGazebo);
			CoreWoodPlugin.TryAddPiece(AddPergola);
			CoreWoodPlugin.TryAddPiece(AddCoreWoodOuthouse);
			CoreWoodPlugin.TryAddPiece(AddCoreWoodShower);
			CoreWoodPlugin.TryAddPiece(AddOldWell);
			CoreWoodPlugin.TryAddPiece(AddSwimmingPool);
			CoreWoodPlugin.TryAddPiece(AddLargeAquarium);
			CoreWoodPlugin.TryAddPiece(AddFishPond);
			CoreWoodPlugin.TryAddPiece(AddCoreWoodArch);
			CoreWoodPlugin.TryAddPiece(AddCoreWoodArchIvy);
			// A new structure needs its builder listed here as well as written below, because
			// LoadPieces is the only caller of these builders in this file.
			CoreWoodPlugin.TryAddPiece(AddCoreWoodArchCorner);


		}
		/// <summary>
		/// Builds the bar. It is the only builder here that charges Coins and the only one that can
		/// attach a TraderToggle.
		/// </summary>
		public static void AddCoreWoodBar()
		{
			GameObject prefab = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_bar");

			// The true argument is Jotunn's fixReference flag, which resolves mock references
			// inside the bundled prefab. Recover marks what is refunded on deconstruction, so
			// tearing down a bar returns 10 RoundLog, 10 Wood and 2 Bronze but none of the 1000
			// Coins, which have Recover set to false.
			CustomPiece piece = new CustomPiece(prefab, true, new PieceConfig
			{
				CraftingStation = "piece_workbench",
				PieceTable = "_HammerPieceTable",
				Category = "CoreWood-Structure",
				Usage = new[] { PieceUsages.Building },
				Requirements = new[]
				{
					new RequirementConfig { Item = "RoundLog", Amount = 10, Recover = true },
					new RequirementConfig { Item = "Wood", Amount = 10, Recover = true },
					new RequirementConfig { Item = "Bronze", Amount = 2, Recover = true },
					new RequirementConfig { Item = "Coins", Amount = 1000, Recover = false },



				},

			});

			//change audio source
			//instead of hard linked sounds, pull them from game. (then modded sounds can be linked properly?)
			prefab.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
			// GetComponent returns null when the prefab has no WearNTear, and the next assignment
			// would then throw. Every builder in this file assumes its bundled prefab carries both
			// Piece and WearNTear.
			var wear = prefab.GetComponent<WearNTear>();
			wear.m_destroyedEffect = PieceAssets.breakWood;
			wear.m_hitEffect = PieceAssets.hitWood;

			// Searches the whole prefab hierarchy depth-first for a child named exactly Burt. The
			// null check below lets a prefab without that child register as a plain building with
			// no trader handling.
			Transform trader = Utils.FindChild(prefab.transform, "Burt", Utils.IterativeSearchType.DepthFirst);
			if (trader != null)
			{

				// The component is added to the prefab itself, so every bar placed later carries
				// it. m_trader receives the child's GameObject rather than its Transform.
				TraderToggle traderToggle = prefab.AddComponent<TraderToggle>();
				traderToggle.m_trader = trader.gameObject;
			}

			// Registration comes after all prefab edits, so the piece is handed to PieceManager
			// only once its effects and components are in place.
			PieceManager.Instance.AddPiece(piece);
		}


		/// <summary>
		/// Plain palisade tower at the workbench. It costs 20 RoundLog and 4 Wood, both
		/// recoverable, and receives only the shared effect swap.
		/// </summary>
		public static void AddCoreWoodPalisadeTower()
		{
			GameObject prefab = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_palisade_tower");

			CustomPiece piece = new CustomPiece(prefab, true, new PieceConfig
			{
				CraftingStation = "piece_workbench",
				PieceTable = "_HammerPieceTable",
				Category = "CoreWood-Structure",
				Usage = new[] { PieceUsages.Building },
				Requirements = new[]
				{
					new RequirementConfig { Item = "RoundLog", Amount = 20, Recover = true },
					new RequirementConfig { Item = "Wood", Amount = 4, Recover = true },

					
				},

			});

			//change audio source
			//instead of hard linked sounds, pull them from game. (then modded sounds can be linked properly?)
			prefab.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
			var wear = prefab.GetComponent<WearNTear>();
			wear.m_destroyedEffect = PieceAssets.breakWood;
			wear.m_hitEffect = PieceAssets.hitWood;

			PieceManager.Instance.AddPiece(piece);
		}

		/// <summary>
		/// Unlike every other builder in this file, this one loads from cwextras_fixed instead of
		/// cwextras_new, so that bundle must also be available when LoadPieces runs.
		/// </summary>
		public static void AddCoreWoodPalisadeBeacon()
		{
			GameObject prefab = CoreWoodPlugin.cwextras_fixed.LoadAsset<GameObject>("mm_corewood_palisade_beacon");

			// Needs the forge instead of the workbench. Its 5 Coal is a build cost listed with the
			// wood and iron, separate from the fuel configured on the Fireplace below.
			CustomPiece piece = new CustomPiece(prefab, true, new PieceConfig
			{
				CraftingStation = "forge",
				PieceTable = "_HammerPieceTable",
				Category = "CoreWood-Structure",
				Usage = new[] { PieceUsages.Building },
				Requirements = new[]
				{
					new RequirementConfig { Item = "RoundLog", Amount = 4, Recover = true },
					new RequirementConfig { Item = "Wood", Amount = 2, Recover = true },
					new RequirementConfig { Item = "Iron", Amount = 2, Recover = true },
					new RequirementConfig { Item = "Coal", Amount = 5, Recover = true },


				},

			});

			//change audio source
			//instead of hard linked sounds, pull them from game. (then modded sounds can be linked properly?)
			prefab.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
			var wear = prefab.GetComponent<WearNTear>();
			wear.m_destroyedEffect = PieceAssets.breakWood;
			wear.m_hitEffect = PieceAssets.hitWood;

			// The prefab must carry a Fireplace component. The item it accepts as fuel becomes
			// PieceAssets.fuelCoal, and refuelling plays PieceAssets.addFuel.
			var fire = prefab.GetComponent<Fireplace>();
			fire.m_fuelItem = PieceAssets.fuelCoal;
			fire.m_fuelAddedEffects = PieceAssets.addFuel;

			PieceManager.Instance.AddPiece(piece);
		}


		/// <summary>
		/// First palisade piece tagged Defense as well as Building. It costs 30 RoundLog and 8
		/// Wood.
		/// </summary>
		public static void AddCoreWoodPalisadeEntrance()
		{
			GameObject prefab = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_palisade_entrance");

			CustomPiece piece = new CustomPiece(prefab, true, new PieceConfig
			{
				CraftingStation = "piece_workbench",
				PieceTable = "_HammerPieceTable",
				Category = "CoreWood-Structure",
				Usage = new[] { PieceUsages.Building, PieceUsages.Defense },
				Requirements = new[]
				{
					new RequirementConfig { Item = "RoundLog", Amount = 30, Recover = true },
					new RequirementConfig { Item = "Wood", Amount = 8, Recover = true },
					

				},

			});

			//change audio source
			//instead of hard linked sounds, pull them from game. (then modded sounds can be linked properly?)
			prefab.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
			var wear = prefab.GetComponent<WearNTear>();
			wear.m_destroyedEffect = PieceAssets.breakWood;
			wear.m_hitEffect = PieceAssets.hitWood;

			PieceManager.Instance.AddPiece(piece);
		}

		/// <summary>
		/// The most expensive palisade piece in logs, at 40 RoundLog and 8 Wood, against 30 for the
		/// entrance and corner and 20 for the tower.
		/// </summary>
		public static void AddCoreWoodPalisadeWall()
		{
			GameObject prefab = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_palisade_wall");

			CustomPiece piece = new CustomPiece(prefab, true, new PieceConfig
			{
				CraftingStation = "piece_workbench",
				PieceTable = "_HammerPieceTable",
				Category = "CoreWood-Structure",
				Usage = new[] { PieceUsages.Building, PieceUsages.Defense },
				Requirements = new[]
				{
					new RequirementConfig { Item = "RoundLog", Amount = 40, Recover = true },
					new RequirementConfig { Item = "Wood", Amount = 8, Recover = true },

				},

			});

			//change audio source
			//instead of hard linked sounds, pull them from game. (then modded sounds can be linked properly?)
			prefab.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
			var wear = prefab.GetComponent<WearNTear>();
			wear.m_destroyedEffect = PieceAssets.breakWood;
			wear.m_hitEffect = PieceAssets.hitWood;
			PieceManager.Instance.AddPiece(piece);
		}

		/// <summary>
		/// Same cost and tags as the entrance, 30 RoundLog and 8 Wood. It differs only in the asset
		/// it loads.
		/// </summary>
		public static void AddCoreWoodPalisadeCorner()
		{
			GameObject prefab = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_palisade_corner");

			CustomPiece piece = new CustomPiece(prefab, true, new PieceConfig
			{
				CraftingStation = "piece_workbench",
				PieceTable = "_HammerPieceTable",
				Category = "CoreWood-Structure",
				Usage = new[] { PieceUsages.Building, PieceUsages.Defense },
				Requirements = new[]
				{
					new RequirementConfig { Item = "RoundLog", Amount = 30, Recover = true },
					new RequirementConfig { Item = "Wood", Amount = 8, Recover = true },


				},

			});

			//change audio source
			//instead of hard linked sounds, pull them from game. (then modded sounds can be linked properly?)
			prefab.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
			var wear = prefab.GetComponent<WearNTear>();
			wear.m_destroyedEffect = PieceAssets.breakWood;
			wear.m_hitEffect = PieceAssets.hitWood;
			PieceManager.Instance.AddPiece(piece);
		}
		/// <summary>
		/// The asset name, palisadefence_gates, breaks the palisade_ naming used by its siblings.
		/// LoadAsset needs the exact bundle name, so it must stay as written.
		/// </summary>
		public static void AddCoreWoodPalisadeGates()
		{
			GameObject prefab = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_palisadefence_gates");

			CustomPiece piece = new CustomPiece(prefab, true, new PieceConfig
			{
				CraftingStation = "piece_workbench",
				PieceTable = "_HammerPieceTable",
				Category = "CoreWood-Structure",
				Usage = new[] { PieceUsages.Building, PieceUsages.Defense },
				Requirements = new[]
				{
					new RequirementConfig { Item = "RoundLog", Amount = 10, Recover = true },
					new RequirementConfig { Item = "Wood", Amount = 6, Recover = true },

				},

			});

			//change audio source
			//instead of hard linked sounds, pull them from game. (then modded sounds can be linked properly?)
			prefab.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
			var wear = prefab.GetComponent<WearNTear>();
			wear.m_destroyedEffect = PieceAssets.breakWood;
			wear.m_hitEffect = PieceAssets.hitWood;

			// A Door component is required. The gates use separate open and close effect lists,
			// unlike the drawbridges below, which reuse one list for both directions.
			var door = prefab.GetComponent<Door>();
			door.m_openEffects = PieceAssets.doorOpen;
			door.m_closeEffects = PieceAssets.doorClose;

			PieceManager.Instance.AddPiece(piece);
		}


		/// <summary>
		/// Bridge pieces cost only RoundLog and need only the workbench. This straight part takes
		/// 10.
		/// </summary>
		public static void AddCoreWoodBridgePart()
		{
			GameObject prefab = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_bridge_part");

			CustomPiece piece = new CustomPiece(prefab, true, new PieceConfig
			{
				CraftingStation = "piece_workbench",
				PieceTable = "_HammerPieceTable",
				Category = "CoreWood-Structure",
				Usage = new[] { PieceUsages.Building },
				Requirements = new[]
				{
					new RequirementConfig { Item = "RoundLog", Amount = 10, Recover = true },

				},

			});

			//change audio source
			//instead of hard linked sounds, pull them from game. (then modded sounds can be linked properly?)
			prefab.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
			var wear = prefab.GetComponent<WearNTear>();
			wear.m_destroyedEffect = PieceAssets.breakWood;
			wear.m_hitEffect = PieceAssets.hitWood;
			PieceManager.Instance.AddPiece(piece);
		}
		/// <summary>
		/// Second straight bridge variant, slightly cheaper at 8 RoundLog.
		/// </summary>
		public static void AddCoreWoodBridgePart02()
		{
			GameObject prefab = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_bridge_part_02");

			CustomPiece piece = new CustomPiece(prefab, true, new PieceConfig
			{
				CraftingStation = "piece_workbench",
				PieceTable = "_HammerPieceTable",
				Category = "CoreWood-Structure",
				Usage = new[] { PieceUsages.Building },
				Requirements = new[]
				{
					new RequirementConfig { Item = "RoundLog", Amount = 8, Recover = true },

				},

			});

			//change audio source
			//instead of hard linked sounds, pull them from game. (then modded sounds can be linked properly?)
			prefab.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
			var wear = prefab.GetComponent<WearNTear>();
			wear.m_destroyedEffect = PieceAssets.breakWood;
			wear.m_hitEffect = PieceAssets.hitWood;
			PieceManager.Instance.AddPiece(piece);
		}

		/// <summary>
		/// T-junction bridge piece, 25 RoundLog.
		/// </summary>
		public static void AddCoreWoodBridgeTjunction()
		{
			GameObject prefab = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_bridge_tjunction");

			CustomPiece piece = new CustomPiece(prefab, true, new PieceConfig
			{
				CraftingStation = "piece_workbench",
				PieceTable = "_HammerPieceTable",
				Category = "CoreWood-Structure",
				Usage = new[] { PieceUsages.Building },
				Requirements = new[]
				{
					new RequirementConfig { Item = "RoundLog", Amount = 25, Recover = true },

				},

			});

			//change audio source
			//instead of hard linked sounds, pull them from game. (then modded sounds can be linked properly?)
			prefab.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
			var wear = prefab.GetComponent<WearNTear>();
			wear.m_destroyedEffect = PieceAssets.breakWood;
			wear.m_hitEffect = PieceAssets.hitWood;
			PieceManager.Instance.AddPiece(piece);
		}
		/// <summary>
		/// Cross junction, the costliest bridge floor piece at 32 RoundLog against 25 for the
		/// T-junction.
		/// </summary>
		public static void AddCoreWoodBridgeCrossjunction()
		{
			GameObject prefab = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_bridge_cross_junction");

			CustomPiece piece = new CustomPiece(prefab, true, new PieceConfig
			{
				CraftingStation = "piece_workbench",
				PieceTable = "_HammerPieceTable",
				Category = "CoreWood-Structure",
				Usage = new[] { PieceUsages.Building },
				Requirements = new[]
				{
					new RequirementConfig { Item = "RoundLog", Amount = 32, Recover = true },

				},

			});

			//change audio source
			//instead of hard linked sounds, pull them from game. (then modded sounds can be linked properly?)
			prefab.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
			var wear = prefab.GetComponent<WearNTear>();
			wear.m_destroyedEffect = PieceAssets.breakWood;
			wear.m_hitEffect = PieceAssets.hitWood;
			PieceManager.Instance.AddPiece(piece);
		}
		/// <summary>
		/// Bridge foundation, 8 RoundLog.
		/// </summary>
		public static void AddCoreWoodBridgeFoundation()
		{
			GameObject prefab = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_bridge_foundation");

			CustomPiece piece = new CustomPiece(prefab, true, new PieceConfig
			{
				CraftingStation = "piece_workbench",
				PieceTable = "_HammerPieceTable",
				Category = "CoreWood-Structure",
				Usage = new[] { PieceUsages.Building },
				Requirements = new[]
				{
					new RequirementConfig { Item = "RoundLog", Amount = 8, Recover = true },

				},

			});

			//change audio source
			//instead of hard linked sounds, pull them from game. (then modded sounds can be linked properly?)
			prefab.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
			var wear = prefab.GetComponent<WearNTear>();
			wear.m_destroyedEffect = PieceAssets.breakWood;
			wear.m_hitEffect = PieceAssets.hitWood;
			PieceManager.Instance.AddPiece(piece);
		}
		/// <summary>
		/// Second foundation variant, at half the cost of the first: 4 RoundLog against 8.
		/// </summary>
		public static void AddCoreWoodBridgeFoundation02()
		{
			GameObject prefab = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_bridge_foundation_02");

			CustomPiece piece = new CustomPiece(prefab, true, new PieceConfig
			{
				CraftingStation = "piece_workbench",
				PieceTable = "_HammerPieceTable",
				Category = "CoreWood-Structure",
				Usage = new[] { PieceUsages.Building },
				Requirements = new[]
				{
					new RequirementConfig { Item = "RoundLog", Amount = 4, Recover = true },

				},

			});

			//change audio source
			//instead of hard linked sounds, pull them from game. (then modded sounds can be linked properly?)
			prefab.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
			var wear = prefab.GetComponent<WearNTear>();
			wear.m_destroyedEffect = PieceAssets.breakWood;
			wear.m_hitEffect = PieceAssets.hitWood;
			PieceManager.Instance.AddPiece(piece);
		}

		/// <summary>
		/// Ramp, 6 RoundLog, with only the shared effect swap.
		/// </summary>
		public static void AddCoreWoodBridgeRamp()
		{
			GameObject prefab = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_bridge_ramp");

			CustomPiece piece = new CustomPiece(prefab, true, new PieceConfig
			{
				CraftingStation = "piece_workbench",
				PieceTable = "_HammerPieceTable",
				Category = "CoreWood-Structure",
				Usage = new[] { PieceUsages.Building },
				Requirements = new[]
				{
					new RequirementConfig { Item = "RoundLog", Amount = 6, Recover = true },

				},

			});

			//change audio source
			//instead of hard linked sounds, pull them from game. (then modded sounds can be linked properly?)
			prefab.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
			var wear = prefab.GetComponent<WearNTear>();
			wear.m_destroyedEffect = PieceAssets.breakWood;
			wear.m_hitEffect = PieceAssets.hitWood;
			PieceManager.Instance.AddPiece(piece);
		}
		/// <summary>
		/// First forge-built drawbridge. It is tagged Defense and costs 12 RoundLog and 5 Wood.
		/// </summary>
		public static void AddCoreWoodBridgeDrawbridge()
		{
			GameObject prefab = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_bridge_drawbridge");

			CustomPiece piece = new CustomPiece(prefab, true, new PieceConfig
			{
				CraftingStation = "forge",
				PieceTable = "_HammerPieceTable",
				Category = "CoreWood-Structure",
				Usage = new[] { PieceUsages.Building, PieceUsages.Defense },
				Requirements = new[]
				{
					new RequirementConfig { Item = "RoundLog", Amount = 12, Recover = true },
					new RequirementConfig { Item = "Wood", Amount = 5, Recover = true },

				},

			});

			//change audio source
			//instead of hard linked sounds, pull them from game. (then modded sounds can be linked properly?)
			prefab.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
			var wear = prefab.GetComponent<WearNTear>();
			wear.m_destroyedEffect = PieceAssets.breakWood;
			wear.m_hitEffect = PieceAssets.hitWood;

			// bridgeOC goes into both open and close, so the same effect plays whichever way the
			// bridge moves.
			var door = prefab.GetComponent<Door>();
			door.m_openEffects = PieceAssets.bridgeOC;
			door.m_closeEffects = PieceAssets.bridgeOC;

			PieceManager.Instance.AddPiece(piece);
		}

		/// <summary>
		/// Costs 40 RoundLog and 10 Iron with no Wood, the largest Iron cost in this file.
		/// </summary>
		public static void AddCoreWoodTowerDrawbridge()
		{
			GameObject prefab = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_tower_drawbridge");

			CustomPiece piece = new CustomPiece(prefab, true, new PieceConfig
			{
				CraftingStation = "forge",
				PieceTable = "_HammerPieceTable",
				Category = "CoreWood-Structure",
				Usage = new[] { PieceUsages.Building, PieceUsages.Defense },
				Requirements = new[]
				{
					new RequirementConfig { Item = "RoundLog", Amount = 40, Recover = true },
					new RequirementConfig { Item = "Iron", Amount = 10, Recover = true },

				},

			});

			//change audio source
			//instead of hard linked sounds, pull them from game. (then modded sounds can be linked properly?)
			prefab.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
			var wear = prefab.GetComponent<WearNTear>();
			wear.m_destroyedEffect = PieceAssets.breakWood;
			wear.m_hitEffect = PieceAssets.hitWood;

			// Uses towerOC for both directions instead of the bridgeOC shared by the other
			// drawbridges.
			var door = prefab.GetComponent<Door>();
			door.m_openEffects = PieceAssets.towerOC;
			door.m_closeEffects = PieceAssets.towerOC;

			PieceManager.Instance.AddPiece(piece);
		}

		/// <summary>
		/// Same station, costs (8 RoundLog, 20 Wood, 6 Iron) and bridgeOC effects as
		/// AddCoreWoodDrawbridge2. The two differ only in the prefab name they load.
		/// </summary>
		public static void AddCoreWoodDrawbridge()
		{
			GameObject prefab = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_drawbridge");

			CustomPiece piece = new CustomPiece(prefab, true, new PieceConfig
			{
				CraftingStation = "forge",
				PieceTable = "_HammerPieceTable",
				Category = "CoreWood-Structure",
				Usage = new[] { PieceUsages.Building, PieceUsages.Defense },
				Requirements = new[]
				{
					new RequirementConfig { Item = "RoundLog", Amount = 8, Recover = true },
					new RequirementConfig { Item = "Wood", Amount = 20, Recover = true },
					new RequirementConfig { Item = "Iron", Amount = 6, Recover = true },

				},

			});

			//change audio source
			//instead of hard linked sounds, pull them from game. (then modded sounds can be linked properly?)
			prefab.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
			var wear = prefab.GetComponent<WearNTear>();
			wear.m_destroyedEffect = PieceAssets.breakWood;
			wear.m_hitEffect = PieceAssets.hitWood;

			var door = prefab.GetComponent<Door>();
			door.m_openEffects = PieceAssets.bridgeOC;
			door.m_closeEffects = PieceAssets.bridgeOC;

			PieceManager.Instance.AddPiece(piece);
		}
		/// <summary>
		/// Twin of AddCoreWoodDrawbridge. A change to one usually has to be repeated in the other
		/// if they are meant to stay alike.
		/// </summary>
		public static void AddCoreWoodDrawbridge2()
		{
			GameObject prefab = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_drawbridge2");

			CustomPiece piece = new CustomPiece(prefab, true, new PieceConfig
			{
				CraftingStation = "forge",
				PieceTable = "_HammerPieceTable",
				Category = "CoreWood-Structure",
				Usage = new[] { PieceUsages.Building, PieceUsages.Defense },
				Requirements = new[]
				{
					new RequirementConfig { Item = "RoundLog", Amount = 8, Recover = true },
					new RequirementConfig { Item = "Wood", Amount = 20, Recover = true },
					new RequirementConfig { Item = "Iron", Amount = 6, Recover = true },

				},

			});

			//change audio source
			//instead of hard linked sounds, pull them from game. (then modded sounds can be linked properly?)
			prefab.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
			var wear = prefab.GetComponent<WearNTear>();
			wear.m_destroyedEffect = PieceAssets.breakWood;
			wear.m_hitEffect = PieceAssets.hitWood;

			var door = prefab.GetComponent<Door>();
			door.m_openEffects = PieceAssets.bridgeOC;
			door.m_closeEffects = PieceAssets.bridgeOC;

			PieceManager.Instance.AddPiece(piece);
		}
		/// <summary>
		/// Lift gate at the forge. Bronze (8) takes the place of Iron, and the Door gets distinct
		/// open and close lists, gateOpen and gateClose.
		/// </summary>
		public static void AddCoreWoodLiftGate()
		{
			GameObject prefab = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_liftgate");

			CustomPiece piece = new CustomPiece(prefab, true, new PieceConfig
			{
				CraftingStation = "forge",
				PieceTable = "_HammerPieceTable",
				Category = "CoreWood-Structure",
				Usage = new[] { PieceUsages.Building, PieceUsages.Defense },
				Requirements = new[]
				{
					new RequirementConfig { Item = "RoundLog", Amount = 10, Recover = true },
					new RequirementConfig { Item = "Wood", Amount = 20, Recover = true },
					new RequirementConfig { Item = "Bronze", Amount = 8, Recover = true },

				},

			});

			//change audio source
			//instead of hard linked sounds, pull them from game. (then modded sounds can be linked properly?)
			prefab.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
			var wear = prefab.GetComponent<WearNTear>();
			wear.m_destroyedEffect = PieceAssets.breakWood;
			wear.m_hitEffect = PieceAssets.hitWood;

			var door = prefab.GetComponent<Door>();
			door.m_openEffects = PieceAssets.gateOpen;
			door.m_closeEffects = PieceAssets.gateClose;
			PieceManager.Instance.AddPiece(piece);
		}

		/// <summary>
		/// Small elevator at the forge. Its movement runs through a Door component, so the elevator
		/// effect is assigned to both open and close.
		/// </summary>
		public static void AddCoreWoodElevatorSmall()
		{
			GameObject prefab = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_elevator_small");

			CustomPiece piece = new CustomPiece(prefab, true, new PieceConfig
			{
				CraftingStation = "forge",
				PieceTable = "_HammerPieceTable",
				Category = "CoreWood-Structure",
				Usage = new[] { PieceUsages.Building },
				Requirements = new[]
				{
					new RequirementConfig { Item = "RoundLog", Amount = 4, Recover = true },
					new RequirementConfig { Item = "Wood", Amount = 5, Recover = true },
					new RequirementConfig { Item = "Iron", Amount = 4, Recover = true },

				},

			});

			//change audio source
			//instead of hard linked sounds, pull them from game. (then modded sounds can be linked properly?)
			prefab.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
			var wear = prefab.GetComponent<WearNTear>();
			wear.m_destroyedEffect = PieceAssets.breakWood;
			wear.m_hitEffect = PieceAssets.hitWood;

			var door = prefab.GetComponent<Door>();
			door.m_openEffects = PieceAssets.elevator;
			door.m_closeEffects = PieceAssets.elevator;
			PieceManager.Instance.AddPiece(piece);
		}
		/// <summary>
		/// 9 m version of the small elevator. It keeps the wood costs but doubles Iron from 4 to 8,
		/// and swaps elevator for elevatorLong in both directions.
		/// </summary>
		public static void AddCoreWoodElevatorSmall9()
		{
			GameObject prefab = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_elevator_small_9m");

			CustomPiece piece = new CustomPiece(prefab, true, new PieceConfig
			{
				CraftingStation = "forge",
				PieceTable = "_HammerPieceTable",
				Category = "CoreWood-Structure",
				Usage = new[] { PieceUsages.Building },
				Requirements = new[]
				{
					new RequirementConfig { Item = "RoundLog", Amount = 4, Recover = true },
					new RequirementConfig { Item = "Wood", Amount = 5, Recover = true },
					new RequirementConfig { Item = "Iron", Amount = 8, Recover = true },

				},

			});

			//change audio source
			//instead of hard linked sounds, pull them from game. (then modded sounds can be linked properly?)
			prefab.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
			var wear = prefab.GetComponent<WearNTear>();
			wear.m_destroyedEffect = PieceAssets.breakWood;
			wear.m_hitEffect = PieceAssets.hitWood;

			var door = prefab.GetComponent<Door>();
			door.m_openEffects = PieceAssets.elevatorLong;
			door.m_closeEffects = PieceAssets.elevatorLong;
			PieceManager.Instance.AddPiece(piece);
		}

		/// <summary>
		/// Large elevator. It doubles the small one's wood (8 RoundLog, 10 Wood against 4 and 5)
		/// but keeps Iron at 4.
		/// </summary>
		public static void AddCoreWoodElevatorLarge()
		{
			GameObject prefab = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_elevator_large");

			CustomPiece piece = new CustomPiece(prefab, true, new PieceConfig
			{
				CraftingStation = "forge",
				PieceTable = "_HammerPieceTable",
				Category = "CoreWood-Structure",
				Usage = new[] { PieceUsages.Building },
				Requirements = new[]
				{
					new RequirementConfig { Item = "RoundLog", Amount = 8, Recover = true },
					new RequirementConfig { Item = "Wood", Amount = 10, Recover = true },
					new RequirementConfig { Item = "Iron", Amount = 4, Recover = true },

				},

			});

			//change audio source
			//instead of hard linked sounds, pull them from game. (then modded sounds can be linked properly?)
			prefab.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
			var wear = prefab.GetComponent<WearNTear>();
			wear.m_destroyedEffect = PieceAssets.breakWood;
			wear.m_hitEffect = PieceAssets.hitWood;

			var door = prefab.GetComponent<Door>();
			door.m_openEffects = PieceAssets.elevator;
			door.m_closeEffects = PieceAssets.elevator;
			PieceManager.Instance.AddPiece(piece);
		}		
		/// <summary>
		/// 9 m large elevator. Following the same rule as the small pair, Iron rises from 4 to 8
		/// and the effect becomes elevatorLong.
		/// </summary>
		public static void AddCoreWoodElevatorLarge9()
		{
			GameObject prefab = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_elevator_large_9m");

			CustomPiece piece = new CustomPiece(prefab, true, new PieceConfig
			{
				CraftingStation = "forge",
				PieceTable = "_HammerPieceTable",
				Category = "CoreWood-Structure",
				Usage = new[] { PieceUsages.Building },
				Requirements = new[]
				{
					new RequirementConfig { Item = "RoundLog", Amount = 8, Recover = true },
					new RequirementConfig { Item = "Wood", Amount = 10, Recover = true },
					new RequirementConfig { Item = "Iron", Amount = 8, Recover = true },

				},

			});

			//change audio source
			//instead of hard linked sounds, pull them from game. (then modded sounds can be linked properly?)
			prefab.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
			var wear = prefab.GetComponent<WearNTear>();
			wear.m_destroyedEffect = PieceAssets.breakWood;
			wear.m_hitEffect = PieceAssets.hitWood;

			var door = prefab.GetComponent<Door>();
			door.m_openEffects = PieceAssets.elevatorLong;
			door.m_closeEffects = PieceAssets.elevatorLong;
			PieceManager.Instance.AddPiece(piece);
		}
		/// <summary>
		/// Elevator01 to 04 need no forge and get no Door setup. Their costs rise by 4 RoundLog and
		/// 2 Wood per step, from 4/2 here to 16/8 for 04, so RoundLog is always twice the Wood.
		/// </summary>
		public static void AddCoreWoodElevator01()
		{
			GameObject prefab = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_elevator_01");

			CustomPiece piece = new CustomPiece(prefab, true, new PieceConfig
			{
				CraftingStation = "piece_workbench",
				PieceTable = "_HammerPieceTable",
				Category = "CoreWood-Structure",
				Usage = new[] { PieceUsages.Building },
				Requirements = new[]
				{
					new RequirementConfig { Item = "RoundLog", Amount = 4, Recover = true },
					new RequirementConfig { Item = "Wood", Amount = 2, Recover = true },

				},

			});

			//change audio source
			//instead of hard linked sounds, pull them from game. (then modded sounds can be linked properly?)
			prefab.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
			var wear = prefab.GetComponent<WearNTear>();
			wear.m_destroyedEffect = PieceAssets.breakWood;
			wear.m_hitEffect = PieceAssets.hitWood;
			PieceManager.Instance.AddPiece(piece);
		}
		/// <summary>
		/// Second step of the series, 8 RoundLog and 4 Wood.
		/// </summary>
		public static void AddCoreWoodElevator02()
		{
			GameObject prefab = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_elevator_02");

			CustomPiece piece = new CustomPiece(prefab, true, new PieceConfig
			{
				CraftingStation = "piece_workbench",
				PieceTable = "_HammerPieceTable",
				Category = "CoreWood-Structure",
				Usage = new[] { PieceUsages.Building },
				Requirements = new[]
				{
					new RequirementConfig { Item = "RoundLog", Amount = 8, Recover = true },
					new RequirementConfig { Item = "Wood", Amount = 4, Recover = true },

				},

			});

			//change audio source
			//instead of hard linked sounds, pull them from game. (then modded sounds can be linked properly?)
			prefab.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
			var wear = prefab.GetComponent<WearNTear>();
			wear.m_destroyedEffect = PieceAssets.breakWood;
			wear.m_hitEffect = PieceAssets.hitWood;
			PieceManager.Instance.AddPiece(piece);
		}

		/// <summary>
		/// Third step, 12 RoundLog and 6 Wood.
		/// </summary>
		public static void AddCoreWoodElevator03()
		{
			GameObject prefab = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_elevator_03");

			CustomPiece piece = new CustomPiece(prefab, true, new PieceConfig
			{
				CraftingStation = "piece_workbench",
				PieceTable = "_HammerPieceTable",
				Category = "CoreWood-Structure",
				Usage = new[] { PieceUsages.Building },
				Requirements = new[]
				{
					new RequirementConfig { Item = "RoundLog", Amount = 12, Recover = true },
					new RequirementConfig { Item = "Wood", Amount = 6, Recover = true },

				},

			});

			//change audio source
			//instead of hard linked sounds, pull them from game. (then modded sounds can be linked properly?)
			prefab.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
			var wear = prefab.GetComponent<WearNTear>();
			wear.m_destroyedEffect = PieceAssets.breakWood;
			wear.m_hitEffect = PieceAssets.hitWood;
			PieceManager.Instance.AddPiece(piece);
		}

		/// <summary>
		/// Last step, 16 RoundLog and 8 Wood.
		/// </summary>
		public static void AddCoreWoodElevator04()
		{
			GameObject prefab = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_elevator_04");

			CustomPiece piece = new CustomPiece(prefab, true, new PieceConfig
			{
				CraftingStation = "piece_workbench",
				PieceTable = "_HammerPieceTable",
				Category = "CoreWood-Structure",
				Usage = new[] { PieceUsages.Building },
				Requirements = new[]
				{
					new RequirementConfig { Item = "RoundLog", Amount = 16, Recover = true },
					new RequirementConfig { Item = "Wood", Amount = 8, Recover = true },

				},

			});

			//change audio source
			//instead of hard linked sounds, pull them from game. (then modded sounds can be linked properly?)
			prefab.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
			var wear = prefab.GetComponent<WearNTear>();
			wear.m_destroyedEffect = PieceAssets.breakWood;
			wear.m_hitEffect = PieceAssets.hitWood;
			PieceManager.Instance.AddPiece(piece);
		}

		/// <summary>
		/// Gazebo, with equal amounts of RoundLog and Wood (15 each).
		/// </summary>
		public static void AddGazebo()
		{
			GameObject prefab = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_gazebo");

			CustomPiece piece = new CustomPiece(prefab, true, new PieceConfig
			{
				CraftingStation = "piece_workbench",
				PieceTable = "_HammerPieceTable",
				Category = "CoreWood-Structure",
				Usage = new[] { PieceUsages.Building },
				Requirements = new[]
				{
					new RequirementConfig { Item = "RoundLog", Amount = 15, Recover = true },
					new RequirementConfig { Item = "Wood", Amount = 15, Recover = true },

				},

			});

			//change audio source
			//instead of hard linked sounds, pull them from game. (then modded sounds can be linked properly?)
			prefab.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
			var wear = prefab.GetComponent<WearNTear>();
			wear.m_destroyedEffect = PieceAssets.breakWood;
			wear.m_hitEffect = PieceAssets.hitWood;
			PieceManager.Instance.AddPiece(piece);
		}

		/// <summary>
		/// Pergola, also balanced at 12 RoundLog and 12 Wood.
		/// </summary>
		public static void AddPergola()
		{
			GameObject prefab = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_pergola");

			CustomPiece piece = new CustomPiece(prefab, true, new PieceConfig
			{
				CraftingStation = "piece_workbench",
				PieceTable = "_HammerPieceTable",
				Category = "CoreWood-Structure",
				Usage = new[] { PieceUsages.Building },
				Requirements = new[]
				{
					new RequirementConfig { Item = "RoundLog", Amount = 12, Recover = true },
					new RequirementConfig { Item = "Wood", Amount = 12, Recover = true },

				},

			});

			//change audio source
			//instead of hard linked sounds, pull them from game. (then modded sounds can be linked properly?)
			prefab.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
			var wear = prefab.GetComponent<WearNTear>();
			wear.m_destroyedEffect = PieceAssets.breakWood;
			wear.m_hitEffect = PieceAssets.hitWood;
			PieceManager.Instance.AddPiece(piece);
		}

		/// <summary>
		/// Declared before the two arches but listed last in LoadPieces. It costs 14 RoundLog, more
		/// than twice a plain arch's 6.
		/// </summary>
		public static void AddCoreWoodArchCorner()
		{
			GameObject prefab = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_arch_corner");

			CustomPiece piece = new CustomPiece(prefab, true, new PieceConfig
			{
				CraftingStation = "piece_workbench",
				PieceTable = "_HammerPieceTable",
				Category = "CoreWood-Structure",
				Usage = new[] { PieceUsages.Building },
				Requirements = new[]
				{
					new RequirementConfig { Item = "RoundLog", Amount = 14, Recover = true },


				},

			});

			//change audio source
			//instead of hard linked sounds, pull them from game. (then modded sounds can be linked properly?)
			prefab.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
			var wear = prefab.GetComponent<WearNTear>();
			wear.m_destroyedEffect = PieceAssets.breakWood;
			wear.m_hitEffect = PieceAssets.hitWood;
			PieceManager.Instance.AddPiece(piece);
		}
		/// <summary>
		/// Plain log arch, 6 RoundLog.
		/// </summary>
		public static void AddCoreWoodArch()
		{
			GameObject prefab = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_log_arch");

			CustomPiece piece = new CustomPiece(prefab, true, new PieceConfig
			{
				CraftingStation = "piece_workbench",
				PieceTable = "_HammerPieceTable",
				Category = "CoreWood-Structure",
				Usage = new[] { PieceUsages.Building },
				Requirements = new[]
				{
					new RequirementConfig { Item = "RoundLog", Amount = 6, Recover = true },


				},

			});

			//change audio source
			//instead of hard linked sounds, pull them from game. (then modded sounds can be linked properly?)
			prefab.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
			var wear = prefab.GetComponent<WearNTear>();
			wear.m_destroyedEffect = PieceAssets.breakWood;
			wear.m_hitEffect = PieceAssets.hitWood;
			PieceManager.Instance.AddPiece(piece);
		}
		/// <summary>
		/// Same cost and config as the plain arch. Only the loaded prefab differs.
		/// </summary>
		public static void AddCoreWoodArchIvy()
		{
			GameObject prefab = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_log_arch_ivy");

			CustomPiece piece = new CustomPiece(prefab, true, new PieceConfig
			{
				CraftingStation = "piece_workbench",
				PieceTable = "_HammerPieceTable",
				Category = "CoreWood-Structure",
				Usage = new[] { PieceUsages.Building },
				Requirements = new[]
				{
					new RequirementConfig { Item = "RoundLog", Amount = 6, Recover = true },


				},

			});

			//change audio source
			//instead of hard linked sounds, pull them from game. (then modded sounds can be linked properly?)
			prefab.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
			var wear = prefab.GetComponent<WearNTear>();
			wear.m_destroyedEffect = PieceAssets.breakWood;
			wear.m_hitEffect = PieceAssets.hitWood;
			PieceManager.Instance.AddPiece(piece);
		}

		/// <summary>
		/// Fish pond, one of two pieces that charge Stone. It also reroutes an audio source inside
		/// the prefab.
		/// </summary>
		public static void AddFishPond()
		{
			GameObject prefab = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_pond");

			CustomPiece piece = new CustomPiece(prefab, true, new PieceConfig
			{
				CraftingStation = "piece_workbench",
				PieceTable = "_HammerPieceTable",
				Category = "CoreWood-Structure",
				Usage = new[] { PieceUsages.Building },
				Requirements = new[]
				{
					new RequirementConfig { Item = "RoundLog", Amount = 12, Recover = true },
					new RequirementConfig { Item = "Stone", Amount = 10, Recover = true },

				},

			});

			//change audio source
			//instead of hard linked sounds, pull them from game. (then modded sounds can be linked properly?)
			prefab.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
			var wear = prefab.GetComponent<WearNTear>();
			wear.m_destroyedEffect = PieceAssets.breakWood;
			wear.m_hitEffect = PieceAssets.hitWood;
			// .gameObject is read straight off the FindChild result, so the prefab must contain a
			// child named sfx_frog_croaking that holds an AudioSource, or this builder throws
			// before AddPiece.
			var source = Utils.FindChild(prefab.transform, "sfx_frog_croaking", Utils.IterativeSearchType.DepthFirst).gameObject.GetComponent<AudioSource>();
			// global:: picks the game's AudioMan. Without it, the name would bind to
			// CoreWoodExtras.AudioMan declared in this namespace, a different class with its own
			// instance field. The game's AudioMan.instance must already exist when this line runs.
			source.outputAudioMixerGroup = global::AudioMan.instance.m_ambientMixer;
			PieceManager.Instance.AddPiece(piece);
		}
		/// <summary>
		/// Swimming pool, the largest cost in this file: 80 RoundLog, 40 Stone and 40 Wood, all
		/// recoverable.
		/// </summary>
		public static void AddSwimmingPool()
		{
			GameObject prefab = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_pool");

			CustomPiece piece = new CustomPiece(prefab, true, new PieceConfig
			{
				CraftingStation = "piece_workbench",
				PieceTable = "_HammerPieceTable",
				Category = "CoreWood-Structure",
				Usage = new[] { PieceUsages.Building },
				Requirements = new[]
				{
					new RequirementConfig { Item = "RoundLog", Amount = 80, Recover = true },
					new RequirementConfig { Item = "Stone", Amount = 40, Recover = true },
					new RequirementConfig { Item = "Wood", Amount = 40, Recover = true },

				},

			});

			//change audio source
			//instead of hard linked sounds, pull them from game. (then modded sounds can be linked properly?)
			prefab.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
			var wear = prefab.GetComponent<WearNTear>();
			wear.m_destroyedEffect = PieceAssets.breakWood;
			wear.m_hitEffect = PieceAssets.hitWood;
			PieceManager.Instance.AddPiece(piece);
		}
		/// <summary>
		/// Aquarium, the only piece here built at piece_stonecutter. It charges 8 Crystal with the
		/// logs.
		/// </summary>
		public static void AddLargeAquarium()
		{
			GameObject prefab = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_large_aquarium");

			CustomPiece piece = new CustomPiece(prefab, true, new PieceConfig
			{
				CraftingStation = "piece_stonecutter",
				PieceTable = "_HammerPieceTable",
				Category = "CoreWood-Structure",
				Usage = new[] { PieceUsages.Building },
				Requirements = new[]
				{
					new RequirementConfig { Item = "RoundLog", Amount = 12, Recover = true },
					new RequirementConfig { Item = "Crystal", Amount = 8, Recover = true },


				},

			});

			//change audio source
			//instead of hard linked sounds, pull them from game. (then modded sounds can be linked properly?)
			prefab.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
			var wear = prefab.GetComponent<WearNTear>();
			wear.m_destroyedEffect = PieceAssets.breakWood;
			wear.m_hitEffect = PieceAssets.hitWood;
			PieceManager.Instance.AddPiece(piece);
		}

		/// <summary>
		/// Outhouse. It combines a Door with door sounds, an AudioSource moved to the ambient
		/// group, and an optional Effects child.
		/// </summary>
		public static void AddCoreWoodOuthouse()
		{
			GameObject prefab = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_outhouse");

			CustomPiece piece = new CustomPiece(prefab, true, new PieceConfig
			{
				CraftingStation = "piece_workbench",
				PieceTable = "_HammerPieceTable",
				Category = "CoreWood-Structure",
				Usage = new[] { PieceUsages.Building },
				Requirements = new[]
				{
					new RequirementConfig { Item = "RoundLog", Amount = 6, Recover = true },
					new RequirementConfig { Item = "Wood", Amount = 4, Recover = true },
					new RequirementConfig { Item = "Iron", Amount = 1, Recover = true },

				},

			});

			//change audio source
			//instead of hard linked sounds, pull them from game. (then modded sounds can be linked properly?)
			prefab.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
			var wear = prefab.GetComponent<WearNTear>();
			wear.m_destroyedEffect = PieceAssets.breakWood;
			wear.m_hitEffect = PieceAssets.hitWood;

			var door = prefab.GetComponent<Door>();
			door.m_openEffects = PieceAssets.doorOpen;
			door.m_closeEffects = PieceAssets.doorClose;
			// Same pattern as the fish pond: the prefab must contain an SFX child holding an
			// AudioSource, or this line throws.
			var source = Utils.FindChild(prefab.transform, "SFX", Utils.IterativeSearchType.DepthFirst).gameObject.GetComponent<AudioSource>();
			source.outputAudioMixerGroup = global::AudioMan.instance.m_ambientMixer;
			// This result is not null-checked here. It is only dereferenced when the config option
			// below is false.
			var effect = Utils.FindChild(prefab.transform, "Effects", Utils.IterativeSearchType.DepthFirst);

			// toiletEffects is read once, when this builder runs. If it is false, the Effects
			// child is deactivated on the prefab, so every outhouse instantiated afterwards starts
			// with it inactive. Changing the option later does not alter this prefab unless the
			// builder runs again.
			if (!MainConfig.toiletEffects.Value)
			{
				effect.gameObject.SetActive(false);
			}


			PieceManager.Instance.AddPiece(piece);
		}

		/// <summary>
		/// Shower at the workbench, 12 RoundLog, 10 Wood and 4 Iron. It receives only the shared
		/// effect swap.
		/// </summary>
		public static void AddCoreWoodShower()
		{
			GameObject prefab = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_shower");

			CustomPiece piece = new CustomPiece(prefab, true, new PieceConfig
			{
				CraftingStation = "piece_workbench",
				PieceTable = "_HammerPieceTable",
				Category = "CoreWood-Structure",
				Usage = new[] { PieceUsages.Building },
				Requirements = new[]
				{
					new RequirementConfig { Item = "RoundLog", Amount = 12, Recover = true },
					new RequirementConfig { Item = "Wood", Amount = 10, Recover = true },
					new RequirementConfig { Item = "Iron", Amount = 4, Recover = true },

				},

			});

			//change audio source
			//instead of hard linked sounds, pull them from game. (then modded sounds can be linked properly?)
			prefab.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
			var wear = prefab.GetComponent<WearNTear>();
			wear.m_destroyedEffect = PieceAssets.breakWood;
			wear.m_hitEffect = PieceAssets.hitWood;

			PieceManager.Instance.AddPiece(piece);
		}
		/// <summary>
		/// Well, 10 RoundLog and 10 Wood. Listed after the shower in LoadPieces, before the pool
		/// and aquarium.
		/// </summary>
		public static void AddOldWell()
		{
			GameObject prefab = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_well");

			CustomPiece piece = new CustomPiece(prefab, true, new PieceConfig
			{
				CraftingStation = "piece_workbench",
				PieceTable = "_HammerPieceTable",
				Category = "CoreWood-Structure",
				Usage = new[] { PieceUsages.Building },
				Requirements = new[]
				{
					new RequirementConfig { Item = "RoundLog", Amount = 10, Recover = true },
					new RequirementConfig { Item = "Wood", Amount = 10, Recover = true },

				},

			});

			//change audio source
			//instead of hard linked sounds, pull them from game. (then modded sounds can be linked properly?)
			prefab.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;
			var wear = prefab.GetComponent<WearNTear>();
			wear.m_destroyedEffect = PieceAssets.breakWood;
			wear.m_hitEffect = PieceAssets.hitWood;

			PieceManager.Instance.AddPiece(piece);
		}
	}
}
