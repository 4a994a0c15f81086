/*
 * Builds a set of hammer-table pieces in the category CoreWood-Greenhouse and registers them with
 * Jotunn. Each registration method follows the same steps. It loads a prefab by name from
 * CoreWoodPlugin.cwextras_new and wraps it in a CustomPiece whose PieceConfig sets the crafting
 * station, table, category, usage and material requirements. It then assigns effect lists taken
 * from PieceAssets to the prefab's components and calls PieceManager.Instance.AddPiece. LoadPieces
 * drives the flow: it calls PieceAssets.Init, then hands every registration method to
 * CoreWoodPlugin.TryAddPiece. Static PieceAssets fields are the state shared by all the methods,
 * so Init comes first.
 */
using Jotunn.Configs;
using Jotunn.Entities;
using Jotunn.Managers;
using UnityEngine;

namespace CoreWoodExtras
{
    /// <summary>
    /// Holds only static members, so nothing is instantiated. Every registration method is public,
    /// static and parameterless, which lets LoadPieces pass each one by name as a method group. The
    /// private AddRainBlocker helper is called from inside two of these methods.
    /// </summary>
    class AddGreenhouse
    {
       

        /// <summary>
        /// Registers all the greenhouse pieces
        /// </summary>
        public static void LoadPieces()
        {
            // Init is called once, before any registration method is handed over. Every method
            // below reads effect fields such as PieceAssets.buildWood, hitWood, breakGlass or
            // buildStone and stores them on a prefab. A method that ran before Init would copy
            // whatever those fields held at that moment into the prefab's components.
            PieceAssets.Init();

            // Each method is passed as a delegate rather than called here, so
            // CoreWoodPlugin.TryAddPiece decides how and when it runs. The greenhouse workbench is
            // listed first, and many later pieces name its prefab,
            // mm_corewood_greenhouse_workbench, as their crafting station. Keep that relation in
            // mind when reordering or removing entries.
            CoreWoodPlugin.TryAddPiece(AddGreenhouseWorkbench);
            CoreWoodPlugin.TryAddPiece(AddCoreWoodGreenhouseDoor);
            CoreWoodPlugin.TryAddPiece(AddCoreWoodGreenhousePanel);
            CoreWoodPlugin.TryAddPiece(AddCoreWoodGreenhouseRoof);
            CoreWoodPlugin.TryAddPiece(AddCoreWoodGreenhouseRoofGlass);
            CoreWoodPlugin.TryAddPiece(AddCoreWoodGreenhouseRoofGlass45);
            CoreWoodPlugin.TryAddPiece(AddCoreWoodGreenhouseRoofTop);
            CoreWoodPlugin.TryAddPiece(AddCoreWoodGreenhouseRoofGlassTop45);
            CoreWoodPlugin.TryAddPiece(AddCoreWoodGreenhouseRoofWallCorner);
            CoreWoodPlugin.TryAddPiece(AddCoreWoodGreenhouseRoofWallCorner45);
            CoreWoodPlugin.TryAddPiece(AddCoreWoodGreenhouseRoofWallHalf);
            // The table, seedbed, pots, soil bags and tools use the stock stations
            // piece_workbench, piece_stonecutter or forge, so they do not depend on the custom
            // workbench registered above.
            CoreWoodPlugin.TryAddPiece(AddGreenhouseTable);
            CoreWoodPlugin.TryAddPiece(AddGreenhouseSeedbed);
            CoreWoodPlugin.TryAddPiece(AddGreenhousePlantPot);
            CoreWoodPlugin.TryAddPiece(AddGreenhousePlantPots);
            CoreWoodPlugin.TryAddPiece(AddGreenhouseSoilBags);
            CoreWoodPlugin.TryAddPiece(AddGreenhouseShovel);
            CoreWoodPlugin.TryAddPiece(AddGreenhouseRake);
            // Every method from AddPlanter01 through AddHedgeArch uses
            // mm_corewood_greenhouse_workbench as its crafting station and consumes
            // mm_mystical_seed. None of those pieces can be built unless the workbench prefab from
            // the first entry exists under that exact name.
            CoreWoodPlugin.TryAddPiece(AddPlanter01);
            CoreWoodPlugin.TryAddPiece(AddPlanter02);
            CoreWoodPlugin.TryAddPiece(AddPlanter03);
            CoreWoodPlugin.TryAddPiece(AddPlanter04);
            CoreWoodPlugin.TryAddPiece(AddPlanter05);
            CoreWoodPlugin.TryAddPiece(AddPlanter06);
            CoreWoodPlugin.TryAddPiece(AddPlanterGlowing);
            CoreWoodPlugin.TryAddPiece(AddPlanterRosesRed);
            CoreWoodPlugin.TryAddPiece(AddPlanterRosesYellow);
            CoreWoodPlugin.TryAddPiece(AddPlanterRosesWhite);
            CoreWoodPlugin.TryAddPiece(AddPottedPlant01);
            CoreWoodPlugin.TryAddPiece(AddPottedPlant02);
            CoreWoodPlugin.TryAddPiece(AddPottedPlant03);
            CoreWoodPlugin.TryAddPiece(AddPottedPlant04);
            CoreWoodPlugin.TryAddPiece(AddPottedPlant05);
            CoreWoodPlugin.TryAddPiece(AddPottedPlant06);
            CoreWoodPlugin.TryAddPiece(AddIvyWall2x2);
            CoreWoodPlugin.TryAddPiece(AddHedge);
            CoreWoodPlugin.TryAddPiece(AddHedgeCorner);
            CoreWoodPlugin.TryAddPiece(AddHedgeCurved);
            CoreWoodPlugin.TryAddPiece(AddHedgeArch);
            // The four gnome methods all use piece_stonecutter, two Stone and the stone effect
            // set. AddScarecrow, the last entry, is the only method that also configures Scarecrow
            // and EffectArea components.
            CoreWoodPlugin.TryAddPiece(AddGnomeWelcome);
            CoreWoodPlugin.TryAddPiece(AddGnomeFemale);
            CoreWoodPlugin.TryAddPiece(AddGnomePots);
            CoreWoodPlugin.TryAddPiece(AddGnomePalm);
            CoreWoodPlugin.TryAddPiece(AddScarecrow);
        }

        /// <summary>
        /// Registers the custom crafting station that the planter, potted-plant, ivy and hedge
        /// pieces point to. It is built at piece_workbench for ten FineWood, and its usage is the
        /// crafting entry rather than building or decor.
        /// </summary>
        public static void AddGreenhouseWorkbench()
        {
            // The asset name passed to LoadAsset is the same string that later PieceConfigs use as
            // CraftingStation. Renaming this asset without updating those configs would leave
            // fourteen planter and pot pieces, plus the ivy wall and four hedges, pointing at a
            // station name that nothing provides.
            GameObject _mm_corewood_greenhouse_workbench = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_greenhouse_workbench");
            // The second CustomPiece argument is Jotunn's fixReference flag, which is true here.
            // With it set, Jotunn resolves mock references inside the prefab. Only the six
            // potted-plant methods further down pass false.
            var greenhouseWorkbench = new CustomPiece(_mm_corewood_greenhouse_workbench, true, new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Greenhouse",
                Usage = new string[] { PieceUsages.Crafting },
                Requirements = new RequirementConfig[]
                {
                    new RequirementConfig
                    {
                        // Recover = true tells Jotunn to give the material back on deconstruction.
                        // Building this station for ten FineWood and then removing it returns all
                        // ten.
                        Item = "FineWood",
                        Amount = 10,
                        Recover = true
                    }
                }
            });
            // Effects are set on the loaded prefab after the CustomPiece has been constructed but
            // before AddPiece is called. The prefab must carry a Piece component, otherwise
            // GetComponent returns null and the assignment throws before registration.
            _mm_corewood_greenhouse_workbench.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;

            // The prefab must also carry a WearNTear component. The same precondition applies to
            // every registration method in this class, since each one writes m_destroyedEffect and
            // m_hitEffect through this lookup without a null check.
            WearNTear wntWorkbench = _mm_corewood_greenhouse_workbench.GetComponent<WearNTear>();

            wntWorkbench.m_destroyedEffect = PieceAssets.breakWood;
            wntWorkbench.m_hitEffect = PieceAssets.hitWood;
            // m_switchEffect is assigned only in this method, and it uses
            // PieceAssets.placeWorkbench. No other piece in the class touches that field.
            wntWorkbench.m_switchEffect = PieceAssets.placeWorkbench;
           
            // AddPiece is the last step, so the CustomPiece reaches PieceManager only after all
            // effect fields on its prefab have been assigned. The same order holds in every method
            // here.
            PieceManager.Instance.AddPiece(greenhouseWorkbench);
        }

