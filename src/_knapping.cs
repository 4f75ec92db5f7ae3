/*
 * Runs the stone-knapping crafting panel. The player picks a stone, then a product, then an
 * amount. Products the player's knapping level cannot reach are greyed out and their buttons
 * disabled. Picking a product sets the required level, success chance, experience and cycle count
 * from _materialsList data, and a finished piece is added to the inventory through _knappSelected.
 * _usedStone is set when a stone is picked, and _rockType and _rockForm are parsed from the
 * product object's name; later steps read these fields, so the steps must run in that order. The
 * player's level comes from TEST when GamesparksLive is false, and otherwise from
 * GameSparksManager skill experience converted by PlayerStats._returnLv.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

public class _knapping : MonoBehaviour
{
	/// <summary>
	/// Awake assigns this, so if more than one component exists, the last one to wake is the one
	/// that stays referenced.
	/// </summary>
	public static _knapping instance;

	public int _knappHouseLv = 1;
	public int _knappInventionLv = 1;

	public Inventory _playerInventory;

	/// <summary>
	/// The chosen stone's own level requirement, stored by _openTabSelection.
	/// </summary>
	private int _stoneLevelReq;

	public GameObject _knappingSelection;
	public GameObject _paleolithicSelection;
	public GameObject _mesolithicSelection;
	public GameObject _neolithicSelection;

	public GameObject _stoneSelection;

	public GameObject _oldowan;
	public GameObject _acheulian;
	public GameObject _mousterian;
	public GameObject _aurignacian;
	public GameObject _magdalenian;
	public GameObject _neolithic;

	public GameObject _usedSelf_01;
	public GameObject _usedSelf_02;
	public GameObject _usedSelf_03;

	public GameObject _stoneTick;
	public GameObject _typeTick;
	public GameObject _stoneSelMask;
	public GameObject _typeSelMask;

	public GameObject _knappTabGO;
	public GameObject _landTabGO;

	public GameObject _paleolithicBtn;
	public GameObject _mesolithicBtn;
	public GameObject _neolithicBtn;

	public GameObject _mesolithicButton;
	public GameObject _neolithicButton;

	public Sprite _selectedButton;
	public Sprite _unselectedButton;

	public GameObject _resourceGO;
	public GameObject _productGO;

	public GameObject _actionTimeGO;

	/// <summary>
	/// One stone type's count and the UI row that shows it. _linkStone and _linkMaterial match
	/// _resName with Contains, while _openKnappTab and _refreshResource need an exact match with
	/// _rockType.
	/// </summary>
	[System.Serializable]
	public class _resourcesAmount
	{
		public string _resName;
		public int _resAmount;
		public GameObject _resGO;

		public _resourcesAmount (string _resname, int _resamount, GameObject _resgo)
		{
			_resName = _resname;
			_resAmount = _resamount;
			_resGO = _resgo;
		}
	}

	/// <summary>
	/// _refreshResource decrements the matching entry after each finished piece.
	/// </summary>
	public List<_resourcesAmount> _resourcesamount = new List<_resourcesAmount> ();

	/// <summary>
	/// Wraps an era button; _markSelButton resets every entry's highlight before marking one.
	/// </summary>
	[System.Serializable]
	public class _palSelection
	{
		public GameObject _palGO;

		public _palSelection (GameObject _palgo)
		{
			_palGO = _palgo;
		}
	}

	public List<_palSelection> _palselection = new List<_palSelection> ();

	/// <summary>
	/// Wraps a product menu panel; _openTypeSelection shows only the first entry.
	/// </summary>
	[System.Serializable]
	public class _palSelMenu
	{
		public GameObject _palGO;

		public _palSelMenu (GameObject _palgo)
		{
			_palGO = _palgo;
		}
	}

	public List<_palSelMenu> _palselmenu = new List<_palSelMenu> ();

	public GameObject _stoneSelTab;
	public GameObject _typeSelTab;
	/// <summary>
	/// Read-only view of _reqKnappLv, so its value is whatever the most recent menu pass or
	/// _preCalReqLv last wrote.
	/// </summary>
	public int _reqLv { get { return _reqKnappLv; } }

	void Awake ()
	{
		instance = this;
	}

	public AudioSource knappingLoop;
	public AudioSource knappSuccess;
	public AudioSource knappFailure;

	/// <summary>
	/// Resets the panel to the stone-picking step each time it is shown: the stone mask is on, both
	/// ticks are off, and the product texts are empty.
	/// </summary>
	void OnEnable ()
	{
		// Here the era buttons are gated by index 20 of CurrentLevelsI, while the product gates
		// further down read their level from TEST or GameSparksManager.
		int lvKnapping = PlayerStats.instance.CurrentLevelsI [20];

		// Example: at level 40 the mesolithic button is enabled and white, while the neolithic
		// button, which needs 50, stays grey and disabled.
		if (lvKnapping < 30) {
			_mesolithicButton.GetComponent<Button> ().enabled = false;
			_mesolithicButton.GetComponent<Image> ().color = Color.gray;
		} else {
			_mesolithicButton.GetComponent<Button> ().enabled = true;
			_mesolithicButton.GetComponent<Image> ().color = Color.white;
		}

		if (lvKnapping < 50) {
			_neolithicButton.GetComponent<Button> ().enabled = false;
			_neolithicButton.GetComponent<Image> ().color = Color.gray;
		} else {
			_neolithicButton.GetComponent<Button> ().enabled = true;
			_neolithicButton.GetComponent<Image> ().color = Color.white;
		}

		_knappTabGO.SetActive (true);
		_landTabGO.SetActive (true);
		_stoneSelMask.SetActive (true);
		_typeSelMask.SetActive (false);

		_stoneTick.SetActive (false);
		_typeTick.SetActive (false);

		_knappAmountText.text = string.Empty;

		_resourceGO.SetActive (false);
		_productGO.SetActive (false);

		_materialAmount.text = string.Empty;
		_knappObjName.text = string.Empty;
	}

	/// <summary>
	/// Shows the stone tab and asks Inventory_Script to recount the stones.
	/// </summary>
	public void _openStoneSel ()
	{
		_stoneSelTab.SetActive (true);
		_calculateResources ();
	}

	/// <summary>
	/// Hides every era, culture and stone panel first and only then shows the requested one, so
	/// passing one of those panels still leaves it visible, along with its first child.
	/// </summary>
	public void _openSelection (GameObject _self_01)
	{
		_stoneSelection.SetActive (false);

		_oldowan.SetActive (false);
		_acheulian.SetActive (false);
		_mousterian.SetActive (false);
		_aurignacian.SetActive (false);
		_magdalenian.SetActive (false);
		_neolithic.SetActive (false);

		_paleolithicSelection.SetActive (false);
		_mesolithicSelection.SetActive (false);
		_neolithicSelection.SetActive (false);

		_self_01.SetActive (true);

		_self_01.transform.GetChild (0).gameObject.SetActive (true);
	}

	/// <summary>
	/// The chosen button gets the selected sprite; all the others go back to the unselected sprite
	/// with white text.
	/// </summary>
	public void _markSelButton (GameObject _selfBtn)
	{
		for (int i = 0; i < _palselection.Count; i++) {
			_palselection [i]._palGO.GetComponent<Image> ().sprite = _unselectedButton;
			_palselection [i]._palGO.GetComponentInChildren<Text> ().color = Color.white;
		}
		_selfBtn.GetComponent<Image> ().sprite = _selectedButton;
	}

	public string _usedStone;

	/// <summary>
	/// Builds the product list for _usedStone inside the given panel. It hides every stone group
	/// and every _palselmenu entry, shows the group whose name equals _usedStone, and enables each
	/// product whose required level the player meets.
	/// </summary>
	public void _openSubSelection (GameObject _self_02)
	{
		for (int i = 0; i < _self_02.transform.childCount; i++) {
			_self_02.transform.GetChild (i).gameObject.SetActive (false);
		}

		int _knappLvReq = 0;
		int _reqLvMat = 0;
		// If no rock matches _usedStone, the stone's level share stays 0.
		for (int i = 0; i < _materialsList.instance._rockdata.Count; i++) {
			if (_materialsList.instance._rockdata [i]._rockName == _usedStone) {
				_reqLvMat = _materialsList.instance._rockdata [i]._rockKnappLv;
				break;
			}
		}

		for (int j = 0; j < _palselmenu.Count; j++) {
			_palselmenu [j]._palGO.SetActive (false);
		}

		for (int j = 0; j < _self_02.transform.childCount; j++) {
			if (_self_02.transform.GetChild (j).name == _usedStone) {
				_self_02.transform.GetChild(j).gameObject.SetActive (true);

				for (int i = 0; i < _self_02.transform.GetChild(j).transform.childCount; i++) {
					Transform _obj = _self_02.transform.GetChild (j).gameObject.transform.GetChild (i);

					// Strips "Head " from the object name before comparing it with product names.
					string _objName = _obj.gameObject.name.Replace ("Head ", string.Empty);

					for (int h = 0; h < _materialsList.instance._knappingproduct.Count; h++) {
						// Matching uses Contains, so several products can match one object; the
						// last match decides its colour, its button state and _reqKnappLv.
						// Example: product level 5 plus stone level 10 needs 15, so a player at
						// level 14 sees the object at 0.5 grey with its button disabled.
						if (_objName.Contains (_materialsList.instance._knappingproduct [h]._productName)) {
							_knappLvReq = _materialsList.instance._knappingproduct [h]._reqLvKnapp;

							// This writes the shared field, so after the loop it holds the last
							// matched product's sum until _preCalReqLv recomputes it.
							_reqKnappLv = _knappLvReq + _reqLvMat;

							if (!TEST.instance.GamesparksLive) {
								if (TEST.instance._knappingLevel >= _reqKnappLv) {
									_obj.gameObject.GetComponent<Image> ().color = new Color (1, 1, 1, 1);
									_obj.gameObject.GetComponent<Button> ().enabled = true;
								} else {
									_obj.gameObject.GetComponent<Image> ().color = new Color (0.5f, 0.5f, 0.5f, 1);
									_obj.gameObject.GetComponent<Button> ().enabled = false;
								}
							} else {
								if (PlayerStats.instance._returnLv (GameSparksManager.instance._ctgdata [6]._skillExp) >= _reqKnappLv) {
									_obj.gameObject.GetComponent<Image> ().color = new Color (1, 1, 1, 1);
									_obj.gameObject.GetComponent<Button> ().enabled = true;
								} else {
									_obj.gameObject.GetComponent<Image> ().color = new Color (0.5f, 0.5f, 0.5f, 1);
									_obj.gameObject.GetComponent<Button> ().enabled = false;
								}
							}
						}
					}
				}

				// Stops after the stone's own group; the other groups stay hidden from the first
				// loop.
				break;
			}
		}

		_self_02.SetActive (true);
	}

	/// <summary>
	/// Shows the count of the first resource whose name contains the stone name and makes it the
	/// knapping goal. With no match, the labels keep the empty text that _openTabSelection just
	/// set.
	/// </summary>
	private void _linkStone (string _stoneName)
	{
		for (int i = 0; i < _resourcesamount.Count; i++) {
			if (_resourcesamount [i]._resName.Contains (_stoneName)) {
				_materialAmount.text = _resourcesamount [i]._resAmount.ToString ();
				_knappAmountText.text = _resourcesamount [i]._resAmount.ToString ();
				_knappGoal = _resourcesamount [i]._resAmount;
				return;
			}
		}
	}

	/// <summary>
	/// Does the same level gating as _openSubSelection, but always on the first _palselmenu panel,
	/// so that list needs at least one entry or the index throws.
	/// </summary>
	public void _openTypeSelection ()
	{
		int _knappLvReq = 0;
		int _reqLvMat = 0;
		for (int i = 0; i < _materialsList.instance._rockdata.Count; i++) {
			if (_materialsList.instance._rockdata [i]._rockName == _usedStone) {
				_reqLvMat = _materialsList.instance._rockdata [i]._rockKnappLv;
				break;
			}
		}

		_typeSelTab.SetActive (true);

		for (int i = 0; i < _palselmenu.Count; i++) {
			_palselmenu [i]._palGO.SetActive (false);
		}
		_palselmenu [0]._palGO.SetActive (true);

		for (int i = 0; i < _palselmenu[0]._palGO.transform.childCount; i++) {
			if (_palselmenu [0]._palGO.transform.GetChild (i).name == _usedStone) {
				_palselmenu [0]._palGO.transform.GetChild(i).gameObject.SetActive (true);

				for (int j = 0; j < _palselmenu[0]._palGO.transform.GetChild(i).transform.childCount; j++) {
					Transform _obj = _palselmenu [0]._palGO.transform.GetChild (i).gameObject.transform.GetChild (j);

					string _objName = _obj.gameObject.name.Replace ("Head ", string.Empty);

					for (int h = 0; h < _materialsList.instance._knappingproduct.Count; h++) {
						if (_objName.Contains (_materialsList.instance._knappingproduct [h]._productName)) {
							_knappLvReq = _materialsList.instance._knappingproduct [h]._reqLvKnapp;

							_reqKnappLv = _knappLvReq + _reqLvMat;

							if (!TEST.instance.GamesparksLive) {
								if (TEST.instance._knappingLevel >= _reqKnappLv) {
									_obj.gameObject.GetComponent<Image> ().color = new Color (1, 1, 1, 1);
									_obj.gameObject.GetComponent<Button> ().enabled = true;
								} else {
									_obj.gameObject.GetComponent<Image> ().color = new Color (0.5f, 0.5f, 0.5f, 1);
									_obj.gameObject.GetComponent<Button> ().enabled = false;
								}
							} else {
								if (PlayerStats.instance._returnLv (GameSparksManager.instance._ctgdata [6]._skillExp) >= _reqKnappLv) {
									_obj.gameObject.GetComponent<Image> ().color = new Color (1, 1, 1, 1);
									_obj.gameObject.GetComponent<Button> ().enabled = true;
								} else {
									_obj.gameObject.GetComponent<Image> ().color = new Color (0.5f, 0.5f, 0.5f, 1);
									_obj.gameObject.GetComponent<Button> ().enabled = false;
								}
							}
						}
					}
				}

				break;
			}
		}
	}

	/// <summary>
	/// Records the picked stone and moves the mask from the stone step to the product step. It also
	/// clears any earlier product choice.
	/// </summary>
	public void _openTabSelection (GameObject _self_03)
	{
		_usedStone = _self_03.name;

		for (int i = 0; i < _materialsList.instance._rockdata.Count; i++) {
			// The rock lookup here uses Contains, while the menu passes compare _rockName with ==.
			if (_materialsList.instance._rockdata [i]._rockName.Contains (_self_03.name)) {
				_stoneLevelReq = _materialsList.instance._rockdata [i]._rockKnappLv;
				break;
			}
		}

		_knappObjMaterial.sprite = _self_03.GetComponent<Image> ().sprite;

		_resourceGO.SetActive (true);
		_stoneTick.SetActive (true);
		_stoneSelMask.SetActive (false);
		_typeSelMask.SetActive (true);

		_typeTick.SetActive (false);
		_productGO.SetActive (false);

		_materialAmount.text = string.Empty;
		_knappObjName.text = string.Empty;

		_knappAmountText.text = string.Empty;

		_linkStone (_self_03.name);
		string _activeStone = _self_03.GetComponentInChildren<Text> ().text;
		// The button's child label must hold an integer or Convert.ToInt32 throws. With a count of
		// 0 the method returns early and the stone list stays open.
		int _stones = Convert.ToInt32 (_activeStone);
		if (_stones == 0) {
			return;

		}
		_stoneSelection.SetActive (false);
	}

	private void _calculateResources ()
	{
		Inventory_Script.Instance._countResources_Stone ();
	}

	/// <summary>
	/// Works like _linkStone but also sets the slider's maximum and current value to the full
	/// stock.
	/// </summary>
	private void _linkMaterial (string _matName)
	{
		for (int i = 0; i < _resourcesamount.Count; i++) {
			if (_resourcesamount [i]._resName.Contains (_matName)) {
				_materialAmount.text = _resourcesamount [i]._resAmount.ToString ();
				_knappAmountSlider.maxValue = (float)_resourcesamount [i]._resAmount;
				_knappAmountText.text = _resourcesamount [i]._resAmount.ToString ();
				_knappAmountSlider.value = (float)_resourcesamount [i]._resAmount;
				_knappGoal = _resourcesamount [i]._resAmount;
				return;
			}
		}
	}

	/// <summary>
	/// Shows and labels the rows with a positive count; rows at zero or below are hidden.
	/// </summary>
	public void _setResourcesStatus ()
	{
		for (int i = 0; i < _resourcesamount.Count; i++) {
			if (_resourcesamount [i]._resAmount > 0) {
				_resourcesamount [i]._resGO.GetComponentInChildren<Text> ().text = _resourcesamount [i]._resAmount.ToString ();
				_resourcesamount [i]._resGO.SetActive (true);
			} else {
				_resourcesamount [i]._resGO.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Scales the rock's base cycles, but it is cast to int before multiplying, so 2.7 acts as 2.
	/// </summary>
	public float _knappCycleCoeff;
	public int _knappCycles;
	/// <summary>
	/// _knappCyclesSize holds the cycle count that _calculateBonus restores into _knappCycles;
	/// _knappCyclesBase keeps the unreduced count.
	/// </summary>
	public int _knappCyclesSize = 0;
	int _knappCyclesBase;
	public string _rockForm;
	public string _rockType;
	public int _knappChance;
	public int _rockChance;
	/// <summary>
	/// Each full step of this many levels above the requirement removes one cycle.
	/// </summary>
	public int _cyclesFactor = 5;
	public int _reqKnappLv = 1;
	public float _experienceKnapp;

	public Slider _knappAmountSlider;
	public Text _knappAmountText;
	/// <summary>
	/// Set from the slider by _updateText and counted down by _refreshResource.
	/// </summary>
	public int _amountToKnapp = 1;
	public int _knappGoal;

	public GameObject _targetItem;

    /// <summary>
    /// Product category from _materialsList that picks which ItemContainer list _knappSelected
    /// searches.
    /// </summary>
    public string _searchPath;

	public GameObject _knappTab;
	public Text _knappObjName;
	public Text _materialAmount;
	public Image _knappObjImage;
	public Image _knappObjMaterial;
	public Text _guideText;

	/// <summary>
	/// Parses the clicked product object's name into _rockType (the first word) and _rockForm. It
	/// then sets up the amount slider and calls _preCalReqLv, which depends on both parsed fields.
	/// </summary>
	public void _openKnappTab (GameObject _target)
	{
		_guideText.text = "How many do you want to make?";
		string _rockProductCheck;

		// Chopper, Handaxe, Scraper, Blade and Burin names match products as a whole. Other names
		// need at least four space-separated words: words W0 W1 W2 W3 become "W1 W3", or "W1s W3"
		// for arrows.
		if (_target.name.Contains ("Chopper") || _target.name.Contains ("Handaxe") || _target.name.Contains ("Scraper") || _target.name.Contains ("Blade") || _target.name.Contains ("Burin")) {
			_rockProductCheck = _target.name;
		} else if (_target.name.Contains ("Arrows")) {
			string[] _nameSplit = _target.name.Split (' ');
			_rockProductCheck = _nameSplit [1] + "s " + _nameSplit [3];
		} else {
			string[] _nameSplit = _target.name.Split (' ');
			_rockProductCheck = _nameSplit [1] + " " + _nameSplit [3];
		}

		for (int i = 0; i < _materialsList.instance._knappingproduct.Count; i++) {
			if (_rockProductCheck.Contains (_materialsList.instance._knappingproduct [i]._productName)) {
				_searchPath = _materialsList.instance._knappingproduct [i]._searchPath;
				break;
			}
		}




		_targetItem = _target;
		_knappTab.SetActive (true);
		_knappObjImage.sprite = _target.GetComponent<Image> ().sprite;

		_knappObjName.text = _target.name.ToString ();

		// If the name contains a period, the form is words 1 and 2 joined; otherwise it is word 1
		// alone.
		bool _dots = false;
		if (_target.name.Contains (".")) {
			_dots = true;
		}
		string[] _names = _target.name.Split (' ');
		_rockType = _names [0];
		if (_target.name.Contains ("Head")) {
			if (_dots) {
				_rockForm = _names [1] + " " + _names [2];
			} else {
				_rockForm = _names [1];
			}
		}

		// This second pass overrides the form set by the Head check for tool names. The Arrows
		// branch rewrites only _rockProductCheck, so _rockForm keeps whatever the Head check above
		// set.
		if (_target.name.Contains ("Chopper") || _target.name.Contains ("Handaxe") || _target.name.Contains ("Scraper") || _target.name.Contains ("Blade") || _target.name.Contains ("Burin")) {
			if (_dots) {
				_rockForm = _names [1] + " " + _names [2];
			} else {
				_rockForm = _names [1];
			}
		} else if (_target.name.Contains ("Arrows")) {
			string[] _nameSplit = _target.name.Split (' ');
			_rockProductCheck = _nameSplit [1] + "s " + _nameSplit [3];
		} else {
			_rockForm = _names [1] + " " + _names [3];
		}

		// The slider's maximum is the stock of the stone that exactly equals _rockType; with no
		// match it keeps its earlier maximum.
		for (int i = 0; i < _resourcesamount.Count; i++) {
			if (_resourcesamount [i]._resName == _rockType) {
				_knappAmountSlider.maxValue = (float)_resourcesamount [i]._resAmount;
				break;
			}
		}

		// The shown amount and the slider restart at 1 for each newly opened product.
		_knappAmountText.text = 1.ToString ();
		_knappAmountSlider.minValue = 1;
		_knappAmountSlider.enabled = true;
		_knappAmountSlider.value = 1;

		_preCalReqLv ();

		_typeTick.SetActive (true);
		_knappObjImage.gameObject.SetActive (true);
		_knappObjName.gameObject.SetActive (true);

		_typeSelTab.SetActive (false);
		_typeSelMask.SetActive (false);
	}

	/// <summary>
	/// Looks up the item named exactly like _targetItem in the ItemContainer list chosen by
	/// _searchPath. It wraps that item in a temporary ItemScript object, hands it to
	/// DeluxeInventory, shows the matching pop-up, and then destroys the wrapper. The inventory is
	/// saved even when no path matches.
	/// </summary>
	public void _knappSelected ()
	{
		if (_searchPath == "Tools") {
            GameObject itemObject = Instantiate (InventoryManager.Instance.itemObject);
            itemObject.AddComponent<ItemScript>();
            ItemScript itemScript = itemObject.GetComponent<ItemScript>();

            // List.Find returns null when no item has that exact name.
            itemScript.Item = InventoryManager.Instance.ItemContainer.Tools.Find((Item x) => x.ItemName == _targetItem.name);
            Player.instance.DeluxeInventory.AddItem(itemScript);
			_itemsPopUpController.instance.SetPopUpItemTools (_targetItem.name);

			// Unity destroys the wrapper at the end of the frame, after AddItem has already
			// received the script.
			Destroy (itemObject);
		}
		if (_searchPath == "GeneralTools") {
            GameObject itemObject = Instantiate(InventoryManager.Instance.itemObject);
            itemObject.AddComponent<ItemScript>();
            ItemScript itemScript = itemObject.GetComponent<ItemScript>();

            itemScript.Item = InventoryManager.Instance.ItemContainer.GeneralTools.Find((Item x) => x.ItemName == _targetItem.name);
            Player.instance.DeluxeInventory.AddItem(itemScript);
			_itemsPopUpController.instance.SetPopUpItemGeneralTools (_targetItem.name);

			Destroy (itemObject);
		}
		if (_searchPath == "Weapons") {
            GameObject itemObject = Instantiate(InventoryManager.Instance.itemObject);
            itemObject.AddComponent<ItemScript>();
            ItemScript itemScript = itemObject.GetComponent<ItemScript>();

            itemScript.Item = InventoryManager.Instance.ItemContainer.Weapons.Find((Item x) => x.ItemName == _targetItem.name);
            Player.instance.DeluxeInventory.AddItem(itemScript);
			_itemsPopUpController.instance.SetPopUpItemWeapons (_targetItem.name);

			Destroy (itemObject);
		}
		if (_searchPath == "ToolParts") {
            GameObject itemObject = Instantiate(InventoryManager.Instance.itemObject);
            itemObject.AddComponent<ItemScript>();
            ItemScript itemScript = itemObject.GetComponent<ItemScript>();

            itemScript.Item = InventoryManager.Instance.ItemContainer.ToolParts.Find((Item x) => x.ItemName == _targetItem.name);
            Player.instance.DeluxeInventory.AddItem(itemScript);
			_itemsPopUpController.instance.SetPopUpItemToolParts (_targetItem.name);

			Destroy (itemObject);
		}
		if (_searchPath == "GeneralToolParts") {
            GameObject itemObject = Instantiate(InventoryManager.Instance.itemObject);
            itemObject.AddComponent<ItemScript>();
            ItemScript itemScript = itemObject.GetComponent<ItemScript>();
            itemScript.Item = InventoryManager.Instance.ItemContainer.GeneralToolParts.Find((Item x) => x.ItemName == _targetItem.name);
            Player.instance.DeluxeInventory.AddItem(itemScript);
			_itemsPopUpController.instance.SetPopUpItemGenToolParts (_targetItem.name);

			Destroy (itemObject);
		}
		if (_searchPath == "WeaponParts") {
            GameObject itemObject = Instantiate(InventoryManager.Instance.itemObject);
            itemObject.AddComponent<ItemScript>();
            ItemScript itemScript = itemObject.GetComponent<ItemScript>();
            itemScript.Item = InventoryManager.Instance.ItemContainer.WeaponParts.Find((Item x) => x.ItemName == _targetItem.name);
            Player.instance.DeluxeInventory.AddItem(itemScript);
			_itemsPopUpController.instance.SetPopUpItemWepParts (_targetItem.name);

			Destroy (itemObject);
		}

		Inventory_Script.Instance.SaveInventory ();
	}

	/// <summary>
	/// Computes the chosen product's required level, chance, experience and base cycles from the
	/// first product containing _rockForm and the first rock containing _rockType. It then applies
	/// the level bonus.
	/// </summary>
	public void _preCalReqLv ()
	{
		float _rockBaseExpGet = 0;
		int _productExpGet = 0;
		_rockChance = 0;
		int _reqLvItm = 0;
		int _reqLvMat = 0;
		int _bonusKnappChance = 0;

		for (int i = 0; i < _materialsList.instance._knappingproduct.Count; i++) {
			if (_materialsList.instance._knappingproduct [i]._productName.Contains (_rockForm)) {
				_reqLvItm = _materialsList.instance._knappingproduct [i]._reqLvKnapp;
				_productExpGet = (int)_materialsList.instance._knappingproduct [i]._knappExpGain;
				_bonusKnappChance = (int)_materialsList.instance._knappingproduct [i]._KnappChance;
				break;
			}
		}

		for (int j = 0; j < _materialsList.instance._rockdata.Count; j++) {
			if (_materialsList.instance._rockdata [j]._rockName.Contains (_rockType)) {
				_reqLvMat = _materialsList.instance._rockdata [j]._rockKnappLv;
				_knappCycles = _materialsList.instance._rockdata [j]._knappCycles;
				// Example: 10 rock cycles with a coefficient of 1.5 gives 10 × 1 = 10 cycles.
				_knappCycles = _knappCycles * (int)_knappCycleCoeff;
				_knappCyclesSize = _knappCycles;
				_knappCyclesBase = _knappCycles;
				_rockChance = (int)_materialsList.instance._rockdata [j]._rockKnappChance;
				_rockBaseExpGet = _materialsList.instance._rockdata [j]._rockKnappExpGain;
				break;
			}
		}
		
		// The first rock in _rockdata is the reference, so its experience ratio is 1. Example:
		// product experience 20, first-rock experience 10, this rock 15 and a coefficient of 1
		// give 20 / 10 × 15 = 30, truncated to an int on the next line.
		float _expGivenByMaterial = (float)_productExpGet / _materialsList.instance._rockdata[0]._rockKnappExpGain * _rockBaseExpGet * _materialsList.instance._knappExpCOEFF;
		_experienceKnapp = (int)_expGivenByMaterial;
		_rockChance = _rockChance + _bonusKnappChance;
		// The same product-plus-stone sum used to grey out the menu entries.
		_reqKnappLv = _reqLvItm + _reqLvMat;

		_calculateBonus ();
	}

	/// <summary>
	/// bonus = player level − _reqKnappLv, and it may be negative. Chance = rock chance + bonus.
	/// Example: chance 40, level 25, requirement 20 gives a bonus of 5 and a chance of 45; with
	/// _cyclesFactor 5 that removes floor(5/5) = 1 cycle from the base.
	/// </summary>
	public void _calculateBonus ()
	{
		int _bonusKnappCycles = 0;

		if (!TEST.instance.GamesparksLive) {
			_bonusKnappCycles = TEST.instance._knappingLevel - _reqKnappLv;
		} else {
			_bonusKnappCycles = PlayerStats.instance._returnLv (GameSparksManager.instance._ctgdata [6]._skillExp) - _reqKnappLv;
		}

		_knappChance = _rockChance + _bonusKnappCycles;

		// Below one full factor step, the cycles are left at _knappCyclesSize.
		if (_bonusKnappCycles < _cyclesFactor) {
		} else {
			float _result = (float)_bonusKnappCycles / (float)_cyclesFactor;
			int _intResult = Mathf.FloorToInt (_result);
			_knappCycles = _knappCyclesBase - _intResult;

			// However high the bonus, at least one cycle remains.
			if (_knappCycles < 1) {
				_knappCycles = 1;
			}

			_knappCyclesSize = _knappCycles;

		}

		// Because this restores from _knappCyclesSize, each call by _refreshResource recomputes
		// the cycles from the base, not from the cycles already used.
		_knappCycles = _knappCyclesSize;
	}

	/// <summary>
	/// Starts work only if some non-empty inventory slot holds an item whose name contains
	/// _usedStone. It shows the action timer, locks the slider, starts the animator states and
	/// begins the loop sound. Without such a slot, nothing happens.
	/// </summary>
	public void _startKnapping ()
	{
		for (int i = 0; i < _playerInventory.GetComponent<Inventory_Script> ().inventorySlots.Length; i++) {
			if (!_playerInventory.GetComponent<Inventory_Script> ().inventorySlots [i].IsEmpty) {
				if (_playerInventory.GetComponent<Inventory_Script> ().inventorySlots [i].CurrentItem.Item.ItemName.Contains (_usedStone)) {
					_actionTimeGO.SetActive (true);
					// _refreshResource can count the amount down to 0, so a new start makes at
					// least one piece.
					if (_amountToKnapp == 0) {
						_amountToKnapp = 1;
					}

					_calculateBonus ();

					_knappAmountSlider.enabled = false;
					Player.instance.animator.SetBool ("_working", true);
					Player.instance.animator.SetBool ("_knapping", true);
					Player.instance.animator.SetTrigger ("_knappingTrigger");

					_playKnappSound ();

					return;
				}
			}
		}
	}

	/// <summary>
	/// The slider value is truncated to an int to give the amount.
	/// </summary>
	public void _updateText ()
	{
		_knappAmountText.text = _knappAmountSlider.value.ToString ();

		_amountToKnapp = (int)_knappAmountSlider.value;
	}

	public void _closeKnappTab (GameObject _this)
	{
		// Re-runs the stone pick for the child of _stoneSelection named like _usedSelf_03, which
		// resets the product step. That child must exist, or Find returns null and the call
		// throws.
		_openTabSelection (_stoneSelection.gameObject.transform.Find (_usedSelf_03.name).gameObject);
		_this.SetActive (false);
	}

	/// <summary>
	/// Called once per finished piece: it lowers the remaining amount, recomputes cycles and
	/// chance, and decrements the cached count of the exact _rockType together with its label.
	/// </summary>
	public void _refreshResource ()
	{
		_amountToKnapp--;
		_calculateBonus ();

		for (int i = 0; i < _resourcesamount.Count; i++) {
			if (_resourcesamount [i]._resName == _rockType) {
				_resourcesamount [i]._resAmount--;
				_materialAmount.text = _resourcesamount [i]._resAmount.ToString ();
				break;
			}
		}
	}

	public void _playKnappSound ()
	{
		knappingLoop.Play ();
	}

	/// <summary>
	/// Hides the action timer as well as stopping the loop sound.
	/// </summary>
	public void _stopKnappSound ()
	{
		_actionTimeGO.SetActive (false);
		knappingLoop.Stop ();
	}

	public void _playSuccessKnapp ()
	{
		knappSuccess.Play ();
	}

	public void _playFailureKnapp ()
	{
		knappFailure.Play ();
	}

	/// <summary>
	/// Unlocks the slider, hides the timer and tells Player to leave the knapping state.
	/// </summary>
	public void _stopKnapping ()
	{
		_knappAmountSlider.enabled = true;
		_actionTimeGO.SetActive (false);
		Player.instance._stepOutKnapping ();
	}

}
