/*
 * Runs a networked seed bed piece: a player spends a fixed number of seed items, and the bed
 * stores the seed prefab name and a start time in its network object data. Once the configured
 * duration has passed, the bed counts as ready and can be harvested for produce. Planting and
 * harvesting are requested through RPCs, but only the owner applies them, and the owner refunds
 * seeds it cannot accept. On harvest the owner may replant in place. It writes the produce to
 * pending fields and spawns it after a delay, optionally filling nearby chests first. Timers keep
 * the visuals synced, auto-harvest ready beds and replant from chests.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BepInEx.Configuration;
using CoreWoodExtras.Containers;
using Jotunn.Configs;
using Jotunn.Extensions;
using Jotunn.Managers;
using UnityEngine;

namespace CoreWoodExtras
{
    /// <summary>
    /// Implements the hover and interact interfaces, so the game sends hover text, the use key and
    /// item use on this piece here.
    /// </summary>
    internal class SeedBed : MonoBehaviour, Hoverable, Interactable
    {
        /// <summary>
        /// Add and Harvest go from the interacting client to the owner. Refund and Harvested go
        /// back to that sender. Effect is broadcast to every peer.
        /// </summary>
        private const string RpcAdd = "RPC_MM_SeedBed_Add";
        private const string RpcHarvest = "RPC_MM_SeedBed_Harvest";
        private const string RpcRefund = "RPC_MM_SeedBed_Refund";
        private const string RpcEffect = "RPC_MM_SeedBed_Effect";
        private const string RpcHarvested = "RPC_MM_SeedBed_Harvested";

        /// <summary>
        /// Effect ids sent through the effect RPC. Any value other than 1 or 2 plays the add
        /// effects.
        /// </summary>
        private const int EffectAdd = 0;
        private const int EffectHarvest = 1;
        private const int EffectSpawn = 2;

        /// <summary>
        /// Never stored, always derived: Empty when the content string is empty, Ready when the
        /// elapsed time reaches the configured duration, otherwise Germinating.
        /// </summary>
        private enum Status { Empty, Germinating, Ready }

        /// <summary>
        /// Picks which set of slot children receives the plant copies; GetLayout chooses it from
        /// the plant prefab name.
        /// </summary>
        private enum Layout { Grid5x5, Grid3x1, Vine }

        /// <summary>
        /// One resolved rule: planting consumes SeedAmount of From, and harvesting yields
        /// ProducedItems of To. Built from the string entries in SeedBedConversions.
        /// </summary>
        private class Conversion
        {
            public ItemDrop From;
            public ItemDrop To;
            public int SeedAmount;
            public int ProducedItems;
        }

        private const string FallbackName = "$piece_mm_corewood_seedbed";
        /// <summary>
        /// ReplantRetrySeconds is the wait after no chest held enough seeds. ClaimAttempts is the
        /// number of ownership tries per chest while storing produce.
        /// </summary>
        private const float ReplantRetrySeconds = 5f;
        private const int ClaimAttempts = 5;

        /// <summary>
        /// ZDO keys. Content is the seed prefab name being grown. Start is network-time ticks at
        /// planting, where zero means none. Last is the seed name to replant from chests. The three
        /// pending keys hold produce waiting to spawn, so a later owner can still spawn it.
        /// </summary>
        private static readonly int s_content = "mm_seedbed_content".GetStableHashCode();
        private static readonly int s_startTime = "mm_seedbed_start".GetStableHashCode();
        private static readonly int s_lastContent = "mm_seedbed_last".GetStableHashCode();
        private static readonly int s_pendingItem = "mm_seedbed_pending_item".GetStableHashCode();
        private static readonly int s_pendingAmount = "mm_seedbed_pending_amount".GetStableHashCode();
        private static readonly int s_pendingStore = "mm_seedbed_pending_store".GetStableHashCode();
        /// <summary>
        /// Tint written to the _Color of the first material on each sapling copy.
        /// </summary>
        private static readonly Color SaplingColor = new(0f, 1f, 0.45f);

        /// <summary>
        /// Cache of resolved conversions. It is rebuilt when the definition version, the ObjectDB
        /// instance or its item count changes; the -1 values force a build on first use.
        /// </summary>
        private static List<Conversion> s_conversions = new();
        private static int s_conversionsVersion = -1;
        private static int s_conversionsItemCount = -1;
        private static ObjectDB s_conversionsDb;

        /// <summary>
        /// Skill ids are the absolute value of the name's stable hash. RaiseSkill skips them unless
        /// the player's skill set has a definition for that id.
        /// </summary>
        private static readonly Skills.SkillType FarmingSkill = (Skills.SkillType)Mathf.Abs("Farming".GetStableHashCode());
        private static readonly Skills.SkillType HerbalistSkill = (Skills.SkillType)Mathf.Abs("Herbalist".GetStableHashCode());

        /// <summary>
        /// Guards every ZDO access; false when the view is missing or no longer has a ZDO.
        /// </summary>
        private bool IsValid => m_nview != null && m_nview.IsValid();

        private string DisplayName => m_piece != null ? m_piece.m_name : FallbackName;

        /// <summary>
        /// Set on the prefab. The hover offset is returned by GetHoverOffset, and the effect lists
        /// are played by RPC_Effect.
        /// </summary>
        public float m_hoverOffset;
        public EffectList m_addEffects = new();
        public EffectList m_harvestEffects = new();
        public EffectList m_spawnEffects = new();

        private ZNetView m_nview;
        private Piece m_piece;
        /// <summary>
        /// Sapling and grown are the stage roots that SyncVisuals toggles. The per-layout
        /// transforms hold slot children that receive plant copies. The deco transforms are shown
        /// only for the vine layout.
        /// </summary>
        private Transform m_sapling;
        private Transform m_grown;
        private Transform m_sapling5x5;
        private Transform m_grown5x5;
        private Transform m_sapling3x1;
        private Transform m_grown3x1;
        private Transform m_saplingVine;
        private Transform m_grownVine;
        private Transform m_saplingDeco;
        private Transform m_grownDeco;
        private Transform m_spawnPoint;

        /// <summary>
        /// m_visuals owns every instantiated plant copy. m_tintedMaterials maps each original
        /// shared material to a single tinted copy, so renderers sharing a material share the tint.
        /// ClearVisuals destroys both.
        /// </summary>
        private readonly List<GameObject> m_visuals = new();
        [NonSerialized] private readonly Dictionary<Material, Material> m_tintedMaterials = new();
        /// <summary>
        /// The content and definitions version the current copies were built for; a mismatch with
        /// either triggers a rebuild. m_unknownContentWarned stores the last unknown content
        /// logged, so each distinct value is warned about once.
        /// </summary>
        private string m_visualContent = "";
        private int m_visualVersion = -1;
        private string m_unknownContentWarned = "";

        /// <summary>
        /// m_nextReplantCheck is a Time.time value; before it, ReplantFromContainers does nothing.
        /// m_spawning is true while a SpawnProduce coroutine runs.
        /// </summary>
        private float m_nextReplantCheck;
        private bool m_spawning;

        /// <summary>
        /// Child lookup runs even without a valid view. RPCs, the destroy hook and the timers are
        /// set up only when the view is valid.
        /// </summary>
        private void Awake()
        {
            m_nview = GetComponent<ZNetView>();
            m_piece = GetComponent<Piece>();
            FindChildren();

            if (!IsValid)
            {
                return;
            }

            m_nview.Register<string, int>(RpcAdd, RPC_Add);
            m_nview.Register(RpcHarvest, RPC_Harvest);
            m_nview.Register<string, int>(RpcRefund, RPC_Refund);
            m_nview.Register<int>(RpcEffect, RPC_Effect);
            m_nview.Register<string>(RpcHarvested, RPC_Harvested);

            // Hooked so that pending produce and the bed's content are dropped when the piece is
            // broken.
            var wearNTear = GetComponent<WearNTear>();
            if (wearNTear != null)
            {
                wearNTear.m_onDestroyed += OnDestroyed;
            }

            // Called once right away so the correct stage shows before the first 0.5 s tick.
            SyncVisuals();
            InvokeRepeating(nameof(SyncVisuals), 0.5f, 0.5f);
            // All three timers run on every peer; AutoHarvest and ReplantFromContainers act only
            // while this peer owns the view.
            InvokeRepeating(nameof(AutoHarvest), 1f, 1f);
            InvokeRepeating(nameof(ReplantFromContainers), 1f, 1f);
        }

        private void FindChildren()
        {
            // The per-layout slots are searched under the stage roots, so a missing root leaves
            // them null, and Place then skips them.
            m_sapling = FindByName(transform, "_sapling");
            m_grown = FindByName(transform, "_grown");
            m_sapling5x5 = FindByName(m_sapling, "_sapling5x5");
            m_sapling3x1 = FindByName(m_sapling, "_sapling3x1");
            m_saplingVine = FindByName(m_sapling, "_saplingvine");
            m_saplingDeco = FindByName(m_sapling, "deco");
            m_grown5x5 = FindByName(m_grown, "_grown5x5");
            m_grown3x1 = FindByName(m_grown, "_grown3x1");
            m_grownVine = FindByName(m_grown, "_grownvine");
            m_grownDeco = FindByName(m_grown, "deco");
            m_spawnPoint = FindByName(transform, "spawnpoint");

            if (m_sapling == null || m_grown == null)
            {
                Jotunn.Logger.LogWarning($"[CoreWoodExtras] SeedBed on '{gameObject.name}' is missing its '_sapling' or '_grown' child, no plants will be shown.");
            }

            // Any Switch on these two children is destroyed, so those children no longer carry
            // their own use handler.
            DestroySwitch(FindByName(transform, "add_seeds"));
            DestroySwitch(FindByName(transform, "collect_produce"));
        }

        private static Transform FindByName(Transform root, string name)
        {
            // Null root yields null instead of searching, which lets lookups chain under optional
            // roots.
            return root == null ? null : Utils.FindChild(root, name);
        }

        private static void DestroySwitch(Transform child)
        {
            var switchComponent = child != null ? child.GetComponent<Switch>() : null;
            if (switchComponent != null)
            {
                Destroy(switchComponent);
            }
        }

        private static List<Conversion> GetConversions()
        {
            // Without an ObjectDB, returns the last cached list, which is empty before the first
            // build.
            var db = ObjectDB.instance;
            if (db == null)
            {
                return s_conversions;
            }

            // The item count is part of the key because a skipped entry can resolve once more
            // items are registered.
            if (s_conversionsVersion != SeedBedConversions.Version || s_conversionsDb != db || s_conversionsItemCount != db.m_items.Count)
            {
                s_conversionsVersion = SeedBedConversions.Version;
                s_conversionsDb = db;
                s_conversionsItemCount = db.m_items.Count;

                var result = new List<Conversion>();
                foreach (var defined in SeedBedConversions.Items)
                {
                    var from = GetItemDrop(db, defined.from);
                    var to = GetItemDrop(db, defined.to);
                    // Entries naming an unknown prefab are logged and left out, so the list can be
                    // shorter than the definitions.
                    if (from == null || to == null)
                    {
                        Jotunn.Logger.LogWarning($"[CoreWoodExtras] Seed bed conversion '{defined.from}' -> '{defined.to}' skipped, unknown item.");
                        continue;
                    }

                    result.Add(new Conversion
                    {
                        From = from,
                        To = to,
                        SeedAmount = defined.seedAmount,
                        ProducedItems = defined.producedItems
                    });
                }

                s_conversions = result;
            }
            return s_conversions;
        }

        private static ItemDrop GetItemDrop(ObjectDB db, string prefabName)
        {
            var prefab = db.GetItemPrefab(prefabName);
            return prefab == null ? null : prefab.GetComponent<ItemDrop>();
        }

        private static Conversion FindConversion(string prefabName)
        {
            // Matches on the seed prefab name, and the first match wins. Empty or unknown names
            // give null. Every lookup is a linear scan.
            return GetConversions().Find(conversion => conversion.From.gameObject.name == prefabName);
        }

        private static bool HasSeeds(Inventory inventory, Conversion conversion)
        {
            // Counts by the shared item name rather than the prefab name, so any items sharing
            // that name pay for planting.
            return inventory.CountItems(conversion.From.m_itemData.m_shared.m_name) >= conversion.SeedAmount;
        }

        private static bool FindPlantableSeed(Inventory inventory, out Conversion conversion)
        {
            // Returns the first conversion, in definition order, that the inventory can pay for.
            // With several seed kinds carried, list order decides what gets planted.
            foreach (var candidate in GetConversions())
            {
                if (HasSeeds(inventory, candidate))
                {
                    conversion = candidate;
                    return true;
                }
            }

            conversion = null;
            return false;
        }

        private string GetContent()
        {
            return m_nview.GetZDO().GetString(s_content);
        }

        private double GetElapsedSeconds()
        {
            // Zero ticks means no start time has been stored.
            var startTicks = m_nview.GetZDO().GetLong(s_startTime);
            if (startTicks == 0)
            {
                // With -1 returned, a non-empty bed stays Germinating for any non-negative
                // duration.
                return -1;
            }
            return (ZNet.instance.GetTime() - new DateTime(startTicks)).TotalSeconds;
        }

        private Status GetStatus()
        {
            if (string.IsNullOrEmpty(GetContent()))
            {
                return Status.Empty;
            }
            // Recomputed on each call from the ZDO and the config, so changing the duration
            // reclassifies beds immediately.
            return GetElapsedSeconds() >= MainConfig.SeedBedGerminationDuration.Value ? Status.Ready : Status.Germinating;
        }

        public string GetHoverName()
        {
            return DisplayName;
        }

        public string GetHoverText()
        {
            if (!IsValid)
            {
                return "";
            }
            // Checks access without the flash effect; a player without access sees only the name
            // and a no-access line.
            if (!PrivateArea.CheckAccess(transform.position, 0f, false))
            {
                return Localization.instance.Localize(DisplayName + "\n$text_no_access_mm");
            }

            switch (GetStatus())
            {
                case Status.Germinating:
                    // Each branch is a localization template; the produce name token inside is
                    // localized in the same call.
                    return Localization.instance.Localize($"{DisplayName} <color=orange><b>{GetTimeLeft()}</b></color>\n( {GetHarvestName()}, $text_seedbed_germinating_mm )");
                case Status.Ready:
                    return Localization.instance.Localize($"{DisplayName}\n( {GetHarvestName()}, $text_seedbed_ready_mm )\n[<color=yellow><b>$KEY_Use</b></color>] $text_seedbed_harvest_mm");
                default:
                    return Localization.instance.Localize($"{DisplayName} ( $text_seedbed_empty_mm )\n[<color=yellow><b>$KEY_Use</b></color>] $text_seedbed_add_mm");
            }
        }

        private string GetHarvestName()
        {
            // Returns the produce's shared name token, or empty when the content is not among the
            // local conversions.
            var conversion = FindConversion(GetContent());
            return conversion == null ? "" : conversion.To.m_itemData.m_shared.m_name;
        }

        private string GetTimeLeft()
        {
            // Example: duration 600 and elapsed 75.2 give ceil(524.8) = 525, shown as "(08:45)".
            // Minutes are not capped, so 3700 s shows "(61:40)". Negative remainders clamp to
            // zero.
            var seconds = Mathf.Max(0, Mathf.CeilToInt((float)(MainConfig.SeedBedGerminationDuration.Value - GetElapsedSeconds())));
            return $"({seconds / 60:00}:{seconds % 60:00})";
        }

        public bool Interact(Humanoid user, bool hold, bool alt)
        {
            // Held presses are ignored so holding the key does not repeat. This access check
            // flashes the ward on failure.
            if (hold || !IsValid || !PrivateArea.CheckAccess(transform.position, 0f, true))
            {
                return false;
            }

            switch (GetStatus())
            {
                case Status.Empty:
                    // Empty bed: plant the first seed the player can pay for. Ready: ask the owner
                    // to harvest. Germinating: nothing happens.
                    if (!FindPlantableSeed(user.GetInventory(), out var conversion))
                    {
                        user.Message(MessageHud.MessageType.Center, "$text_seedbed_no_seeds_mm");
                        return false;
                    }
                    return Plant(user, conversion);
                case Status.Ready:
                    // Returns true before the owner has acted. Skills come back through the
                    // Harvested RPC, and only when the harvest succeeds.
                    m_nview.InvokeRPC(RpcHarvest);
                    return true;
                default:
                    return false;
            }
        }

        private static void RaiseHarvestSkills(Humanoid user, Conversion harvested)
        {
            // Farming is always raised. Herbalist is raised only when IsHerb accepts the produce.
            // A null conversion, for a seed the local config does not know, raises only farming.
            RaiseSkill(user, FarmingSkill, MainConfig.SeedBedFarmingExp.Value);
            if (harvested != null && SeedBedConversions.IsHerb(harvested.To.gameObject.name, harvested.To.m_itemData.m_shared.m_name))
            {
                RaiseSkill(user, HerbalistSkill, MainConfig.SeedBedHerbalistExp.Value);
            }
        }

        private static void RaiseSkill(Humanoid user, Skills.SkillType skill, float amount)
        {
            var skills = user.GetSkills();
            if (skills == null || skills.GetSkillDef(skill) == null)
            {
                return;
            }
            user.RaiseSkill(skill, amount);
        }

        public bool UseItem(Humanoid user, ItemDrop.ItemData item)
        {
            // Using a particular item considers only that item's conversion, whereas Interact
            // picks the first affordable one.
            if (!IsValid || item == null || item.m_dropPrefab == null || !PrivateArea.CheckAccess(transform.position, 0f, true))
            {
                return false;
            }

            var conversion = FindConversion(item.m_dropPrefab.name);
            if (conversion == null)
            {
                return false;
            }

            if (!HasSeeds(user.GetInventory(), conversion))
            {
                user.Message(MessageHud.MessageType.Center, "$text_seedbed_no_seeds_mm");
                return false;
            }

            return Plant(user, conversion);
        }

        public float GetHoverOffset()
        {
            return m_hoverOffset;
        }

        private bool Plant(Humanoid user, Conversion conversion)
        {
            var inventory = user.GetInventory();
            // Rechecks the status and the seed count here, since Interact and UseItem read them at
            // different moments.
            if (GetStatus() != Status.Empty || !HasSeeds(inventory, conversion))
            {
                return false;
            }

            // Seeds leave the player's inventory before the owner confirms; if the owner rejects,
            // RPC_Refund gives them back as a drop at the bed.
            inventory.RemoveItem(conversion.From.m_itemData.m_shared.m_name, conversion.SeedAmount);
            m_nview.InvokeRPC(RpcAdd, conversion.From.gameObject.name, conversion.SeedAmount);
            return true;
        }

        private void RPC_Add(long sender, string prefabName, int amount)
        {
            // Only the owner writes the ZDO; other peers ignore the request.
            if (!m_nview.IsOwner())
            {
                return;
            }

            var conversion = FindConversion(prefabName);
            // The full amount is refunded when the seed is unknown to the owner's conversions, the
            // bed is no longer empty (for instance after two near-simultaneous plants), or too few
            // seeds were sent.
            if (conversion == null || GetStatus() != Status.Empty || amount < conversion.SeedAmount)
            {
                m_nview.InvokeRPC(sender, RpcRefund, prefabName, amount);
                return;
            }
            // Surplus goes back to the sender: amount 5 with SeedAmount 3 refunds 2 and plants 3.
            if (amount > conversion.SeedAmount)
            {
                m_nview.InvokeRPC(sender, RpcRefund, prefabName, amount - conversion.SeedAmount);
            }

            StartGrowing(prefabName);
            PlayEffect(EffectAdd);
        }

        private void RPC_Effect(long sender, int effect)
        {
            // Runs on every peer. The spawn effect is created unrotated; the others use the bed's
            // rotation.
            var list = effect switch
            {
                EffectHarvest => m_harvestEffects,
                EffectSpawn => m_spawnEffects,
                _ => m_addEffects
            };
            list?.Create(transform.position, effect == EffectSpawn ? Quaternion.identity : transform.rotation, null, 1f);
        }
        private void PlayEffect(int effect)
        {
            m_nview.InvokeRPC(ZNetView.Everybody, RpcEffect, effect);
        }

        /// <summary>
        /// Runs on the planting client and spawns one drop at the spawn point with its stack set to
        /// the refunded amount. Unknown prefabs and non-positive amounts are ignored.
        /// </summary>
        private void RPC_Refund(long sender, string prefabName, int amount)
        {
            var prefab = ObjectDB.instance != null ? ObjectDB.instance.GetItemPrefab(prefabName) : null;
            if (prefab == null || amount <= 0)
            {
                return;
            }

            var spawned = Instantiate(prefab, GetSpawnPosition(), Quaternion.identity);
            ItemDrop.OnCreateNew(spawned, false);
            var spawnedDrop = spawned.GetComponent<ItemDrop>();
            if (spawnedDrop != null)
            {
                spawnedDrop.SetStack(amount);
            }
        }

        private void RPC_Harvest(long sender)
        {
            // On a non-owner, or when nothing is harvested, the sender gets no reply and so gains
            // no skill.
            var harvested = HarvestAsOwner(false);
            if (harvested != null)
            {
                // The seed prefab name is sent back so the requesting client can raise its own
                // player's skills.
                m_nview.InvokeRPC(sender, RpcHarvested, harvested.From.gameObject.name);
            }
        }

        private void RPC_Harvested(long sender, string prefabName)
        {
            // Raised for the local player of the peer that asked for the harvest, looked up in
            // that peer's own conversions.
            if (Player.m_localPlayer != null)
            {
                RaiseHarvestSkills(Player.m_localPlayer, FindConversion(prefabName));
            }
        }

        private void AutoHarvest()
        {
            // Runs before the config check, so produce left by a previous owner or an interrupted
            // coroutine still spawns even with auto-harvest off.
            ResumePendingProduce();

            if (!MainConfig.SeedBedAutoHarvest.Value)
            {
                return;
            }
            // Automatic harvests have no player, so no skills are raised; the store flag follows
            // the auto-store setting.
            HarvestAsOwner(MainConfig.SeedBedAutoStore.Value);
        }

        /// <summary>
        /// Returns the harvested conversion or null. When CanReplant allows, SeedAmount of the
        /// produce is kept and the bed restarts; otherwise the bed is cleared and the seed name is
        /// remembered for chest replanting. Example: seed and produce are the same prefab,
        /// SeedAmount 2, ProducedItems 5, so the bed restarts and 3 become pending.
        /// </summary>
        private Conversion HarvestAsOwner(bool store)
        {
            if (!IsValid || !m_nview.IsOwner() || GetStatus() != Status.Ready)
            {
                return null;
            }

            var growing = GetContent();
            var conversion = FindConversion(growing);
            if (conversion == null)
            {
                // The bed stays Ready, so a peer whose conversions include this seed can still
                // harvest it.
                if (m_unknownContentWarned != growing)
                {
                    m_unknownContentWarned = growing;
                    Jotunn.Logger.LogWarning($"[CoreWoodExtras] Seed bed is growing '{growing}', which is not in your seed bed items, leaving it for a player who can harvest it.");
                }
                return null;
            }

            PlayEffect(EffectHarvest);

            int kept = CanReplant(conversion) ? conversion.SeedAmount : 0;
            if (kept > 0)
            {
                StartGrowing(growing);
                PlayEffect(EffectAdd);
            }
            else
            {
                ClearContent();
                if (MainConfig.SeedBedAutoReplant.Value)
                {
                    m_nview.GetZDO().Set(s_lastContent, growing);
                    // Reset so the next replant tick checks chests at once instead of waiting out
                    // an earlier retry delay.
                    m_nextReplantCheck = 0f;
                }
            }

            // Any produce still pending from an earlier harvest goes to the ground first, since
            // the writes below overwrite the pending fields.
            DropPendingProduce();
            var zdo = m_nview.GetZDO();
            zdo.Set(s_pendingItem, conversion.To.gameObject.name);
            zdo.Set(s_pendingAmount, conversion.ProducedItems - kept);
            // Pending produce is written to the ZDO before the delayed spawn, so
            // ResumePendingProduce or OnDestroyed can handle it if ownership changes or the piece
            // breaks in between.
            zdo.Set(s_pendingStore, store);

            StartSpawning();
            return conversion;
        }

        private void StartSpawning()
        {
            // The flag limits each component to one running SpawnProduce.
            if (!m_spawning)
            {
                m_spawning = true;
                StartCoroutine(SpawnProduce());
            }
        }

        private void ResumePendingProduce()
        {
            // Owner only, and only when an amount is pending and no coroutine is already running.
            if (IsValid && m_nview.IsOwner() && !m_spawning && m_nview.GetZDO().GetInt(s_pendingAmount) > 0)
            {
                StartSpawning();
            }
        }

        private bool GetPendingProduce(out ItemDrop item, out int amount, out bool store)
        {
            // All three outputs are always assigned. Returns false when the stored item prefab is
            // unknown or the amount is not positive.
            var zdo = m_nview.GetZDO();
            amount = zdo.GetInt(s_pendingAmount);
            store = zdo.GetBool(s_pendingStore);
            item = ObjectDB.instance != null ? GetItemDrop(ObjectDB.instance, zdo.GetString(s_pendingItem)) : null;
            return item != null && amount > 0;
        }

        private void ClearPendingProduce()
        {
            var zdo = m_nview.GetZDO();
            zdo.Set(s_pendingItem, "");
            zdo.Set(s_pendingAmount, 0);
            zdo.Set(s_pendingStore, false);
        }

        private void DropPendingProduce()
        {
            // Clears before spawning and ignores the store flag, so the drop happens immediately
            // on the ground.
            var pending = GetPendingProduce(out var item, out var amount, out _);
            ClearPendingProduce();
            if (pending)
            {
                SpawnDrops(item, amount);
            }
        }

        private void SpawnDrops(ItemDrop item, int amount)
        {
            // One world object per unit; an amount of zero or less spawns nothing.
            for (int i = 0; i < amount; i++)
            {
                ItemDrop.OnCreateNew(Instantiate(item.gameObject, GetSpawnPosition(), Quaternion.identity));
            }
        }

        private static bool CanReplant(Conversion conversion)
        {
            // Requires that the seed and produce are the same prefab and that more is produced
            // than consumed, so replanting always leaves a positive surplus. ProducedItems 3 with
            // SeedAmount 3 does not replant.
            return MainConfig.SeedBedAutoReplant.Value
                   && conversion != null
                   && conversion.From.gameObject.name == conversion.To.gameObject.name
                   && conversion.ProducedItems > conversion.SeedAmount;
        }

        private IEnumerator SpawnProduce()
        {
            // After the delay, the pending values are read again from the ZDO rather than from the
            // harvest call.
            yield return new WaitForSeconds(MainConfig.SeedBedHarvestDelay.Value);

            if (!IsValid || !m_nview.IsOwner() || !GetPendingProduce(out var item, out var amount, out var store))
            {
                if (IsValid && m_nview.IsOwner())
                {
                    ClearPendingProduce();
                }
                m_spawning = false;
                yield break;
            }

            PlayEffect(EffectSpawn);

            // Storing needs a peer with a local player; otherwise all produce drops at the bed.
            if (store && Player.m_localPlayer != null)
            {
                // Troughs come first, then nearer containers. Each container whose restrictions
                // allow the item is tried until nothing remains.
                foreach (var chest in GetNearbyContainers(true))
                {
                    if (amount <= 0)
                    {
                        break;
                    }
                    if (!CanHold(chest, item))
                    {
                        continue;
                    }

                    // Up to ClaimAttempts claims, 0.2 s apart. The loop is skipped when the chest
                    // is already owned or in use. The chest != null checks catch a chest destroyed
                    // during the wait.
                    for (int attempt = 0; attempt < ClaimAttempts && chest != null && !chest.IsOwner() && !UtilityMethods.IsInUse(chest); attempt++)
                    {
                        chest.m_nview.ClaimOwnership();
                        if (!chest.IsOwner())
                        {
                            yield return new WaitForSeconds(0.2f);
                        }
                    }
                    // The bed may lose ownership or be destroyed during the waits. The coroutine
                    // then stops without spawning and leaves the pending values in the ZDO.
                    if (!IsValid || !m_nview.IsOwner())
                    {
                        m_spawning = false;
                        yield break;
                    }

                    if (chest != null && chest.IsOwner() && !UtilityMethods.IsInUse(chest))
                    {
                        amount -= StoreInContainer(chest, item, amount);
                        // Written after each chest, so an interruption later does not spawn what
                        // was already stored.
                        m_nview.GetZDO().Set(s_pendingAmount, amount);
                    }
                }
            }

            if (IsValid && m_nview.IsOwner())
            {
                ClearPendingProduce();
                // Drops whatever the chests did not take; after a full store the amount is zero
                // and nothing spawns.
                SpawnDrops(item, amount);
            }
            m_spawning = false;
        }

        private static bool CanHold(Container chest, ItemDrop item)
        {
            // Unrestricted containers accept any item; restricted ones accept only prefab names on
            // their list.
            return !RestrictContainers.IsRestrictedContainer(chest.GetInventory().m_name, out var items) || items.Contains(item.gameObject.name);
        }

        /// <summary>
        /// Adds clones stack by stack, so 120 items with a max stack of 50 are tried as 50, 50 and
        /// 20. Without an empty slot, each clone is limited to the free space on matching stacks.
        /// Stops when space runs out or AddItem fails. The return value is the change in the
        /// inventory count, and the chest is saved only when that is positive.
        /// </summary>
        private static int StoreInContainer(Container chest, ItemDrop item, int amount)
        {
            var inventory = chest.GetInventory();
            var sharedName = item.m_itemData.m_shared.m_name;
            var maxStack = Mathf.Max(1, item.m_itemData.m_shared.m_maxStackSize);
            var before = inventory.CountItems(sharedName);

            int added = 0;
            while (added < amount)
            {
                var clone = item.m_itemData.Clone();
                clone.m_dropPrefab = item.gameObject;
                clone.m_stack = Mathf.Min(maxStack, amount - added);
                if (!inventory.HaveEmptySlot())
                {
                    var free = inventory.FindFreeStackSpace(sharedName, clone.m_worldLevel);
                    if (free <= 0)
                    {
                        break;
                    }
                    clone.m_stack = Mathf.Min(clone.m_stack, free);
                }
                if (!inventory.AddItem(clone))
                {
                    break;
                }
                added += maxStack;
            }

            var stored = inventory.CountItems(sharedName) - before;
            if (stored > 0)
            {
                chest.Save();
            }
            return stored;
        }

        private void StartGrowing(string prefabName)
        {
            var zdo = m_nview.GetZDO();
            // Sets the content, then the start time in network-time ticks, then clears the last
            // content so chest replanting stops.
            zdo.Set(s_content, prefabName);
            zdo.Set(s_startTime, ZNet.instance.GetTime().Ticks);
            zdo.Set(s_lastContent, "");
        }

        /// <summary>
        /// Owner only. It acts only after a harvest that could not replant in place left the last
        /// content set, and only on a peer with a local player.
        /// </summary>
        private void ReplantFromContainers()
        {
            if (!MainConfig.SeedBedAutoReplant.Value || !IsValid || !m_nview.IsOwner() || Time.time < m_nextReplantCheck)
            {
                return;
            }

            var lastContent = m_nview.GetZDO().GetString(s_lastContent);
            if (string.IsNullOrEmpty(lastContent) || Player.m_localPlayer == null || GetStatus() != Status.Empty)
            {
                return;
            }

            var conversion = FindConversion(lastContent);
            if (conversion == null)
            {
                return;
            }

            var sharedName = conversion.From.m_itemData.m_shared.m_name;
            // Troughs are excluded. The first container in the sorted list that holds enough seeds
            // is used, which is the nearest such container.
            var container = GetNearbyContainers(false).Find(chest => chest.GetInventory().CountItems(sharedName) >= conversion.SeedAmount);
            if (container == null)
            {
                m_nextReplantCheck = Time.time + ReplantRetrySeconds;
                return;
            }
            // Claims ownership and returns; the next one-second tick retries once the claim has
            // taken effect.
            if (!container.IsOwner())
            {
                container.m_nview.ClaimOwnership();
                return;
            }

            // Seeds are removed and the chest saved before the bed starts growing.
            container.GetInventory().RemoveItem(sharedName, conversion.SeedAmount);
            container.Save();
            StartGrowing(lastContent);
            PlayEffect(EffectAdd);
        }

        private List<Container> GetNearbyContainers(bool includeTroughs)
        {
            // Range is compared as squared distance against the squared config range.
            var range = MainConfig.SeedBedChestRange.Value;
            var creator = m_piece != null ? m_piece.GetCreator() : 0L;
            var result = new List<Container>();
            foreach (var candidate in UtilityMethods.RegisteredContainers)
            {
                if (candidate == null || candidate.m_nview == null || !candidate.m_nview.IsValid() || UtilityMethods.IsInUse(candidate))
                {
                    continue;
                }
                if ((candidate.transform.position - transform.position).sqrMagnitude > range * range || candidate.GetInventory() == null)
                {
                    continue;
                }
                if (!includeTroughs && UtilityMethods.IsTrough(candidate))
                {
                    continue;
                }
                // Access is checked for the piece creator's id, not the local player; grave
                // containers are left out.
                if (candidate.GetComponent<TombStone>() != null || !candidate.CheckAccess(creator))
                {
                    continue;
                }
                result.Add(candidate);
            }

            // Troughs sort before other containers, with nearer first inside each group.
            result.Sort((a, b) =>
            {
                var aTrough = UtilityMethods.IsTrough(a);
                if (aTrough != UtilityMethods.IsTrough(b))
                {
                    return aTrough ? -1 : 1;
                }
                var aDistance = (a.transform.position - transform.position).sqrMagnitude;
                return aDistance.CompareTo((b.transform.position - transform.position).sqrMagnitude);
            });
            return result;
        }

        private void ClearContent()
        {
            // Empty content and zero start give Empty status. The last content is left as is so
            // chest replanting can still use it.
            var zdo = m_nview.GetZDO();
            zdo.Set(s_content, "");
            zdo.Set(s_startTime, 0L);
        }

        private Vector3 GetSpawnPosition()
        {
            // 0.3 units above the spawnpoint child, or above the bed origin when that child is
            // missing.
            return (m_spawnPoint != null ? m_spawnPoint.position : transform.position) + Vector3.up * 0.3f;
        }

        private void OnDestroyed()
        {
            if (!IsValid || !m_nview.IsOwner())
            {
                return;
            }

            // Pending produce is dropped first. Then the bed's content comes out: the produce when
            // Ready, otherwise the seeds back.
            DropPendingProduce();

            var conversion = FindConversion(GetContent());
            if (conversion == null)
            {
                return;
            }

            var harvested = GetStatus() == Status.Ready;
            var item = harvested ? conversion.To : conversion.From;
            // Example: a germinating bed with SeedAmount 3 scatters 3 seed items within 0.3 units
            // of a point one unit above the bed, each with a random yaw.
            var amount = harvested ? conversion.ProducedItems : conversion.SeedAmount;
            for (int i = 0; i < amount; i++)
            {
                var position = transform.position + Vector3.up + UnityEngine.Random.insideUnitSphere * 0.3f;
                var rotation = Quaternion.Euler(0f, UnityEngine.Random.Range(0, 360), 0f);
                ItemDrop.OnCreateNew(Instantiate(item.gameObject, position, rotation));
            }
            ClearContent();
        }

        private void SyncVisuals()
        {
            // Runs on every peer each 0.5 s, so clients follow the owner's ZDO changes.
            if (!IsValid)
            {
                return;
            }

            var content = GetContent();
            // Copies are rebuilt only when the content or the definitions version changes.
            if (content != m_visualContent || m_visualVersion != SeedBedConversions.Version)
            {
                m_visualContent = content;
                m_visualVersion = SeedBedConversions.Version;
                ClearVisuals();
                if (!string.IsNullOrEmpty(content))
                {
                    BuildVisuals(content);
                }
            }

            // The stage roots are toggled on every tick, since Ready is reached by elapsed time
            // without any ZDO change.
            var status = string.IsNullOrEmpty(content) ? Status.Empty : GetStatus();
            SetActive(m_sapling, status == Status.Germinating);
            SetActive(m_grown, status == Status.Ready);
        }

        private static void SetActive(Transform target, bool active)
        {
            if (target != null && target.gameObject.activeSelf != active)
            {
                target.gameObject.SetActive(active);
            }
        }

        private void ClearVisuals()
        {
            foreach (var visual in m_visuals)
            {
                if (visual != null)
                {
                    Destroy(visual);
                }
            }
            m_visuals.Clear();

            // Tinted materials are instances made in MakeSapling and are destroyed along with the
            // copies.
            foreach (var material in m_tintedMaterials.Values)
            {
                Destroy(material);
            }
            m_tintedMaterials.Clear();
        }

        private void OnDestroy()
        {
            ClearVisuals();
        }

        private void BuildVisuals(string prefabName)
        {
            var conversion = FindConversion(prefabName);
            // Looks up the pickable plant by the produce's shared name, then by the seed's.
            // Without a match no copies are made, though the stage roots still toggle.
            var plant = conversion == null ? null : FindPlant(conversion.To.m_itemData.m_shared.m_name) ?? FindPlant(conversion.From.m_itemData.m_shared.m_name);
            if (plant == null)
            {
                return;
            }

            // Vine saplings are scaled to 0.4, keep their authored positions and show the deco;
            // grid layouts reset positions and hide the deco.
            switch (GetLayout(plant.name))
            {
                case Layout.Grid5x5:
                    Place(m_sapling5x5, plant, true, 1f, true);
                    Place(m_grown5x5, plant, false, 1f, true);
                    SetDeco(false);
                    break;
                case Layout.Grid3x1:
                    Place(m_sapling3x1, plant, true, 1f, true);
                    Place(m_grown3x1, plant, false, 1f, true);
                    SetDeco(false);
                    break;
                case Layout.Vine:
                    Place(m_saplingVine, plant, true, 0.4f, false);
                    Place(m_grownVine, plant, false, 1f, false);
                    SetDeco(true);
                    break;
            }
        }

        private void SetDeco(bool active)
        {
            if (m_saplingDeco != null)
            {
                m_saplingDeco.gameObject.SetActive(active);
            }
            if (m_grownDeco != null)
            {
                m_grownDeco.gameObject.SetActive(active);
            }
        }

        /// <summary>
        /// Copies every direct child of the plant prefab under each slot child of the container.
        /// For example, 3 slots and 2 mesh children give 6 copies. A null container is skipped.
        /// </summary>
        private void Place(Transform container, GameObject plant, bool sapling, float scale, bool resetPosition)
        {
            if (container == null)
            {
                return;
            }

            foreach (Transform spot in container)
            {
                foreach (Transform mesh in plant.transform)
                {
                    var copy = Instantiate(mesh.gameObject, spot);
                    if (resetPosition)
                    {
                        copy.transform.localPosition = Vector3.zero;
                    }
                    if (scale != 1f)
                    {
                        copy.transform.localScale = Vector3.one * scale;
                    }
                    if (sapling)
                    {
                        MakeSapling(copy);
                    }
                    m_visuals.Add(copy);
                }
            }
        }

        /// <summary>
        /// Strips lights, light helpers and particles from the sapling copy. It then swaps only the
        /// first material of each renderer that has _Color for a shared tinted copy; the other
        /// material slots are left untouched.
        /// </summary>
        private void MakeSapling(GameObject visual)
        {
            foreach (var lod in visual.GetComponentsInChildren<LightLod>(true))
            {
                Destroy(lod);
            }
            foreach (var flicker in visual.GetComponentsInChildren<LightFlicker>(true))
            {
                Destroy(flicker);
            }
            foreach (var light in visual.GetComponentsInChildren<Light>(true))
            {
                Destroy(light);
            }
            foreach (var particles in visual.GetComponentsInChildren<ParticleSystem>(true))
            {
                Destroy(particles);
            }

            foreach (var renderer in visual.GetComponentsInChildren<Renderer>(true))
            {
                var materials = renderer.sharedMaterials;
                if (materials.Length == 0 || materials[0] == null || !materials[0].HasProperty("_Color"))
                {
                    continue;
                }
                if (!m_tintedMaterials.TryGetValue(materials[0], out var tinted))
                {
                    tinted = new Material(materials[0]);
                    tinted.SetColor("_Color", SaplingColor);
                    m_tintedMaterials.Add(materials[0], tinted);
                }
                materials[0] = tinted;
                renderer.sharedMaterials = materials;
            }
        }

        private static Layout GetLayout(string plantName)
        {
            // Matching is case-insensitive, and order matters: "pickable_" and "cloudberrybush"
            // are checked before "bush", so a name such as "CloudberryBush" gets the 5x5 grid
            // rather than 3x1. Names matching nothing also get 5x5.
            var name = plantName.ToLower();
            if (name.Contains("pickable_"))
            {
                return Layout.Grid5x5;
            }
            if (name.Contains("cloudberrybush"))
            {
                return Layout.Grid5x5;
            }
            if (name.Contains("bush") || name.EndsWith("plant"))
            {
                return Layout.Grid3x1;
            }
            if (name.Contains("vineash"))
            {
                return Layout.Vine;
            }
            return Layout.Grid5x5;
        }

        /// <summary>
        /// Lookup from shared item name to pickable prefab, rebuilt whenever the ZNetScene instance
        /// changes.
        /// </summary>
        private static Dictionary<string, GameObject> s_plants;
        private static ZNetScene s_plantsScene;

        private static GameObject FindPlant(string sharedName)
        {
            var scene = ZNetScene.instance;
            if (scene == null)
            {
                return null;
            }
            if (s_plants == null || s_plantsScene != scene)
            {
                s_plants = BuildPlantLookup(scene);
                s_plantsScene = scene;
            }
            // Unknown names give null through TryGetValue's default.
            s_plants.TryGetValue(sharedName, out var plant);
            return plant;
        }

        private static Dictionary<string, GameObject> BuildPlantLookup(ZNetScene scene)
        {
            var lookup = new Dictionary<string, GameObject>();
            // Keeps only prefabs with a Pickable whose item prefab has an ItemDrop.
            foreach (var prefab in scene.m_prefabs)
            {
                var pickable = prefab != null ? prefab.GetComponent<Pickable>() : null;
                if (pickable == null || pickable.m_itemPrefab == null)
                {
                    continue;
                }
                var prefabName = prefab.name.ToLower();
                // Wild variants and dvergerthing prefabs are left out, so the lookup keeps the
                // remaining variants.
                if (prefabName.EndsWith("_wild") || prefabName.Contains("_wild_") || prefabName.Contains("dvergerthing"))
                {
                    continue;
                }
                var drop = pickable.m_itemPrefab.GetComponent<ItemDrop>();
                if (drop == null)
                {
                    continue;
                }
                var sharedName = drop.m_itemData.m_shared.m_name;
                // The first prefab per shared name wins, so scene prefab order decides between
                // duplicates.
                if (!lookup.ContainsKey(sharedName))
                {
                    lookup.Add(sharedName, prefab);
                }
            }
            return lookup;
        }
    }
}