        /// <summary>
        /// Registers a door built at the forge from two RoundLog and two Crystal, both recoverable.
        /// It is the only piece here that also configures a Door component.
        /// </summary>
        public static void AddCoreWoodGreenhouseDoor()
        {
            // The prefab loaded here is used three times in this method: as the CustomPiece
            // source, for the Piece and WearNTear effects, and for the Door open and close
            // effects.
            GameObject _mm_corewood_greenhouse_door = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_greenhouse_door");
            var greenhouseWDoor = new CustomPiece(_mm_corewood_greenhouse_door, true, new PieceConfig
            {
                CraftingStation = "forge",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Greenhouse",
                Usage = new string[] { PieceUsages.Building },
                Requirements = new RequirementConfig[]
                {
                    new RequirementConfig
                    {
                        // The costs compare as follows. The door takes two Crystal, while the
                        // panel, glass roofs, roof tops and corner and half walls take one each.
                        // The door and panel both take two RoundLog, and the corners and half wall
                        // take one.
                        Item = "RoundLog",
                        Amount = 2,
                        Recover = true
                    },
                    new RequirementConfig
                    {
                        Item = "Crystal",
                        Amount = 2,
                        Recover = true
                    }
                }
            });
            // Placement uses the wood build effect even though the door is destroyed with the
            // glass effect below. The same mix appears on all the glass-and-wood pieces in this
            // class.
            _mm_corewood_greenhouse_door.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;

            WearNTear wntDoor = _mm_corewood_greenhouse_door.GetComponent<WearNTear>();

            // This pairing of breakGlass on destruction with hitWood on hit is shared by the door,
            // panel, both glass roofs, both roof tops, both roof wall corners and the half wall.
            // The plain roof uses breakWood instead.
            wntDoor.m_destroyedEffect = PieceAssets.breakGlass;
            wntDoor.m_hitEffect = PieceAssets.hitWood;

            // GetComponent<Door> must find a component on the prefab. If it returns null, the next
            // line throws and the door never reaches AddPiece.
            Door door = _mm_corewood_greenhouse_door.GetComponent<Door>();
            // The open and close effects are separate PieceAssets fields, so they can differ from
            // each other. Both are written onto the prefab's Door before registration.
            door.m_openEffects = PieceAssets.doorOpen;
            door.m_closeEffects = PieceAssets.doorClose;


            // The door is registered only after its WearNTear and Door effects are in place.
            PieceManager.Instance.AddPiece(greenhouseWDoor);
        }
        
        /// <summary>
        /// Registers a forge-built panel for two RoundLog and one Crystal. It takes the same effect
        /// set as the door but has no Door component.
        /// </summary>
        public static void AddCoreWoodGreenhousePanel()
        {
            GameObject _mm_corewood_greenhouse_panel = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_greenhouse_panel");
            var greenhouseWPanel = new CustomPiece(_mm_corewood_greenhouse_panel, true, new PieceConfig
            {
                CraftingStation = "forge",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Greenhouse",
                Usage = new string[] { PieceUsages.Building },
                Requirements = new RequirementConfig[]
                {
                    new RequirementConfig
                    {
                        // Both requirements are recoverable. Deconstructing a panel returns two
                        // RoundLog and one Crystal.
                        Item = "RoundLog",
                        Amount = 2,
                        Recover = true
                    },
                    new RequirementConfig
                    {
                        Item = "Crystal",
                        Amount = 1,
                        Recover = true
                    }
                }
            });
            // The placement sound is the wood effect, matching the door. Breaking uses the glass
            // effect set below.
            _mm_corewood_greenhouse_panel.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;

            WearNTear wntPanel = _mm_corewood_greenhouse_panel.GetComponent<WearNTear>();

            // The panel breaks with the glass effect and is hit with the wood effect, the same
            // pair the door uses.
            wntPanel.m_destroyedEffect = PieceAssets.breakGlass;
            wntPanel.m_hitEffect = PieceAssets.hitWood;


            // The panel is registered after its effects are set, following the same order as every
            // other method.
            PieceManager.Instance.AddPiece(greenhouseWPanel);
        }
        
        /// <summary>
        /// Registers the plain roof. Among the roof pieces it is the only one that costs RoundLog
        /// alone, with no Crystal, and the only one destroyed with the wood effect instead of the
        /// glass one.
        /// </summary>
        public static void AddCoreWoodGreenhouseRoof()
        {
            // The asset name starts with mm_corewood_roof_greenhouse. The glass variants below add
            // the suffixes _glass and _glass_45 to that same stem.
            GameObject _mm_corewood_roof_greenhouse = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_roof_greenhouse");
            var greenhouseRoof = new CustomPiece(_mm_corewood_roof_greenhouse, true, new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Greenhouse",
                Usage = new string[] { PieceUsages.Building },
                Requirements = new RequirementConfig[]
                {
                    new RequirementConfig
                    {
                        // The roof costs two recoverable RoundLog at piece_workbench. The glass
                        // roofs use the same station and add one Crystal.
                        Item = "RoundLog",
                        Amount = 2,
                        Recover = true
                    }
                }
            });
            // Placement, destruction and hit effects all come from the wood set for this piece.
            _mm_corewood_roof_greenhouse.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;

            WearNTear wntRoof = _mm_corewood_roof_greenhouse.GetComponent<WearNTear>();

            // breakWood here differs from every glass roof, roof top, corner and half wall, which
            // all use breakGlass.
            wntRoof.m_destroyedEffect = PieceAssets.breakWood;
            wntRoof.m_hitEffect = PieceAssets.hitWood;

