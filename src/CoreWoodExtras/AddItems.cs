/*
 * Registers five craftable items (two planters and three vases) with the Jotunn item manager.
 * LoadItems passes each Add method to CoreWoodPlugin.TryAddPiece. Each method loads its prefab by
 * name from the CoreWoodPlugin.cwextras_new asset bundle, wraps it in a CustomItem with a
 * one-ingredient recipe at the same crafting station, and adds it to ItemManager.Instance. The
 * methods share no state, so they can run in any order.
 */
using Jotunn.Configs;
using Jotunn.Entities;
using Jotunn.Managers;
using UnityEngine;

namespace CoreWoodExtras
{
    class AddItems
    {
        /// <summary>
        /// Each method is passed as a delegate, not called here, so its asset load and registration
        /// run only when TryAddPiece invokes it.
        /// </summary>
        public static void LoadItems()
        {
            //Planters & Vases
            CoreWoodPlugin.TryAddPiece(AddPlanterSmall);  
            CoreWoodPlugin.TryAddPiece(AddPlanterLarge);
            CoreWoodPlugin.TryAddPiece(AddVase01);
            CoreWoodPlugin.TryAddPiece(AddVase02);
            CoreWoodPlugin.TryAddPiece(AddVase03);
        }

        public static void AddPlanterSmall()
        {
            // The string must match the prefab's name inside the bundle exactly; if it does not,
            // Unity's LoadAsset returns null instead of a prefab.
            var itemPrefab = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_planter_small"); //Name Prefab as in the Blender
            // Amount = 1 means one planter per craft. The single requirement costs one RoundLog,
            // and the recipe can only be used at the named station.
            var customItem = new CustomItem(itemPrefab, true, new ItemConfig
            {
                Amount = 1,
                CraftingStation = "mm_corewood_greenhouse_workbench", //Name of Crafting Table for Recipe
                Requirements = new RequirementConfig[]
                {
                    new RequirementConfig
                    {
                        Item = "RoundLog",
                        Amount = 1,
                        Recover = true
                    },
                }
            }) ;
            // An item is registered only at this call; a CustomItem that is built but never added
            // here does not appear in the game.
            ItemManager.Instance.AddItem(customItem);
        }
        public static void AddPlanterLarge()
        {
            // Same recipe as the small planter except for the prefab name and the cost, which
            // doubles to 2 RoundLog.
            var itemPrefab = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_corewood_planter_large"); //Name Prefab as in the Blender
            var customItem = new CustomItem(itemPrefab, true, new ItemConfig
            {
                Amount = 1,
                CraftingStation = "mm_corewood_greenhouse_workbench", //Name of Crafting Table for Recipe
                Requirements = new RequirementConfig[]
                {
                    new RequirementConfig
                    {
                        Item = "RoundLog",
                        Amount = 2,
                        Recover = true
                    },
                }
            });
            ItemManager.Instance.AddItem(customItem);
        }
        public static void AddVase01()
        {
            // The vases cost Stone instead of RoundLog, one per craft; the three vase methods
            // differ only in the prefab name they load.
            var itemPrefab = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_vase_01"); //Name Prefab as in the Blender
            var customItem = new CustomItem(itemPrefab, true, new ItemConfig
            {
                Amount = 1,
                CraftingStation = "mm_corewood_greenhouse_workbench", //Name of Crafting Table for Recipe
                Requirements = new RequirementConfig[]
                {
                    new RequirementConfig
                    {
                        Item = "Stone",
                        Amount = 1,
                        Recover = true
                    },
                }
            });
            ItemManager.Instance.AddItem(customItem);
        }
        public static void AddVase02()
        {
            var itemPrefab = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_vase_02"); //Name Prefab as in the Blender
            var customItem = new CustomItem(itemPrefab, true, new ItemConfig
            {
                Amount = 1,
                CraftingStation = "mm_corewood_greenhouse_workbench", //Name of Crafting Table for Recipe
                Requirements = new RequirementConfig[]
                {
                    new RequirementConfig
                    {
                        Item = "Stone",
                        Amount = 1,
                        Recover = true
                    },
                }
            });
            ItemManager.Instance.AddItem(customItem);
        }
        public static void AddVase03()
        {
            var itemPrefab = CoreWoodPlugin.cwextras_new.LoadAsset<GameObject>("mm_vase_03"); //Name Prefab as in the Blender
            var customItem = new CustomItem(itemPrefab, true, new ItemConfig
            {
                Amount = 1,
                CraftingStation = "mm_corewood_greenhouse_workbench", //Name of Crafting Table for Recipe
                Requirements = new RequirementConfig[]
                {
                    new RequirementConfig
                    {
                        Item = "Stone",
                        Amount = 1,
                        Recover = true
                    },
                }
            });
            // Last registration in the list; a new item needs both a method like these and a
            // matching TryAddPiece line in LoadItems.
            ItemManager.Instance.AddItem(customItem);
        }
    }
}
