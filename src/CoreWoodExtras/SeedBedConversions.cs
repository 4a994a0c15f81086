using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using Jotunn.Entities;
using Jotunn.Managers;
using UnityEngine;

namespace CoreWoodExtras
{
    /// <summary>
    /// Which food becomes which seeds in the Seed Bed, and which foods are herbs loaded from
    /// SeedBedItems.json. Every seed bed in the game reads this one list, and the herb check backs it,
    /// possibly with the server's files.
    /// </summary>
    internal static class SeedBedConversions
    {
        /// <summary>
        /// This name also appears as the source label in the load log.
        /// </summary>
        private const string FileName = "SeedBedItems.json";

        /// <summary>
        /// These are used when the file has no "herbs" array, before any file has loaded, and when
        /// writing a new default file.
        /// </summary>
        private static readonly string[] DefaultHerbs = new string[]
        {
            "$bh_boswellia", "$bh_chamomile", "$bh_chicory", "$bh_daisy",
            "$bh_echinacea", "$bh_lavender", "$item_dandelion", "$item_thistle",
        };

        public class Conversion
        {
            public string from = "";
            public string to = "";
            /// <summary>
            /// These defaults match the fallbacks in ParseItems and the values written to the
            /// default file.
            /// </summary>
            public int seedAmount = 5;
            public int producedItems = 15;
        }

        private static int s_version;
        /// <summary>
        /// This holds the last text read from the local file. It is kept while the server's items
        /// are in use, so it can still be sent to peers and applied again after a disconnect.
        /// </summary>
        private static volatile string s_localJson;
        private static volatile bool s_usingServerItems;
        /// <summary>
        /// Set on every successful reload and cleared by BroadcastIfChanged.
        /// </summary>
        private static volatile bool s_broadcastPending;
        private static CustomRPC s_rpc;
        /// <summary>
        /// The list is always replaced as a whole and never changed in place, so a reader holding
        /// the old list still sees a consistent set.
        /// </summary>
        private static volatile List<Conversion> s_items = new List<Conversion>();

        /// <summary>The current seed bed conversions, read-only.</summary>
        public static IReadOnlyList<Conversion> Items => s_items;

        // Volatile references: the herb check reads the live copy while the file watcher and the network
        // callback swap it out, and pointers are always valid.
        private static volatile HashSet<string> s_herbs = new HashSet<string>(DefaultHerbs, StringComparer.OrdinalIgnoreCase);

        /// <summary>True when either the internal name or the shared name is on the herb list.</summary>
        public static bool IsHerb(string prefabName, string sharedName)
        {
            // The set is read once into a local so both lookups use the same set, even if a reload
            // swaps it in between.
            HashSet<string> herbs = s_herbs;
            return herbs.Contains(prefabName) || herbs.Contains(sharedName);
        }

        /// <summary>
        /// Change count for consumers of the seed bed items. Bumps whenever the items are replaced, also
        /// when the server's files replace the local ones.
        /// </summary>
        public static int Version => Volatile.Read(ref s_version);

        private static string FilePath => CoreWoodPlugin._basePath + Path.DirectorySeparatorChar + FileName;

        /// <summary>Registers the server-to-client RPC, reads the file and watches it.</summary>
        public static void Load()
        {
            // SendToPeer and BroadcastIfChanged do nothing while this RPC is null.
            s_rpc = NetworkManager.Instance.AddRPC("MM_SeedBedItems", OnServerReceive, OnClientReceive);
            Reload();
            // Each file change runs Reload, which catches its own exceptions.
            FileWatcher.WatchFileChanges(FilePath, Reload);
        }

