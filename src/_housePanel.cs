/*
 * Runs a crafting panel. Level and ingredient checks start a timed crafting bar, and FixedUpdate
 * finishes the chosen recipe once the bar fills. Each prepare method, and _selectWoodType for wood
 * recipes, sets _craftedItem (with _productGoal and _woodUsed where needed), a _craftingTime and
 * _crafting = true, and sets Player._freeToMove to false. FixedUpdate grows the bar image and, at
 * full fill, picks a _craft method by _craftedItem. That method takes the ingredients, adds the
 * product to DeluxeInventory, saves, shows a popup, resets the bar and frees the player.
 * Head-based tools skip the bar: the last branch of _selectWoodType builds and adds them at once,
 * and a pool of entries made in Start lists the heads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class _housePanel : MonoBehaviour {
	/// <summary>
	/// Set to this component in Awake; a panel that wakes later would overwrite it.
	/// </summary>
	public static _housePanel instance;

	public GameObject _pooledObject;
	/// <summary>
	/// Entries created once in Start. _checkInventory indexes pooledObjects from 0 to pooledAmount
	/// - 1, so changing this after Start can index past the list.
	/// </summary>
	public int pooledAmount = 14;
	/// <summary>
	/// Entries are parented under _targetPanel; an inactive entry counts as free for
	/// GetPooledObject.
	/// </summary>
	List<GameObject> pooledObjects;

	public GameObject _targetPanel;

	public Inventory DeluxeInventory;
	/// <summary>
	/// Full item name of the chosen head, read from the clicked entry's label. The last branch of
	/// _selectWoodType splits it on spaces and needs at least four words.
	/// </summary>
	public string _selectedHead;
	public GameObject _woodSelection;
	public GameObject _headSelection;
	public GameObject _fishingrodhook;

	public GameObject _craftingBar;
	public Image _craftingImage;
	public Text _craftingPercentageText;
	public float _craftingPercentage;
	public bool _crafting;
	public float _craftingTime;
	public string _lookingTarget;
	/// <summary>
	/// Recipe key. FixedUpdate dispatches on it, _setWoodAmount uses it to choose which picker
	/// opens, and _selectWoodType uses it to choose a branch. The empty value set by _selectHead
	/// sends _selectWoodType to the head-tool branch.
	/// </summary>
	public string _craftedItem;
	/// <summary>
	/// Item name that the fishing rod and bow drill completions look up, e.g. clicking a wood
	/// object named "Pine" for a fishing rod gives "Pine Fishing Rod".
	/// </summary>
	public string _productGoal = string.Empty;
	/// <summary>
	/// Clicked object's name plus " Wood"; completions remove this item name three times.
	/// </summary>
	public string _woodUsed = string.Empty;

	/// <summary>
	/// Bar length for the bone hook, reduced by _bonusBoningSpeed in _prepareFishingRodBoneHook.
	/// </summary>
	public float _boningTime = 0;
	/// <summary>
	/// Bar length used by every wood branch of _selectWoodType.
	/// </summary>
	public float _compositingTime = 0;
	public int _bonusBoningSpeed = 0;

	//woodamount
	[Serializable]
	public class _woodAmount {
		public string _woodName;
		public int _woodNmb;
		public GameObject _woodGO;
		public _woodAmount(string _woodname, int _woodnmb, GameObject _woodgo) {
			_woodName = _woodname;
			_woodNmb = _woodnmb;
			_woodGO = _woodgo;
		}
	}
	/// <summary>
	/// This class only reads these counts, in _setWoodAmount; it never changes them.
	/// </summary>
	public List<_woodAmount> _woodamount = new List<_woodAmount>();

	/// <summary>
	/// Builds the pool once and starts every entry inactive, so all of them are free for
	/// GetPooledObject.
	/// </summary>
	void Start() {
		//pool
		pooledObjects = new List<GameObject>();
		for (int i = 0; i < pooledAmount; i++) {
			GameObject obj = Instantiate(_pooledObject, _targetPanel.transform);
			obj.SetActive(false);
			pooledObjects.Add(obj);
		}
	}

	/// <summary>
	/// Inside FixedUpdate, Time.deltaTime returns the fixed step. Example: a _craftingTime of 10
	/// with a 0.02 s step adds 0.002 per call, so the bar fills after 500 calls, which is 10
	/// seconds.
	/// </summary>
	void FixedUpdate() {
		//crafting
		if (_crafting) {
			// Image.fillAmount is clamped to 0..1, so the last step lands exactly on 1 and the
			// equality check below can match. A _craftingTime of 0 makes the increment infinite,
			// which clamps to 1 and completes on the first step.
			_craftingImage.fillAmount += 1.0f / _craftingTime * Time.deltaTime;
			_craftingPercentage = _craftingImage.fillAmount * 100;
			// "F0" rounds the percentage to a whole number.
			_craftingPercentageText.text = _craftingPercentage.ToString("F0") + "%";

			// Only the six keys below trigger a completion method; for any other key this block
			// just clears _crafting.
			if (_craftingImage.fillAmount == 1) {
				if (_craftedItem == "Fishing Rod") {
					_craftFishingRod();
				}
				if (_craftedItem == "Fishing Rod Bone Hook") {
					_craftFishingRodBoneHook();
				}
				if (_craftedItem == "Bow Drill") {
					_craftBowDrill();
				}
				if (_craftedItem == "Grinding Stone Set") {
					_craftGrindingStoneSet();
				}
				if (_craftedItem == "Einkorn Wheat Flour") {
					_craftEinkornWheatFlour();
				}
				if (_craftedItem == "Barley Flour") {
					_craftBarleyFlour();
				}
				// Cleared after the dispatch so the completion runs only once. The timer stays
				// stopped until a prepare method sets _crafting again.
				_crafting = false;
			}
		}
	}

	void Awake() {
		instance = this;
	}
	/// <summary>
	/// The window is shown and hidden through alpha and raycast blocking, not through SetActive, so
	/// this object keeps running FixedUpdate while hidden.
	/// </summary>
	public CanvasGroup _canvasGroup;
	/// <summary>
	/// Toggle: only an alpha of exactly 1 counts as open, so any other alpha opens the window.
	/// </summary>
	public void _openWindow() {
		if (_canvasGroup.alpha == 1) {
			_canvasGroup.alpha = 0;
			_canvasGroup.blocksRaycasts = false;
		} else {
			_canvasGroup.alpha = 1;
			_canvasGroup.blocksRaycasts = true;
		}
	}

	public void _closeWindow() {
		_canvasGroup.alpha = 0;
		_canvasGroup.blocksRaycasts = false;
	}

	/// <summary>
	/// Hides the three selection sub-panels; the rod and bow drill completions call this after
	/// finishing.
	/// </summary>
	public void _back() {
		_headSelection.SetActive(false);
		_woodSelection.SetActive(false);
		_fishingrodhook.SetActive(false);
	}

	/// <summary>
	/// Requires crafting level 15. In live mode the level comes from PlayerStats._returnLv on the
	/// skill experience at index 4 of GameSparks data; otherwise TEST's local level is used. It
	/// then refills the pool with inventory heads.
	/// </summary>
	public void _checkInventory() {
		if (TEST.instance.GamesparksLive) {
			if (15 > PlayerStats.instance._returnLv(GameSparksManager.instance._ctgdata[4]._skillExp)) {
				_errorScript.instance._sendError("Requires level 15 crafting");
				return;
			}
		} else {
			if (15 > TEST.instance._craftingLevel) {
				_errorScript.instance._sendError("Requires level 15 crafting");
				return;
			}
		}

		//refresh
		_headSelection.SetActive(true);
		_woodSelection.SetActive(false);
		// Frees every entry first so that entries from an earlier listing can be reused.
		for (int i = 0; i < pooledAmount; i++) {
			pooledObjects[i].gameObject.SetActive(false);
		}

		for (int i = 0; i < Inventory_Script.Instance.inventorySlots.Length; i++) {
			Slot _slot = Inventory_Script.Instance.inventorySlots[i].GetComponent<Slot>();

			if (_slot.IsEmpty) {

			} else {
				// This is a substring match, so any item name containing "Head" gets an entry.
				// Each slot gets its own entry, so one head in two slots is listed twice.
				if (_slot.CurrentItem.Item.ItemName.Contains("Head")) {
					GameObject obj = GetPooledObject();
					// Null once all pooled entries are active; heads beyond the pool size are
					// skipped without an error.
					if (obj != null) {
						obj.GetComponent<Image>().sprite = _slot.CurrentItem.spriteNeutral;
						obj.SetActive(true);
						// This label is what _selectHead later reads back into _selectedHead.
						obj.GetComponentInChildren<Text>().text = _slot.CurrentItem.Item.ItemName;
					}
				}
			}
		}
	}

	/// <summary>
	/// Linear scan that returns the first inactive entry, or null when every entry is active.
	/// </summary>
	public GameObject GetPooledObject() {
		for (int i = 0; i < pooledObjects.Count; i++) {
			if (!pooledObjects[i].activeInHierarchy) {
				return pooledObjects[i];
			}
		}
		return null;
	}

	/// <summary>
	/// The six named wood recipes open the wood picker; any other _craftedItem, including empty,
	/// opens the head picker. After that, a wood button is shown only when its count is above zero.
	/// </summary>
	public void _setWoodAmount() {
		if (_craftedItem == "Harpoon" || _craftedItem == "Basket" || _craftedItem == "Fishing Rod" || _craftedItem == "Fire Plow" || _craftedItem == "Hand Drill" || _craftedItem == "Bow Drill") {
			_woodSelection.SetActive(true);
		} else {
			_headSelection.SetActive(true);
		}

		for(int i = 0; i < _woodamount.Count; i++) {
			if (_woodamount[i]._woodNmb > 0) {
				// The label holds the count as text; _selectWoodType parses it back to check the
				// three-wood requirement.
				_woodamount[i]._woodGO.GetComponentInChildren<Text>().text = _woodamount[i]._woodNmb.ToString();
				_woodamount[i]._woodGO.SetActive(true);
			} else {
				_woodamount[i]._woodGO.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Requires crafting level 65. On failure it returns before _craftedItem is set, so the
	/// previous key stays.
	/// </summary>
	public void _prepareBowDrillPanel() {
		if (TEST.instance.GamesparksLive) {
			if (65 > PlayerStats.instance._returnLv(GameSparksManager.instance._ctgdata[4]._skillExp)) {
				_errorScript.instance._sendError("Requires level 65 crafting");
				return;
			}
		} else {
			if (65 > TEST.instance._craftingLevel) {
				_errorScript.instance._sendError("Requires level 65 crafting");
				return;
			}
		}

		_craftedItem = "Bow Drill";
		_openWoodSelection();
	}

	/// <summary>
	/// Requires crafting level 40, then works like _prepareBowDrillPanel.
	/// </summary>
	public void _prepareFishingRodPanel() {
		if (TEST.instance.GamesparksLive) {
			if (40 > PlayerStats.instance._returnLv(GameSparksManager.instance._ctgdata[4]._skillExp)) {
				_errorScript.instance._sendError("Requires level 40 crafting");
				return;
			}
		} else {
			if (40 > TEST.instance._craftingLevel) {
				_errorScript.instance._sendError("Requires level 40 crafting");
				return;
			}
		}

		_craftedItem = "Fishing Rod";
		_openWoodSelection();
	}

	public void _openWoodSelection() {
		Inventory_Script.Instance._countResources_WoodHouse();
	}

	/// <summary>
	/// Clears _craftedItem so the next wood click reaches the head-tool branch of _selectWoodType.
	/// </summary>
	public void _selectHead(GameObject _self) {
		_craftedItem = string.Empty;
		_selectedHead = _self.GetComponentInChildren<Text>().text;
		_woodSelection.SetActive(true);
		_openWoodSelection();
	}

	/// <summary>
	/// Called from FixedUpdate when the bar fills. It removes one hook, three string and three
	/// _woodUsed by name, then adds _productGoal from the Equipment list. These ingredients are
	/// checked only when the bar starts, not here.
	/// </summary>
	public void _craftFishingRod() {
		//removes resource
		Player.instance._stopLayout();
		Player.instance._freeToMove = true;

		for (int i = 0; i < 1; i++) {
			//remove item
			Inventory_Script.Instance._removeItem("Fishing Rod Bone Hook");
		}

		for (int i = 0; i < 3; i++) {
			//remove item
			Inventory_Script.Instance._removeItem("String");
		}

		for (int i = 0; i < 3; i++) {
			//remove item
			Inventory_Script.Instance._removeItem(_woodUsed);
		}

		// The temporary object only carries the ItemScript passed to AddItem and is destroyed
		// right after.
		GameObject obj = Instantiate(InventoryManager.Instance.itemObject);
		obj.AddComponent<ItemScript>();
		ItemScript script = obj.GetComponent<ItemScript>();

		// Find returns null when no Equipment item has exactly this name.
		script.Item = InventoryManager.Instance.ItemContainer.Equipment.Find(x => x.ItemName == _productGoal);
		DeluxeInventory.AddItem(script);
		Destroy(obj);
		Inventory_Script.Instance.SaveInventory();
		_back();
		_itemsPopUpController.instance.SetPopUpItemEquipment(_productGoal);
		_craftingBar.SetActive(false);
		_craftingImage.fillAmount = 0;
		// Assigns an absolute Experience value, then calls AddExperience(4); each recipe uses its
		// own value.
		PlayerStats.instance.Experience = 210;
		PlayerStats.instance.AddExperience(4);
	}
	/// <summary>
	/// Removes only three _woodUsed and takes the product from the Others list.
	/// </summary>
	public void _craftBowDrill() {
		//removes resource
		Player.instance._stopLayout();
		Player.instance._freeToMove = true;

		for (int i = 0; i < 3; i++) {
			//remove item
			Inventory_Script.Instance._removeItem(_woodUsed);
		}

		GameObject obj = Instantiate(InventoryManager.Instance.itemObject);
		obj.AddComponent<ItemScript>();
		ItemScript script = obj.GetComponent<ItemScript>();

		script.Item = InventoryManager.Instance.ItemContainer.Others.Find(x => x.ItemName == _productGoal);
		DeluxeInventory.AddItem(script);
		Destroy(obj);
		Inventory_Script.Instance.SaveInventory();
		_back();
		_itemsPopUpController.instance.SetPopUpItemOthers(_productGoal);
		_craftingBar.SetActive(false);
		_craftingImage.fillAmount = 0;
		PlayerStats.instance.Experience = 255;
		PlayerStats.instance.AddExperience(4);
	}

	/// <summary>
	/// Dispatches on _craftedItem. Each wood branch parses the clicked button's count, checks any
	/// extra ingredients, derives _woodUsed (and for some branches _productGoal) from the clicked
	/// object's name, and starts the bar with _compositingTime. Every branch returns after an
	/// error.
	/// </summary>
	public void _selectWoodType(GameObject _self) {
		if (_craftedItem == "Hand Drill") {
			// Convert.ToInt32 throws a FormatException when the label is not a whole number.
			int _numb = Convert.ToInt32(_self.GetComponentInChildren<Text>().text);
			if (_numb < 3) {
				_errorScript.instance._sendError("Requires 3x wood to craft a hand drill");
				return;
			} 

			//clicked on
			string _namely = _self.name;
			_productGoal = "Hand Drill";

			//woodused
			_woodUsed = _namely + " Wood";

			//setup bar
			_craftingBar.SetActive(true);
			_craftingImage.fillAmount = 0;
			_crafting = true;
			_craftingTime = _compositingTime;
			Player.instance._setupLayout();
			Player.instance._freeToMove = false;
			return;
		}
		if (_craftedItem == "Bow Drill") {
			int _numb = Convert.ToInt32(_self.GetComponentInChildren<Text>().text);
			if (_numb < 3) {
				_errorScript.instance._sendError("Requires 3x wood to craft a Bow drill");
				return;
			} 

			//clicked on
			string _namely = _self.name;
			_productGoal = "Bow Drill";

			//woodused
			_woodUsed = _namely + " Wood";

			//setup bar
			_craftingBar.SetActive(true);
			_craftingImage.fillAmount = 0;
			_crafting = true;
			_craftingTime = _compositingTime;
			Player.instance._setupLayout();
			Player.instance._freeToMove = false;
			return;
		}
		if (_craftedItem == "Fire Plow") {
			int _numb = Convert.ToInt32(_self.GetComponentInChildren<Text>().text);
			if (_numb < 3) {
				_errorScript.instance._sendError("Requires 3x wood to craft a fireplow");
				return;
			} 

			//clicked on
			string _namely = _self.name;
			_productGoal = "Fire Plow";

			//woodused
			_woodUsed = _namely + " Wood";

			//setup bar
			_craftingBar.SetActive(true);
			_craftingImage.fillAmount = 0;
			_crafting = true;
			_craftingTime = _compositingTime;
			Player.instance._setupLayout();
			Player.instance._freeToMove = false;
			return;
		}
		if (_craftedItem == "Fishing Rod") {
			int _numb = Convert.ToInt32(_self.GetComponentInChildren<Text>().text);
			if (_numb < 3) {
				_errorScript.instance._sendError("Requires 3x wood to craft a fishing rod");
				return;
			} 
			// String is counted only here; the completion removes three string without checking
			// again.
			int _str = Inventory_Script.Instance.countString();
			if (_str < 3) {
				_errorScript.instance._sendError("Requires 3x string to craft a fishing rod");
				return;
			} 
			bool _hashook = false;
			// Searches the slots on DeluxeInventory's Inventory_Script, not on
			// Inventory_Script.Instance.
			for (int i = 0; i < DeluxeInventory.GetComponent<Inventory_Script>().inventorySlots.Length; i++) {
				Slot _slot = DeluxeInventory.GetComponent<Inventory_Script>().inventorySlots[i];
				if (_slot.IsEmpty) {
					
				} else {
					if (_slot.CurrentItem.Item.ItemName == "Fishing Rod Bone Hook") {
						_hashook = true;
						break;
					}
				}
			}
			if (!_hashook) {
				_errorScript.instance._sendError("Requires a Fishing Rod Bone Hook to make a Fishing Rod");
				return;
			}
			//clicked on
			string _namely = _self.name;
			// The wood name is prefixed to the recipe name, and the result must match an Equipment
			// item name exactly at completion.
			_productGoal = _namely + " Fishing Rod";

			//woodused
			_woodUsed = _namely + " Wood";

			//setup bar
			_craftingBar.SetActive(true);
			_craftingImage.fillAmount = 0;
			_crafting = true;
			_craftingTime = _compositingTime;
			Player.instance._setupLayout();
			Player.instance._freeToMove = false;
			return;
		}
		if (_craftedItem == "Basket") {
			int _numb = Convert.ToInt32(_self.GetComponentInChildren<Text>().text);
			if (_numb < 3) {
				_errorScript.instance._sendError("Requires 3x wood to craft a fishing basket");
				return;
			} 
			int _str = Inventory_Script.Instance.countString();
			if (_str < 3) {
				_errorScript.instance._sendError("Requires 3x string to craft a harpoon");
				return;
			} 
			//clicked on
			string _namely = _self.name;
			_productGoal = _namely + " Basket";

			//woodused
			_woodUsed = _namely + " Wood";

			//setup bar
			_craftingBar.SetActive(true);
			_craftingImage.fillAmount = 0;
			_crafting = true;
			_craftingTime = _compositingTime;
			Player.instance._setupLayout();
			Player.instance._freeToMove = false;
			return;
		}

		// The else below belongs only to this check, so it handles every key not returned from
		// above, including the empty key set by _selectHead.
		if (_craftedItem == "Harpoon") {
			int _numb = Convert.ToInt32(_self.GetComponentInChildren<Text>().text);
			if (_numb < 3) {
				_errorScript.instance._sendError("Requires 3x wood to craft a harpoon");
				return;
			} 
			bool _hashook = false;
			for (int i = 0; i < DeluxeInventory.GetComponent<Inventory_Script>().inventorySlots.Length; i++) {
				Slot _slot = DeluxeInventory.GetComponent<Inventory_Script>().inventorySlots[i];
				if (_slot.IsEmpty) {
					
				} else {
					if (_slot.CurrentItem.Item.ItemName == "Harpoon Bone Hook") {
						_hashook = true;
						break;
					}
				}
			}
			if (!_hashook) {
				_errorScript.instance._sendError("Requires a Harpoon Hook to make a harpoon");
				return;
			}
			int _str = Inventory_Script.Instance.countString();
			if (_str < 3) {
				_errorScript.instance._sendError("Requires 3x string to craft a harpoon");
				return;
			} 
			//clicked on
			string _namely = _self.name;
			_productGoal = _namely + " Harpoon";

			//woodused
			_woodUsed = _namely + " Wood";

			//setup bar
			_craftingBar.SetActive(true);
			_craftingImage.fillAmount = 0;
			_crafting = true;
			_craftingTime = _compositingTime;
			Player.instance._setupLayout();
			Player.instance._freeToMove = false;
		} else {
			//clicked on
			string _name = _self.name;
			// Strips a " Wood" suffix if the name has one. The slot search below appends " Wood"
			// to the raw name instead.
			string _clean = _name.Replace(" Wood", string.Empty);

			//selected head
			string[] words = _selectedHead.Split(' ');

			string _adj01 = words[0];
			string _prim = words[1];
			string _material = words[2];
			string _stylename = words[3];

			//removes the wood and the head
			for (int i = 0; i < DeluxeInventory.GetComponent<Inventory_Script>().inventorySlots.Length; i++) {
				Slot _slot = DeluxeInventory.GetComponent<Inventory_Script>().inventorySlots[i];
				if (_slot.IsEmpty) {

				} else {
					if (_slot.CurrentItem.Item.ItemName == _name + " Wood") {
						_slot.RemoveItem();
						break;
					}
				}
			}
			for (int i = 0; i < DeluxeInventory.GetComponent<Inventory_Script>().inventorySlots.Length; i++) {
				Slot _slot = DeluxeInventory.GetComponent<Inventory_Script>().inventorySlots[i];
				if (_slot.IsEmpty) {

				} else {
					if (_slot.CurrentItem.Item.ItemName == _selectedHead) {
						_slot.RemoveItem();
						break;
					}
				}
			}

			//make the tool
			string tool = _adj01 + " " + _clean + " " + _prim + " " + _stylename;

			//weapons
			if (_selectedHead.Contains("Mallet") || _selectedHead.Contains("Spear") || _selectedHead.Contains("Club") || _selectedHead.Contains("Knife")) {
				GameObject obj = Instantiate(InventoryManager.Instance.itemObject);
				obj.AddComponent<ItemScript>();
				ItemScript script = obj.GetComponent<ItemScript>();

				script.Item = InventoryManager.Instance.ItemContainer.Weapons.Find(x => x.ItemName == tool);
				DeluxeInventory.AddItem(script);
				Destroy(obj);
			}

			//tools
			if (_selectedHead.Contains("Axe")) {
				GameObject obj = Instantiate(InventoryManager.Instance.itemObject);
				obj.AddComponent<ItemScript>();
				ItemScript script = obj.GetComponent<ItemScript>();

				script.Item = InventoryManager.Instance.ItemContainer.Tools.Find(x => x.ItemName == tool);
				DeluxeInventory.AddItem(script);
				Destroy(obj);
			}

			//general Tools
			if (_selectedHead.Contains("Pick") || _selectedHead.Contains("Adze")) {
				GameObject obj = Instantiate(InventoryManager.Instance.itemObject);
				obj.AddComponent<ItemScript>();
				ItemScript script = obj.GetComponent<ItemScript>();

				script.Item = InventoryManager.Instance.ItemContainer.GeneralTools.Find(x => x.ItemName == tool);
				DeluxeInventory.AddItem(script);
				Destroy(obj);
			}
			// There is no timed bar on this path; the tool is added and saved at once, then both
			// pickers and all pool entries are hidden.
			Inventory_Script.Instance.SaveInventory();
			_headSelection.SetActive(false);
			_woodSelection.SetActive(false);
			for (int i = 0; i < pooledAmount; i++) {
				pooledObjects[i].gameObject.SetActive(false);
			}

			PlayerStats.instance.Experience = 125;
			PlayerStats.instance.AddExperience(4);
		}
	}

	/// <summary>
	/// Requires crafting level 40, at least one bones item and a burin, then starts the bar.
	/// _craftedItem is set before these ingredient checks, so a failed check still leaves the key
	/// changed.
	/// </summary>
	public void _prepareFishingRodBoneHook() {
		if (TEST.instance.GamesparksLive) {
			if (40 > PlayerStats.instance._returnLv(GameSparksManager.instance._ctgdata[4]._skillExp)) {
				_errorScript.instance._sendError("Requires level 40 crafting");
				return;
			}
		} else {
			if (40 > TEST.instance._craftingLevel) {
				_errorScript.instance._sendError("Requires level 40 crafting");
				return;
			}
		}

		_craftedItem = "Fishing Rod Bone Hook";

		int _bones = Inventory_Script.Instance.countBones();
		if (_bones < 1) {
			_errorScript.instance._sendError("Requires bones to make a Fishing Rod Bone Hook");
			return;
		} 
		if (!Inventory_Script.Instance._hasBurin()) {
			_errorScript.instance._sendError("Requires a burin to craft a Fishing Rod Bone Hook");
			return;
		}

		//setup bar
		_craftingBar.SetActive(true);
		_craftingImage.fillAmount = 0;
		_crafting = true;
		// Example: a _boningTime of 8 with a bonus of 3 gives a 5-second bar.
		_craftingTime = _boningTime - _bonusBoningSpeed;
		Player.instance._setupLayout();
		Player.instance._freeToMove = false;
	}

	/// <summary>
	/// Has no level gate; needs two limestone and runs a fixed 10-second bar.
	/// </summary>
	public void _prepareGrindingStone() {
		_craftedItem = "Grinding Stone Set";

		int _limestone = Inventory_Script.Instance.countLimestone();
		if (_limestone < 2) {
			_errorScript.instance._sendError("Requires 2 limestones to make a grinding stone set");
			return;
		} 
		//setup bar
		_craftingBar.SetActive(true);
		_craftingImage.fillAmount = 0;
		_crafting = true;
		_craftingTime = 10;
		Player.instance._setupLayout();
		Player.instance._freeToMove = false;
	}

	/// <summary>
	/// Needs a grinding stone set and at least one einkorn wheat; the stone is checked only, not
	/// consumed, here or at completion.
	/// </summary>
	public void _prepareEinkornWheatFlour() {
		_craftedItem = "Einkorn Wheat Flour";

		//check if crafting grinding stone
		bool _grind = Inventory_Script.Instance._grindringStone();

		if (!_grind) {
			_errorScript.instance._sendError("Requires grinding stone set");
			return;
		}

		//check for plants in the inventory
		int _wheat = Inventory_Script.Instance.countEinkornWheat();
		if (_wheat < 1) {
			_errorScript.instance._sendError("Requires einkorn wheat to grind it into flour");
			return;
		}

		//setup bar
		_craftingBar.SetActive(true);
		_craftingImage.fillAmount = 0;
		_crafting = true;
		_craftingTime = 10;
		Player.instance._setupLayout();
		Player.instance._freeToMove = false;
	}

	/// <summary>
	/// Same as the einkorn preparation, but counts barley.
	/// </summary>
	public void _prepareBarleyFlour() {
		_craftedItem = "Barley Flour";

		//check if crafting grinding stone
		bool _grind = Inventory_Script.Instance._grindringStone();

		if (!_grind) {
			_errorScript.instance._sendError("Requires grinding stone set");
			return;
		}

		//check for plants in the inventory
		int _wheat = Inventory_Script.Instance.countBarley();
		if (_wheat < 1) {
			_errorScript.instance._sendError("Requires barley wheat to grind it into flour");
			return;
		}

		//setup bar
		_craftingBar.SetActive(true);
		_craftingImage.fillAmount = 0;
		_crafting = true;
		_craftingTime = 10;
		Player.instance._setupLayout();
		Player.instance._freeToMove = false;
	}

	/// <summary>
	/// Unlike most completions, this one checks the ingredient again when the bar fills. If none is
	/// left, it resets the bar and frees the player without consuming or adding anything.
	/// </summary>
	public void _craftBarleyFlour() {
		//check for barley
		int _hasbarley = Inventory_Script.Instance.countBarley();
		if (_hasbarley < 1) {
			_errorScript.instance._sendError("Requires barley wheat to grind it into flour");
			//abort
			_craftingBar.SetActive(false);
			_craftingImage.fillAmount = 0;
			Player.instance._stopLayout();
			Player.instance._freeToMove = true;
			return;
		}

		Player.instance._stopLayout();
		Player.instance._freeToMove = true;

		for (int i = 0; i < 1; i++) {
			//remove item
			Inventory_Script.Instance._removeItem("Barley");
		}

		GameObject obj = Instantiate(InventoryManager.Instance.itemObject);
		obj.AddComponent<ItemScript>();
		ItemScript script = obj.GetComponent<ItemScript>();

		script.Item = InventoryManager.Instance.ItemContainer.Resources.Find(x => x.ItemName == "Barley Flour");
		DeluxeInventory.AddItem(script);
		Destroy(obj);
		Inventory_Script.Instance.SaveInventory();
		_itemsPopUpController.instance.SetPopUpItemBasic("Barley Flour", 0);
		_craftingBar.SetActive(false);
		_craftingImage.fillAmount = 0;
		PlayerStats.instance.Experience = 105;
		PlayerStats.instance.AddExperience(4);
	}

	/// <summary>
	/// Same recheck as the barley completion, for einkorn wheat.
	/// </summary>
	public void _craftEinkornWheatFlour() {
		//check for wheat
		int _haseinkorn = Inventory_Script.Instance.countEinkornWheat();
		if (_haseinkorn < 1) {
			_errorScript.instance._sendError("Requires einkorn wheat to grind it into flour");
			//abort
			_craftingBar.SetActive(false);
			_craftingImage.fillAmount = 0;
			Player.instance._stopLayout();
			Player.instance._freeToMove = true;
			return;
		}

		Player.instance._stopLayout();
		Player.instance._freeToMove = true;

		for (int i = 0; i < 1; i++) {
			//remove item
			Inventory_Script.Instance._removeItem("Einkorn Wheat");
		}

		GameObject obj = Instantiate(InventoryManager.Instance.itemObject);
		obj.AddComponent<ItemScript>();
		ItemScript script = obj.GetComponent<ItemScript>();

		script.Item = InventoryManager.Instance.ItemContainer.Resources.Find(x => x.ItemName == "Einkorn Wheat Flour");
		DeluxeInventory.AddItem(script);
		Destroy(obj);
		Inventory_Script.Instance.SaveInventory();
		_itemsPopUpController.instance.SetPopUpItemBasic("Einkorn Wheat Flour", 0);
		_craftingBar.SetActive(false);
		_craftingImage.fillAmount = 0;
		PlayerStats.instance.Experience = 105;
		PlayerStats.instance.AddExperience(4);
	}
		
	/// <summary>
	/// Removes two limestone, matching the count checked when the bar started.
	/// </summary>
	public void _craftGrindingStoneSet() {
		//removes resource
		Player.instance._stopLayout();
		Player.instance._freeToMove = true;

		for (int i = 0; i < 2; i++) {
			//remove item
			Inventory_Script.Instance._removeItem("Limestone");
		}

		GameObject obj = Instantiate(InventoryManager.Instance.itemObject);
		obj.AddComponent<ItemScript>();
		ItemScript script = obj.GetComponent<ItemScript>();

		script.Item = InventoryManager.Instance.ItemContainer.Resources.Find(x => x.ItemName == "Grinding Stone Set");
		DeluxeInventory.AddItem(script);
		Destroy(obj);
		Inventory_Script.Instance.SaveInventory();
		_itemsPopUpController.instance.SetPopUpItemBasic("Grinding Stone Set", 0);
		_craftingBar.SetActive(false);
		_craftingImage.fillAmount = 0;
		PlayerStats.instance.Experience = 100;
		PlayerStats.instance.AddExperience(4);
	}
	/// <summary>
	/// Consumes one bones item; the burin checked at preparation is not removed.
	/// </summary>
	public void _craftFishingRodBoneHook() {
		//removes resource
		Player.instance._stopLayout();
		Player.instance._freeToMove = true;

		for (int i = 0; i < 1; i++) {
			//remove item
			Inventory_Script.Instance._removeItem("Bones");
		}

		GameObject obj = Instantiate(InventoryManager.Instance.itemObject);
		obj.AddComponent<ItemScript>();
		ItemScript script = obj.GetComponent<ItemScript>();

		script.Item = InventoryManager.Instance.ItemContainer.Others.Find(x => x.ItemName == "Fishing Rod Bone Hook");
		DeluxeInventory.AddItem(script);
		Destroy(obj);
		Inventory_Script.Instance.SaveInventory();
		_itemsPopUpController.instance.SetPopUpItemOthers("Fishing Rod Bone Hook");
		_craftingBar.SetActive(false);
		_craftingImage.fillAmount = 0;
		PlayerStats.instance.Experience = 205;
		PlayerStats.instance.AddExperience(4);
	}
}
