/*
 * Keeps a registry of live containers and uses it to let tamed animals eat from nearby troughs.
 * RegisterContainer adds a container once and attaches a ContainerRegistration that removes it
 * again on destroy. TryFeedAnimal narrows the registry to valid troughs within range and picks the
 * first one not in use that holds an item the animal consumes. FeedAnimal then removes one of that
 * item, fires the animal's consume callback with the feeding flag raised, plays effects and resets
 * the feeding timer. IsFeeding exposes that flag while the callback runs.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace CoreWoodExtras.Containers;

public class UtilityMethods
{
    internal static readonly HashSet<Container> RegisteredContainers = new HashSet<Container>();
    internal static readonly Dictionary<Character, float> LastFeedCheckTimes = new();
    private const string NameFilter = "mm_corewood_trough";

    private const string ConsumeTrigger = "consume";
    private static bool s_feeding;

    internal static void RegisterContainer(Container container)
    {
        // The component is added only when the set accepts the container, so repeat calls add no
        // extra components.
        if (VerifyValid(container) && RegisteredContainers.Add(container))
        {
            ContainerRegistration registration = container.gameObject.AddComponent<ContainerRegistration>();
            registration.Container = container;
        }
    }

    internal static void DeRegisterContainer(Container container)
    {
        if (container is not null)
        {
            RegisteredContainers.Remove(container);
        }
    }

    internal static bool VerifyValid(Container container)
    {
        return container != null;
    }

    internal static bool IsInUse(Container container)
    {
        if (container.IsInUse())
        {
            return true;
        }

        // Besides the local check, the in-use flag stored on the container's ZDO, which is shared
        // over the network, also counts.
        return container.m_nview != null &&
               container.m_nview.IsValid() &&
               container.m_nview.GetZDO().GetInt(ZDOVars.s_inUse, 0) == 1;
    }

    internal static bool IsTrough(Container container)
    {
        // Matches by object name prefix, so instance names that carry a suffix still match.
        return container.name.StartsWith(NameFilter);
    }

    internal static bool VerifyContainer(Container container)
    {
        // A creator id of zero excludes troughs with no recorded builder.
        return VerifyValid(container) &&
               IsTrough(container) &&
               container.GetInventory() != null &&
               container.m_nview.IsValid() &&
               container.m_nview.GetZDO().GetLong(ZDOVars.s_creator, 0) != 0;
    }

    internal static void TryFeedAnimal(MonsterAI animalAI, Tameable tamable, Character character)
    {
        foreach (Container container in GetNearbyContainers(character.transform.position, MainConfig.ContainerRange.Value))
        {
            if (IsInUse(container))
            {
                continue;
            }

            // The first container in registry order that holds food wins, and each call eats at
            // most one item.
            ItemDrop.ItemData foodItem = container.GetInventory()
                .GetAllItems()
                .FirstOrDefault(i => IsFoodForAnimal(i, animalAI));

            if (foodItem != null)
            {
                FeedAnimal(animalAI, tamable, character, container, foodItem);
                return;
            }
        }
    }

    private static List<Container> GetNearbyContainers(Vector3 position, float range)
    {
        return RegisteredContainers
            .Where(c => VerifyContainer(c) && Vector3.Distance(c.transform.position, position) <= range)
            .ToList();
    }

    private static bool IsFoodForAnimal(ItemDrop.ItemData item, MonsterAI animalAI)
    {
        if (animalAI == null || item == null || animalAI.m_consumeItems == null ||
            animalAI.m_consumeItems.Count == 0)
        {
            return false;
        }

        // Items match by shared name, not by prefab.
        return animalAI.m_consumeItems.Exists(ci => ci.m_itemData.m_shared.m_name == item.m_shared.m_name);
    }

    private static void FeedAnimal(MonsterAI animalAI, Tameable tamable, Character character, Container container,
        ItemDrop.ItemData item)
    {
        if (animalAI == null || tamable == null || character == null || container == null || item == null)
        {
            return;
        }

        if (IsInUse(container))
        {
            return;
        }

        // When this client is not the owner, it claims ownership and feeds nothing this call; a
        // later call can complete the feed.
        if (!container.IsOwner())
        {
            container.m_nview.ClaimOwnership();
            return;
        }

        if (container.GetInventory() != null)
        {
            container.GetInventory().RemoveItem(item.m_shared.m_name, 1, -1, true);
            container.Save();
        }

        s_feeding = true;
        try
        {
            // The consume callback receives null, and IsFeeding reads true only for the length of
            // this call.
            animalAI.m_onConsumedItem?.Invoke(null!);
        }
        finally
        {
            s_feeding = false;
        }

        (character as Humanoid)?.m_consumeItemEffects?.Create(character.transform.position, Quaternion.identity);
        animalAI.m_animator?.SetTrigger(ConsumeTrigger);

        if (tamable.m_nview.IsOwner())
        {
            tamable.ResetFeedingTimer();
        }
    }


    internal static bool IsFeeding => s_feeding;

    internal static void SafeRemoveFeedCheckTime(Character character)
    {
        if (character == null)
        {
            return;
        }

        if (LastFeedCheckTimes.ContainsKey(character))
        {
            LastFeedCheckTimes.Remove(character);
        }
    }
}
