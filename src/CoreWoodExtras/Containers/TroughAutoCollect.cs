/*
 * Every two seconds, pulls loose item drops within the configured range into a restricted
 * container, taking only the prefab names its restriction allows. CollectNearbyItems scans the
 * item physics layer and skips drops it does not own, asking for their ownership so a later pass
 * can take them. It hands each ownable, pickable drop to CollectItem. CollectItem stores a clone
 * through StoreInTrough, saves the container, then destroys the drop or shrinks its stack by the
 * amount actually stored.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CoreWoodExtras.Containers;

public class TroughAutoCollect : MonoBehaviour
{
    private const float CheckInterval = 2f;

    private Container m_container;

    private void Awake()
    {
        m_container = GetComponent<Container>();
        if (m_container == null)
        {
            Jotunn.Logger.LogWarning($"TroughAutoCollect on '{gameObject.name}' could not find a Container component.");
            return;
        }

        // The repeating scan is scheduled only when a Container exists, and its first run comes
        // after one interval.
        InvokeRepeating("CollectNearbyItems", CheckInterval, CheckInterval);
    }

    private void CollectNearbyItems()
    {
        if (!MainConfig.TroughAutoCollectEnabled.Value)
        {
            return;
        }

        // Only the owner of the container's network object moves items, and never while the
        // container is in use.
        if (m_container == null || m_container.m_nview == null || !m_container.m_nview.IsValid() ||
            !m_container.IsOwner() || UtilityMethods.IsInUse(m_container))
        {
            return;
        }

        // Containers with no restriction entry are left alone; the out set holds the prefab names
        // that may be collected.
        if (!RestrictContainers.IsRestrictedContainer(m_container.m_name, out HashSet<string> allowedItemNames))
        {
            return;
        }

        float range = MainConfig.ContainerRange.Value;
        int mask = LayerMask.GetMask("item");
        Collider[] colliders = Physics.OverlapSphere(transform.position, range, mask);

        // Several colliders can belong to one drop, so the set makes each drop be handled at most
        // once per pass.
        HashSet<ItemDrop> attemptedDrops = new HashSet<ItemDrop>();

        foreach (Collider collider in colliders)
        {
            ItemDrop itemDrop = collider.GetComponentInParent<ItemDrop>();
            if (itemDrop == null || !attemptedDrops.Add(itemDrop))
            {
                continue;
            }

            if (itemDrop.m_nview == null || !itemDrop.m_nview.IsValid())
            {
                continue;
            }

            string prefabName = InventoryHelper.PrefabName(itemDrop.m_itemData);
            if (!allowedItemNames.Contains(prefabName))
            {
                continue;
            }

            // A drop this client does not own gets an ownership request and is retried on a later
            // pass.
            if (!itemDrop.m_nview.IsOwner())
            {
                itemDrop.RequestOwn();
                continue;
            }

            if (itemDrop.CanPickup(true))
            {
                CollectItem(itemDrop);
            }
        }
    }

    private void CollectItem(ItemDrop itemDrop)
    {
        int amountStored = StoreInTrough(itemDrop.m_itemData);
        if (amountStored <= 0)
        {
            return;
        }

        m_container.Save();

        // Example: with a stack of 10, storing 6 leaves 4 on the ground, while storing 10 removes
        // the drop.
        if (amountStored >= itemDrop.m_itemData.m_stack)
        {
            ZNetScene.instance.Destroy(itemDrop.gameObject);
        }
        else
        {
            itemDrop.m_itemData.m_stack -= amountStored;
            itemDrop.Save();
        }
    }

    private int StoreInTrough(ItemDrop.ItemData item)
    {
        Inventory inventory = m_container.GetInventory();
        string itemName = item.m_shared.m_name;
        int before = inventory.CountItems(itemName);

        ItemDrop.ItemData clone = item.Clone();
        // With no empty slot, the clone is cut to the free room in existing stacks; for example,
        // 20 dropped with 5 free stores 5.
        if (!inventory.HaveEmptySlot())
        {
            int freeStack = inventory.FindFreeStackSpace(itemName, clone.m_worldLevel);
            if (freeStack <= 0)
            {
                return 0;
            }

            clone.m_stack = Mathf.Min(clone.m_stack, freeStack);
        }

        if (!inventory.AddItem(clone))
        {
            return 0;
        }

        // The change in count gives what was actually added, which CollectItem subtracts from the
        // drop.
        return inventory.CountItems(itemName) - before;
    }
}
