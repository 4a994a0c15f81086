/*
 * Loads the custom trader item list from a JSON file in the plugin's base folder, and writes a
 * disabled sample file there first if none exists. Load reads the text, passes it to ParseItems
 * and stores the result in Items. Any exception while writing, reading or parsing leaves Items
 * empty. It then sets HasAnyEnabledItem, which is true only when some entry is enabled and has a
 * non-empty prefab name.
 */
using Jotunn.Entities;
using Jotunn.Managers;
using Jotunn.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace CoreWoodExtras
{
    internal static class CustomTraderItems
    {
        public class CustomTraderItem
        {
            public string prefabName = "";
            public int stack = 1;
            public int price = 100;
            public string requiredGlobalKey = "";
            public bool enabled = true;
        }

        public static List<CustomTraderItem> Items { get; private set; } = new List<CustomTraderItem>();

        private const string FileName = "BurtItems.json";

        /// <summary>
        /// The sample entry has enabled set to false, so a freshly created file loads one item but
        /// leaves HasAnyEnabledItem false.
        /// </summary>
        private const string DefaultFileContents =
@"{
	  ""items"": [
		{
		  ""prefabName"": ""ExampleItemPrefabName"",
		  ""stack"": 1,
		  ""price"": 100,
		  ""requiredGlobalKey"": """",
		  ""enabled"": false
		}
	  ]
	}
	";

        public static bool HasAnyEnabledItem { get; private set; }

        public static void Load()
        {
            string path = CoreWoodPlugin._basePath + Path.DirectorySeparatorChar + FileName;
            try
            {
                if (!File.Exists(path))
                {
                    File.WriteAllText(path, DefaultFileContents);
                    Jotunn.Logger.LogInfo($"[CoreWoodExtras] Created default custom trader items file at {path}");
                }

                string json = File.ReadAllText(path);
                Items = ParseItems(json);
                Jotunn.Logger.LogInfo($"[CoreWoodExtras] Loaded {Items.Count} custom trader item(s) from {FileName}.");
            }
            catch (Exception ex)
            {
                Jotunn.Logger.LogError($"[CoreWoodExtras] Failed to load {FileName}: {ex}");
                // If parsing throws, the assignment above never happens, so without this reset a
                // failed reload would keep the earlier list.
                Items = new List<CustomTraderItem>();
            }

            // Reset before scanning so that each Load call recomputes the flag from the current
            // list.
            HasAnyEnabledItem = false;
            foreach (var item in Items)
            {
                // An enabled entry with an empty prefab name does not count.
                if (item.enabled && !string.IsNullOrEmpty(item.prefabName))
                {
                    HasAnyEnabledItem = true;
                    break;
                }
            }

            if (!HasAnyEnabledItem)
            {
                Jotunn.Logger.LogWarning("[CoreWoodExtras] BurtItems.json has no enabled items - Burt will be disabled until at least one item is enabled.");
            }
        }

        private static List<CustomTraderItem> ParseItems(string json)
        {
            var result = new List<CustomTraderItem>();

            var root = MiniJson.Parse(json) as Dictionary<string, object>;
            if (root == null)
            {
                Jotunn.Logger.LogWarning("[CoreWoodExtras] BurtItems.json does not contain a JSON object at the top level.");
                return result;
            }

            object itemsObj;
            // If "items" exists but is not an array, it is treated the same as a missing key.
            if (!root.TryGetValue("items", out itemsObj) || !(itemsObj is List<object> itemsList))
            {
                Jotunn.Logger.LogWarning("[CoreWoodExtras] BurtItems.json has no 'items' array.");
                return result;
            }

            foreach (var entry in itemsList)
            {
                // Entries that are not objects, such as bare numbers or strings, are skipped, so
                // the logged count can be lower than the array length.
                var dict = entry as Dictionary<string, object>;
                if (dict == null)
                {
                    continue;
                }

                // The fallback for enabled is true here, so an entry without that key counts as
                // active, unlike the sample entry.
                result.Add(new CustomTraderItem
                {
                    prefabName = MiniJson.GetString(dict, "prefabName", ""),
                    stack = MiniJson.GetInt(dict, "stack", 1),
                    price = MiniJson.GetInt(dict, "price", 100),
                    requiredGlobalKey = MiniJson.GetString(dict, "requiredGlobalKey", ""),
                    enabled = MiniJson.GetBool(dict, "enabled", true)
                });
            }

            return result;
        }
    }
}