        private static void Reload()
        {
            try
            {
                if (!File.Exists(FilePath))
                {
                    // Created with the defaults.
                    File.WriteAllText(FilePath, DefaultFileContents());
                    Jotunn.Logger.LogInfo($"[CoreWoodExtras] Created default seed bed items file at {FilePath}");
                }

                // The file is read back even right after it was created, so the default content
                // goes through the same parser as an edited file.
                string json = File.ReadAllText(FilePath);
                // Parsing happens before anything is stored. A broken file therefore throws before
                // the stored text, the pending flag or the live lists change.
                List<Conversion> items = ParseItems(json, out HashSet<string> herbs);

                s_localJson = json;
                // The flag is set even while the server's items are in use, so a server still
                // forwards its edited file.
                s_broadcastPending = true;

                // While connected to a server its copy wins: the local file is only sent out, and used
                // again after the disconnect.
                if (s_usingServerItems)
                {
                    Jotunn.Logger.LogInfo("[CoreWoodExtras] SeedBedItems.json changed, but the server's seed bed items are in use until you disconnect.");
                }
                else
                {
                    Apply(items, herbs, FileName);
                }
            }
            catch (Exception e)
            {
                // A syntax error must not leave the seed bed set empty; the previous items stay in use.
                Jotunn.Logger.LogError($"[CoreWoodExtras] Failed to load SeedBedItems.json: {e.Message}");
            }
        }

        private static void Apply(List<Conversion> items, HashSet<string> herbs, string source)
        {
            s_items = items;
            s_herbs = herbs;
            // The version is bumped only after both references are swapped.
            Interlocked.Increment(ref s_version);
            Jotunn.Logger.LogInfo($"[CoreWoodExtras] Loaded {items.Count} seed bed conversion(s) and {herbs.Count} herb(s) from {source}.");
        }

        private static ZPackage CreatePackage(string json)
        {
            var package = new ZPackage();
            package.Write(json);
            return package;
        }

        /// <summary>
        /// Sends the local seed bed items to one peer, so the client uses the same list as the server for
        /// this session.
        /// </summary>
        public static void SendToPeer(ZNetPeer peer)
        {
            var json = s_localJson;
            // Nothing is sent before a local file has been read successfully.
            if (s_rpc == null || peer == null || string.IsNullOrEmpty(json))
            {
                return;
            }
            s_rpc.SendPackage(peer.m_uid, CreatePackage(json));
        }

        /// <summary>Sends the file out again when it changed while connected. All server types.</summary>
        public static void BroadcastIfChanged()
        {
            if (!s_broadcastPending)
            {
                return;
            }
            // The flag is cleared before the checks below. A change made while not a server, or
            // with no peers, is dropped rather than sent later.
            s_broadcastPending = false;
            var json = s_localJson;
            var znet = ZNet.instance;
            if (s_rpc == null || znet == null || !znet.IsServer() || znet.m_peers.Count == 0 || string.IsNullOrEmpty(json))
            {
                return;
            }
            s_rpc.SendPackage(znet.m_peers, CreatePackage(json));
        }

        /// <summary>
        /// Switches back to the local items after a disconnect, so another world is not managed with the
        /// server's files.
        /// </summary>
        public static void UseLocalItems()
        {
            if (!s_usingServerItems)
            {
                return;
            }
            // The flag is cleared first, so later local reloads apply directly even if the
            // re-parse below fails.
            s_usingServerItems = false;
            var json = s_localJson;
            if (string.IsNullOrEmpty(json))
            {
                return;
            }
            try
            {
                List<Conversion> items = ParseItems(json, out HashSet<string> herbs);
                Apply(items, herbs, FileName);
            }
            catch (Exception e)
            {
                Jotunn.Logger.LogError($"[CoreWoodExtras] Failed to load SeedBedItems.json: {e.Message}");
            }
        }

        private static IEnumerator OnServerReceive(long sender, ZPackage package)
        {
            // The server ignores packages it receives. Only the client side applies a list.
            yield break;
        }

        private static IEnumerator OnClientReceive(long sender, ZPackage package)
        {
            try
            {
                List<Conversion> items = ParseItems(package.ReadString(), out HashSet<string> herbs);
                // This is set only after a successful parse. A broken package leaves the current
                // items and this flag as they were.
                s_usingServerItems = true;
                Apply(items, herbs, "the server");
            }
            catch (Exception e)
            {
                Jotunn.Logger.LogError($"[CoreWoodExtras] Failed to load the server's seed bed items: {e.Message}");
            }
            yield break;
        }

