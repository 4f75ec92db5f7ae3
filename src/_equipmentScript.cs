using UnityEngine;
using UnityEngine.UI;

public class _equipmentScript : Inventory
{
    public static _equipmentScript Instance;
    //1 main hand, 5 mining tool, 6 forestry tool, 10 scraper, 14 pet card
    public Slot[] _equipmentSlots;
    //the stat sheet, in the order of _setAll's arguments
    public Text[] _statTexts;
    //the card whose pet is out
    _uniqueItem _petCard;

    void Awake()
    {
        Instance = this;
        _equipmentSlots = GetComponentsInChildren<Slot>();
    }

    public override void CreateLayout()
    {
        base.CreateLayout();
        if (TEST.instance.GamesparksLive)
        {
            LoadInventory();
        }
    }

    public override void SaveInventory()
    {
        if (TEST.instance.GamesparksLive)
        {
            GameSparksManager.instance._saveEquipment(Inventory_Script._saveSlots(_equipmentSlots));
        }
    }

    public override void LoadInventory()
    {
        Inventory_Script._loadSlots(_equipmentSlots, GameSparksManager.instance._equipmentItems);
        CalcStats();
        _setCorrectWeapon();
        _setCorrectArmour();
    }

    public void _setCorrectWeapon()
    {
        if (_equipmentSlots[1].IsEmpty)
        {
            _equipment.instance._clearAll();
        }
        else
        {
            _equipment.instance._setupWeapon(_equipmentSlots[1].CurrentItem.Item.ItemName);
        }
    }

    public void _setCorrectArmour()
    {
        foreach (Slot SLOT in _equipmentSlots)
        {
            string n = SLOT.IsEmpty ? null : SLOT.CurrentItem.Item.ItemName;
            if (SLOT.canContain == ItemType.CHEST) { if (n == null) _equipment.instance._clearChest(); else _equipment.instance._setupChest(n); }
            if (SLOT.canContain == ItemType.LEGS) { if (n == null) _equipment.instance._clearLegs(); else _equipment.instance._setupLegs(n); }
            if (SLOT.canContain == ItemType.SHOES) { if (n == null) _equipment.instance._clearShoes(); else _equipment.instance._setupShoes(n); }
        }
    }

    public void CalcStats()
    {
        int str = 0, qui = 0, vit = 0, tou = 0, refl = 0, rag = 0, exp = 0, atk = 0, def = 0, spd = 0;
        int hp = 0, eva = 0, acc = 0, crate = 0, cdmg = 0, fore = 0, min = 0, fish = 0, skin = 0;
        foreach (Slot SLOT in _equipmentSlots)
        {
            Equipment e = SLOT.IsEmpty ? null : SLOT.CurrentItem.Item as Equipment;
            if (e == null) { continue; }
            str += e.Strength; qui += e.Quickness; vit += e.Vitality; tou += e.Toughness; refl += e.Reflexes; rag += e.Rage; exp += e.Expertise;
            atk += e.Attack; def += e.Defense; spd += e.AttackSpeed; hp += e.HitPoints; eva += e.Evasion; acc += e.Accuracy;
            crate += e.CritRate; cdmg += e.CritDmg; fore += e.Forestry; min += e.Mining; fish += e.Fishing; skin += e.Skinning;
        }
        //the attack goes to the main hand's weapon kind (raw when none matches)
        int[] a = new int[8];
        a[_kindOf(_equipmentSlots[1], "Raw", "Chopper", "Axe", "Knife", "Spear", "Club", "Mallet", "Bow")] = atk;
        //the fishing gear in slot 0: net 1, basket 2, harpoon 3, rod 4 (0 without)
        Player.instance._fishingTool = _kindOf(_equipmentSlots[0], "", "Net", "Basket", "Harpoon", "Rod");
        Player.instance._setStats(str, qui, vit, tou, refl, rag, exp, a[0], a[1], a[2], a[3], a[4], a[5], a[6], a[7],
            def, spd, hp, eva, acc, crate, cdmg, fore, min, fish, skin, 0, 0);
        Player.instance._calculateStats();

        //the pet comes out from its card when the card is put in slot 14 or loaded, not on every change
        _uniqueItem u = _equipmentSlots[14].IsEmpty ? null : _equipmentSlots[14].GetComponent<_uniqueItem>();
        if (u != null && u != _petCard)
        {
            _petScript.instance._setUpPanel(_equipmentSlots[14].CurrentItem.spriteNeutral, u._exp, u._cardName, u._gameName, u._currentHp,
                u._strength, u._quickness, u._vitality, u._toughness, u._reflexes, u._rage, u._expertise);
        }
        _petCard = u;
    }

    //index of the first of _kinds (after the one at 0) in the slot's item name; 0 when none or empty
    int _kindOf(Slot SLOT, params string[] _kinds)
    {
        string n = SLOT.IsEmpty ? string.Empty : SLOT.CurrentItem.Item.ItemName;
        for (int i = 1; i < _kinds.Length; i++) { if (n.Contains(_kinds[i])) return i; }
        return 0;
    }

    //forestry, mining, skinning, fishing, boneworking, clothing; str, vit, tou, qui, ref, expertise, rage;
    //raw, chopper, axe, knife, spear, club, mallet, bow attack; maxHp, def, atkSpd, evasion, accuracy, critRate, critDmg
    public void _setAll(params int[] _stats)
    {
        for (int i = 0; i < _stats.Length; i++)
        {
            _statTexts[i].text = _stats[i].ToString();
        }
    }
}
