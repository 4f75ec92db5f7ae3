/*
 * Runs a shelter crafting window in which UI buttons call the _prepare… and _select… methods.
 * Those methods check the crafting level and materials, record what is being made in _craftedItem,
 * _productGoal, _woodUsed or _selectedHide, and start a timed bar. FixedUpdate fills that bar and,
 * once it is full, hands off to the matching _craft… method, chosen by _craftedItem or by a
 * non-empty _selectedHide. That method removes the materials, adds the product to DeluxeInventory,
 * saves, shows a popup and sets experience. Tool heads skip the timer: choosing a head and then a
 * wood builds the product at once. The shared string fields are the only link between a prepare
 * step and its craft step, so starting another craft while a bar runs overwrites them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class _shelterScript : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so other scripts reach whichever instance woke last, and reading it
    /// before any Awake gives null.
    /// </summary>
    public static _shelterScript instance;

    /// <summary>
    /// Prefab that Start clones pooledAmount times under _targetPanel to make the head buttons
    /// listed by _checkInventory.
    /// </summary>
    public GameObject _pooledObject;
    /// <summary>
    /// Read once in Start to size the pool. With 14 blocks, a fifteenth head in the inventory gets
    /// no button, because GetPooledObject returns null once every block is active.
    /// </summary>
    public int pooledAmount = 14;
    /// <summary>
    /// Full item name that the composite craft methods look up in the item container. For example,
    /// wood button "Oak" with a harpoon gives "Oak Harpoon", while the drills and fire plow use a
    /// fixed name.
    /// </summary>
    public string _productGoal = string.Empty;
    /// <summary>
    /// Inventory item name that the composite craft methods remove three times on completion. It is
    /// built as the clicked button's name plus " Wood".
    /// </summary>
    public string _woodUsed = string.Empty;
    /// <summary>
    /// Each entry pairs a wood name, a count and a button. This class only reads these entries, in
    /// _setWoodAmount.
    /// </summary>
    public List<_woodAmount> _woodamount = new List<_woodAmount>();
    /// <summary>
    /// Same layout as the wood list. _setHideAmount shows the counts, and _selectHideType matches
    /// button names against _hideName.
    /// </summary>
    public List<_hideAmount> _hideamount = new List<_hideAmount>();

    /// <summary>
    /// Filled in Start and null until then, so calling _checkInventory or GetPooledObject before
    /// Start throws.
    /// </summary>
    private List<GameObject> pooledObjects;
    public GameObject _targetPanel;

    public Inventory DeluxeInventory;

    /// <summary>
    /// Text of the clicked head button. The head branch of _selectWoodType splits it into exactly
    /// four space-separated words.
    /// </summary>
    public string _selectedHead;
    public GameObject _woodSelection;
    public GameObject _headSelection;

    public GameObject _equipmentPanel;
    public GameObject _equipmentPaleoPanel;
    public GameObject _equipmentMesoPanel;
    public GameObject _equipmentNeoPanel;
    public GameObject _stringPanel;
    public GameObject _netPanel;
    public GameObject _needlePanel;
    public GameObject _hookPanel;
    public GameObject _fishingrodhook;

    /// <summary>
    /// Tier suffix such as "I.", "II." or "III.". _setArmourType compares it exactly and
    /// _selectHideType appends it to clothing names.
    /// </summary>
    public string _technologyNumber;
    public string _armourType;

    public GameObject _hideSelection;

    public GameObject _craftingBar;
    public Image _craftingImage;
    public Text _craftingPercentageText;
    /// <summary>
    /// The bar's fill shown as 0–100, for example 0.456 becomes 45.6 and is displayed as "46%".
    /// </summary>
    public float _craftingPercentage;

    /// <summary>
    /// True only while a timed craft is running; FixedUpdate clears it right after calling the
    /// finishing method.
    /// </summary>
    public bool _crafting;
    /// <summary>
    /// Seconds for a full bar. Each prepare step copies it from one of the per-kind times below.
    /// </summary>
    public float _craftingTime;
    public string _lookingTarget;

    /// <summary>
    /// Key that FixedUpdate dispatches on. For clothing it holds the composed product name instead
    /// of a fixed recipe name.
    /// </summary>
    public string _craftedItem;
    /// <summary>
    /// A non-empty value marks a pending clothing craft. _craftClothing empties it so later crafts
    /// are not mistaken for clothing.
    /// </summary>
    public string _selectedHide;

    public float _stringCraftTime;
    public float _stichingTime;
    public float _boningTime;
    public float _compositingTime;

    /// <summary>
    /// Subtracted from _boningTime for bone crafts, so 12 seconds minus a bonus of 2 gives a 10
    /// second bar.
    /// </summary>
    public int _bonusBoningSpeed;
    /// <summary>
    /// Checked by _selectHideType before any clothing can start. This class never sets it.
    /// </summary>
    public bool _hasNeedle;

    public CanvasGroup _canvasGroup;
    public GameObject _mesolithicButton;
    public GameObject _neolithicButton;


    private void Awake ()
    {
        instance = this;
    }

    /// <summary>
    /// Advances the running bar once per physics step and, when it is full, calls the finishing
    /// method for the recorded recipe.
    /// </summary>
    private void FixedUpdate ()
    {
        if (_crafting == true)
        {
            // Adds this step's share of a full bar. With _craftingTime 4 and a 0.02 s fixed step,
            // 1 / 4 × 0.02 = 0.005 per step, so 200 steps (4 seconds) fill it.
            _craftingImage.fillAmount += 1.0f / _craftingTime * Time.deltaTime;
            _craftingPercentage = (_craftingImage.fillAmount) * 100;
            _craftingPercentageText.text = _craftingPercentage.ToString("F0") + "%";

            // Image.fillAmount is clamped to 1, so the last step that would overshoot lands
            // exactly on 1 and this test passes.
            if (_craftingImage.fillAmount == 1)
            {
                if (_craftedItem == "Fishing Net")
                {
                    _craftNet();
                }

                // Clothing names are composed from hide, armour type and tier, so no fixed name
                // can be tested. A non-empty _selectedHide marks clothing instead.
                if (_selectedHide != string.Empty)
                {
                    _craftClothing();
                }

                if (_craftedItem == "String")
                {
                    _craftString();
                }

                if (_craftedItem == "Bone Needle")
                {
                    _craftBoneNeedle();
                }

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

                if (_craftedItem == "Fishing Rod")
                {
                    _craftFishingRod();
                }

                if (_craftedItem == "Fishing Rod Bone Hook")
                {
                    _craftFishingRodBoneHook();
                }

                if (_craftedItem == "Fire Plow")
                {
                    _craftFirePlow();
                }

                if (_craftedItem == "Hand Drill")
                {
                    _craftHandDrill();
                }

                if (_craftedItem == "Bow Drill")
                {
                    _craftBowDrill();
                }
                // Cleared after dispatch so the full bar does not fire again on the next step.
                // Each finishing method has already reset fillAmount to 0 and hidden the bar.
                _crafting = false;
            }
        }

    }

    /// <summary>
    /// Refreshes the era buttons from the player's level, then toggles the window open or closed.
    /// </summary>
    public void _openWindow ()
    {
        // The level stored at index 20 gates the era buttons: 30 or more enables the Mesolithic
        // button and 50 or more the Neolithic one. For example, 40 enables the first and greys out
        // the second.
        int paleoLV = PlayerStats.instance.CurrentLevelsI[20];
        if (paleoLV < 30)
        {
            // Disabling the Button component blocks clicks, and the grey tint shows the locked
            // state. Both are set back on the other branch, so each call reflects the current
            // level.
            _mesolithicButton.GetComponent<Button>().enabled = false;
            _mesolithicButton.GetComponent<Image>().color = Color.gray;
        }
        else
        {
            _mesolithicButton.GetComponent<Button>().enabled = true;
            _mesolithicButton.GetComponent<Image>().color = Color.white;
        }

        if(paleoLV < 50)
        {
            _neolithicButton.GetComponent<Button>().enabled = false;
            _neolithicButton.GetComponent<Image>().color = Color.gray;
        }
        else
        {
            _neolithicButton.GetComponent<Button>().enabled = true;
            _neolithicButton.GetComponent<Image>().color = Color.white;
        }

        // Only an alpha of exactly 1 counts as open. Any other alpha opens the window, and
        // blocksRaycasts follows so a hidden window does not catch clicks.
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

    /// <summary>
    /// Always hides the window without touching the era buttons or any running craft.
    /// </summary>
    public void _closeWindow ()
    {
        _canvasGroup.alpha = 0;
        _canvasGroup.blocksRaycasts = false;
    }

    /// <summary>
    /// Returns the window to the Paleolithic equipment panel with every selection and sub-panel
    /// hidden. Most finishing methods call it; _craftString, _craftNet, the bone crafts and the
    /// head path do not.
    /// </summary>
    public void _back ()
    {
        _headSelection.SetActive(false);
        _woodSelection.SetActive(false);
        _equipmentMesoPanel.SetActive(false);
        _equipmentPaleoPanel.SetActive(true);
        _equipmentNeoPanel.SetActive(false);
        _hideSelection.SetActive(false);
        _stringPanel.SetActive(false);
        _netPanel.SetActive(false);
        _needlePanel.SetActive(false);
        _hookPanel.SetActive(false);
        _fishingrodhook.SetActive(false);
    }

    /// <summary>
    /// Needs crafting level 15, then rebuilds the head list from the inventory so the player can
    /// choose a head to mount.
    /// </summary>
    public void _checkInventory ()
    {
        // Every level gate in this class follows this pattern. When TEST reports GamesparksLive,
        // the level comes from PlayerStats._returnLv of _ctgdata[4]._skillExp; otherwise it comes
        // from TEST._craftingLevel.
        if (TEST.instance.GamesparksLive == true)
        {
            if(15 > PlayerStats.instance._returnLv(GameSparksManager.instance._ctgdata[4]._skillExp))
            {
                _errorScript.instance._sendError("Requires level 15 crafting");
                return;
            }
        }
        else
        {
            if(15 > TEST.instance._craftingLevel)
            {
                _errorScript.instance._sendError("Requires level 15 crafting");
                return;
            }
        }
        
        _headSelection.SetActive(true);
        _woodSelection.SetActive(false);

        // Hides every block first, so heads from an earlier opening disappear and GetPooledObject
        // hands out blocks from the start of the list again.
        for (int i = 0; i < pooledAmount; i++)
        {
            pooledObjects[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < Inventory_Script.Instance.inventorySlots.Length; i++)
        {
            Slot _slot = Inventory_Script.Instance.inventorySlots[i].GetComponent<Slot>();

            if (_slot.IsEmpty)
            {
                continue;
            }

            // Any item whose name contains "Head" is listed, one button per slot, so two slots
            // holding the same head give two buttons.
            if (_slot.CurrentItem.Item.ItemName.Contains("Head") == true)
            {
                GameObject uiBlock = GetPooledObject();
                // Null means every block is in use; the remaining heads are silently not shown.
                if (uiBlock != null)
                {
                    uiBlock.GetComponent<Image>().sprite = _slot.CurrentItem.spriteNeutral;
                    uiBlock.SetActive(true);
                    uiBlock.GetComponentInChildren<Text>().text = _slot.CurrentItem.Item.ItemName;
                }
            }
        }
    }

    /// <summary>
    /// Builds the pool once. Parenting each clone to _targetPanel places it in that panel's layout,
    /// and each clone starts inactive.
    /// </summary>
    void Start()
    {
        pooledObjects = new List<GameObject>();

        for (int i = 0; i < pooledAmount; i++)
        {
            GameObject _block = Instantiate(_pooledObject , _targetPanel.transform);
            _block.SetActive(false);
            pooledObjects.Add(_block);
        }
    }

    /// <summary>
    /// Returns the first block in list order that is inactive in the hierarchy, or null. A block
    /// whose parent is inactive also counts as inactive even if it is itself active.
    /// </summary>
    public GameObject GetPooledObject ()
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

    public void _setWoodAmount ()
    {
        // These six recipes combine wood with other parts and show the wood panel. Anything else,
        // including the empty _craftedItem set by _selectHead, shows the head panel.
        if (_craftedItem == "Harpoon" || _craftedItem == "Basket" || _craftedItem == "Fishing Rod" ||
            _craftedItem == "Fire Plow" || _craftedItem == "Hand Drill" || _craftedItem == "Bow Drill")
        {
            _woodSelection.SetActive(true);
        }
        else
        {
            _headSelection.SetActive(true);
        }

        for (int i = 0; i < _woodamount.Count; i++)
        {
            // Buttons for woods with a count of zero are hidden. The count written into the child
            // Text is what _selectWoodType later parses back with Convert.ToInt32.
            if (_woodamount[i]._woodNmb > 0)
            {
                _woodamount[i]._woodGO.GetComponentInChildren<Text>().text = _woodamount[i]._woodNmb.ToString();
                _woodamount[i]._woodGO.SetActive(true);
            }
            else
            {
                _woodamount[i]._woodGO.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Shows the hide panel and refreshes one button per hide. Zero counts are hidden, and other
    /// counts go into the button text that _selectHideType parses.
    /// </summary>
    public void _setHideAmount ()
    {
        _hideSelection.SetActive(true);
        for (int i = 0; i < _hideamount.Count; i++)
        {
            if (_hideamount[i]._hideNmb > 0)
            {
                _hideamount[i]._hideGO.GetComponentInChildren<Text>().text = _hideamount[i]._hideNmb.ToString();
                _hideamount[i]._hideGO.SetActive(true);
            }
            else
            {
                _hideamount[i]._hideGO.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Gate for the harpoon at level 30. Only the level is checked here; wood, hook and string are
    /// checked when a wood button is clicked.
    /// </summary>
    public void _prepareHarpoonPanel ()
    {
        if(TEST.instance.GamesparksLive == true)
        {
            if(30 > PlayerStats.instance._returnLv(GameSparksManager.instance._ctgdata[4]._skillExp))
            {
                _errorScript.instance._sendError("Requires level 30 crafting");
                return;
            }
        }
        else
        {
            if(30 > TEST.instance._craftingLevel)
            {
                _errorScript.instance._sendError("Requires level 30 crafting");
                return;
            }
        }
        // Set before the wood panel opens, so _setWoodAmount shows wood and _selectWoodType takes
        // the harpoon branch.
        _craftedItem = "Harpoon";
        _openWoodSelection();
    }

    /// <summary>
    /// Basket gate at level 15, then records the recipe for the wood panel.
    /// </summary>
    public void _prepareBasketPanel()
    {
        if (TEST.instance.GamesparksLive == true)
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
    /// Fire plow gate at level 15, then records the recipe for the wood panel.
    /// </summary>
    public void _prepareFirePlowPanel()
    {
        if (TEST.instance.GamesparksLive == true)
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

        _craftedItem = "Fire Plow";
        _openWoodSelection();
    }

    /// <summary>
    /// Hand drill gate at level 45, then records the recipe for the wood panel.
    /// </summary>
    public void _prepareHandDrillPanel ()
    {
        if (TEST.instance.GamesparksLive == true)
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
    /// Bow drill gate at level 65, then records the recipe for the wood panel.
    /// </summary>
    public void _prepareBowDrillPanel()
    {
        if (TEST.instance.GamesparksLive == true)
        {
            if (65 > PlayerStats.instance._returnLv(GameSparksManager.instance._ctgdata[4]._skillExp))
            {
                _errorScript.instance._sendError("Requires level 65 crafting");
                return;
            }
        }
        else
        {
            if (65 > TEST.instance._craftingLevel)
            {
                _errorScript.instance._sendError("Requires level 65 crafting");
                return;
            }
        }

        _craftedItem = "Bow Drill";
        _openWoodSelection();
    }

    /// <summary>
    /// Fishing rod gate at level 40, then records the recipe for the wood panel.
    /// </summary>
    public void _prepareFishingRodPanel()
    {
        if (TEST.instance.GamesparksLive == true)
        {
            if (40 > PlayerStats.instance._returnLv(GameSparksManager.instance._ctgdata[4]._skillExp))
            {
                _errorScript.instance._sendError("Requires level 40 crafting");
                return;
            }
        }
        else
        {
            if (40 > TEST.instance._craftingLevel)
            {
                _errorScript.instance._sendError("Requires level 40 crafting");
                return;
            }
        }
        _craftedItem = "Fishing Rod";
        _openWoodSelection();
    }

    /// <summary>
    /// Hands the wood count to Inventory_Script; _setWoodAmount is what turns counts into visible
    /// buttons.
    /// </summary>
    public void _openWoodSelection ()
    {
        Inventory_Script.Instance._countResources_WoodShelter();
    }

    public void _openHideSelection ()
    {
        Inventory_Script.Instance._countResources_HideShelter();
    }

    /// <summary>
    /// Clearing _craftedItem sends the next wood click into the head branch of _selectWoodType
    /// instead of a composite recipe.
    /// </summary>
    public void _selectHead (GameObject _self)
    {
        _craftedItem = string.Empty;
        _selectedHead = _self.GetComponentInChildren<Text>().text;
        _woodSelection.SetActive(true);
        _openWoodSelection();
    }

    /// <summary>
    /// Runs when the harpoon bar fills. It frees the player, removes one Harpoon Bone Hook, three
    /// String and three _woodUsed with one _removeItem call each, then adds _productGoal from the
    /// Equipment list.
    /// </summary>
    public void _craftHarpoon ()
    {
        Player.instance._stopLayout();
        Player.instance._freeToMove = true;

        // Remove Materials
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

        // Add to Inventory
        GameObject _newItem = Instantiate(InventoryManager.Instance.itemObject);
        _newItem.AddComponent<ItemScript>();

        ItemScript _item = _newItem.GetComponent<ItemScript>();
        _item.Item = InventoryManager.Instance.ItemContainer.Equipment.Find(x => x.ItemName == _productGoal);
        DeluxeInventory.AddItem(_item);
        // The temporary object is destroyed right after AddItem. The same create, fill, add and
        // destroy order is repeated in every finishing method below.
        Destroy(_newItem);

        // Saved after the add and before the popup, so the stored inventory already holds the
        // product and lacks the spent materials.
        Inventory_Script.Instance.SaveInventory();

        _back();
        _itemsPopUpController.instance.SetPopUpItemEquipment(_productGoal);

        _craftingBar.SetActive(false);
        _craftingImage.fillAmount = 0;

        // Each recipe writes its own amount into Experience and then calls AddExperience(4); here
        // the amount is 195.
        PlayerStats.instance.Experience = 195;
        PlayerStats.instance.AddExperience(4);
    }

    /// <summary>
    /// Fishing rod completion: one Fishing Rod Bone Hook, three String and three _woodUsed are
    /// removed, _productGoal comes from Equipment, and the amount is 210.
    /// </summary>
    public void _craftFishingRod ()
    {
        Player.instance._stopLayout();
        Player.instance._freeToMove = true;

        // Remove Materials
        for (int i = 0; i < 1; i++)
        {
            Inventory_Script.Instance._removeItem("Fishing Rod Bone Hook");
        }

        for (int i = 0; i < 3; i++)
        {
            Inventory_Script.Instance._removeItem("String");
        }

        for (int i = 0; i < 3; i++)
        {
            Inventory_Script.Instance._removeItem(_woodUsed);
        }

        // Add to Inventory
        GameObject _newItem = Instantiate(InventoryManager.Instance.itemObject);
        _newItem.AddComponent<ItemScript>();

        ItemScript _item = _newItem.GetComponent<ItemScript>();
        _item.Item = InventoryManager.Instance.ItemContainer.Equipment.Find(x => x.ItemName == _productGoal);
        DeluxeInventory.AddItem(_item);
        Destroy(_newItem);

        Inventory_Script.Instance.SaveInventory();

        _back();
        _itemsPopUpController.instance.SetPopUpItemEquipment(_productGoal);

        _craftingBar.SetActive(false);
        _craftingImage.fillAmount = 0;

        PlayerStats.instance.Experience = 210;
        PlayerStats.instance.AddExperience(4);
    }

    /// <summary>
    /// Fire plow completion: only three _woodUsed are removed, the product comes from the Others
    /// list with the Others popup, and the amount is 155.
    /// </summary>
    public void _craftFirePlow ()
    {
        Player.instance._stopLayout();
        Player.instance._freeToMove = true;

        // Remove Materials
        for (int i = 0; i < 3; i++)
        {
            Inventory_Script.Instance._removeItem(_woodUsed);
        }

        // Add To Inventory
        GameObject _newItem = Instantiate(InventoryManager.Instance.itemObject);
        _newItem.AddComponent<ItemScript>();

        ItemScript _item = _newItem.GetComponent<ItemScript>();
        _item.Item = InventoryManager.Instance.ItemContainer.Others.Find(x => x.ItemName == _productGoal);
        DeluxeInventory.AddItem(_item);
        Destroy(_newItem);

        Inventory_Script.Instance.SaveInventory();
        _back();
        _itemsPopUpController.instance.SetPopUpItemOthers(_productGoal);

        _craftingBar.SetActive(false);
        _craftingImage.fillAmount = 0;

        PlayerStats.instance.Experience = 155;
        PlayerStats.instance.AddExperience(4);
    }

    /// <summary>
    /// Hand drill completion, the same as the fire plow except that the amount is 215.
    /// </summary>
    public void _craftHandDrill()
    {
        Player.instance._stopLayout();
        Player.instance._freeToMove = true;

        // Remove Materials
        for (int i = 0; i < 3; i++)
        {
            Inventory_Script.Instance._removeItem(_woodUsed);
        }

        // Add To Inventory
        GameObject _newItem = Instantiate(InventoryManager.Instance.itemObject);
        _newItem.AddComponent<ItemScript>();

        ItemScript _item = _newItem.GetComponent<ItemScript>();
        _item.Item = InventoryManager.Instance.ItemContainer.Others.Find(x => x.ItemName == _productGoal);
        DeluxeInventory.AddItem(_item);
        Destroy(_newItem);

        Inventory_Script.Instance.SaveInventory();
        _back();
        _itemsPopUpController.instance.SetPopUpItemOthers(_productGoal);

        _craftingBar.SetActive(false);
        _craftingImage.fillAmount = 0;

        PlayerStats.instance.Experience = 215;
        PlayerStats.instance.AddExperience(4);
    }

    /// <summary>
    /// Bow drill completion, the same as the fire plow except that the amount is 255.
    /// </summary>
    public void _craftBowDrill()
    {
        Player.instance._stopLayout();
        Player.instance._freeToMove = true;

        // Remove Materials
        for (int i = 0; i < 3; i++)
        {
            Inventory_Script.Instance._removeItem(_woodUsed);
        }

        // Add To Inventory
        GameObject _newItem = Instantiate(InventoryManager.Instance.itemObject);
        _newItem.AddComponent<ItemScript>();

        ItemScript _item = _newItem.GetComponent<ItemScript>();
        _item.Item = InventoryManager.Instance.ItemContainer.Others.Find(x => x.ItemName == _productGoal);
        DeluxeInventory.AddItem(_item);
        Destroy(_newItem);

        Inventory_Script.Instance.SaveInventory();
        _back();
        _itemsPopUpController.instance.SetPopUpItemOthers(_productGoal);

        _craftingBar.SetActive(false);
        _craftingImage.fillAmount = 0;

        PlayerStats.instance.Experience = 255;
        PlayerStats.instance.AddExperience(4);
    }

    /// <summary>
    /// Basket completion: three String and three _woodUsed are removed, the product comes from
    /// Equipment, and the amount is 145.
    /// </summary>
    public void _craftBasket ()
    {
        Player.instance._stopLayout();
        Player.instance._freeToMove = true;

        // Remove Materials
        for (int i = 0; i < 3; i++)
        {
            Inventory_Script.Instance._removeItem("String");
        }

        for (int i = 0; i < 3; i++)
        {
            Inventory_Script.Instance._removeItem(_woodUsed);
        }

        // Add To Inventory
        GameObject _newItem = Instantiate(InventoryManager.Instance.itemObject);
        _newItem.AddComponent<ItemScript>();

        ItemScript _item = _newItem.GetComponent<ItemScript>();
        _item.Item = InventoryManager.Instance.ItemContainer.Equipment.Find(x => x.ItemName == _productGoal);
        DeluxeInventory.AddItem(_item);
        Destroy(_newItem);

        Inventory_Script.Instance.SaveInventory();
        _back();
        _itemsPopUpController.instance.SetPopUpItemEquipment(_productGoal);

        _craftingBar.SetActive(false);
        _craftingImage.fillAmount = 0;

        PlayerStats.instance.Experience = 145;
        PlayerStats.instance.AddExperience(4);
    }

    /// <summary>
    /// Handles a wood button click. For the six composite recipes it checks materials, records the
    /// product and wood names, and starts the _compositingTime bar. With no such recipe recorded,
    /// it immediately builds a tool from _selectedHead and this wood.
    /// </summary>
    public void _selectWoodType (GameObject _self)
    {
        if (_craftedItem == "Hand Drill")
        {
            // The count is read back from the button text. Fewer than 3 refuses with an error and
            // leaves every field as it was.
            int _selectedAmount = Convert.ToInt32(_self.GetComponentInChildren<Text>().text);
            if (_selectedAmount < 3)
            {
                _errorScript.instance._sendError("Requires 3x wood to craft a hand drill");
                return;
            }

            // The button's name is the bare wood name, so appending " Wood" gives the inventory
            // item that _craftHandDrill removes.
            string _tempWood = _self.name;
            _productGoal = "Hand Drill";
            _woodUsed = _tempWood + " Wood";

            _craftingBar.SetActive(true);
            _craftingImage.fillAmount = 0;
            _crafting = true;
            // Every composite recipe uses _compositingTime, whatever its product.
            _craftingTime = _compositingTime;

            // Locks the player until the finishing method calls _stopLayout and sets _freeToMove
            // back to true.
            Player.instance._setupLayout();
            Player.instance._freeToMove = false;
        }
        else if (_craftedItem == "Bow Drill")
        {
            int _selectedAmount = Convert.ToInt32(_self.GetComponentInChildren<Text>().text);
            if (_selectedAmount < 3)
            {
                _errorScript.instance._sendError("Requires 3x wood to craft a Bow drill");
                return;
            }

            string _tempWood = _self.name;
            _productGoal = "Bow Drill";
            _woodUsed = _tempWood + " Wood";

            _craftingBar.SetActive(true);
            _craftingImage.fillAmount = 0;
            _crafting = true;
            _craftingTime = _compositingTime;

            Player.instance._setupLayout();
            Player.instance._freeToMove = false;
        }
        else if (_craftedItem == "Fire Plow")
        {
            int _selectedAmount = Convert.ToInt32(_self.GetComponentInChildren<Text>().text);
            if (_selectedAmount < 3)
            {
                _errorScript.instance._sendError("Requires 3x wood to craft a fireplow");
                return;
            }

            string _tempWood = _self.name;
            _productGoal = "Fire Plow";
            _woodUsed = _tempWood + " Wood";

            _craftingBar.SetActive(true);
            _craftingImage.fillAmount = 0;
            _crafting = true;
            _craftingTime = _compositingTime;

            Player.instance._setupLayout();
            Player.instance._freeToMove = false;
        }
        else if (_craftedItem == "Fishing Rod")
        {
            int _selectedAmount = Convert.ToInt32(_self.GetComponentInChildren<Text>().text);
            if (_selectedAmount < 3)
            {
                _errorScript.instance._sendError("Requires 3x wood to craft a fishing rod");
                return;
            }

            // Fishing rods check the string count first and then search DeluxeInventory's slots
            // for a hook.
            int _stringAmount = Inventory_Script.Instance.countString();
            if (_stringAmount < 3)
            {
                _errorScript.instance._sendError("Requires 3x string to craft a fishing rod");
                return;
            }

            bool _foundHookComponent = false;

            // Stops at the first matching slot, since one hook is all the recipe removes.
            for (int i = 0; i < DeluxeInventory.GetComponent<Inventory_Script>().inventorySlots.Length; i++)
            {
                if (DeluxeInventory.GetComponent<Inventory_Script>().inventorySlots[i].IsEmpty == false)
                {
                    if (DeluxeInventory.GetComponent<Inventory_Script>().inventorySlots[i].CurrentItem.Item.ItemName == "Fishing Rod Bone Hook")
                    {
                        _foundHookComponent = true;
                        break;
                    }
                }
            }

            if (_foundHookComponent == false)
            {
                _errorScript.instance._sendError("Requires a Fishing Rod Bone Hook to make a Fishing Rod");
                return;
            }

            string _clickedWood = _self.name;
            // Wood button "Oak" gives product "Oak Fishing Rod" and removes "Oak Wood" on
            // completion.
            _productGoal = _clickedWood + " Fishing Rod";
            _woodUsed = _clickedWood + " Wood";

            _craftingBar.SetActive(true);
            _craftingImage.fillAmount = 0;
            _crafting = true;
            _craftingTime = _compositingTime;

            Player.instance._setupLayout();
            Player.instance._freeToMove = false;
        }
        else if (_craftedItem == "Basket")
        {
            int _selectedAmount = Convert.ToInt32(_self.GetComponentInChildren<Text>().text);
            if (_selectedAmount < 3)
            {
                _errorScript.instance._sendError("Requires 3x wood to craft a fishing basket");
                return;
            }

            // Baskets need 3 string but no hook.
            int _stringAmount = Inventory_Script.Instance.countString();
            if (_stringAmount < 3)
            {
                _errorScript.instance._sendError("Requires 3x string to craft a fishing basket");
                return;
            }

            string _clickedWood = _self.name;
            // Wood button "Oak" gives product "Oak Basket".
            _productGoal = _clickedWood + " Basket";
            _woodUsed = _clickedWood + " Wood";

            _craftingBar.SetActive(true);
            _craftingImage.fillAmount = 0;
            _crafting = true;
            _craftingTime = _compositingTime;

            Player.instance._setupLayout();
            Player.instance._freeToMove = false;
        }
        else if (_craftedItem == "Harpoon")
        {
            int _selectedAmount = Convert.ToInt32(_self.GetComponentInChildren<Text>().text);

            if (_selectedAmount < 3)
            {
                _errorScript.instance._sendError("Requires 3x wood to craft a harpoon");
                return;
            }

            // Harpoons check for the hook before the string, so a player missing both sees the
            // hook error first.
            bool _foundHookComponent = false;

            for (int i = 0; i < DeluxeInventory.GetComponent<Inventory_Script>().inventorySlots.Length; i++)
            {
                if (DeluxeInventory.GetComponent<Inventory_Script>().inventorySlots[i].IsEmpty == false)
                {
                    if (DeluxeInventory.GetComponent<Inventory_Script>().inventorySlots[i].CurrentItem.Item.ItemName == "Harpoon Bone Hook")
                    {
                        _foundHookComponent = true;
                        break;
                    }
                }
            }

            if (_foundHookComponent == false)
            {
                _errorScript.instance._sendError("Requires a Harpoon Hook to make a harpoon");
                return;
            }

            int _stringAmount = Inventory_Script.Instance.countString();
            if (_stringAmount < 3)
            {
                _errorScript.instance._sendError("Requires 3x string to craft a harpoon");
                return;
            }

            string _clickedWood = _self.name;
            // Wood button "Oak" gives product "Oak Harpoon".
            _productGoal = _clickedWood + " Harpoon";
            _woodUsed = _clickedWood + " Wood";

            _craftingBar.SetActive(true);
            _craftingImage.fillAmount = 0;
            _crafting = true;
            _craftingTime = _compositingTime;

            Player.instance._setupLayout();
            Player.instance._freeToMove = false;
        }

        else
        {
            // Head path: no timer, no wood count check and no bar; the tool is assembled on this
            // click.
            string _clickedWood = _self.name;
            // Strips " Wood" so the product name holds only the bare wood name.
            string _woodClean = _clickedWood.Replace(" Wood", string.Empty);

            // The head name must have at least four words. For example, "Stone Axe Head I." gives
            // material "Stone", tool "Axe", type "Head" and tier "I."; fewer words make the
            // indexing throw.
            string[] _headSplit = _selectedHead.Split(' ');
            string _material = _headSplit[0];
            string _tool = _headSplit[1];
            string _type = _headSplit[2];
            string _tier = _headSplit[3];

            // Remove Resource
            for (int i = 0; i < DeluxeInventory.GetComponent<Inventory_Script>().inventorySlots.Length; i++)
            {
                if (DeluxeInventory.GetComponent<Inventory_Script>().inventorySlots[i].IsEmpty == false)
                {
                    if (DeluxeInventory.GetComponent<Inventory_Script>().inventorySlots[i].CurrentItem.Item.ItemName == _clickedWood + " Wood")
                    {
                        DeluxeInventory.GetComponent<Inventory_Script>().inventorySlots[i].RemoveItem();
                        break;
                    }
                }
            }

            // Remove Head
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

            // With wood button "Oak", the head above becomes "Stone Oak Axe I.". The type word is
            // dropped.
            string _product = _material + " " + _woodClean + " " + _tool + " " + _tier;

            // Add To Inventory
            if (_selectedHead.Contains("Mallet") || _selectedHead.Contains("Spear") || _selectedHead.Contains("Club") || _selectedHead.Contains("Knife"))
            {
                GameObject _newItem = Instantiate(InventoryManager.Instance.itemObject);
                _newItem.AddComponent<ItemScript>();

                ItemScript _item = _newItem.GetComponent<ItemScript>();
                _item.Item = InventoryManager.Instance.ItemContainer.Weapons.Find(x => x.ItemName == _product);
                DeluxeInventory.AddItem(_item);
                Destroy(_newItem);
            }
            if (_selectedHead.Contains("Axe"))
            {
                GameObject _newItem = Instantiate(InventoryManager.Instance.itemObject);
                _newItem.AddComponent<ItemScript>();

                ItemScript _item = _newItem.GetComponent<ItemScript>();
                _item.Item = InventoryManager.Instance.ItemContainer.Tools.Find(x => x.ItemName == _product);
                DeluxeInventory.AddItem(_item);
                Destroy(_newItem);
            }
            if (_selectedHead.Contains("Pick") || _selectedHead.Contains("Adze"))
            {
                GameObject _newItem = Instantiate(InventoryManager.Instance.itemObject);
                _newItem.AddComponent<ItemScript>();

                ItemScript _item = _newItem.GetComponent<ItemScript>();
                _item.Item = InventoryManager.Instance.ItemContainer.GeneralTools.Find(x => x.ItemName == _product);
                DeluxeInventory.AddItem(_item);
                Destroy(_newItem);
            }

            // Saves and closes both selection panels and every head button. This path shows no
            // popup and does not call _back.
            Inventory_Script.Instance.SaveInventory();
            _headSelection.SetActive(false);
            _woodSelection.SetActive(false);

            for (int i = 0; i < pooledAmount; i++)
            {
                pooledObjects[i].gameObject.SetActive(false);
            }

            // Head-built tools use an amount of 125 before AddExperience(4).
            PlayerStats.instance.Experience = 125;
            PlayerStats.instance.AddExperience(4);
        }
    }

    /// <summary>
    /// Stored as given. _setArmourType and _selectHideType expect exactly "I.", "II." or "III.",
    /// including the dot.
    /// </summary>
    public void _setTechnology (string _string)
    {
        _technologyNumber = _string;
    }

    /// <summary>
    /// Applies the tier's level gate (I. needs 10, II. needs 20, III. needs 50), then records the
    /// armour type and asks for the hide count. Any other tier value passes without a level check.
    /// </summary>
    public void _setArmourType (string _string)
    {
        if (_technologyNumber == "I.")
        {
            if (TEST.instance.GamesparksLive == true)
            {
                if (10 > PlayerStats.instance._returnLv(GameSparksManager.instance._ctgdata[4]._skillExp))
                {
                    _errorScript.instance._sendError("Requires level 10 crafting");
                    return;
                }
            }
            else
            {
                if (10 > TEST.instance._craftingLevel)
                {
                    _errorScript.instance._sendError("Requires level 10 crafting");
                    return;
                }
            }
        }

        if (_technologyNumber == "II.")
        {
            if (TEST
                    .instance.GamesparksLive == true)
            {
                if (20 > PlayerStats.instance._returnLv(GameSparksManager.instance._ctgdata[4]._skillExp))
                {
                    _errorScript.instance._sendError("Requires level 20 crafting");
                    return;
                }
            }
            else
            {
                if (20 > TEST
                    .instance._craftingLevel)
                {
                    _errorScript.instance._sendError("Requires level 20 crafting");
                    return;
                }
            }
        }

        if (_technologyNumber == "III.")
        {
            if (TEST
                    .instance.GamesparksLive == true)
            {
                if (50 > PlayerStats.instance._returnLv(GameSparksManager.instance._ctgdata[4]._skillExp))
                {
                    _errorScript.instance._sendError("Requires level 50 crafting");
                    return;
                }
            }
            else
            {
                if (50 > TEST.instance._craftingLevel)
                {
                    _errorScript.instance._sendError("Requires level 50 crafting");
                    return;
                }
            }
        }
            // Reached only if no gate returned early, so a refused click leaves the previous
            // armour type in place.
            _armourType = _string;
        _openHideSelection();
    }

    /// <summary>
    /// Clothing completion: removes five String and five of _selectedHide, clears _selectedHide,
    /// and adds the composed _craftedItem from Equipment.
    /// </summary>
    public void _craftClothing()
    {
        Player.instance._stopLayout();
        Player.instance._freeToMove = true;

        for (int i = 0; i < 5; i++)
        {
            Inventory_Script.Instance._removeItem("String");
        }
        _craftingBar.SetActive(false);
        _craftingImage.fillAmount = 0;

        for (int i = 0; i < 5; i++)
        {
            Inventory_Script.Instance._removeItem(_selectedHide);
        }
        // Cleared before the next FixedUpdate, so the next timed craft is not routed here again.
        _selectedHide = string.Empty;

        GameObject _newItem = Instantiate(InventoryManager.Instance.itemObject);
        _newItem.AddComponent<ItemScript>();

        ItemScript _item = _newItem.GetComponent<ItemScript>();
        _item.Item = InventoryManager.Instance.ItemContainer.Equipment.Find(x => x.ItemName == _craftedItem);
        DeluxeInventory.AddItem(_item);
        Destroy(_newItem);

        Inventory_Script.Instance.SaveInventory();
        _itemsPopUpController.instance.SetPopUpItemEquipment(_craftedItem);

        _back();

        // The tier tests cannot overlap: " II." is not found in "… Piece I." and " III." is not
        // found in "… Piece II.". A name ending " II." therefore only gets the 165 amount.
        if (_craftedItem.Contains(" I."))
        {
            PlayerStats.instance.Experience = 105;
            PlayerStats.instance.AddExperience(4);
        }

        if (_craftedItem.Contains(" II."))
        {
            PlayerStats.instance.Experience = 165;
            PlayerStats.instance.AddExperience(4);
        }

        if (_craftedItem.Contains(" III."))
        {
            PlayerStats.instance.Experience = 225;
            PlayerStats.instance.AddExperience(4);
        }
    }

    /// <summary>
    /// Handles a hide button click: resolves the full hide name, checks materials and needle,
    /// builds the clothing name, and starts the _stichingTime bar.
    /// </summary>
    public void _selectHideType(GameObject _self)
    {
        string _clickHide = string.Empty;

        for (int i = 0; i < _hideamount.Count; i++)
        {
            // Partial match on the button's name; button "Deer" picks the first entry containing
            // it, such as "Deer Rawhide". With no match, _clickHide stays empty.
            if (_hideamount[i]._hideName.Contains(_self.name) == true)
            {
                _clickHide = _hideamount[i]._hideName;
                break;
            }
        }

        // Checks run in order: 5 hide from the button text, then the needle, then 5 string. The
        // first failure reports and returns.
        int _selectedAmount = Convert.ToInt32(_self.GetComponentInChildren<Text>().text);

        if (_selectedAmount < 5)
        {
            _errorScript.instance._sendError("Requires 5x hide");
            return;
        }

        if (_hasNeedle == false)
        {
            _errorScript.instance._sendError("Requires a needle to stich clothing");
            return;
        }

        int _stringAmount = Inventory_Script.Instance.countString();
        if(_stringAmount < 5)
        {
            _errorScript.instance._sendError("Requires 5x string");
            return;
        }

        string _trimNoun = string.Empty;

        // Glyptodon entries end in " Scales" and the rest in " Rawhide"; removing the suffix
        // leaves the noun that starts the product name.
        if (_clickHide.Contains("Glyptodon"))
        {
            _trimNoun = _clickHide.Replace(" Scales", string.Empty);
        }
        else
        {
            _trimNoun = _clickHide.Replace(" Rawhide", string.Empty);
        }

        // Hide "Deer Rawhide", armour type "Chest" and tier "II." give "Deer Chest Piece II.".
        string _product = _trimNoun + " " + _armourType + " Piece " + _technologyNumber;
        _craftedItem = _product;
        // Setting _selectedHide is what routes the finished bar to _craftClothing.
        _selectedHide = _clickHide;

        _craftingBar.SetActive(true);
        _craftingImage.fillAmount = 0;
        _crafting = true;
        _craftingTime = _stichingTime;

        Player.instance._setupLayout();
        Player.instance._freeToMove = false;
    }

    /// <summary>
    /// String has no level gate; it needs 3 fiber and uses _stringCraftTime.
    /// </summary>
    public void _prepareString ()
    {
        int _fiberAmount = Inventory_Script.Instance.countFiber();
        if(_fiberAmount < 3)
        {
            _errorScript.instance._sendError("Requires 3x fiber to make a string");
            return;
        }
        _craftedItem = "String";
        _craftingBar.SetActive(true);
        _craftingImage.fillAmount = 0;
        _crafting = true;
        _craftingTime = _stringCraftTime;

        Player.instance._setupLayout();
        Player.instance._freeToMove = false;
    }

    /// <summary>
    /// Removes three Fiber and adds one String from the Resources list with the basic popup; the
    /// amount is 35.
    /// </summary>
    public void _craftString ()
    {
        Player.instance._stopLayout();
        Player.instance._freeToMove = true;

        for (int i = 0; i < 3; i++)
        {
            Inventory_Script.Instance._removeItem("Fiber");
        }

        _craftingBar.SetActive(false);
        _craftingImage.fillAmount = 0;

        GameObject _newItem = Instantiate(InventoryManager.Instance.itemObject);
        _newItem.AddComponent<ItemScript>();

        ItemScript _item = _newItem.GetComponent<ItemScript>();
        _item.Item = InventoryManager.Instance.ItemContainer.Resources.Find(x => x.ItemName == "String");
        DeluxeInventory.AddItem(_item);
        Destroy(_newItem);
        Inventory_Script.Instance.SaveInventory();
        _itemsPopUpController.instance.SetPopUpItemBasic("String", 0);

        PlayerStats.instance.Experience = 35;
        PlayerStats.instance.AddExperience(4);
    }

    /// <summary>
    /// Needs level 5 and 5 string. _craftedItem is set before the string check, so a refusal still
    /// leaves it as "Fishing Net".
    /// </summary>
    public void _prepareFishingNet ()
    {
        if (TEST
                .instance.GamesparksLive == true)
        {
            if (5 > PlayerStats.instance._returnLv(GameSparksManager.instance._ctgdata[4]._skillExp))
            {
                _errorScript.instance._sendError("Requires level 5 crafting");
                return;
            }
        }
        else
        {
            if (5 > TEST
                .instance._craftingLevel)
            {
                _errorScript.instance._sendError("Requires level 5 crafting");
                return;
            }
        }

        _craftedItem = "Fishing Net";

        int _stringAmount = Inventory_Script.Instance.countString();

        if (_stringAmount < 5)
        {
            _errorScript.instance._sendError("Requires 5x string to make a fishing net");
            return;
        }

        _craftingBar.SetActive(true);
        _craftingImage.fillAmount = 0;
        _crafting = true;
        _craftingTime = _stringCraftTime;

        Player.instance._setupLayout();
        Player.instance._freeToMove = false;
    }

    /// <summary>
    /// Removes five String and adds a Fishing Net from Equipment; the amount is 60.
    /// </summary>
    public void _craftNet()
    {
        Player.instance._stopLayout();
        Player.instance._freeToMove = true;

        for (int i = 0; i < 5; i++)
        {
            Inventory_Script.Instance._removeItem("String");
        }

        GameObject _newItem = Instantiate(InventoryManager.Instance.itemObject);
        _newItem.AddComponent<ItemScript>();

        ItemScript _item = _newItem.GetComponent<ItemScript>();
        _item.Item = InventoryManager.Instance.ItemContainer.Equipment.Find(x => x.ItemName == "Fishing Net");
        DeluxeInventory.AddItem(_item);
        Destroy(_newItem);

        Inventory_Script.Instance.SaveInventory();
        _itemsPopUpController.instance.SetPopUpItemEquipment("Fishing Net");

        _craftingBar.SetActive(false);
        _craftingImage.fillAmount = 0;

        PlayerStats.instance.Experience = 60;
        PlayerStats.instance.AddExperience(4);
    }

    /// <summary>
    /// Needs level 10, at least one bone and a burin. The bar lasts _boningTime minus
    /// _bonusBoningSpeed seconds.
    /// </summary>
    public void _prepareBoneNeedle ()
    {
        if (TEST.instance.GamesparksLive == true)
        {
            if (10 > PlayerStats.instance._returnLv(GameSparksManager.instance._ctgdata[4]._skillExp))
            {
                _errorScript.instance._sendError("Requires level 10 crafting");
                return;
            }
        }
        else
        {
            if (10 > TEST.instance._craftingLevel)
            {
                _errorScript.instance._sendError("Requires level 10 crafting");
                return;
            }
        }

        _craftedItem = "Bone Needle";

        int _boneAmount = Inventory_Script.Instance.countBones();
        if (_boneAmount < 1)
        {
            _errorScript.instance._sendError("Requires bones to make a bone needle");
            return;
        }

        if (Inventory_Script.Instance._hasBurin() == false)
        {
            _errorScript.instance._sendError("Requires a burin to craft a bone needle");
            return;
        }

        _craftingBar.SetActive(true);
        _craftingImage.fillAmount = 0;
        _crafting = true;
        _craftingTime = _boningTime - _bonusBoningSpeed;

        Player.instance._setupLayout();
        Player.instance._freeToMove = false;
    }

    /// <summary>
    /// Removes one Bones item and adds a Bone Needle from Equipment; the amount is 75.
    /// </summary>
    public void _craftBoneNeedle ()
    {
        Player.instance._stopLayout();
        Player.instance._freeToMove = true;

        for (int i = 0; i < 1; i++)
        {
            Inventory_Script.Instance._removeItem("Bones");
        }

        GameObject _newItem = Instantiate(InventoryManager.Instance.itemObject);
        _newItem.AddComponent<ItemScript>();

        ItemScript _item = _newItem.GetComponent<ItemScript>();
        _item.Item = InventoryManager.Instance.ItemContainer.Equipment.Find(x => x.ItemName == "Bone Needle");
        DeluxeInventory.AddItem(_item);
        Destroy(_newItem);

        Inventory_Script.Instance.SaveInventory();
        _itemsPopUpController.instance.SetPopUpItemEquipment("Bone Needle");

        _craftingBar.SetActive(false);
        _craftingImage.fillAmount = 0;

        PlayerStats.instance.Experience = 75;
        PlayerStats.instance.AddExperience(4);
    }

    /// <summary>
    /// Same checks as the needle, but at level 30. The hook made here is what the harpoon branch of
    /// _selectWoodType looks for.
    /// </summary>
    public void _prepareHarpoonHook ()
    {
        if (TEST.instance.GamesparksLive == true)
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

        int _boneAmount = Inventory_Script.Instance.countBones();

        if (_boneAmount < 1)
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
        _craftingTime = _boningTime - _bonusBoningSpeed;

        Player.instance._setupLayout();
        Player.instance._freeToMove = false;
    }

    /// <summary>
    /// Removes one Bones item and adds a Harpoon Bone Hook from the Others list; the amount is 185.
    /// </summary>
    public void _craftBoneHook()
    {
        Player.instance._stopLayout();
        Player.instance._freeToMove = true;

        for (int i = 0; i < 1; i++)
        {
            Inventory_Script.Instance._removeItem("Bones");
        }

        GameObject _newItem = Instantiate(InventoryManager.Instance.itemObject);
        _newItem.AddComponent<ItemScript>();

        ItemScript _item = _newItem.GetComponent<ItemScript>();
        _item.Item = InventoryManager.Instance.ItemContainer.Others.Find(x => x.ItemName == "Harpoon Bone Hook");
        DeluxeInventory.AddItem(_item);
        Destroy(_newItem);

        Inventory_Script.Instance.SaveInventory();
        _itemsPopUpController.instance.SetPopUpItemOthers("Harpoon Bone Hook");

        _craftingBar.SetActive(false);
        _craftingImage.fillAmount = 0;

        PlayerStats.instance.Experience = 185;
        PlayerStats.instance.AddExperience(4);
    }

    /// <summary>
    /// Same checks as the needle, but at level 40. The hook made here is required by the fishing
    /// rod branch.
    /// </summary>
    public void _prepareFishingRodBoneHook()
    {
        if (TEST.instance.GamesparksLive == true)
        {
            if (40 > PlayerStats.instance._returnLv(GameSparksManager.instance._ctgdata[4]._skillExp))
            {
                _errorScript.instance._sendError("Requires level 40 crafting");
                return;
            }
        }
        else
        {
            if (40 > TEST.instance._craftingLevel)
            {
                _errorScript.instance._sendError("Requires level 40 crafting");
                return;
            }
        }

        _craftedItem = "Fishing Rod Bone Hook";

        int _boneAmount = Inventory_Script.Instance.countBones();

        if (_boneAmount < 1)
        {
            _errorScript.instance._sendError("Requires bones to make a Fishing Rod Bone Hook");
            return;
        }

        if (Inventory_Script.Instance._hasBurin() == false)
        {
            _errorScript.instance._sendError("Requires a burin to craft a Fishing Rod Bone Hook");
            return;
        }

        _craftingBar.SetActive(true);
        _craftingImage.fillAmount = 0;
        _crafting = true;
        _craftingTime = _boningTime - _bonusBoningSpeed;

        Player.instance._setupLayout();
        Player.instance._freeToMove = false;
    }

    /// <summary>
    /// Removes one Bones item and adds a Fishing Rod Bone Hook from the Others list; the amount is
    /// 205.
    /// </summary>
    public void _craftFishingRodBoneHook()
    {
        Player.instance._stopLayout();
        Player.instance._freeToMove = true;

        for (int i = 0; i < 1; i++)
        {
            Inventory_Script.Instance._removeItem("Bones");
        }

        GameObject _newItem = Instantiate(InventoryManager.Instance.itemObject);
        _newItem.AddComponent<ItemScript>();

        ItemScript _item = _newItem.GetComponent<ItemScript>();
        _item.Item = InventoryManager.Instance.ItemContainer.Others.Find(x => x.ItemName == "Fishing Rod Bone Hook");
        DeluxeInventory.AddItem(_item);
        Destroy(_newItem);

        Inventory_Script.Instance.SaveInventory();
        _itemsPopUpController.instance.SetPopUpItemOthers("Fishing Rod Bone Hook");

        _craftingBar.SetActive(false);
        _craftingImage.fillAmount = 0;

        PlayerStats.instance.Experience = 205;
        PlayerStats.instance.AddExperience(4);
    }

    /// <summary>
    /// Serializable so the Unity Inspector can edit the wood list. _woodGO is the button whose
    /// child Text shows _woodNmb.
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

    /// <summary>
    /// Serializable hide entry. _hideName is the full inventory name that _selectHideType finds by
    /// partial match and _craftClothing removes.
    /// </summary>
    [System.Serializable]
    public class _hideAmount
    {
        public string _hideName;
        public int _hideNmb;
        public GameObject _hideGO;
        public _hideAmount(string _hidename, int _hidenmb, GameObject _hidego)
        {
            _hideName = _hidename;
            _hideNmb = _hidenmb;
            _hideGO = _hidego;
        }
    }
}