        private static List<Conversion> ParseItems(string json, out HashSet<string> herbs)
        {
            var items = new List<Conversion>();
            var root = MiniJson.Parse(json) as Dictionary<string, object>;
            if (root == null)
            {
                throw new FormatException("the top level must be a JSON object");
            }
            // A missing or non-array "conversions" rejects the whole file. A missing "herbs" does
            // not.
            if (!root.TryGetValue("conversions", out var conversionsValue) || !(conversionsValue is List<object> conversions))
            {
                throw new FormatException("there is no 'conversions' array");
            }

            herbs = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            // An empty "herbs" array gives an empty herb set. Only a missing or non-array value
            // falls back to the defaults.
            if (root.TryGetValue("herbs", out var herbsValue) && herbsValue is List<object> herbsList)
            {
                foreach (var entry in herbsList)
                {
                    if (entry is string name && !string.IsNullOrWhiteSpace(name))
                    {
                        // Names are trimmed and compared ignoring case, so " $BH_Lavender "
                        // matches "$bh_lavender".
                        herbs.Add(name.Trim());
                    }
                }
            }
            else
            {
                herbs.UnionWith(DefaultHerbs);
            }

            foreach (var value in conversions)
            {
                // Non-object entries, and entries without both names, are skipped rather than
                // failing the file.
                if (!(value is Dictionary<string, object> entry))
                {
                    continue;
                }
                var from = MiniJson.GetString(entry, "from", "");
                var to = MiniJson.GetString(entry, "to", "");
                if (string.IsNullOrEmpty(from) || string.IsNullOrEmpty(to))
                {
                    continue;
                }
                // Counts below 1 are raised to 1, so 0 or -3 becomes 1. Missing counts take 5 and
                // 15.
                items.Add(new Conversion
                {
                    from = from,
                    to = to,
                    seedAmount = Math.Max(1, MiniJson.GetInt(entry, "seedAmount", 5)),
                    producedItems = Math.Max(1, MiniJson.GetInt(entry, "producedItems", 15)),
                });
            }
            return items;
        }

        private static string DefaultFileContents()
        {
            // Each pair is from, to. Some pairs run both ways, such as Carrot to CarrotSeeds and
            // back.
            var conversions = new string[][]
            {
                new string[] { "Barley", "Barley" },
                new string[] { "CarrotSeeds", "Carrot" },
                new string[] { "Dandelion", "Dandelion" },
                new string[] { "Fiddleheadfern", "Fiddleheadfern" },
                new string[] { "Flax", "Flax" },
                new string[] { "Mushroom", "Mushroom" },
                new string[] { "MushroomMagecap", "MushroomMagecap" },
                new string[] { "MushroomYellow", "MushroomYellow" },
                new string[] { "MushroomJotunPuffs", "MushroomJotunPuffs" },
                new string[] { "OnionSeeds", "Onion" },
                new string[] { "Carrot", "CarrotSeeds" },
                new string[] { "Onion", "OnionSeeds" },
                new string[] { "Turnip", "TurnipSeeds" },
                new string[] { "MushroomSmokePuff", "MushroomSmokePuff" },
                new string[] { "Thistle", "Thistle" },
                new string[] { "TurnipSeeds", "Turnip" },
                new string[] { "Blueberries", "Blueberries" },
                new string[] { "Cloudberry", "Cloudberry" },
                new string[] { "Raspberry", "Raspberry" },
                new string[] { "Vineberry", "Vineberry" },
            };
            var sb = new StringBuilder();
            sb.AppendLine("{");
            sb.AppendLine("  \"herbs\": [");
            for (int i = 0; i < DefaultHerbs.Length; i++)
            {
                // Every entry except the last gets a trailing comma, which keeps the written JSON
                // valid.
                sb.Append("    \"").Append(DefaultHerbs[i]).AppendLine(i < DefaultHerbs.Length - 1 ? "\"," : "\"");
            }
            sb.AppendLine("  ],");
            sb.AppendLine("  \"conversions\": [");
            for (int i = 0; i < conversions.Length; i++)
            {
                sb.Append("    { \"from\": \"").Append(conversions[i][0])
                    .Append("\", \"to\": \"").Append(conversions[i][1])
                    .Append("\", \"seedAmount\": 5, \"producedItems\": 15 }")
                    .AppendLine(i < conversions.Length - 1 ? "," : "");
            }
            sb.AppendLine("  ]");
            sb.AppendLine("}");
            return sb.ToString();
        }
    }
}
