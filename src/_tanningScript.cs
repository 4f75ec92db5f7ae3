/*
 * Runs a hide-tanning crafting menu. The window unlocks era buttons by crafting skill, and
 * _setArmourType checks the level for the chosen tier and stores an armour type. Hide buttons
 * filled by _setHideAmount feed _selectHideType, which checks materials and starts a timed bar.
 * FixedUpdate fills the bar, then calls _craftClothing to consume materials, add the named
 * equipment, save and award experience. _technologyNumber and _armourType must be set before a
 * hide is chosen, because both form the item name.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class _tanningScript : MonoBehaviour {

	/// <summary>
	/// Set in Awake so other scripts can reach this component statically; with several instances,
	/// the last to wake wins.
	/// </summary>
	public static _tanningScript instance;

	public Inventory DeluxeInventory;

	[Header("Crafting Variables")]
	public GameObject _craftingBar;
	public Image _craftingImage;
	public Text _craftingPercentageText;
	public float _craftingPercentage;
	public bool _crafting;
	public float _craftingTime;
	public string _lookingTarget;
	public string _craftedItem;
	public string _selectedHide;
	public float _stringCraftTime;
	public float _stichingTime;
	public float _boningTime;
	public float _compositingTime;
	public string _technologyNumber;
	public string _armourType;

	[Header("Menu Variables")]
	public CanvasGroup _canvasGroup;
	public GameObject _mesolithicButton;
	public GameObject _neolithicButton;
	public GameObject _equipmentPanel;
	public GameObject _equipmentPaleoPanel;
	public GameObject _equipmentMesoPanel;
	public GameObject _equipmentNeoPanel;
	public GameObject _hideSelection;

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

	public List<_hideAmount> _hideamount = new List<_hideAmount>();

	/// <summary>
	/// Read only by _selectHideType, which refuses stitching while this is false.
	/// </summary>
	public bool _hasNeedle;

	void Awake()
	{
		instance = this;
	}

	void FixedUpdate()
	{
		if(_crafting)
		{
			// FixedUpdate's Time.deltaTime is the fixed step, so with _craftingTime 5 and a 0.02
			// step each call adds 0.004 and the bar fills in 250 calls.
			_craftingImage.fillAmount += (1.0f / _craftingTime) * Time.deltaTime;
			_craftingPercentage = _craftingImage.fillAmount * 100;
			_craftingPercentageText.text = _craftingPercentage.ToString("F0") + "%";

			// Image clamps fillAmount to 1, so this exact test is reached once the bar fills;
			// _crafting clears even when no hide was chosen.
			if(_craftingImage.fillAmount == 1)
			{

				if(_selectedHide != "")
				{
					_craftClothing();
				}

				_crafting = false;
			}
		}
	}

	public void _openWindow()
	{
		// Index 20 of the level array decides unlocks: 30 or more enables the Mesolithic button,
		// 50 or more the Neolithic one, and locked buttons turn grey.
		float _getCraftingSkill = PlayerStats.instance.CurrentLevelsI[20];

		if(_getCraftingSkill >= 30)
		{
			_mesolithicButton.GetComponent<Button>().enabled = true;
			_mesolithicButton.GetComponent<Image>().color = Color.white;
		}
		else
		{
			_mesolithicButton.GetComponent<Button>().enabled = false;
			_mesolithicButton.GetComponent<Image>().color = Color.gray;
		}

		if(_getCraftingSkill >= 50)
		{
			_neolithicButton.GetComponent<Button>().enabled = true;
			_neolithicButton.GetComponent<Image>().color = Color.white;
		}
		else
		{
			_neolithicButton.GetComponent<Button>().enabled = false;
			_neolithicButton.GetComponent<Image>().color = Color.gray;
		}

		// Only an alpha of exactly 1 counts as open; raycast blocking follows visibility so a
		// hidden panel lets clicks through.
		if(_canvasGroup.alpha == 1)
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

	public void _openHideSelection()
	{
		Inventory_Script.Instance._countResources_HideShelter();       
	}

	public void _setTechnology(string _string)
	{
		_technologyNumber = _string;
	}

	public void _setHideAmount()
	{
		_hideSelection.SetActive(true);

		for(int i = 0; i < _hideamount.Count; i ++)
		{
			if(_hideamount[i]._hideNmb > 0)
			{
				// This label is the text _selectHideType later parses as the held count.
				_hideamount[i]._hideGO.GetComponentInChildren<Text>().text = _hideamount[i]._hideNmb.ToString();
				_hideamount[i]._hideGO.SetActive(true);
			}
			else
			{
				_hideamount[i]._hideGO.SetActive(false);
			}
		}
	}

	public void _setArmourType(string _string)
	{
		// Tiers need crafting level 10, 20 or 50, read from GameSparks skill experience at index 4
		// when live, else from TEST's local level; a failure returns before the armour type is
		// stored.
		if(_technologyNumber == "I.")
		{
			if(TEST.instance.GamesparksLive)
			{
				if(10 > PlayerStats.instance._returnLv(GameSparksManager.instance._ctgdata[4]._skillExp))
				{
					_errorScript.instance._sendError("Requires level 10 crafting");
					return;
				}
			}
			else if(10 > TEST.instance._craftingLevel)
			{
				_errorScript.instance._sendError("Requires level 10 crafting");
				return;
			}
		}

		if(_technologyNumber == "II.")
		{
			if(TEST.instance.GamesparksLive)
			{
				if(20 > PlayerStats.instance._returnLv(GameSparksManager.instance._ctgdata[4]._skillExp))
				{
					_errorScript.instance._sendError("Requires level 20 crafting");
					return;
				}
			}
			else if(20 > TEST.instance._craftingLevel)
			{
				_errorScript.instance._sendError("Requires level 20 crafting");
				return;
			}
		}

		if(_technologyNumber == "III.")
		{
			if(TEST.instance.GamesparksLive)
			{
				if(50 > PlayerStats.instance._returnLv(GameSparksManager.instance._ctgdata[4]._skillExp))
				{
					_errorScript.instance._sendError("Requires level 50 crafting");
					return;
				}
			}
			else if(50 > TEST.instance._craftingLevel)
			{
				_errorScript.instance._sendError("Requires level 50 crafting");
				return;
			}
		}

		_armourType = _string;
		_openHideSelection();
	}

	public void _craftClothing()
	{
		Player.instance._stopLayout();
		Player.instance._freeToMove = true;

		// Makes five removal calls for String here and five for the selected hide below, matching
		// the counts _selectHideType checked.
		for(int i = 0; i < 5; i ++)
		{
			Inventory_Script.Instance._removeItem("String");
		}

		_craftingBar.SetActive(false);
		_craftingImage.fillAmount = 0;

		for(int i = 0; i < 5; i ++)
		{
			Inventory_Script.Instance._removeItem(_selectedHide);
		}


		// A temporary object carries ItemScript so the equipment whose ItemName equals
		// _craftedItem can be passed to AddItem, then is destroyed.
		GameObject itemObject = Instantiate(InventoryManager.Instance.itemObject);
		itemObject.AddComponent<ItemScript>();
		ItemScript script = itemObject.GetComponent<ItemScript>();
		script.Item = InventoryManager.Instance.ItemContainer.Equipment.Find(x => x.ItemName == _craftedItem);
		DeluxeInventory.AddItem(script);
		Destroy(itemObject);
		Inventory_Script.Instance.SaveInventory();
		_itemsPopUpController.instance.SetPopUpItemEquipment(_craftedItem);
		_back();

		// Experience is set to a per-tier value before adding 4, e.g. ' II.' sets 165; the three
		// markers never contain one another.
		if(_craftedItem.Contains(" I."))
		{
			PlayerStats.instance.Experience = 105;
			PlayerStats.instance.AddExperience(4);
		}
		if(_craftedItem.Contains(" II."))
		{
			PlayerStats.instance.Experience = 165;
			PlayerStats.instance.AddExperience(4);
		}

		if(_craftedItem.Contains(" III."))
		{
			PlayerStats.instance.Experience = 225;
			PlayerStats.instance.AddExperience(4);
		}

	}

	public void _back()
	{
		_equipmentMesoPanel.SetActive(false);
		_equipmentPaleoPanel.SetActive(false);
		_equipmentNeoPanel.SetActive(false);
		_hideSelection.SetActive(false);
	}

	public void _selectHideType(GameObject _self)
	{
		string _getHide = string.Empty;

		for(int i = 0; i < _hideamount.Count; i ++)
		{
			// With no name match, _getHide stays empty and _selectedHide keeps its earlier value.
			if(_hideamount[i]._hideName.Contains(_self.name))
			{
				_getHide = _hideamount[i]._hideName;
				_selectedHide = _getHide;
				break;
			}
		}

		// Convert.ToInt32 throws FormatException if the label is not numeric.
		int _hideNumber = System.Convert.ToInt32(_self.GetComponentInChildren<Text>().text);

		if(_hideNumber < 5)
		{
			_errorScript.instance._sendError("Requires 5x hide");
			return;
		}

		if(_hasNeedle == false)
		{
			_errorScript.instance._sendError("Requires a needle to stich clothing");
			return;
		}

		int _stringNumber = Inventory_Script.Instance.countString();

		if(_stringNumber < 5)
		{
			_errorScript.instance._sendError("Requires 5x string");
			return;
		}

		string _name = string.Empty;

		// E.g. 'Bison Rawhide', armour 'Chest' and tier 'II.' give 'Bison Chest Piece II.', which
		// must match an equipment ItemName.
		if(_getHide.Contains("Glyptodon"))
		{
			_name = _getHide.Replace(" Scales",string.Empty);
		}
		else
		{
			_name = _getHide.Replace(" Rawhide",string.Empty);
		}

		string _product = _name + " " + _armourType + " Piece " + _technologyNumber;

		_craftedItem = _product;

		// Locks the player in the crafting layout until _craftClothing releases it.
		_craftingBar.SetActive(true);
		_craftingImage.fillAmount = 0;
		_crafting = true;
		_craftingTime = _stichingTime;
		Player.instance._setupLayout();
		Player.instance._freeToMove = false;
	}

}
