/*
 * Runs the player's main inventory. It finds its slots, saves and loads them as one text string
 * through GameSparksManager when TEST.instance.GamesparksLive is set, and counts items for the
 * station panels. CreateLayout registers the slots and then, online, loads _inventoryItems.
 * Loading rebuilds the quick-use bar through _actionsCheck. _saveSlots, _loadSlots and _findItem
 * are static and work on any slot array. The _countResources_* methods write countResource results
 * into a station script's lists and then call that script's refresh method; they reach each
 * station through its static instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class Inventory_Script : Inventory
{
    public static Inventory_Script Instance;
    public Slot[] inventorySlots;
    public string LoadItems;

    void Awake()
    {
        Instance = this;
        // Slots are taken in child order, and that order is the order of the entries in a save.
        inventorySlots = GetComponentsInChildren<Slot>();
    }

    public override void CreateLayout()
    {
        base.CreateLayout();
        foreach (Slot SLOT in inventorySlots) { allSlots.Add(SLOT.gameObject); }
        EmptySlots = inventorySlots.Length;
        // Offline, nothing is loaded and the slots stay as they are.
        if (TEST.instance.GamesparksLive)
        {
            LoadItems = GameSparksManager.instance._inventoryItems;
            LoadInventory();
        }
    }

    public override void SaveInventory()
    {
        if (TEST.instance.GamesparksLive)
        {
            GameSparksManager.instance._saveInventory(_saveSlots(inventorySlots));
        }
    }

    public override void LoadInventory()
    {
        _loadSlots(inventorySlots, LoadItems);
        _actionsCheck();
    }

    //one entry per slot, in slot order, joined by ';': empty, or "name,count", or for a pet card
    //"name,count,cardName,gameName,exp,strength,quickness,vitality,toughness,reflexes,rage,expertise,currentHp"
    public static string _saveSlots(Slot[] _slots)
    {
        // Example: slots holding Flint x3, nothing, and Oak Wood x2 save as "Flint,3;;Oak Wood,2".
        string[] _entries = new string[_slots.Length];
        for (int i = 0; i < _slots.Length; i++)
        {
            // An empty entry keeps its place, so every entry still lines up with its slot on load.
            if (_slots[i].IsEmpty) { _entries[i] = string.Empty; continue; }
            _entries[i] = _slots[i].CurrentItem.Item.ItemName + "," + _slots[i].Items.Count;
            _uniqueItem u = _slots[i].GetComponent<_uniqueItem>();
            if (u != null)
            {
                _entries[i] += "," + u._cardName + "," + u._gameName + "," + u._exp + "," + u._strength + "," + u._quickness + "," + u._vitality
                    + "," + u._toughness + "," + u._reflexes + "," + u._rage + "," + u._expertise + "," + u._currentHp;
            }
        }
        return string.Join(";", _entries);
    }

    public static void _loadSlots(Slot[] _slots, string _data)
    {
        // An empty string splits into one empty entry, so a new player's "" just clears every
        // slot.
        string[] _entries = _data.Split(';');
        for (int i = 0; i < _slots.Length; i++)
        {
            // Each slot is cleared before it is filled, so a load replaces the contents instead of
            // adding to them.
            if (!_slots[i].IsEmpty) { _slots[i].ClearSlot(); }
            // If there are fewer entries than slots, the rest stay empty; entries beyond the slot
            // count are ignored.
            if (i >= _entries.Length || _entries[i] == string.Empty) { continue; }
            string[] f = _entries[i].Split(',');
            // A throwaway holder carries one ItemScript. The same script is added count times and
            // the holder is destroyed afterwards.
            GameObject go = Instantiate(InventoryManager.Instance.itemObject);
            ItemScript item = go.AddComponent<ItemScript>();
            item.Item = _findItem(f[0]);
            // "Flint,3" adds the item three times.
            for (int n = int.Parse(f[1]); n > 0; n--) { _slots[i].AddItem(item); }
            Destroy(go);
            // Any entry longer than name and count is a pet card, read from fields 2 through 12 in
            // the order _saveSlots writes them.
            if (f.Length > 2)
            {
                _uniqueItem u = _slots[i].gameObject.AddComponent<_uniqueItem>();  //a fresh one: ClearSlot above destroys the old at the frame's end
                u._cardName = f[2]; u._gameName = f[3]; u._exp = int.Parse(f[4]);
                u._strength = int.Parse(f[5]); u._quickness = int.Parse(f[6]); u._vitality = int.Parse(f[7]); u._toughness = int.Parse(f[8]);
                u._reflexes = int.Parse(f[9]); u._rage = int.Parse(f[10]); u._expertise = int.Parse(f[11]); u._currentHp = int.Parse(f[12]);
            }
        }
    }

    public static Item _findItem(string _name)
    {
        ItemContainer c = InventoryManager.Instance.ItemContainer;
        // Lists are searched in this order and the first name match wins; no match returns null.
        foreach (List<Item> list in new List<Item>[] { c.Resources, c.Consumables, c.Others, c.Equipment, c.Weapons, c.Tools, c.GeneralTools,
            c.WeaponParts, c.ToolParts, c.GeneralToolParts, c.Pets })
        {
            Item item = list.Find(x => x.ItemName == _name);
            if (item != null) { return item; }
        }
        return null;
    }

    //quick-use bar: food, taming items and Herbs
    public void _actionsCheck()
    {
        _actionsScript.instance._clearActions();
        foreach (Slot SLOT in inventorySlots)
        {
            if (SLOT.IsEmpty) { continue; }
            string n = SLOT.CurrentItem.Item.ItemName;
            // An item counts as food only if its name contains some _foodName and either starts
            // with "Raw ", "Cooked " or "Wild ", or ends with " Bread".
            bool _food = _materialsList.instance._fooddata.Exists(x => n.Contains(x._foodName))
                && (n.StartsWith("Raw ") || n.StartsWith("Cooked ") || n.StartsWith("Wild ") || n.EndsWith(" Bread"));
            // Herbs, and any animal's taming item, also go on the bar.
            if (_food || n == "Herbs" || _spawningScript.instance._animals.Exists(x => x._tamingItem == n))
            {
                _actionsScript.instance._newAction(n, SLOT.CurrentItem.spriteNeutral, SLOT.Items.Count);
            }
        }
    }

    public void _countResources_Wood()
    {
        foreach (var w in _fireplaceScript.instance._woodamount) { w._woodNmb = countResource(w._woodName); }
        _fireplaceScript.instance._setWoodAmount();
    }

    public void _countResources_RawMeat()
    {
        foreach (var f in _fireplaceScript.instance._rawmeatamount) { f._foodAmount = countResource("Raw " + f._foodName + " Meat"); }
        _fireplaceScript.instance._setMeatAmount();
    }

    public void _countResources_RawFish()
    {
        foreach (var f in _fireplaceScript.instance._rawfishamount) { f._foodAmount = countResource("Raw " + f._foodName); }
        _fireplaceScript.instance._setFishAmount();
    }

    public void _countResources_Other()
    {
        foreach (var f in _fireplaceScript.instance._otherfoodamount)
        {
            // "Einkorn Wheat" counts "Einkorn Wheat Dough", while "Wild Potato" counts itself.
            f._foodAmount = countResource(f._foodName.Contains("Einkorn") || f._foodName.Contains("Barley") ? f._foodName + " Dough" : f._foodName);
        }
        _fireplaceScript.instance._setOtherAmount();
    }

    public void _countResources_WoodShelter()
    {
        foreach (var w in _shelterScript.instance._woodamount) { w._woodNmb = countResource(w._woodName); }
        _shelterScript.instance._setWoodAmount();
    }

    //the shelter and the tanning panel share this; the open one is filled
    public void _countResources_HideShelter()
    {
        // Shelter and tanning both call this method; tanning is filled while its CanvasGroup alpha
        // is above 0, and the shelter otherwise.
        if (_tanningScript.instance._canvasGroup.alpha > 0)
        {
            foreach (var h in _tanningScript.instance._hideamount) { h._hideNmb = countResource(h._hideName); }
            _tanningScript.instance._hasNeedle = countResource("Bone Needle") > 0;
            _tanningScript.instance._setHideAmount();
            return;
        }
        foreach (var h in _shelterScript.instance._hideamount) { h._hideNmb = countResource(h._hideName); }
        _shelterScript.instance._hasNeedle = countResource("Bone Needle") > 0;
        _shelterScript.instance._setHideAmount();
    }

    public void _countResources_WoodHut()
    {
        foreach (var w in _hutPanel.instance._woodamount) { w._woodNmb = countResource(w._woodName); }
        _hutPanel.instance._setWoodAmount();
    }

    public void _countResources_WoodHouse()
    {
        foreach (var w in _housePanel.instance._woodamount) { w._woodNmb = countResource(w._woodName); }
        _housePanel.instance._setWoodAmount();
    }

    //a burin of any stone, for the bone crafts
    public bool _hasBurin()
    {
        // Matches by substring, so a "Flint Burin" or any other "... Burin" counts.
        return System.Array.Exists(inventorySlots, s => !s.IsEmpty && s.CurrentItem.Item.ItemName.Contains("Burin"));
    }

    public void _countResources_Stone()
    {
        foreach (var r in _knapping.instance._resourcesamount) { r._resAmount = countResource(r._resName); }
        _knapping.instance._setResourcesStatus();
    }

    public void _countResources_Seeds()
    {
        foreach (var s in FarmingScript.instance._seedsamount) { s._seedsNmb = countResource(s._seedsName); }
        FarmingScript.instance._setSeedsAmount();
    }
}