            // The plain roof does not go through AddRainBlocker before registration; only the two
            // glass roof methods call it.
            PieceManager.Instance.AddPiece(greenhouseRoof);
        }
        /// <summary>
        /// Attaches a RainBlocker to a child named rain_blocker, if one exists. Transform.Find with
        /// a plain name searches only the direct children, so an object with that name nested
        /// deeper is not found. The component goes onto the prefab itself, so instances created
        /// from it carry it as well.
        /// </summary>
        private static void AddRainBlocker(UnityEngine.GameObject piece)
        {
            // Only the two glass roof methods call this helper. They pass their prefab before the
            // CustomPiece is created.
            UnityEngine.Transform rainShadow = piece.transform.Find("rain_blocker");

            // A prefab without a rain_blocker child is left unchanged and still registers
            // normally. The helper never reports whether it attached anything.
            if(rainShadow != null)
            {
                // AddComponent does not look for an existing RainBlocker first. Calling the helper
                // twice on the same object attaches two components.
                rainShadow.gameObject.AddComponent<CoreWoodExtras.RainBlocker>();
            }
        }

        /// <summary>
        /// Registers a flat glass roof at piece_workbench for two RoundLog and one Crystal. It is
        /// one of the two methods that route their prefab through AddRainBlocker.
        /// </summary>
        public static void AddCoreWoodGreenhouseRoofGlass()
        {
            GameObject _mm_corewood_roof_greenhouse_glass = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_roof_greenhouse_glass");
            // The RainBlocker is attached before the CustomPiece is constructed. The component is
            // already on the prefab when Jotunn receives it, not added afterwards.
            AddRainBlocker( _mm_corewood_roof_greenhouse_glass );
            var greenhouseRoofGlass = new CustomPiece(_mm_corewood_roof_greenhouse_glass, true, new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Greenhouse",
                Usage = new string[] { PieceUsages.Building },
                Requirements = new RequirementConfig[]
                {
                    new RequirementConfig
                    {
                        // Both materials are recoverable. Deconstruction returns two RoundLog and
                        // one Crystal, the same as for the angled glass roof.
                        Item = "RoundLog",
                        Amount = 2,
                        Recover = true
                    },
                    new RequirementConfig
                    {
                        Item = "Crystal",
                        Amount = 1,
                        Recover = true
                    }
                }
            });
            // Placement uses the wood effect. Breaking uses the glass effect set just below.
            _mm_corewood_roof_greenhouse_glass.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;

            WearNTear wntRoofGlass = _mm_corewood_roof_greenhouse_glass.GetComponent<WearNTear>();

            // Glass break and wood hit effects, the same pair as the door and panel.
            wntRoofGlass.m_destroyedEffect = PieceAssets.breakGlass;
            wntRoofGlass.m_hitEffect = PieceAssets.hitWood;
            


            // Registration happens last, after the RainBlocker and all effect fields are in place.
            PieceManager.Instance.AddPiece(greenhouseRoofGlass);

        }
        
        /// <summary>
        /// Registers the angled glass roof variant. Station, cost, effects and the RainBlocker step
        /// are identical to AddCoreWoodGreenhouseRoofGlass, and only the asset name differs.
        /// </summary>
        public static void AddCoreWoodGreenhouseRoofGlass45()
        {
            GameObject _mm_corewood_roof_greenhouse_glass_45 = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_roof_greenhouse_glass_45");
            // Same pre-wrap RainBlocker step as the flat glass roof. A rain_blocker child must sit
            // directly under this prefab's root to be found.
            AddRainBlocker( _mm_corewood_roof_greenhouse_glass_45 );
            var greenhouseRoofGlass45 = new CustomPiece(_mm_corewood_roof_greenhouse_glass_45, true, new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Greenhouse",
                Usage = new string[] { PieceUsages.Building },
                Requirements = new RequirementConfig[]
                {
                    new RequirementConfig
                    {
                        // Two RoundLog and one Crystal, both recoverable.
                        Item = "RoundLog",
                        Amount = 2,
                        Recover = true
                    },
                    new RequirementConfig
                    {
                        Item = "Crystal",
                        Amount = 1,
                        Recover = true
                    }
                }
            });
            // Wood placement effect, as on the other glass roofs.
            _mm_corewood_roof_greenhouse_glass_45.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;

            WearNTear wntRoofGlass45 = _mm_corewood_roof_greenhouse_glass_45.GetComponent<WearNTear>();

            // Glass break with wood hit, matching the flat glass roof.
            wntRoofGlass45.m_destroyedEffect = PieceAssets.breakGlass;
            wntRoofGlass45.m_hitEffect = PieceAssets.hitWood;
            


            // Registered after its effects are assigned, following the common order.
            PieceManager.Instance.AddPiece(greenhouseRoofGlass45);

        }
        
        /// <summary>
        /// Registers a roof top piece at piece_workbench for two RoundLog and one Crystal. Unlike
        /// the glass roofs, it is not passed through AddRainBlocker, so no RainBlocker is attached
        /// here even if the prefab has a rain_blocker child.
        /// </summary>
        public static void AddCoreWoodGreenhouseRoofTop()
        {
            // The asset name uses a camel-case roofTop segment, unlike the other roof assets.
            // LoadAsset takes it exactly as written.
            GameObject _mm_corewood_roofTop_greenhouse = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_roofTop_greenhouse");
            var greenhouseRoofTop = new CustomPiece(_mm_corewood_roofTop_greenhouse, true, new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Greenhouse",
                Usage = new string[] { PieceUsages.Building },
                Requirements = new RequirementConfig[]
                {
                    new RequirementConfig
                    {
                        // Both requirements are recoverable. Deconstruction returns two RoundLog
                        // and one Crystal.
                        Item = "RoundLog",
                        Amount = 2,
                        Recover = true
                    },
                    new RequirementConfig
                    {
                        Item = "Crystal",
                        Amount = 1,
                        Recover = true
                    }
                }
            });
            // Wood placement effect.
            _mm_corewood_roofTop_greenhouse.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;

            WearNTear wntRoofTop = _mm_corewood_roofTop_greenhouse.GetComponent<WearNTear>();

            // Glass break with wood hit, the same pair used by all the glass-and-wood pieces.
            wntRoofTop.m_destroyedEffect = PieceAssets.breakGlass;
            wntRoofTop.m_hitEffect = PieceAssets.hitWood;



            // Registered last, after the effects.
            PieceManager.Instance.AddPiece(greenhouseRoofTop);
        }
        
        /// <summary>
        /// Registers the angled roof top. Its cost and effects match AddCoreWoodGreenhouseRoofTop,
        /// and it also skips AddRainBlocker.
        /// </summary>
        public static void AddCoreWoodGreenhouseRoofGlassTop45()
        {
            // The asset name ends in _45, while the local variable uses 45 without the underscore.
            // Only the string passed to LoadAsset has to match the asset.
            GameObject _mm_corewood_roofTop_greenhouse45 = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_roofTop_greenhouse_45");
            var greenhouseRoofTop45 = new CustomPiece(_mm_corewood_roofTop_greenhouse45, true, new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Greenhouse",
                Usage = new string[] { PieceUsages.Building },
                Requirements = new RequirementConfig[]
                {
                    new RequirementConfig
                    {
                        // Two RoundLog and one Crystal, recoverable.
                        Item = "RoundLog",
                        Amount = 2,
                        Recover = true
                    },
                    new RequirementConfig
                    {
                        Item = "Crystal",
                        Amount = 1,
                        Recover = true
                    }
                }
            });
            // Wood placement effect.
            _mm_corewood_roofTop_greenhouse45.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;

            WearNTear wntRoofTop45 = _mm_corewood_roofTop_greenhouse45.GetComponent<WearNTear>();

            // Glass break with wood hit.
            wntRoofTop45.m_destroyedEffect = PieceAssets.breakGlass;
            wntRoofTop45.m_hitEffect = PieceAssets.hitWood;



            // Registered after its effects are set.
            PieceManager.Instance.AddPiece(greenhouseRoofTop45);
        }
        
        /// <summary>
        /// Registers a roof wall corner at the forge. It costs one RoundLog and one Crystal, half
        /// the RoundLog of the door and panel.
        /// </summary>
        public static void AddCoreWoodGreenhouseRoofWallCorner()
        {
            // Loaded by name, and the prefab must supply Piece and WearNTear components for the
            // assignments below.
            GameObject _mm_corewood_greenhouse_roof_wall_corner = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_greenhouse_roof_wall_corner");
            var greenhouseRoofCorner = new CustomPiece(_mm_corewood_greenhouse_roof_wall_corner, true, new PieceConfig
            {
                CraftingStation = "forge",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Greenhouse",
                Usage = new string[] { PieceUsages.Building },
                Requirements = new RequirementConfig[]
                {
                    new RequirementConfig
                    {
                        // One RoundLog and one Crystal, both recoverable on deconstruction.
                        Item = "RoundLog",
                        Amount = 1,
                        Recover = true
                    },
                    new RequirementConfig
                    {
                        Item = "Crystal",
                        Amount = 1,
                        Recover = true
                    }
                }
            });
            // Wood placement effect.
            _mm_corewood_greenhouse_roof_wall_corner.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;

            WearNTear wntRoofCorner = _mm_corewood_greenhouse_roof_wall_corner.GetComponent<WearNTear>();

            // Glass break with wood hit.
            wntRoofCorner.m_destroyedEffect = PieceAssets.breakGlass;
            wntRoofCorner.m_hitEffect = PieceAssets.hitWood;



            // Registered after the effects.
            PieceManager.Instance.AddPiece(greenhouseRoofCorner);
        }
        
        /// <summary>
        /// Registers the angled roof wall corner. Its station, cost and effects match the plain
        /// corner, and only the asset name differs.
        /// </summary>
        public static void AddCoreWoodGreenhouseRoofWallCorner45()
        {
            // The asset name adds the _45 suffix to the plain corner's name.
            GameObject _mm_corewood_greenhouse_roof_wall_corner_45 = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_greenhouse_roof_wall_corner_45");
            var greenhouseRoofCorner45 = new CustomPiece(_mm_corewood_greenhouse_roof_wall_corner_45, true, new PieceConfig
            {
                CraftingStation = "forge",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Greenhouse",
                Usage = new string[] { PieceUsages.Building },
                Requirements = new RequirementConfig[]
                {
                    new RequirementConfig
                    {
                        // One RoundLog and one Crystal, recoverable.
                        Item = "RoundLog",
                        Amount = 1,
                        Recover = true
                    },
                    new RequirementConfig
                    {
                        Item = "Crystal",
                        Amount = 1,
                        Recover = true
                    }
                }
            });
            // Wood placement effect.
            _mm_corewood_greenhouse_roof_wall_corner_45.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;

            // The local name wntRoofCorner is the same one used in the plain corner method. Each
            // method has its own scope, so the two do not interact.
            WearNTear wntRoofCorner = _mm_corewood_greenhouse_roof_wall_corner_45.GetComponent<WearNTear>();

            // Glass break with wood hit.
            wntRoofCorner.m_destroyedEffect = PieceAssets.breakGlass;
            wntRoofCorner.m_hitEffect = PieceAssets.hitWood;



            // Registered after the effects.
            PieceManager.Instance.AddPiece(greenhouseRoofCorner45);
        }
        
        /// <summary>
        /// Registers a half-size roof wall at the forge for one RoundLog and one Crystal. It shares
        /// the corner pieces' cost and effects.
        /// </summary>
        public static void AddCoreWoodGreenhouseRoofWallHalf()
        {
            // Loaded by name; the prefab must carry Piece and WearNTear components.
            GameObject _mm_corewood_greenhouse_roof_wall_half = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_greenhouse_roof_wall_half");
            var greenhouseRoofWallHalf = new CustomPiece(_mm_corewood_greenhouse_roof_wall_half, true, new PieceConfig
            {
                CraftingStation = "forge",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Greenhouse",
                Usage = new string[] { PieceUsages.Building },
                Requirements = new RequirementConfig[]
                {
                    new RequirementConfig
                    {
                        // Both materials are recoverable.
                        Item = "RoundLog",
                        Amount = 1,
                        Recover = true
                    },
                    new RequirementConfig
                    {
                        Item = "Crystal",
                        Amount = 1,
                        Recover = true
                    }
                }
            });
            // Wood placement effect.
            _mm_corewood_greenhouse_roof_wall_half.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;

            WearNTear wntRoofWallHalf = _mm_corewood_greenhouse_roof_wall_half.GetComponent<WearNTear>();

            // Glass break with wood hit.
            wntRoofWallHalf.m_destroyedEffect = PieceAssets.breakGlass;
            wntRoofWallHalf.m_hitEffect = PieceAssets.hitWood;



            // Registered after the effects.
            PieceManager.Instance.AddPiece(greenhouseRoofWallHalf);
        }

        /// <summary>
        /// Registers a decor table at piece_workbench for ten Wood. It uses the plain Wood item
        /// rather than the FineWood of the workbench or the RoundLog of the structural pieces.
        /// </summary>
        public static void AddGreenhouseTable()
        {
            // Loaded by name; the prefab must carry Piece and WearNTear components.
            GameObject _mm_corewood_greenhouse_table = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_greenhouse_table");
            var greenhouseTable = new CustomPiece(_mm_corewood_greenhouse_table, true, new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Greenhouse",
                Usage = new string[] { PieceUsages.Decor },
                Requirements = new RequirementConfig[]
                {
                    new RequirementConfig
                    {
                        // Ten recoverable Wood. Deconstructing the table returns all ten.
                        Item = "Wood",
                        Amount = 10,
                        Recover = true
                    }
                }
            });
            // Wood placement effect.
            _mm_corewood_greenhouse_table.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;

            WearNTear wntTable = _mm_corewood_greenhouse_table.GetComponent<WearNTear>();

            // Wood break and wood hit effects, the full wood set.
            wntTable.m_destroyedEffect = PieceAssets.breakWood;
            wntTable.m_hitEffect = PieceAssets.hitWood;



            // Registered after the effects.
            PieceManager.Instance.AddPiece(greenhouseTable);
        }        
                
        /// <summary>
        /// Registers the seedbed at piece_workbench for six RoundLog and four BronzeNails. Besides
        /// the usual Piece and WearNTear effects, it is the only method that works with a SeedBed
        /// component.
        /// </summary>
        public static void AddGreenhouseSeedbed()
        {
            // Loaded by name. The SeedBed component may or may not already be on this prefab; the
            // lookup below handles both cases.
            GameObject _mm_corewood_seedbed = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_seedbed");
            var greenhouseSeedbed = new CustomPiece(_mm_corewood_seedbed, true, new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Greenhouse",
                Usage = new string[] { PieceUsages.Misc },
                Requirements = new RequirementConfig[]
                {
                    new RequirementConfig
                    {
                        // Both requirements are recoverable. Deconstruction returns six RoundLog
                        // and four BronzeNails.
                        Item = "RoundLog",
                        Amount = 6,
                        Recover = true
                    },
                    new RequirementConfig
                    {
                        Item = "BronzeNails",
                        Amount = 4,
                        Recover = true
                    }
                }
            });
            // Wood placement effect.
            _mm_corewood_seedbed.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;

            WearNTear wntSeedbed = _mm_corewood_seedbed.GetComponent<WearNTear>();

            // Wood break and hit effects.
            wntSeedbed.m_destroyedEffect = PieceAssets.breakWood;
            wntSeedbed.m_hitEffect = PieceAssets.hitWood;

            // Unlike the Door and WearNTear lookups, this one tolerates a missing component. A
            // null result leads to adding a fresh SeedBed instead of throwing.
            SeedBed bedComponent = _mm_corewood_seedbed.GetComponent<SeedBed>();

            // When the prefab already has a SeedBed, the existing one is kept and only its effect
            // lists are overwritten below.
            if(bedComponent == null)
            {
               // A SeedBed added here starts with its default field values, apart from the three
               // effect lists set next.
               bedComponent = _mm_corewood_seedbed.AddComponent<SeedBed>();
            }

            // m_addEffects and m_harvestEffects are both assigned PieceAssets.harvestEffects, so
            // adding and harvesting share one effect list. Spawning gets its own list from
            // PieceAssets.spawnEffects.
            bedComponent.m_addEffects = PieceAssets.harvestEffects;
            bedComponent.m_harvestEffects = PieceAssets.harvestEffects;
            bedComponent.m_spawnEffects = PieceAssets.spawnEffects;


            // Registered after the SeedBed has been set up, so the prefab carries the component
            // with these effects.
            PieceManager.Instance.AddPiece(greenhouseSeedbed);
        }
        
        /// <summary>
        /// Registers a single plant pot at piece_stonecutter for one Stone. It is the first piece
        /// in the list to use the stone effect set throughout.
        /// </summary>
        public static void AddGreenhousePlantPot()
        {
            // Loaded by name; the prefab must carry Piece and WearNTear components.
            GameObject _mm_plant_pot = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_plant_pot");
            var greenhousePot = new CustomPiece(_mm_plant_pot, true, new PieceConfig
            {
                CraftingStation = "piece_stonecutter",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Greenhouse",
                Usage = new string[] { PieceUsages.Decor },
                Requirements = new RequirementConfig[]
                {
                    new RequirementConfig
                    {
                        // One recoverable Stone.
                        Item = "Stone",
                        Amount = 1,
                        Recover = true
                    }
                }
            });
            // Stone placement effect, paired with stone break and hit effects below.
            _mm_plant_pot.GetComponent<Piece>().m_placeEffect = PieceAssets.buildStone;

            WearNTear wntGPot = _mm_plant_pot.GetComponent<WearNTear>();

            // Stone break and stone hit, the same set used by the pots group, the potted plants
            // and the gnomes.
            wntGPot.m_destroyedEffect = PieceAssets.breakStone;
            wntGPot.m_hitEffect = PieceAssets.hitStone;

            // Registered after the effects.
            PieceManager.Instance.AddPiece(greenhousePot);
        }
        
        /// <summary>
        /// Registers a group of plant pots at piece_stonecutter for two Stone, twice the single
        /// pot's cost. Effects are the same stone set.
        /// </summary>
        public static void AddGreenhousePlantPots()
        {
            // Loaded by name; the prefab must carry Piece and WearNTear components.
            GameObject _mm_plant_pots = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_plant_pots");
            var greenhousePots = new CustomPiece(_mm_plant_pots, true, new PieceConfig
            {
                CraftingStation = "piece_stonecutter",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Greenhouse",
                Usage = new string[] { PieceUsages.Decor },
                Requirements = new RequirementConfig[]
                {
                    new RequirementConfig
                    {
                        // Two recoverable Stone.
                        Item = "Stone",
                        Amount = 2,
                        Recover = true
                    }
                }
            });
            // Stone placement effect.
            _mm_plant_pots.GetComponent<Piece>().m_placeEffect = PieceAssets.buildStone;

            WearNTear wntGPots = _mm_plant_pots.GetComponent<WearNTear>();

            // Stone break and hit effects.
            wntGPots.m_destroyedEffect = PieceAssets.breakStone;
            wntGPots.m_hitEffect = PieceAssets.hitStone;



            // Registered after the effects.
            PieceManager.Instance.AddPiece(greenhousePots);
        }
        
        /// <summary>
        /// Registers soil bags as decor at piece_workbench for two Wood, with the wood effect set.
        /// </summary>
        public static void AddGreenhouseSoilBags()
        {
            // Loaded by name; the prefab must carry Piece and WearNTear components.
            GameObject _mm_soil_bags = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_soil_bags");
            var greenhouseSoil = new CustomPiece(_mm_soil_bags, true, new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Greenhouse",
                Usage = new string[] { PieceUsages.Decor },
                Requirements = new RequirementConfig[]
                {
                    new RequirementConfig
                    {
                        // Two recoverable Wood.
                        Item = "Wood",
                        Amount = 2,
                        Recover = true
                    }
                }
            });
            // Wood placement effect.
            _mm_soil_bags.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;

            WearNTear wntSoil = _mm_soil_bags.GetComponent<WearNTear>();

            // Wood break and hit effects.
            wntSoil.m_destroyedEffect = PieceAssets.breakWood;
            wntSoil.m_hitEffect = PieceAssets.hitWood;



            // Registered after the effects.
            PieceManager.Instance.AddPiece(greenhouseSoil);
        }
        
        /// <summary>
        /// Registers a decorative shovel at the forge for one Wood and one Iron. The rake below has
        /// the same station, cost and effects.
        /// </summary>
        public static void AddGreenhouseShovel()
        {
            // Loaded by name; the prefab must carry Piece and WearNTear components.
            GameObject _mm_garden_shovel = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_garden_shovel");
            var greenhouseShovel = new CustomPiece(_mm_garden_shovel, true, new PieceConfig
            {
                CraftingStation = "forge",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Greenhouse",
                Usage = new string[] { PieceUsages.Decor },
                Requirements = new RequirementConfig[]
                {
                    new RequirementConfig
                    {
                        // Both items are recoverable. Deconstruction returns one Wood and one
                        // Iron.
                        Item = "Wood",
                        Amount = 1,
                        Recover = true
                    },
                    new RequirementConfig
                    {
                        Item = "Iron",
                        Amount = 1,
                        Recover = true
                    }
                }
            });
            // Wood placement effect, even though Iron is part of the cost.
            _mm_garden_shovel.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;

            WearNTear wntShovel = _mm_garden_shovel.GetComponent<WearNTear>();

            // Wood break and hit effects.
            wntShovel.m_destroyedEffect = PieceAssets.breakWood;
            wntShovel.m_hitEffect = PieceAssets.hitWood;



            // Registered after the effects.
            PieceManager.Instance.AddPiece(greenhouseShovel);
        }
        
        /// <summary>
        /// Registers a decorative rake. It mirrors AddGreenhouseShovel apart from the asset name.
        /// </summary>
        public static void AddGreenhouseRake()
        {
            // Loaded by name; the prefab must carry Piece and WearNTear components.
            GameObject _mm_garden_rake = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_garden_rake");
            var greenhouseRake = new CustomPiece(_mm_garden_rake, true, new PieceConfig
            {
                CraftingStation = "forge",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Greenhouse",
                Usage = new string[] { PieceUsages.Decor },
                Requirements = new RequirementConfig[]
                {
                    new RequirementConfig
                    {
                        // One Wood and one Iron, both recoverable.
                        Item = "Wood",
                        Amount = 1,
                        Recover = true
                    },
                    new RequirementConfig
                    {
                        Item = "Iron",
                        Amount = 1,
                        Recover = true
                    }
                }
            });
            // Wood placement effect.
            _mm_garden_rake.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;

            WearNTear wntRake = _mm_garden_rake.GetComponent<WearNTear>();

            // Wood break and hit effects.
            wntRake.m_destroyedEffect = PieceAssets.breakWood;
            wntRake.m_hitEffect = PieceAssets.hitWood;



            // Registered after the effects.
            PieceManager.Instance.AddPiece(greenhouseRake);
        }
        
         /// <summary>
         /// Registers the first of six small planters. Each is built at the custom workbench from
         /// one mm_corewood_planter_small and one mm_mystical_seed, and all six share the same
         /// config apart from the asset name.
         /// </summary>
         public static void AddPlanter01()
        {
            // Loaded by name; the prefab must carry Piece and WearNTear components.
            GameObject _mm_corewood_planter_01 = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_planter_01");
            var planter01 = new CustomPiece(_mm_corewood_planter_01, true, new PieceConfig
            {
                CraftingStation = "mm_corewood_greenhouse_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Greenhouse",
                Usage = new string[] { PieceUsages.Decor },
                Requirements = new RequirementConfig[]
                {
                    new RequirementConfig
                    {
                        // Both requirements are recoverable here. Deconstructing this planter
                        // returns the small planter and the seed. The glowing and rose planters
                        // keep their seeds instead.
                        Item = "mm_corewood_planter_small",
                        Amount = 1,
                        Recover = true
                    },
                    new RequirementConfig
                    {
                        Item = "mm_mystical_seed",
                        Amount = 1,
                        Recover = true
                    }
                }
            });
            // Wood placement effect.
            _mm_corewood_planter_01.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;

            WearNTear wntPlanter01 = _mm_corewood_planter_01.GetComponent<WearNTear>();

            // Wood break and hit effects.
            wntPlanter01.m_destroyedEffect = PieceAssets.breakWood;
            wntPlanter01.m_hitEffect = PieceAssets.hitWood;


            // Registered after the effects.
            PieceManager.Instance.AddPiece(planter01);
        }
        
        
        /// <summary>
        /// Second small planter. Its config is identical to AddPlanter01 except for the asset name.
        /// </summary>
        public static void AddPlanter02()
        {
            // Loaded by name; the prefab must carry Piece and WearNTear components.
            GameObject _mm_corewood_planter_02 = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_planter_02");
            var planter02 = new CustomPiece(_mm_corewood_planter_02, true, new PieceConfig
            {
                CraftingStation = "mm_corewood_greenhouse_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Greenhouse",
                Usage = new string[] { PieceUsages.Decor },
                Requirements = new RequirementConfig[]
                {
                    new RequirementConfig
                    {
                        // One small planter and one seed, both returned on deconstruction.
                        Item = "mm_corewood_planter_small",
                        Amount = 1,
                        Recover = true
                    },
                    new RequirementConfig
                    {
                        Item = "mm_mystical_seed",
                        Amount = 1,
                        Recover = true
                    }
                }
            });
            // Wood placement effect.
            _mm_corewood_planter_02.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;

            WearNTear wntPlanter02 = _mm_corewood_planter_02.GetComponent<WearNTear>();

            // Wood break and hit effects.
            wntPlanter02.m_destroyedEffect = PieceAssets.breakWood;
            wntPlanter02.m_hitEffect = PieceAssets.hitWood;


            // Registered after the effects.
            PieceManager.Instance.AddPiece(planter02);
        }
        
        /// <summary>
        /// Third small planter, the same config as AddPlanter01.
        /// </summary>
        public static void AddPlanter03()
        {
            // Loaded by name; the prefab must carry Piece and WearNTear components.
            GameObject _mm_corewood_planter_03 = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_planter_03");
            var planter03 = new CustomPiece(_mm_corewood_planter_03, true, new PieceConfig
            {
                CraftingStation = "mm_corewood_greenhouse_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Greenhouse",
                Usage = new string[] { PieceUsages.Decor },
                Requirements = new RequirementConfig[]
                {
                    new RequirementConfig
                    {
                        // One small planter and one seed, both recoverable.
                        Item = "mm_corewood_planter_small",
                        Amount = 1,
                        Recover = true
                    },
                    new RequirementConfig
                    {
                        Item = "mm_mystical_seed",
                        Amount = 1,
                        Recover = true
                    }
                }
            });
            // Wood placement effect.
            _mm_corewood_planter_03.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;

            WearNTear wntPlanter03 = _mm_corewood_planter_03.GetComponent<WearNTear>();

            // Wood break and hit effects.
            wntPlanter03.m_destroyedEffect = PieceAssets.breakWood;
            wntPlanter03.m_hitEffect = PieceAssets.hitWood;


            // Registered after the effects.
            PieceManager.Instance.AddPiece(planter03);
        }
        
        /// <summary>
        /// Fourth small planter, the same config as AddPlanter01.
        /// </summary>
        public static void AddPlanter04()
        {
            // Loaded by name; the prefab must carry Piece and WearNTear components.
            GameObject _mm_corewood_planter_04 = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_planter_04");
            var planter04 = new CustomPiece(_mm_corewood_planter_04, true, new PieceConfig
            {
                CraftingStation = "mm_corewood_greenhouse_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Greenhouse",
                Usage = new string[] { PieceUsages.Decor },
                Requirements = new RequirementConfig[]
                {
                    new RequirementConfig
                    {
                        // One small planter and one seed, both recoverable.
                        Item = "mm_corewood_planter_small",
                        Amount = 1,
                        Recover = true
                    },
                    new RequirementConfig
                    {
                        Item = "mm_mystical_seed",
                        Amount = 1,
                        Recover = true
                    }
                }
            });
            // Wood placement effect.
            _mm_corewood_planter_04.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;

            WearNTear wntPlanter04 = _mm_corewood_planter_04.GetComponent<WearNTear>();

            // Wood break and hit effects.
            wntPlanter04.m_destroyedEffect = PieceAssets.breakWood;
            wntPlanter04.m_hitEffect = PieceAssets.hitWood;


            // Registered after the effects.
            PieceManager.Instance.AddPiece(planter04);
        }
        
        /// <summary>
        /// Fifth small planter, the same config as AddPlanter01.
        /// </summary>
        public static void AddPlanter05()
        {
            // Loaded by name; the prefab must carry Piece and WearNTear components.
            GameObject _mm_corewood_planter_05 = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_planter_05");
            var planter05 = new CustomPiece(_mm_corewood_planter_05, true, new PieceConfig
            {
                CraftingStation = "mm_corewood_greenhouse_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Greenhouse",
                Usage = new string[] { PieceUsages.Decor },
                Requirements = new RequirementConfig[]
                {
                    new RequirementConfig
                    {
                        // One small planter and one seed, both recoverable.
                        Item = "mm_corewood_planter_small",
                        Amount = 1,
                        Recover = true
                    },
                    new RequirementConfig
                    {
                        Item = "mm_mystical_seed",
                        Amount = 1,
                        Recover = true
                    }
                }
            });
            // Wood placement effect.
            _mm_corewood_planter_05.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;

            WearNTear wntPlanter05 = _mm_corewood_planter_05.GetComponent<WearNTear>();

            // Wood break and hit effects.
            wntPlanter05.m_destroyedEffect = PieceAssets.breakWood;
            wntPlanter05.m_hitEffect = PieceAssets.hitWood;


            // Registered after the effects.
            PieceManager.Instance.AddPiece(planter05);
        }
        
        /// <summary>
        /// Sixth and last small planter, the same config as AddPlanter01.
        /// </summary>
        public static void AddPlanter06()
        {
            // Loaded by name; the prefab must carry Piece and WearNTear components.
            GameObject _mm_corewood_planter_06 = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_planter_06");
            var planter06 = new CustomPiece(_mm_corewood_planter_06, true, new PieceConfig
            {
                CraftingStation = "mm_corewood_greenhouse_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Greenhouse",
                Usage = new string[] { PieceUsages.Decor },
                Requirements = new RequirementConfig[]
                {
                    new RequirementConfig
                    {
                        // One small planter and one seed, both recoverable.
                        Item = "mm_corewood_planter_small",
                        Amount = 1,
                        Recover = true
                    },
                    new RequirementConfig
                    {
                        Item = "mm_mystical_seed",
                        Amount = 1,
                        Recover = true
                    }
                }
            });
            // Wood placement effect.
            _mm_corewood_planter_06.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;

            WearNTear wntPlanter06 = _mm_corewood_planter_06.GetComponent<WearNTear>();

            // Wood break and hit effects.
            wntPlanter06.m_destroyedEffect = PieceAssets.breakWood;
            wntPlanter06.m_hitEffect = PieceAssets.hitWood;


            // Registered after the effects.
            PieceManager.Instance.AddPiece(planter06);
        }
        
        /// <summary>
        /// Registers a glowing planter built from a large planter and two seeds. The three rose
        /// planters below use the same recipe, station and effects.
        /// </summary>
        public static void AddPlanterGlowing()
        {
            // Loaded by name; the prefab must carry Piece and WearNTear components.
            GameObject _mm_corewood_planter_glowing = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_planter_glowing");
            var planterGlow = new CustomPiece(_mm_corewood_planter_glowing, true, new PieceConfig
            {
                CraftingStation = "mm_corewood_greenhouse_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Greenhouse",
                Usage = new string[] { PieceUsages.Decor },
                Requirements = new RequirementConfig[]
                {
                    new RequirementConfig
                    {
                        // Only the large planter is recoverable, while the two seeds have Recover
                        // = false. Building and then deconstructing this piece returns one
                        // mm_corewood_planter_large and spends both seeds for good.
                        Item = "mm_corewood_planter_large",
                        Amount = 1,
                        Recover = true
                    },
                    new RequirementConfig
                    {
                        Item = "mm_mystical_seed",
                        Amount = 2,
                        Recover = false
                    }
                }
            });
            // Wood placement effect.
            _mm_corewood_planter_glowing.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;

            WearNTear wntPlanterGlowing = _mm_corewood_planter_glowing.GetComponent<WearNTear>();

            // Wood break and hit effects.
            wntPlanterGlowing.m_destroyedEffect = PieceAssets.breakWood;
            wntPlanterGlowing.m_hitEffect = PieceAssets.hitWood;


            // Registered after the effects.
            PieceManager.Instance.AddPiece(planterGlow);
        }
        
        /// <summary>
        /// Red rose planter. Its recipe and effects are identical to AddPlanterGlowing.
        /// </summary>
        public static void AddPlanterRosesRed()
        {
            // Loaded by name; the prefab must carry Piece and WearNTear components.
            GameObject _mm_corewood_planter_roses_red = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_planter_roses_red");
            var planterRosesRed = new CustomPiece(_mm_corewood_planter_roses_red, true, new PieceConfig
            {
                CraftingStation = "mm_corewood_greenhouse_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Greenhouse",
                Usage = new string[] { PieceUsages.Decor },
                Requirements = new RequirementConfig[]
                {
                    new RequirementConfig
                    {
                        // A large planter, which is recovered, and two seeds, which are not.
                        Item = "mm_corewood_planter_large",
                        Amount = 1,
                        Recover = true
                    },
                    new RequirementConfig
                    {
                        Item = "mm_mystical_seed",
                        Amount = 2,
                        Recover = false
                    }
                }
            });
            // Wood placement effect.
            _mm_corewood_planter_roses_red.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;

            WearNTear wntPlanterRosesRed = _mm_corewood_planter_roses_red.GetComponent<WearNTear>();

            // Wood break and hit effects.
            wntPlanterRosesRed.m_destroyedEffect = PieceAssets.breakWood;
            wntPlanterRosesRed.m_hitEffect = PieceAssets.hitWood;


            // Registered after the effects.
            PieceManager.Instance.AddPiece(planterRosesRed);
        }
        
        /// <summary>
        /// Yellow rose planter, identical in recipe and effects to the red one.
        /// </summary>
        public static void AddPlanterRosesYellow()
        {
            // Loaded by name; the prefab must carry Piece and WearNTear components.
            GameObject _mm_corewood_planter_roses_yellow = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_planter_roses_yellow");
            var planterRosesYellow = new CustomPiece(_mm_corewood_planter_roses_yellow, true, new PieceConfig
            {
                CraftingStation = "mm_corewood_greenhouse_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Greenhouse",
                Usage = new string[] { PieceUsages.Decor },
                Requirements = new RequirementConfig[]
                {
                    new RequirementConfig
                    {
                        // A large planter, recovered, and two seeds, not recovered.
                        Item = "mm_corewood_planter_large",
                        Amount = 1,
                        Recover = true
                    },
                    new RequirementConfig
                    {
                        Item = "mm_mystical_seed",
                        Amount = 2,
                        Recover = false
                    }
                }
            });
            // Wood placement effect.
            _mm_corewood_planter_roses_yellow.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;

            WearNTear wntPlanterRosesYellow = _mm_corewood_planter_roses_yellow.GetComponent<WearNTear>();

            // Wood break and hit effects.
            wntPlanterRosesYellow.m_destroyedEffect = PieceAssets.breakWood;
            wntPlanterRosesYellow.m_hitEffect = PieceAssets.hitWood;


            // Registered after the effects.
            PieceManager.Instance.AddPiece(planterRosesYellow);
        }
        
        /// <summary>
        /// White rose planter, identical in recipe and effects to the red one.
        /// </summary>
        public static void AddPlanterRosesWhite()
        {
            // Loaded by name; the prefab must carry Piece and WearNTear components.
            GameObject _mm_corewood_planter_roses_white = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_planter_roses_white");
            var planterRosesWhite = new CustomPiece(_mm_corewood_planter_roses_white, true, new PieceConfig
            {
                CraftingStation = "mm_corewood_greenhouse_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Greenhouse",
                Usage = new string[] { PieceUsages.Decor },
                Requirements = new RequirementConfig[]
                {
                    new RequirementConfig
                    {
                        // A large planter, recovered, and two seeds, not recovered.
                        Item = "mm_corewood_planter_large",
                        Amount = 1,
                        Recover = true
                    },
                    new RequirementConfig
                    {
                        Item = "mm_mystical_seed",
                        Amount = 2,
                        Recover = false
                    }
                }
            });
            // Wood placement effect.
            _mm_corewood_planter_roses_white.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;

            WearNTear wntPlanterRosesWhite = _mm_corewood_planter_roses_white.GetComponent<WearNTear>();

            // Wood break and hit effects.
            wntPlanterRosesWhite.m_destroyedEffect = PieceAssets.breakWood;
            wntPlanterRosesWhite.m_hitEffect = PieceAssets.hitWood;


            // Registered after the effects.
            PieceManager.Instance.AddPiece(planterRosesWhite);
        }
        
        /// <summary>
        /// Registers the first of six potted plants. Each costs one vase plus one seed at the
        /// custom workbench and uses the stone effect set. These six methods are the only ones that
        /// pass false as the CustomPiece fixReference argument.
        /// </summary>
        public static void AddPottedPlant01()
        {
            // Loaded by name; the prefab must carry Piece and WearNTear components.
            GameObject _mm_potted_plant_01 = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_potted_plant_01");
            // false skips Jotunn's mock-reference fixing for this prefab, so any mock references
            // inside it are left unresolved.
            var pottedPlant01 = new CustomPiece(_mm_potted_plant_01, false, new PieceConfig
            {
                CraftingStation = "mm_corewood_greenhouse_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Greenhouse",
                Usage = new string[] { PieceUsages.Decor },
                Requirements = new RequirementConfig[]
                {
                    new RequirementConfig
                    {
                        // Potted plants 01 to 03 use mm_vase_01, 04 and 06 use mm_vase_02, and 05
                        // uses mm_vase_03. In each case the vase comes back on deconstruction but
                        // the seed does not.
                        Item = "mm_vase_01",
                        Amount = 1,
                        Recover = true
                    },
                    new RequirementConfig
                    {
                        Item = "mm_mystical_seed",
                        Amount = 1,
                        Recover = false
                    }
                }
            });
            // Stone placement effect, although the piece is built at the custom workbench rather
            // than the stonecutter.
            _mm_potted_plant_01.GetComponent<Piece>().m_placeEffect = PieceAssets.buildStone;

            WearNTear wntPottedPlant01 = _mm_potted_plant_01.GetComponent<WearNTear>();

            // Stone break and hit effects.
            wntPottedPlant01.m_destroyedEffect = PieceAssets.breakStone;
            wntPottedPlant01.m_hitEffect = PieceAssets.hitStone;


            // Registered after the effects.
            PieceManager.Instance.AddPiece(pottedPlant01);
        }
        
        /// <summary>
        /// Second potted plant, the same recipe and settings as AddPottedPlant01, including
        /// fixReference false.
        /// </summary>
        public static void AddPottedPlant02()
        {
            // Loaded by name; the prefab must carry Piece and WearNTear components.
            GameObject _mm_potted_plant_02 = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_potted_plant_02");
            var pottedPlant02 = new CustomPiece(_mm_potted_plant_02, false, new PieceConfig
            {
                CraftingStation = "mm_corewood_greenhouse_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Greenhouse",
                Usage = new string[] { PieceUsages.Decor },
                Requirements = new RequirementConfig[]
                {
                    new RequirementConfig
                    {
                        // mm_vase_01, recovered, plus one seed, not recovered.
                        Item = "mm_vase_01",
                        Amount = 1,
                        Recover = true
                    },
                    new RequirementConfig
                    {
                        Item = "mm_mystical_seed",
                        Amount = 1,
                        Recover = false
                    }
                }
            });
            // Stone placement effect.
            _mm_potted_plant_02.GetComponent<Piece>().m_placeEffect = PieceAssets.buildStone;

            WearNTear wntPottedPlant02 = _mm_potted_plant_02.GetComponent<WearNTear>();

            // Stone break and hit effects.
            wntPottedPlant02.m_destroyedEffect = PieceAssets.breakStone;
            wntPottedPlant02.m_hitEffect = PieceAssets.hitStone;


            // Registered after the effects.
            PieceManager.Instance.AddPiece(pottedPlant02);
        }
        
        /// <summary>
        /// Third potted plant, the same recipe and settings as AddPottedPlant01.
        /// </summary>
        public static void AddPottedPlant03()
        {
            // Loaded by name; the prefab must carry Piece and WearNTear components.
            GameObject _mm_potted_plant_03 = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_potted_plant_03");
            var pottedPlant03 = new CustomPiece(_mm_potted_plant_03, false, new PieceConfig
            {
                CraftingStation = "mm_corewood_greenhouse_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Greenhouse",
                Usage = new string[] { PieceUsages.Decor },
                Requirements = new RequirementConfig[]
                {
                    new RequirementConfig
                    {
                        // mm_vase_01, recovered, plus one seed, not recovered.
                        Item = "mm_vase_01",
                        Amount = 1,
                        Recover = true
                    },
                    new RequirementConfig
                    {
                        Item = "mm_mystical_seed",
                        Amount = 1,
                        Recover = false
                    }
                }
            });
            // Stone placement effect.
            _mm_potted_plant_03.GetComponent<Piece>().m_placeEffect = PieceAssets.buildStone;

            WearNTear wntPottedPlant03 = _mm_potted_plant_03.GetComponent<WearNTear>();

            // Stone break and hit effects.
            wntPottedPlant03.m_destroyedEffect = PieceAssets.breakStone;
            wntPottedPlant03.m_hitEffect = PieceAssets.hitStone;


            // Registered after the effects.
            PieceManager.Instance.AddPiece(pottedPlant03);
        }
        
        /// <summary>
        /// Fourth potted plant. It uses mm_vase_02 instead of mm_vase_01 but otherwise matches
        /// AddPottedPlant01.
        /// </summary>
        public static void AddPottedPlant04()
        {
            // Loaded by name; the prefab must carry Piece and WearNTear components.
            GameObject _mm_potted_plant_04 = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_potted_plant_04");
            var pottedPlant04 = new CustomPiece(_mm_potted_plant_04, false, new PieceConfig
            {
                CraftingStation = "mm_corewood_greenhouse_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Greenhouse",
                Usage = new string[] { PieceUsages.Decor },
                Requirements = new RequirementConfig[]
                {
                    new RequirementConfig
                    {
                        // mm_vase_02, recovered, plus one seed, not recovered.
                        Item = "mm_vase_02",
                        Amount = 1,
                        Recover = true
                    },
                    new RequirementConfig
                    {
                        Item = "mm_mystical_seed",
                        Amount = 1,
                        Recover = false
                    }
                }
            });
            // Stone placement effect.
            _mm_potted_plant_04.GetComponent<Piece>().m_placeEffect = PieceAssets.buildStone;

            WearNTear wntPottedPlant04 = _mm_potted_plant_04.GetComponent<WearNTear>();

            // Stone break and hit effects.
            wntPottedPlant04.m_destroyedEffect = PieceAssets.breakStone;
            wntPottedPlant04.m_hitEffect = PieceAssets.hitStone;


            // Registered after the effects.
            PieceManager.Instance.AddPiece(pottedPlant04);
        }
        
        /// <summary>
        /// Fifth potted plant, the only one that uses mm_vase_03.
        /// </summary>
        public static void AddPottedPlant05()
        {
            // Loaded by name; the prefab must carry Piece and WearNTear components.
            GameObject _mm_potted_plant_05 = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_potted_plant_05");
            var pottedPlant05 = new CustomPiece(_mm_potted_plant_05, false, new PieceConfig
            {
                CraftingStation = "mm_corewood_greenhouse_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Greenhouse",
                Usage = new string[] { PieceUsages.Decor },
                Requirements = new RequirementConfig[]
                {
                    new RequirementConfig
                    {
                        // mm_vase_03, recovered, plus one seed, not recovered.
                        Item = "mm_vase_03",
                        Amount = 1,
                        Recover = true
                    },
                    new RequirementConfig
                    {
                        Item = "mm_mystical_seed",
                        Amount = 1,
                        Recover = false
                    }
                }
            });
            // Stone placement effect.
            _mm_potted_plant_05.GetComponent<Piece>().m_placeEffect = PieceAssets.buildStone;

            WearNTear wntPottedPlant05 = _mm_potted_plant_05.GetComponent<WearNTear>();

            // Stone break and hit effects.
            wntPottedPlant05.m_destroyedEffect = PieceAssets.breakStone;
            wntPottedPlant05.m_hitEffect = PieceAssets.hitStone;


            // Registered after the effects.
            PieceManager.Instance.AddPiece(pottedPlant05);
        }
        
        /// <summary>
        /// Sixth potted plant. Like the fourth, it uses mm_vase_02.
        /// </summary>
        public static void AddPottedPlant06()
        {
            // Loaded by name; the prefab must carry Piece and WearNTear components.
            GameObject _mm_potted_plant_06 = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_potted_plant_06");
            var pottedPlant06 = new CustomPiece(_mm_potted_plant_06, false, new PieceConfig
            {
                CraftingStation = "mm_corewood_greenhouse_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Greenhouse",
                Usage = new string[] { PieceUsages.Decor },
                Requirements = new RequirementConfig[]
                {
                    new RequirementConfig
                    {
                        // mm_vase_02, recovered, plus one seed, not recovered.
                        Item = "mm_vase_02",
                        Amount = 1,
                        Recover = true
                    },
                    new RequirementConfig
                    {
                        Item = "mm_mystical_seed",
                        Amount = 1,
                        Recover = false
                    }
                }
            });
            // Stone placement effect.
            _mm_potted_plant_06.GetComponent<Piece>().m_placeEffect = PieceAssets.buildStone;

            WearNTear wntPottedPlant06 = _mm_potted_plant_06.GetComponent<WearNTear>();

            // Stone break and hit effects.
            wntPottedPlant06.m_destroyedEffect = PieceAssets.breakStone;
            wntPottedPlant06.m_hitEffect = PieceAssets.hitStone;


            // Registered after the effects.
            PieceManager.Instance.AddPiece(pottedPlant06);
        }
        
        /// <summary>
        /// Registers an ivy wall whose whole cost is a single mm_mystical_seed at the custom
        /// workbench. Because that seed is not recoverable, deconstruction returns nothing.
        /// </summary>
        public static void AddIvyWall2x2()
        {
            // Loaded by name; the prefab must carry Piece and WearNTear components.
            GameObject _mm_ivy_wall_2x2 = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_ivy_wall_2x2");
            var ivyWall2x2 = new CustomPiece(_mm_ivy_wall_2x2, true, new PieceConfig
            {
                CraftingStation = "mm_corewood_greenhouse_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Greenhouse",
                Usage = new string[] { PieceUsages.Decor },
                Requirements = new RequirementConfig[]
                {
                    new RequirementConfig
                    {
                        // The only requirement is one seed with Recover = false.
                        Item = "mm_mystical_seed",
                        Amount = 1,
                        Recover = false
                    }
                }
            });
            // Wood placement effect.
            _mm_ivy_wall_2x2.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;

            WearNTear wntIvyWall2x2 = _mm_ivy_wall_2x2.GetComponent<WearNTear>();

            // Wood break and hit effects.
            wntIvyWall2x2.m_destroyedEffect = PieceAssets.breakWood;
            wntIvyWall2x2.m_hitEffect = PieceAssets.hitWood;


            // Registered after the effects.
            PieceManager.Instance.AddPiece(ivyWall2x2);
        }
        
        /// <summary>
        /// Registers a straight hedge for one non-recoverable seed. The hedge pieces are the only
        /// ones listing two usages, Building and Decor.
        /// </summary>
        public static void AddHedge()
        {
            // Loaded by name; the prefab must carry Piece and WearNTear components.
            GameObject _mm_corewood_hedge = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_hedge");
            var hedge = new CustomPiece(_mm_corewood_hedge, true, new PieceConfig
            {
                CraftingStation = "mm_corewood_greenhouse_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Greenhouse",
                Usage = new string[] { PieceUsages.Building, PieceUsages.Decor },
                Requirements = new RequirementConfig[]
                {
                    new RequirementConfig
                    {
                        // One seed, not returned on deconstruction.
                        Item = "mm_mystical_seed",
                        Amount = 1,
                        Recover = false
                    }
                }
            });
            // Wood placement effect.
            _mm_corewood_hedge.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;

            WearNTear wntHedge = _mm_corewood_hedge.GetComponent<WearNTear>();

            // Wood break and hit effects.
            wntHedge.m_destroyedEffect = PieceAssets.breakWood;
            wntHedge.m_hitEffect = PieceAssets.hitWood;


            // Registered after the effects.
            PieceManager.Instance.AddPiece(hedge);
        }
        
        /// <summary>
        /// Hedge corner, the same recipe, usages and effects as AddHedge.
        /// </summary>
        public static void AddHedgeCorner()
        {
            // Loaded by name; the prefab must carry Piece and WearNTear components.
            GameObject _mm_corewood_hedge_corner = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_hedge_corner");
            var hedgeCorner = new CustomPiece(_mm_corewood_hedge_corner, true, new PieceConfig
            {
                CraftingStation = "mm_corewood_greenhouse_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Greenhouse",
                Usage = new string[] { PieceUsages.Building, PieceUsages.Decor },
                Requirements = new RequirementConfig[]
                {
                    new RequirementConfig
                    {
                        // One seed, not recoverable.
                        Item = "mm_mystical_seed",
                        Amount = 1,
                        Recover = false
                    }
                }
            });
            // Wood placement effect.
            _mm_corewood_hedge_corner.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;

            WearNTear wntHedgeCorner = _mm_corewood_hedge_corner.GetComponent<WearNTear>();

            // Wood break and hit effects.
            wntHedgeCorner.m_destroyedEffect = PieceAssets.breakWood;
            wntHedgeCorner.m_hitEffect = PieceAssets.hitWood;


            // Registered after the effects.
            PieceManager.Instance.AddPiece(hedgeCorner);
        }
        
        /// <summary>
        /// Curved hedge, the same recipe, usages and effects as AddHedge.
        /// </summary>
        public static void AddHedgeCurved()
        {
            // Loaded by name; the prefab must carry Piece and WearNTear components.
            GameObject _mm_corewood_hedge_curved = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_hedge_curved");
            var hedgeCurved = new CustomPiece(_mm_corewood_hedge_curved, true, new PieceConfig
            {
                CraftingStation = "mm_corewood_greenhouse_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Greenhouse",
                Usage = new string[] { PieceUsages.Building, PieceUsages.Decor },
                Requirements = new RequirementConfig[]
                {
                    new RequirementConfig
                    {
                        // One seed, not recoverable.
                        Item = "mm_mystical_seed",
                        Amount = 1,
                        Recover = false
                    }
                }
            });
            // Wood placement effect.
            _mm_corewood_hedge_curved.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;

            WearNTear wntHedgeCurved = _mm_corewood_hedge_curved.GetComponent<WearNTear>();

            // Wood break and hit effects.
            wntHedgeCurved.m_destroyedEffect = PieceAssets.breakWood;
            wntHedgeCurved.m_hitEffect = PieceAssets.hitWood;


            // Registered after the effects.
            PieceManager.Instance.AddPiece(hedgeCurved);
        }
        
        /// <summary>
        /// Hedge arch, the last of the four hedge pieces, with the same recipe, usages and effects
        /// as AddHedge.
        /// </summary>
        public static void AddHedgeArch()
        {
            // Loaded by name; the prefab must carry Piece and WearNTear components.
            GameObject _mm_corewood_hedge_arch = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_hedge_arch");
            var hedgeArch = new CustomPiece(_mm_corewood_hedge_arch, true, new PieceConfig
            {
                CraftingStation = "mm_corewood_greenhouse_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Greenhouse",
                Usage = new string[] { PieceUsages.Building, PieceUsages.Decor },
                Requirements = new RequirementConfig[]
                {
                    new RequirementConfig
                    {
                        // One seed, not recoverable.
                        Item = "mm_mystical_seed",
                        Amount = 1,
                        Recover = false
                    }
                }
            });
            // Wood placement effect.
            _mm_corewood_hedge_arch.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;

            WearNTear wntHedgeArch = _mm_corewood_hedge_arch.GetComponent<WearNTear>();

            // Wood break and hit effects.
            wntHedgeArch.m_destroyedEffect = PieceAssets.breakWood;
            wntHedgeArch.m_hitEffect = PieceAssets.hitWood;


            // Registered after the effects.
            PieceManager.Instance.AddPiece(hedgeArch);
        }
        
        /// <summary>
        /// Registers the first of four gnome statues. Each is built at piece_stonecutter for two
        /// recoverable Stone, uses the stone effect set, and differs from the others only in its
        /// asset.
        /// </summary>
        public static void AddGnomeWelcome()
        {
            // Loaded by name; the prefab must carry Piece and WearNTear components.
            GameObject _mm_gnome_welcome = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_gnome_welcome");
            var gnome1 = new CustomPiece(_mm_gnome_welcome, true, new PieceConfig
            {
                CraftingStation = "piece_stonecutter",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Greenhouse",
                Usage = new string[] { PieceUsages.Decor },
                Requirements = new RequirementConfig[]
                {
                    new RequirementConfig
                    {
                        // Two Stone, returned on deconstruction.
                        Item = "Stone",
                        Amount = 2,
                        Recover = true
                    }
                }
            });
            // Stone placement effect.
            _mm_gnome_welcome.GetComponent<Piece>().m_placeEffect = PieceAssets.buildStone;

            WearNTear wntGnome1 = _mm_gnome_welcome.GetComponent<WearNTear>();

            // Stone break and hit effects.
            wntGnome1.m_destroyedEffect = PieceAssets.breakStone;
            wntGnome1.m_hitEffect = PieceAssets.hitStone;







            // Registered after the effects.
            PieceManager.Instance.AddPiece(gnome1);
        }
        
        /// <summary>
        /// Second gnome statue, the same recipe and effects as AddGnomeWelcome.
        /// </summary>
        public static void AddGnomeFemale()
        {
            // Loaded by name; the prefab must carry Piece and WearNTear components.
            GameObject _mm_gnome_female = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_gnome_female");
            var gnome2 = new CustomPiece(_mm_gnome_female, true, new PieceConfig
            {
                CraftingStation = "piece_stonecutter",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Greenhouse",
                Usage = new string[] { PieceUsages.Decor },
                Requirements = new RequirementConfig[]
                {
                    new RequirementConfig
                    {
                        // Two recoverable Stone.
                        Item = "Stone",
                        Amount = 2,
                        Recover = true
                    }
                }
            });
            // Stone placement effect.
            _mm_gnome_female.GetComponent<Piece>().m_placeEffect = PieceAssets.buildStone;

            WearNTear wntGnome2 = _mm_gnome_female.GetComponent<WearNTear>();

            // Stone break and hit effects.
            wntGnome2.m_destroyedEffect = PieceAssets.breakStone;
            wntGnome2.m_hitEffect = PieceAssets.hitStone;







            // Registered after the effects.
            PieceManager.Instance.AddPiece(gnome2);
        }
        
        /// <summary>
        /// Third gnome statue, the same recipe and effects as AddGnomeWelcome. Its asset name is
        /// mm_gnome_flowerpots, while the method name says Pots.
        /// </summary>
        public static void AddGnomePots()
        {
            // Loaded by name; the prefab must carry Piece and WearNTear components.
            GameObject _mm_gnome_flowerpots = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_gnome_flowerpots");
            var gnome3 = new CustomPiece(_mm_gnome_flowerpots, true, new PieceConfig
            {
                CraftingStation = "piece_stonecutter",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Greenhouse",
                Usage = new string[] { PieceUsages.Decor },
                Requirements = new RequirementConfig[]
                {
                    new RequirementConfig
                    {
                        // Two recoverable Stone.
                        Item = "Stone",
                        Amount = 2,
                        Recover = true
                    }
                }
            });
            // Stone placement effect.
            _mm_gnome_flowerpots.GetComponent<Piece>().m_placeEffect = PieceAssets.buildStone;

            WearNTear wntGnome3 = _mm_gnome_flowerpots.GetComponent<WearNTear>();

            // Stone break and hit effects.
            wntGnome3.m_destroyedEffect = PieceAssets.breakStone;
            wntGnome3.m_hitEffect = PieceAssets.hitStone;







            // Registered after the effects.
            PieceManager.Instance.AddPiece(gnome3);
        }

        /// <summary>
        /// Fourth gnome statue, the same recipe and effects as AddGnomeWelcome.
        /// </summary>
        public static void AddGnomePalm()
        {
            // Loaded by name; the prefab must carry Piece and WearNTear components.
            GameObject _mm_gnome_palm_tree = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_gnome_palm_tree");
            var gnome4 = new CustomPiece(_mm_gnome_palm_tree, true, new PieceConfig
            {
                CraftingStation = "piece_stonecutter",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Greenhouse",
                Usage = new string[] { PieceUsages.Decor },
                Requirements = new RequirementConfig[]
                {
                    new RequirementConfig
                    {
                        // Two recoverable Stone.
                        Item = "Stone",
                        Amount = 2,
                        Recover = true
                    }
                }
            });
            // Stone placement effect.
            _mm_gnome_palm_tree.GetComponent<Piece>().m_placeEffect = PieceAssets.buildStone;

            WearNTear wntGnome4 = _mm_gnome_palm_tree.GetComponent<WearNTear>();

            // Stone break and hit effects.
            wntGnome4.m_destroyedEffect = PieceAssets.breakStone;
            wntGnome4.m_hitEffect = PieceAssets.hitStone;







            // Registered after the effects.
            PieceManager.Instance.AddPiece(gnome4);
        }

        /// <summary>
        /// Registers the scarecrow at piece_workbench for four Wood and four LeatherScraps. After
        /// the usual effects, it wires up a Scarecrow component found under a child object and
        /// configures an EffectArea under another child, all before calling AddPiece.
        /// </summary>
        public static void AddScarecrow()
        {
            // Loaded by name. Beyond Piece and WearNTear, this prefab needs a child named
            // nomonsters carrying an EffectArea for the method to finish.
            GameObject _mm_scarecrow = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_scarecrow");
            var scarecrow = new CustomPiece(_mm_scarecrow, true, new PieceConfig
            {
                CraftingStation = "piece_workbench",
                PieceTable = "_HammerPieceTable",
                Category = "CoreWood-Greenhouse",
                Usage = new string[] { PieceUsages.Misc },
                Requirements = new RequirementConfig[]
                {
                    new RequirementConfig
                    {
                        // Both requirements are recoverable. Deconstruction returns four Wood and
                        // four LeatherScraps.
                        Item = "Wood",
                        Amount = 4,
                        Recover = true
                    },
                    new RequirementConfig
                    {
                        Item = "LeatherScraps",
                        Amount = 4,
                        Recover = true
                    }
                }
            });
            // Wood placement effect.
            _mm_scarecrow.GetComponent<Piece>().m_placeEffect = PieceAssets.buildWood;

            WearNTear wntScarecrow = _mm_scarecrow.GetComponent<WearNTear>();

            // Wood break and hit effects.
            wntScarecrow.m_destroyedEffect = PieceAssets.breakWood;
            wntScarecrow.m_hitEffect = PieceAssets.hitWood;

            //Due to Jotunn NrFix, need to update the scarcrow values manually
            Transform scarecrowChild = Utils.FindChild(_mm_scarecrow.transform, "New");
            // If no child named New is found, scarecrowComponent stays null and the whole
            // Scarecrow block below is skipped. The same happens when the child exists but has no
            // Scarecrow. Registration continues in either case.
            Scarecrow scarecrowComponent = scarecrowChild != null ? scarecrowChild.GetComponent<Scarecrow>() : null;

            // Everything inside this block depends on the Scarecrow lookup succeeding. The
            // EffectArea setup after it runs either way.
            if (scarecrowComponent != null)
            {
                // The ForceField child is looked up only when a Scarecrow was found. A null result
                // is handled by the condition on the next line.
                var forceField = Utils.FindChild(_mm_scarecrow.transform, "ForceField");
                // m_forcefield is filled only when it is still empty and a ForceField child
                // exists. A value already set on the prefab is kept, and a prefab with neither
                // leaves the field null.
                if (scarecrowComponent.m_forcefield == null && forceField != null)
                {
                    scarecrowComponent.m_forcefield = forceField.gameObject;
                }

                // Both sound fields are overwritten from PieceAssets whenever the Scarecrow is
                // found, regardless of what the prefab held before.
                scarecrowComponent.m_activateSFX = PieceAssets.m_activateSFX;
                scarecrowComponent.m_deactivateSFX = PieceAssets.m_deactivateSFX;
            }

            // Unlike the Scarecrow lookup, this chain has no null checks. If nomonsters is
            // missing, or has no EffectArea, this line throws and the scarecrow is never passed to
            // AddPiece.
            var monsterWard = Utils.FindChild(_mm_scarecrow.transform, "nomonsters").GetComponent<EffectArea>();
            // The status effect is set by name; the next line fills in the matching hash field.
            monsterWard.m_statusEffect = "NoMonstersStatusEffect";
            // The hash is computed from the same literal as the name above, so the two fields
            // agree. Changing one string without the other would leave m_statusEffect and
            // m_statusEffectHash referring to different effects.
            monsterWard.m_statusEffectHash = "NoMonstersStatusEffect".GetStableHashCode();
            // m_playerOnly is set to true on this EffectArea, alongside its status effect name and
            // hash.
            monsterWard.m_playerOnly = true;


            // Registered last, after the Scarecrow and EffectArea changes are on the prefab.
            PieceManager.Instance.AddPiece(scarecrow);
        }
    }
}
