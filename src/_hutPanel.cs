/*
 * Runs a hut crafting panel for a player. The prepare methods check the crafting level, set
 * _craftedItem and ask the inventory to count wood. _selectWoodType then checks the materials,
 * records _productGoal and _woodUsed, locks the player and starts the crafting bar. FixedUpdate
 * fills the bar and, at full, calls the finish method named by _craftedItem. That method removes
 * the ingredients, adds the product to DeluxeInventory, saves and grants experience. Head tools
 * skip the bar: after _checkInventory lists heads from a pool of icons and _selectHead picks one,
 * _selectWoodType builds the tool at once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class _hutPanel : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake so other scripts reach the panel without a reference; if several panels
    /// wake, the last one overwrites it.
    /// </summary>
    public static _hutPanel instance;

    public GameObject _pooledObject;
    /// <summary>
    /// Filled in Start with pooledAmount inactive icons; _checkInventory and _selectWoodType index
    /// it up to pooledAmount, so that value must not grow after Start.
    /// </summary>
    List<GameObject> pooledObjects;
    public int pooledAmount = 14;
    public GameObject _targetPanel;

    public GameObject _craftingBar;
    public Image _craftingImage;
    public Text _craftingPercentageText;
    /// <summary>
    /// Fill amount times 100, shown rounded to a whole number in _craftingPercentageText.
    /// </summary>
    public float _craftingPercentage;
    /// <summary>
    /// While true, FixedUpdate advances the bar; cleared once the bar is full so the finish step
    /// runs once.
    /// </summary>
    public bool _crafting;
    /// <summary>
    /// Seconds a craft takes; _selectWoodType copies _compositingTime here, _prepareHarpoonHook
    /// uses _boningTime minus _bonusBoningSpeed.
    /// </summary>
    public float _craftingTime;

    public string _lookingTarget;
    /// <summary>
    /// Recipe key compared by exact string in FixedUpdate, _setWoodAmount and _selectWoodType;
    /// _selectHead sets it empty to route wood selection to the head-tool branch.
    /// </summary>
    public string _craftedItem;

    public int _bonusBoningSpeed;
    public float _boningTime;

    /// <summary>
    /// Label text of the chosen head icon; _selectWoodType splits it on spaces and needs at least
    /// four words.
    /// </summary>
    public string _selectedHead;

    /// <summary>
    /// Item name looked up in the item container when a timed craft finishes, e.g. "Oak Harpoon"
    /// for wood button "Oak".
    /// </summary>
    public string _productGoal = string.Empty;
    /// <summary>
    /// Wood item name removed three times by the finish methods, built as button name plus " Wood".
    /// </summary>
    public string _woodUsed = string.Empty;


    /// <summary>
    /// Receives every crafted item; its Inventory_Script component is also scanned for hooks and
    /// for the wood and head spent on head tools.
    /// </summary>
    public Inventory DeluxeInventory;

    public CanvasGroup _canvasGroup;

    public float _compositingTime;
    public GameObject _woodSelection;
    public GameObject _headSelection;

    /// <summary>
    /// Per-wood counts and buttons; _setWoodAmount shows a button only when its count is above
    /// zero.
    /// </summary>
    public List<_woodAmount> _woodamount = new List<_woodAmount>();
    #region Wood Amount
    /// <summary>
    /// Pairs a wood name with a count and the button GameObject that displays it.
    /// </summary>
    [System.Serializable]
    public class _woodAmount
    {
        public string _woodName;
        public int _woodNmb;
        public GameObject _woodGO;

        public _woodAmount(string _woodname, int _woodnmb, GameObject _woodgo)
        {
            _woodName = _woodname;
            _woodNmb = _woodnmb;
            _woodGO = _woodgo;
        }
    }
    #endregion

    public GameObject _hookPanel;
    /// <summary>
    /// Builds the icon pool once, before any listing can need it.
    /// </summary>
    void Start()
    {
        pooledObjects = new List<GameObject>();
        //pool game objects
        for (int i = 0; i < pooledAmount; i++)
        {
            // Parenting to the target panel makes the icons lay out inside it when activated.
            GameObject obj = Instantiate(_pooledObject, _targetPanel.transform);
            obj.SetActive(false);
            pooledObjects.Add(obj);
        }
    }

    /// <summary>
    /// Inside FixedUpdate Time.deltaTime is the fixed step, so each step adds step/_craftingTime;
    /// with a 0.02 step and a 5 second craft that is 0.004 per step, full after 250 steps.
    /// </summary>
    void FixedUpdate()
    {
        if (_crafting)
        {
            _craftingImage.fillAmount += 1.0f / _craftingTime * Time.deltaTime;
            _craftingPercentage = _craftingImage.fillAmount * 100;
            _craftingPercentageText.text = _craftingPercentage.ToString("F0") + "%";
            // Image.fillAmount is clamped to 0..1, so the last addition lands on exactly 1 and
            // this equality test fires.
            if (_craftingImage.fillAmount == 1)
            {
                // The finish method is chosen by the exact recipe name.
                if (_craftedItem == "Harpoon")
                {
                    _craftHarpoon();
                }
                if (_craftedItem == "Harpoon Bone Hook")
                {
                    _craftBoneHook();
                }
                if (_craftedItem == "Basket")
                {
                    _craftBasket();
                }
                if (_craftedItem == "Hand Drill")
                {
                    _craftHandDrill();
                }
                _crafting = false;
            }

        }
    }

    void Awake()
    {

        // Set in Awake rather than Start so the instance exists before other scripts' Start
        // methods use it.
        instance = this;
    }

    /// <summary>
    /// Toggles by reading alpha; blocksRaycasts follows it so a hidden panel does not catch clicks.
    /// </summary>
    public void _openWindow()
    {
        if (_canvasGroup.alpha == 1)
        {
            _canvasGroup.alpha = 0;
            _canvasGroup.blocksRaycasts = false;
        }
        else
        {
            _canvasGroup.alpha = 1;
            _canvasGroup.blocksRaycasts = true;
        }
    }

    public void _closeWindow()
    {
        _canvasGroup.alpha = 0;
        _canvasGroup.blocksRaycasts = false;
    }

    /// <summary>
    /// Hides the head, wood and hook sub-panels but leaves the window itself open.
    /// </summary>
    public void _back()
    {
        _headSelection.SetActive(false);
        _woodSelection.SetActive(false);
        _hookPanel.SetActive(false);
    }

    /// <summary>
    /// Linear scan returning the first inactive icon; returns null when every icon is in use, and
    /// callers skip on null.
    /// </summary>
    public GameObject GetPooledObject()
    {
        for (int i = 0; i < pooledObjects.Count; i++)
        {
            if (!pooledObjects[i].activeInHierarchy)
            {
                return pooledObjects[i];
            }
        }
        return null;
    }

    /// <summary>
    /// The recipes listed here go straight to wood selection; any other _craftedItem opens head
    /// selection. Then each wood button is refreshed from _woodamount.
    /// </summary>
    public void _setWoodAmount()
    {
        if (_craftedItem == "Harpoon" || _craftedItem == "Basket" || _craftedItem == "Fishing Rod" || _craftedItem == "Fire Plow" || _craftedItem == "Hand Drill" || _craftedItem == "Bow Drill")
        {
            _woodSelection.SetActive(true);
        }
        else {
            _headSelection.SetActive(true);
        }
        for (int i = 0; i < _woodamount.Count; i++)
        {
            if (_woodamount[i]._woodNmb > 0)
            {
                // The button label carries the count; _selectWoodType parses it back with
                // Convert.ToInt32, so it must stay numeric.
                _woodamount[i]._woodGO.GetComponentInChildren<Text>().text = _woodamount[i]._woodNmb.ToString();
                _woodamount[i]._woodGO.SetActive(true);
            }
            else {
                _woodamount[i]._woodGO.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Requires crafting level 15, read from the skill experience when GamesparksLive is set and
    /// from TEST otherwise, then lists the player's heads as icons.
    /// </summary>
    public void _checkInventory()
    {
        if (TEST.instance.GamesparksLive)
        {
            // Converts the experience stored in category entry 4 into a level before comparing.
            if (15 > PlayerStats.instance._returnLv(GameSparksManager.instance._ctgdata[4]._skillExp))
            {
                _errorScript.instance._sendError("Requires level 15 crafting");
                return;
            }
        }
        else
        {
            if (15 > TEST.instance._craftingLevel)
            {
                _errorScript.instance._sendError("Requires level 15 crafting");
                return;
            }
        }

        _headSelection.SetActive(true);
        _woodSelection.SetActive(false);
        //disable sprites
        for (int j = 0; j < (pooledAmount); j++)
        {
            pooledObjects[j].gameObject.SetActive(false);
        }

        //cerco trall heads nel inventario
        for (int i = 0; i < Inventory_Script.Instance.inventorySlots.Length; i++)
        {
            Slot kSlot = Inventory_Script.Instance.inventorySlots[i].GetComponent<Slot>();
            if (kSlot.IsEmpty)
            {
                continue;
            }

            if (kSlot.CurrentItem.Item.ItemName.Contains("Head"))
            {
                GameObject pooledProduct = GetPooledObject();
                if (pooledProduct != null)
                {
                    pooledProduct.GetComponent<Image>().sprite = kSlot.CurrentItem.spriteNeutral;
                    pooledProduct.SetActive(true);
                    // _selectHead reads this label back as the selected head name.
                    pooledProduct.GetComponentInChildren<Text>().text = kSlot.CurrentItem.Item.ItemName;
                }

            }
        }
    }


    /// <summary>
    /// Basket needs crafting level 15; on success wood selection opens with _craftedItem set to
    /// "Basket".
    /// </summary>
    public void _prepareBasketPanel()
    {

        if (TEST.instance.GamesparksLive)
        {
            if (15 > PlayerStats.instance._returnLv(GameSparksManager.instance._ctgdata[4]._skillExp))
            {
                _errorScript.instance._sendError("Requires level 15 crafting");
                return;
            }
        }
        else
        {
            if (15 > TEST.instance._craftingLevel)
            {
                _errorScript.instance._sendError("Requires level 15 crafting");
                return;
            }
        }

        _craftedItem = "Basket";
        _openWoodSelection();
    }

    /// <summary>
    /// Hand Drill needs crafting level 45 and uses only wood.
    /// </summary>
    public void _prepareHandDrillPanel()
    {

        if (TEST.instance.GamesparksLive)
        {
            if (45 > PlayerStats.instance._returnLv(GameSparksManager.instance._ctgdata[4]._skillExp))
            {
                _errorScript.instance._sendError("Requires level 45 crafting");
                return;
            }
        }
        else
        {
            if (45 > TEST.instance._craftingLevel)
            {
                _errorScript.instance._sendError("Requires level 45 crafting");
                return;
            }
        }

        _craftedItem = "Hand Drill";
        _openWoodSelection();
    }

    /// <summary>
    /// Hands off to the inventory to count wood for this panel.
    /// </summary>
    public void _openWoodSelection()
    {
        Inventory_Script.Instance._countResources_WoodHut();
    }

    /// <summary>
    /// Clearing _craftedItem makes _selectWoodType fall through to its head-tool branch.
    /// </summary>
    public void _selectHead(GameObject _self)
    {
        _craftedItem = string.Empty;
        _selectedHead = _self.GetComponentInChildren<Text>().text;
        _woodSelection.SetActive(true);
        _openWoodSelection();
    }
    /// <summary>
    /// Harpoon needs crafting level 30; the hook, wood and string are checked later in
    /// _selectWoodType.
    /// </summary>
    public void _prepareHarpoonPanel()
    {

        if (TEST.instance.GamesparksLive)
        {
            if (30 > PlayerStats.instance._returnLv(GameSparksManager.instance._ctgdata[4]._skillExp))
            {
                _errorScript.instance._sendError("Requires level 30 crafting");
                return;
            }
        }
        else
        {
            if (30 > TEST.instance._craftingLevel)
            {
                _errorScript.instance._sendError("Requires level 30 crafting");
                return;
            }
        }

        _craftedItem = "Harpoon";
        _openWoodSelection();
    }



    /// <summary>
    /// Called from FixedUpdate when the bar fills. It unlocks the player, removes one hook, three
    /// string and three _woodUsed, and adds _productGoal from the Equipment list.
    /// </summary>
    public void _craftHarpoon()
    {
        Player.instance._stopLayout();
        Player.instance._freeToMove = true;
        for (int i = 0; i < 1; i++)
        {
            Inventory_Script.Instance._removeItem("Harpoon Bone Hook");
        }
        for (int i = 0; i < 3; i++)
        {
            Inventory_Script.Instance._removeItem("String");
        }
        for (int i = 0; i < 3; i++)
        {
            Inventory_Script.Instance._removeItem(_woodUsed);
        }

        // A temporary object carries the ItemScript into AddItem and is destroyed right after.
        GameObject o = Instantiate(InventoryManager.Instance.itemObject);

        o.AddComponent<ItemScript>();
        ItemScript iscript = o.GetComponent<ItemScript>();
        iscript.Item = InventoryManager.Instance.ItemContainer.Equipment.Find(x => x.ItemName == _productGoal);
        DeluxeInventory.AddItem(iscript);

        Destroy(o);

        Inventory_Script.Instance.SaveInventory();

        // Hides the selection sub-panels before the pop-up shows the new item.
        _back();

        _itemsPopUpController.instance.SetPopUpItemEquipment(_productGoal);

        _craftingBar.SetActive(false);
        // Resets the fill so the next craft starts from zero.
        _craftingImage.fillAmount = 0;

        // Experience is overwritten with a fixed figure per recipe (195 harpoon, 215 hand drill,
        // 145 basket, 185 bone hook, 125 head tools) before AddExperience(4).
        PlayerStats.instance.Experience = 195;
        PlayerStats.instance.AddExperience(4);

    }

    /// <summary>
    /// Removes only three _woodUsed and takes the product from the Others list, with the matching
    /// Others pop-up.
    /// </summary>
    public void _craftHandDrill()
    {
        Player.instance._stopLayout();
        Player.instance._freeToMove = true;

        for (int i = 0; i < 3; i++)
        {
            Inventory_Script.Instance._removeItem(_woodUsed);
        }

        GameObject o = Instantiate(InventoryManager.Instance.itemObject);

        o.AddComponent<ItemScript>();
        ItemScript iscript = o.GetComponent<ItemScript>();
        iscript.Item = InventoryManager.Instance.ItemContainer.Others.Find(x => x.ItemName == _productGoal);
        DeluxeInventory.AddItem(iscript);

        Destroy(o);

        Inventory_Script.Instance.SaveInventory();

        _back();

        _itemsPopUpController.instance.SetPopUpItemOthers(_productGoal);

        _craftingBar.SetActive(false);
        _craftingImage.fillAmount = 0;
        PlayerStats.instance.Experience = 215;
        PlayerStats.instance.AddExperience(4);

    }

    /// <summary>
    /// Removes three string and three _woodUsed, and takes the product from the Equipment list.
    /// </summary>
    public void _craftBasket()
    {
        Player.instance._stopLayout();
        Player.instance._freeToMove = true;

        for (int i = 0; i < 3; i++)
        {
            Inventory_Script.Instance._removeItem("String");
        }
        for (int i = 0; i < 3; i++)
        {
            Inventory_Script.Instance._removeItem(_woodUsed);
        }

        GameObject o = Instantiate(InventoryManager.Instance.itemObject);

        o.AddComponent<ItemScript>();
        ItemScript iscript = o.GetComponent<ItemScript>();
        iscript.Item = InventoryManager.Instance.ItemContainer.Equipment.Find(x => x.ItemName == _productGoal);
        DeluxeInventory.AddItem(iscript);

        Destroy(o);

        Inventory_Script.Instance.SaveInventory();

        _back();

        _itemsPopUpController.instance.SetPopUpItemEquipment(_productGoal);

        _craftingBar.SetActive(false);
        _craftingImage.fillAmount = 0;

        PlayerStats.instance.Experience = 145;
        PlayerStats.instance.AddExperience(4);

    }
    /// <summary>
    /// Dispatches on _craftedItem. Each named recipe checks its materials and starts a timed craft;
    /// the final branch builds a head tool immediately from _selectedHead and the chosen wood.
    /// </summary>
    public void _selectWoodType(GameObject _self)
    {
        if (_craftedItem == "Hand Drill")
        {

            // Count parsed from the clicked button's label; a non-numeric label makes
            // Convert.ToInt32 throw FormatException.
            int _actualWood = System.Convert.ToInt32(_self.GetComponentInChildren<Text>().text);

            if (_actualWood < 3)
            {
                _errorScript.instance._sendError("Requires 3x wood to craft a hand drill");
                return;
            }


            //declaring data
            string _selectedWood = _self.name;
            _productGoal = "Hand Drill";
            // Button "Oak" gives _woodUsed "Oak Wood", the name the finish methods remove.
            _woodUsed = _selectedWood + " Wood";


            _craftingBar.SetActive(true);
            _craftingImage.fillAmount = 0;
            _crafting = true;
            // Wood-based crafts share _compositingTime as their duration.
            _craftingTime = _compositingTime;

            // The player stays locked until a finish method sets _freeToMove back to true.
            Player.instance._setupLayout();
            Player.instance._freeToMove = false;
        }
        else if (_craftedItem == "Bow Drill")
        {
            int _actualWood = System.Convert.ToInt32(_self.GetComponentInChildren<Text>().text);

            if (_actualWood < 3)
            {
                _errorScript.instance._sendError("Requires 3x wood to craft a Bow drill");
                return;
            }

            //declaring data
            string _selectedWood = _self.name;
            _productGoal = "Bow Drill";
            _woodUsed = _selectedWood + " Wood";


            _craftingBar.SetActive(true);
            _craftingImage.fillAmount = 0;
            _crafting = true;
            _craftingTime = _compositingTime;

            Player.instance._setupLayout();
            Player.instance._freeToMove = false;
        }
        else if (_craftedItem == "Fire Plow")
        {
            int _actualWood = System.Convert.ToInt32(_self.GetComponentInChildren<Text>().text);

            if (_actualWood < 3)
            {
                _errorScript.instance._sendError("Requires 3x wood to craft a fireplow");
                return;
            }

            //declaring data
            string _selectedWood = _self.name;
            _productGoal = "Fire Plow";
            _woodUsed = _selectedWood + " Wood";


            _craftingBar.SetActive(true);
            _craftingImage.fillAmount = 0;
            _crafting = true;
            _craftingTime = _compositingTime;

            Player.instance._setupLayout();
            Player.instance._freeToMove = false;
        }
        else if (_craftedItem == "Fishing Rod")
        {
            int _actualWood = System.Convert.ToInt32(_self.GetComponentInChildren<Text>().text);

            if (_actualWood < 3)
            {
                _errorScript.instance._sendError("Requires 3x wood to craft a fishing rod");
                return;
            }

            // String is checked only after the wood count passes.
            int _actualString = Inventory_Script.Instance.countString();

            if (_actualString < 3)
            {
                _errorScript.instance._sendError("Requires 3x string to craft a fishing rod");
                return;
            }

            //making sure that the player has a fishing rod hook
            bool _haveFishingRodHook = false;

            // Only checks that a Fishing Rod Bone Hook is present; nothing is removed here.
            for (int i = 0; i < DeluxeInventory.GetComponent<Inventory_Script>().inventorySlots.Length; i++)
            {
                if (DeluxeInventory.GetComponent<Inventory_Script>().inventorySlots[i].IsEmpty == false)
                {
                    if (DeluxeInventory.GetComponent<Inventory_Script>().inventorySlots[i].CurrentItem.Item.ItemName == "Fishing Rod Bone Hook")
                    {
                        _haveFishingRodHook = true;
                        break;
                    }
                }

            }

            if (_haveFishingRodHook == false)
            {
                _errorScript.instance._sendError("Requires a Fishing Rod Bone Hook " + "to make a Fishing Rod");
                return;
            }


            //declaring data
            string _selectedWood = _self.name;
            // Product name carries the wood, e.g. "Oak Fishing Rod".
            _productGoal = _selectedWood + " Fishing Rod";
            _woodUsed = _selectedWood + " Wood";


            _craftingBar.SetActive(true);
            _craftingImage.fillAmount = 0;
            _crafting = true;
            _craftingTime = _compositingTime;

            Player.instance._setupLayout();
            Player.instance._freeToMove = false;
        }
        else if (_craftedItem == "Basket")
        {
            int _actualWood = System.Convert.ToInt32(_self.GetComponentInChildren<Text>().text);

            if (_actualWood < 3)
            {
                _errorScript.instance._sendError("Requires 3x wood to craft a fishing basket");
                return;
            }

            int _actualString = Inventory_Script.Instance.countString();

            if (_actualString < 3)
            {
                _errorScript.instance._sendError("Requires 3x string to craft a harpoon");
                return;
            }

            //declaring data
            string _selectedWood = _self.name;
            _productGoal = _selectedWood + " Basket";
            _woodUsed = _selectedWood + " Wood";


            _craftingBar.SetActive(true);
            _craftingImage.fillAmount = 0;
            _crafting = true;
            _craftingTime = _compositingTime;

            Player.instance._setupLayout();
            Player.instance._freeToMove = false;
        }
        else if (_craftedItem == "Harpoon")
        {

            int _actualWood = System.Convert.ToInt32(_self.GetComponentInChildren<Text>().text);

            if (_actualWood < 3)
            {
                _errorScript.instance._sendError("Requires 3x wood to craft a harpoon");
                return;
            }

            // Checks run in the order wood, hook, string, and the first failure is the one
            // reported.
            bool _haveHarpoonHook = false;

            for (int i = 0; i < DeluxeInventory.GetComponent<Inventory_Script>().inventorySlots.Length; i++)
            {
                if (DeluxeInventory.GetComponent<Inventory_Script>().inventorySlots[i].IsEmpty == false)
                {
                    if (DeluxeInventory.GetComponent<Inventory_Script>().inventorySlots[i].CurrentItem.Item.ItemName == "Harpoon Bone Hook")
                    {
                        _haveHarpoonHook = true;
                        break;
                    }
                }

            }

            if (_haveHarpoonHook == false)
            {
                _errorScript.instance._sendError("Requires a Harpoon Hook " + "to make a harpoon");
                return;
            }

            int _actualString = Inventory_Script.Instance.countString();

            if (_actualString < 3)
            {
                _errorScript.instance._sendError("Requires 3x string to craft a harpoon");
                return;
            }

            //declaring data
            string _selectedWood = _self.name;
            _productGoal = _selectedWood + " Harpoon";
            _woodUsed = _selectedWood + " Wood";


            _craftingBar.SetActive(true);
            _craftingImage.fillAmount = 0;
            _crafting = true;
            _craftingTime = _compositingTime;

            Player.instance._setupLayout();
            Player.instance._freeToMove = false;

        }
        else
        {
            // Head-tool branch: _self.name is the wood, and " Wood" is stripped if present.
            string _selectedWood = _self.name;
            string _woodType = _selectedWood.Replace(" Wood", string.Empty);
            // A head such as "Stone Axe Head T1" gives material Stone, tool type Axe, type Head
            // and tier T1; fewer than four words throws IndexOutOfRangeException.
            string[] _headSplit = _selectedHead.Split(' ');
            string _material = _headSplit[0];
            string _toolType = _headSplit[1];
            string _type = _headSplit[2];
            string _tier = _headSplit[3];

            // Calls RemoveItem on the first slot holding the chosen wood, then stops.
            for (int i = 0; i < DeluxeInventory.GetComponent<Inventory_Script>().inventorySlots.Length; i++)
            {
                if (DeluxeInventory.GetComponent<Inventory_Script>().inventorySlots[i].IsEmpty == false)
                {
                    if (DeluxeInventory.GetComponent<Inventory_Script>().inventorySlots[i].CurrentItem.Item.ItemName == _selectedWood + " Wood")
                    {
                        DeluxeInventory.GetComponent<Inventory_Script>().inventorySlots[i].RemoveItem();
                        break;
                    }

                }

            }
            // Likewise removes the first slot holding the selected head.
            for (int i = 0; i < DeluxeInventory.GetComponent<Inventory_Script>().inventorySlots.Length; i++)
            {
                if (DeluxeInventory.GetComponent<Inventory_Script>().inventorySlots[i].IsEmpty == false)
                {
                    if (DeluxeInventory.GetComponent<Inventory_Script>().inventorySlots[i].CurrentItem.Item.ItemName == _selectedHead)
                    {
                        DeluxeInventory.GetComponent<Inventory_Script>().inventorySlots[i].RemoveItem();
                        break;
                    }
                }
            }

            // With wood "Oak" the example head yields "Stone Oak Axe T1", the name looked up
            // below.
            string _tool = _material + " " + _woodType + " " + _toolType + " " + _tier;

            // Keywords in the head name choose the container list: Weapons, Tools or GeneralTools.
            if (_selectedHead.Contains("Mallet") || _selectedHead.Contains("Spear") || _selectedHead.Contains("Club") || _selectedHead.Contains("Knife"))
            {
                GameObject o = Instantiate(InventoryManager.Instance.itemObject);
                o.AddComponent<ItemScript>();
                ItemScript iscript = o.GetComponent<ItemScript>();
                iscript.Item = InventoryManager.Instance.ItemContainer.Weapons.Find(x => x.ItemName == _tool);
                DeluxeInventory.AddItem(iscript);


                Destroy(o);
            }



            if (_selectedHead.Contains("Axe"))
            {
                GameObject o = Instantiate(InventoryManager.Instance.itemObject);

                o.AddComponent<ItemScript>();
                ItemScript iscript = o.GetComponent<ItemScript>();
                iscript.Item = InventoryManager.Instance.ItemContainer.Tools.Find(x => x.ItemName == _tool);
                DeluxeInventory.AddItem(iscript);

                Destroy(o);
            }

            if (_selectedHead.Contains("Pick") || _selectedHead.Contains("Adze"))
            {
                GameObject o = Instantiate(InventoryManager.Instance.itemObject);

                o.AddComponent<ItemScript>();
                ItemScript iscript = o.GetComponent<ItemScript>();
                iscript.Item = InventoryManager.Instance.ItemContainer.GeneralTools.Find(x => x.ItemName == _tool);
                DeluxeInventory.AddItem(iscript);

                Destroy(o);
            }


            // Saves after both removals and the addition so they persist together.
            Inventory_Script.Instance.SaveInventory();

            _headSelection.SetActive(false);
            _woodSelection.SetActive(false);

            // Hides the head icons now that a head has been used.
            for (int i = 0; i < (pooledAmount); i++)
            {
                pooledObjects[i].gameObject.SetActive(false);
            }
            PlayerStats.instance.Experience = 125;
            PlayerStats.instance.AddExperience(4);
        }

    }

    /// <summary>
    /// Needs crafting level 30, at least one bone and a burin; then a timed craft starts.
    /// </summary>
    public void _prepareHarpoonHook()
    {
        if (TEST.instance.GamesparksLive)
        {
            if (30 > PlayerStats.instance._returnLv(GameSparksManager.instance._ctgdata[4]._skillExp))
            {
                _errorScript.instance._sendError("Requires level 30 crafting");
                return;
            }
        }
        else
        {
            if (30 > TEST.instance._craftingLevel)
            {
                _errorScript.instance._sendError("Requires level 30 crafting");
                return;
            }
        }

        _craftedItem = "Harpoon Bone Hook";
        int _actualbones = Inventory_Script.Instance.countBones();

        if (_actualbones < 1)
        {
            _errorScript.instance._sendError("Requires bones to make a Harpoon Bone Hook");
            return;
        }

        if (Inventory_Script.Instance._hasBurin() == false)
        {
            _errorScript.instance._sendError("Requires a burin to craft a Harpoon Bone Hook");
            return;
        }

        _craftingBar.SetActive(true);
        _craftingImage.fillAmount = 0;
        _crafting = true;
        // With _boningTime 10 and _bonusBoningSpeed 2 the bar fills in 8 seconds.
        _craftingTime = _boningTime - _bonusBoningSpeed;

        Player.instance._setupLayout();
        Player.instance._freeToMove = false;

    }

    /// <summary>
    /// Removes one "Bones" item and adds the hook from the Others list. It does not call _back, so
    /// the selection sub-panels stay as they were.
    /// </summary>
    public void _craftBoneHook()
    {
        Player.instance._stopLayout();
        Player.instance._freeToMove = true;
        for (int i = 0; i < 1; i++)
        {
            Inventory_Script.Instance._removeItem("Bones");
        }


        GameObject o = Instantiate(InventoryManager.Instance.itemObject);

        o.AddComponent<ItemScript>();
        ItemScript iscript = o.GetComponent<ItemScript>();
        iscript.Item = InventoryManager.Instance.ItemContainer.Others.Find(x => x.ItemName == "Harpoon Bone Hook");
        DeluxeInventory.AddItem(iscript);

        Destroy(o);

        Inventory_Script.Instance.SaveInventory();
        _itemsPopUpController.instance.SetPopUpItemOthers("Harpoon Bone Hook");

        _craftingBar.SetActive(false);
        _craftingImage.fillAmount = 0;

        PlayerStats.instance.Experience = 185;
        PlayerStats.instance.AddExperience(4);
    }

}
