/*
 * Runs the storage chest's inventory over the slots already placed under it, not ones built by the
 * layout. CreateLayout adds them to the base Inventory's allSlots and empty count, then fills them
 * from GameSparksManager's stored items when TEST.instance.GamesparksLive is set. SaveInventory
 * sends them back through the same Inventory_Script helpers.
 */
using UnityEngine;

public class _storageScript : Inventory
{
    public static _storageScript Instance;
    Slot[] _storageSlots;

    void Awake()
    {
        Instance = this;
        _storageSlots = GetComponentsInChildren<Slot>();
    }

    public override void CreateLayout()
    {
        base.CreateLayout();
        foreach (Slot SLOT in _storageSlots) { allSlots.Add(SLOT.gameObject); }
        // Every slot counts as empty at this point, before LoadInventory puts any items in.
        EmptySlots = _storageSlots.Length;
        if (TEST.instance.GamesparksLive)
        {
            LoadInventory();
        }
    }

    public override void SaveInventory()
    {
        if (TEST.instance.GamesparksLive)
        {
            GameSparksManager.instance._saveStorage(Inventory_Script._saveSlots(_storageSlots));
        }
    }

    public override void LoadInventory()
    {
        Inventory_Script._loadSlots(_storageSlots, GameSparksManager.instance._storageItems);
    }
}
