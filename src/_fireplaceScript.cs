/*
 * Drives a campfire and cooking station through the UI. The player picks a wood type and a fire
 * layout, waits out a set-up bar, picks an ignition technique and waits out an ignition bar; the
 * fire then burns, counting down its remaining seconds in FixedUpdate, and can be topped up with
 * wood. While the fire burns, the cooking tab lets the player pick raw meat, fish or other food,
 * choose an amount and receive cooked items. UI callbacks and FixedUpdate hand progress to each
 * other through the _settingUp, _lightingFire, _ignitingFire and _usingFire flags. When
 * TEST.instance.GamesparksLive is set, the fire's state is saved in a slash-separated string at
 * GameSparksManager _buildlist[1], and _loadFireplace rebuilds the scene from it using server
 * timestamps.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

public class _fireplaceScript : MonoBehaviour {
	/// <summary>
	/// Set in Awake to the last instance that woke, so other scripts can reach this component
	/// without a reference.
	/// </summary>
	public static _fireplaceScript instance;
	public GameObject _cookButton, _fireButton,
	_fireplacePanel, _baseFirePanel, _typeSelectionPanel, _meatSelection, _fishSelection, _otherSelection,_cookingPanel, _returnButton, _selectedType;
	public string _selFoodTypeName;
	public int _selFoodTypeRes;
	public Text
	_selFoodTypeResText,
	_selFoodTypeNameText;
	public int _amountToCook;
	public Text _amountToCookText;
	public Slider _amountToCookSlider;
	public Image _selFoodResImage, _selFoodImage;
	/// <summary>
	/// Cooking figures copied from _materialsList food data by _preCalReqLv and adjusted by
	/// _calculateBonus. _cookCycles is the data value multiplied by _cookCycleCoeff and later
	/// reduced by level bonus; _cookCyclesSize carries the last computed cycle count between bonus
	/// recalculations.
	/// </summary>
	public int _reqCookLv, _cookChance, _foodCookChance, _cookCyclesFactor, _cookCycles, _cookCyclesSize, _cookExp, _cookCycleCoeff;
	/// <summary>
	/// Unreduced cycle count for the selected food, so each bonus recalculation starts from the
	/// data value rather than from an already reduced one.
	/// </summary>
	int _cookCyclesBase;

	/// <summary>
	/// Per-category inventory counts whose entries pair an item name with the UI button that shows
	/// it. Code here reads and decrements the counts, and index positions matter: _woodamount[i] is
	/// read together with _materialsList _wooddata[i].
	/// </summary>
	public List<_woodAmount> _woodamount = new List<_woodAmount>();
	public List<_fireType> _firetype = new List<_fireType>();
	public List<_fireTech> _firetech = new List<_fireTech>();
	public List<_rawFishAmount> _rawfishamount = new List<_rawFishAmount>();
	public List<_rawMeatAmount> _rawmeatamount = new List<_rawMeatAmount>();
	public List<_otherFoodAmount> _otherfoodamount = new List<_otherFoodAmount>();
	[System.Serializable]
		public class _woodAmount {
			public string _woodName;
			public int _woodNmb;
			public GameObject _woodGO;
			public _woodAmount(string _woodname, int _woodnmb, GameObject _woodgo){
				_woodName = _woodname;
				_woodNmb = _woodnmb;
				_woodGO = _woodgo;
			}
		}
		[System.Serializable]
		public class _fireType {
			public string _typeName;
			public int _typeAmount;
			public GameObject _typeGO;
			public int _fireLvReq, _formExp, _setDuration;
			public GameObject _typeGOVisual;
			public float fireSize;
			public _fireType(string _typename, int _typeamount, GameObject _typego, int _firelvreq, int _formexp, int _setduration, GameObject _typegovisual,int firesize){
				_typeName = _typename;
				_typeAmount = _typeamount;
				_typeGO = _typego;
				_fireLvReq = _firelvreq;
				_formExp = _formexp;
				_setDuration = _setduration;
				_typeGOVisual = _typegovisual;
				fireSize = firesize;
			}
		}
		[System.Serializable]
		public class _fireTech {
			public string _techName;
			public GameObject _techGO;
			public int _fireLvReq, _techExp, _durationBonus, _ignitionTime;
			public _fireTech(string _techname, GameObject _techgo, int _firelvreq, int _techexp, int _durationbonus, int _ignitiontime){
				_techName = _techname;
				_techGO = _techgo;
				_fireLvReq = _firelvreq;
				_techExp = _techexp;
				_durationBonus = _durationbonus;
				_ignitionTime = _ignitiontime;
			}
		}
		[System.Serializable]
		public class _rawFishAmount {
			public string _foodName;
			public int _foodAmount;
			public GameObject _foodGO;
			public _rawFishAmount(string _foodname, int _foodamount, GameObject _foodgo){
				_foodName = _foodname;
				_foodAmount = _foodamount;
				_foodGO = _foodgo;
			}
		}
		[System.Serializable]
		public class _rawMeatAmount {
			public string _foodName;
			public int _foodAmount;
			public GameObject _foodGO;
			public _rawMeatAmount(string _foodname, int _foodamount, GameObject _foodgo){
				_foodName = _foodname;
				_foodAmount = _foodamount;
				_foodGO = _foodgo;
			}
		}
		[System.Serializable]
		public class _otherFoodAmount {
			public string _foodName;
			public int _foodAmount;
			public GameObject _foodGO;
			public _otherFoodAmount(string _foodname, int _foodamount, GameObject _foodgo){
				_foodName = _foodname;
				_foodAmount = _foodamount;
				_foodGO = _foodgo;
			}
		}
		public Color _fireTypeColor, _selTypeColor;
		public Slider _fireTypeSlider;
		public int _woodAmountNeeded;
		public Text _woodAmountNeededText;
		public string _selWoodStg;
		public int _woodTypeExp;
		public GameObject _woodSelPanel;
		public Text _selWoodTypeAvailText;
		public int _selWoodTypeAvail;
		public Image _selWoodImage;
		public Text _setUpTimeText;
		public float _setUpTime, _percentage;
		public Text _setUpPercentage;
		public float _currentTime;
		public bool _settingUp, _ignitingFire;
		public Image _setUpSlider;
		public GameObject _setUpGO, _setUpSliderGO, _setFirePanel;
		public int _fireState;
		public GameObject _fireTypeMask, _fireTechMask, _fireWoodMask, _fireTechPanel;
	public Image _selTechImage;
	public Text _selTechText;
	public int _ignitionTime, _ignitionVariable, _selFireForm;
	/// <summary>
	/// Seconds of ignition time removed per firecraft level above the technique's requirement; with
	/// 0.1, a 25-level margin removes (int)2.5 = 2 seconds.
	/// </summary>
	public float _ignitionTimeModifier = 0.1f;
	public GameObject _clearLand;
	public Text _addFireText;
	public GameObject _igniteGO, _finalFirePanel, _addWoodBtn;
	public float _fireDuration;
	public Text _fireDurTime, _fireTextMessage;
	public bool _usingFire;
	public float _fireTime;
	public int _selWoodInt;
	public bool _lightingFire;
	public GameObject _selectedForm, _cookMainPanel, _landPanel, _firetechReturnBtn, _fireGO, _ashGO;
	public CanvasGroup _canvasGroup;

	/// <summary>
	/// Publishes the singleton first so other components' Start methods can use it, then asks for
	/// server time early in live mode so a timestamp may be available when _loadFireplace runs.
	/// </summary>
	void Awake() {
		instance = this;
		if(TEST.instance.GamesparksLive){
			GameSparksManager.instance._getServerTime();
		}
	}
	float myTimer;

	/// <summary>
	/// Inside FixedUpdate Unity's Time.deltaTime returns the fixed timestep, so each branch
	/// advances by real elapsed seconds. The four flags are independent, and each branch clears its
	/// own flag once it finishes.
	/// </summary>
	void FixedUpdate(){
		if(_usingFire){
				// Clamping at zero makes the exact equality test below reliable. Formatting uses
				// unpadded fields, so 3725 seconds displays as "1:2:5".
				_fireTime = Mathf.Max(0, _fireTime - Time.deltaTime);
				TimeSpan _tsMili = TimeSpan.FromSeconds(_fireTime);
				var duration = string.Format("{0}:{1}:{2}",(int)_tsMili.TotalHours,_tsMili.Minutes,_tsMili.Seconds);
				_fireDurTime.text = duration.ToString();
				// Burn-out: hides the flames, shows ash, disables cooking and reopens the fire tab
				// so the player can clear the land.
				if(_fireTime == 0){
					_usingFire = false;
					_clearLand.SetActive(true);
					_fireGO.SetActive(false);
					_ashGO.SetActive(true);
					_resetFireLayout();
					_fireTextMessage.text = "seems like it burnt out.";
					_addFireText.text = "I will need to clear the ash.";
					_fireDurTime.text = string.Empty;
					_addWoodBtn.SetActive(false);
					_cookButton.GetComponent<Image>().color = Color.gray;
					_cookButton.GetComponent<Button>().enabled = false;
					_openFirePanel();
				
				}
			}
		if(_lightingFire){
				// The bar fills at 1/_ignitionTime per second, so an ignition time of 5 takes
				// about 5 seconds. Image.fillAmount clamps to 0..1, which is what lets the == 1
				// test below trigger.
				_setUpSlider.fillAmount += 1.0f / _ignitionTime * Time.deltaTime;
 				_percentage = _setUpSlider.fillAmount * 100;
				 _setUpPercentage.text = _percentage.ToString("F0") + "%";

				if(_setUpSlider.fillAmount == 1){
					_lightingFire = false;
					// Ignition finished: _prepareFirePanel starts the burn, and the player's
					// set-up pose is released.
					_prepareFirePanel();
					Player.instance._stopLayout();
					Player.instance._freeToMove=true;
				}
			}
		
		if(_settingUp){
				// Same fill scheme as ignition, but timed by the layout's _setUpTime. Reaching
				// full hands over to _prepareFireTechnique, which consumes the wood.
				_setUpSlider.fillAmount += 1.0f / _setUpTime * Time.deltaTime;
 				_percentage = _setUpSlider.fillAmount * 100;
				 _setUpPercentage.text = _percentage.ToString("F0") + "%";

				if(_setUpSlider.fillAmount == 1){
					_settingUp = false;
					_prepareFireTechnique();
					Player.instance._stopLayout();
					Player.instance._freeToMove=true;
					}
 			}
		// Counts down _ignitionTime in whole seconds by accumulating frame time in myTimer;
		// reaching zero or below starts the burn the same way the lighting bar does.
		if(_ignitingFire){
			myTimer += Time.deltaTime;
                if(myTimer >= 1)
                                        {
                                        _ignitionTime--;
                                        myTimer = 0;
                                        }
			if(_ignitionTime <= 0){
				_ignitingFire = false;
				_prepareFirePanel();
			}
		}
	}
	/// <summary>
	/// Hides every layout visual in the scene; used when the fire burns out.
	/// </summary>
	void _resetFireLayout(){
		for(int i = 0;i < _firetype.Count;i++){
				_firetype[i]._typeGOVisual.SetActive(false);
		}
	}
	/// <summary>
	/// Toggles the window's visibility and raycast blocking together. Whichever way it toggles, the
	/// cook button is re-synced so it is only clickable while a fire is burning.
	/// </summary>
	public void _openWindow(){
		if(_canvasGroup.alpha == 1){
			_canvasGroup.alpha = 0;
			_canvasGroup.blocksRaycasts = false;
		}
		else{
			_canvasGroup.alpha = 1;
			_canvasGroup.blocksRaycasts = true;
		}
		if(_usingFire){
			_cookButton.GetComponent<Button>().enabled = true;
			_cookButton.GetComponent<Image>().color = Color.white;
		}
		else{
			_cookButton.GetComponent<Button>().enabled = false;
			_cookButton.GetComponent<Image>().color = Color.gray;
		}
	}
	public void _closeWindow(){
		_canvasGroup.alpha = 0;
		_canvasGroup.blocksRaycasts = false;
	}
	/// <summary>
	/// Saved state is only restored in live mode. The _serverTime coroutine is started by name
	/// because it restarts itself by name.
	/// </summary>
	void Start(){
		if(TEST.instance.GamesparksLive){
			_loadFireplace();
			StartCoroutine("_serverTime");
		}
	}
	/// <summary>
	/// Marks meat as the active category for _return, _openCookingPanel and _refreshResource, then
	/// asks the inventory to recount raw meat.
	/// </summary>
	public void _openMeatSelection(){
		_selectedType = _meatSelection;
		Inventory_Script.Instance._countResources_RawMeat();
	}
	public void _openFishSelection(){
		_selectedType = _fishSelection;
		Inventory_Script.Instance._countResources_RawFish();
	}
	public void _openOtherSelection(){
		_selectedType = _otherSelection;
		Inventory_Script.Instance._countResources_Other();
	}
	/// <summary>
	/// For each item with a count above zero, it shows the count and enables or greys the button by
	/// comparing the item's cooking requirement with the player's level. The requirement comes from
	/// the first food-data entry whose name is contained in the item name; with no match it stays
	/// 0, so the item is always allowed. Items with zero count are hidden.
	/// </summary>
	public void _setOtherAmount(){
		for(int i = 0;i < _otherfoodamount.Count;i++){
			if(_otherfoodamount[i]._foodAmount >0){
				_otherfoodamount[i]._foodGO.GetComponentInChildren<Text>().text = _otherfoodamount[i]._foodAmount.ToString();
					_otherfoodamount[i]._foodGO.SetActive(true);
					int _lv = 0;
					for(int x = 0;x < _materialsList.instance._fooddata.Count;x++){
						if(_otherfoodamount[i]._foodName.Contains(_materialsList.instance._fooddata[x]._foodName)){
							_lv = _materialsList.instance._fooddata[x]._reqLvCook;
							break;
						}
					}
					if(TEST.instance.GamesparksLive){
					// _ctgdata[1] is the live counterpart of TEST._cookingLevel used in the
					// offline branch below.
					if(_lv > PlayerStats.instance._returnLv(GameSparksManager.instance._ctgdata[1]._skillExp))
					{
						_otherfoodamount[i]._foodGO.GetComponent<Button>().enabled = false;
						_otherfoodamount[i]._foodGO.GetComponent<Image>().color = new Color(0.5f,0.5f,0.5f,1.0f);
					}
					else{
						_otherfoodamount[i]._foodGO.GetComponent<Button>().enabled = true;
						_otherfoodamount[i]._foodGO.GetComponent<Image>().color = new Color(1f,1f,1f,1.0f);
					}
					}
					else{
					if(_lv > TEST.instance._cookingLevel)
					{
						_otherfoodamount[i]._foodGO.GetComponent<Button>().enabled = false;
						_otherfoodamount[i]._foodGO.GetComponent<Image>().color = new Color(0.5f,0.5f,0.5f,1.0f);
					}
					else{
						_otherfoodamount[i]._foodGO.GetComponent<Button>().enabled = true;
						_otherfoodamount[i]._foodGO.GetComponent<Image>().color = new Color(1f,1f,1f,1.0f);
					}	
					}
			}
			else{
				_otherfoodamount[i]._foodGO.SetActive(false);
		}
		}
		_typeSelectionPanel.SetActive(false);
		_otherSelection.SetActive(true);
	}
	/// <summary>
	/// Same visibility and level gating as _setOtherAmount, applied to raw fish.
	/// </summary>
	public void _setFishAmount(){
		for(int i = 0;i < _rawfishamount.Count;i++){
			if(_rawfishamount[i]._foodAmount >0){
				_rawfishamount[i]._foodGO.GetComponentInChildren<Text>().text = _rawfishamount[i]._foodAmount.ToString();
					_rawfishamount[i]._foodGO.SetActive(true);
					int _lv = 0;
					for(int x = 0;x < _materialsList.instance._fooddata.Count;x++){
						if(_rawfishamount[i]._foodName.Contains(_materialsList.instance._fooddata[x]._foodName)){
							_lv = _materialsList.instance._fooddata[x]._reqLvCook;
							break;
						}
					}
					if(TEST.instance.GamesparksLive){
					if(_lv > PlayerStats.instance._returnLv(GameSparksManager.instance._ctgdata[1]._skillExp))
					{
						_rawfishamount[i]._foodGO.GetComponent<Button>().enabled = false;
						_rawfishamount[i]._foodGO.GetComponent<Image>().color = new Color(0.5f,0.5f,0.5f,1.0f);
					}
					else{
						_rawfishamount[i]._foodGO.GetComponent<Button>().enabled = true;
						_rawfishamount[i]._foodGO.GetComponent<Image>().color = new Color(1f,1f,1f,1.0f);
					}
					}
					else{
					if(_lv > TEST.instance._cookingLevel)
					{
						_rawfishamount[i]._foodGO.GetComponent<Button>().enabled = false;
						_rawfishamount[i]._foodGO.GetComponent<Image>().color = new Color(0.5f,0.5f,0.5f,1.0f);
					}
					else{
						_rawfishamount[i]._foodGO.GetComponent<Button>().enabled = true;
						_rawfishamount[i]._foodGO.GetComponent<Image>().color = new Color(1f,1f,1f,1.0f);
					}	
					}
			}
			else{
				_rawfishamount[i]._foodGO.SetActive(false);
			}
		}
		_typeSelectionPanel.SetActive(false);
		_fishSelection.SetActive(true);
	}
	/// <summary>
	/// Same visibility and level gating as _setOtherAmount, applied to raw meat.
	/// </summary>
	public void _setMeatAmount(){
		for(int i = 0;i < _rawmeatamount.Count;i++){
			if(_rawmeatamount[i]._foodAmount >0){
				_rawmeatamount[i]._foodGO.GetComponentInChildren<Text>().text = _rawmeatamount[i]._foodAmount.ToString();
					_rawmeatamount[i]._foodGO.SetActive(true);
					int _lv = 0;
					for(int x = 0;x < _materialsList.instance._fooddata.Count;x++){
						if(_rawmeatamount[i]._foodName.Contains(_materialsList.instance._fooddata[x]._foodName)){
							_lv = _materialsList.instance._fooddata[x]._reqLvCook;
							break;
						}
					}
					if(TEST.instance.GamesparksLive){
					if(_lv > PlayerStats.instance._returnLv(GameSparksManager.instance._ctgdata[1]._skillExp))
					{
						_rawmeatamount[i]._foodGO.GetComponent<Button>().enabled = false;
						_rawmeatamount[i]._foodGO.GetComponent<Image>().color = new Color(0.5f,0.5f,0.5f,1.0f);
					}
					else{
						_rawmeatamount[i]._foodGO.GetComponent<Button>().enabled = true;
						_rawmeatamount[i]._foodGO.GetComponent<Image>().color = new Color(1f,1f,1f,1.0f);
					}
					}
					else{
					if(_lv > TEST.instance._cookingLevel)
					{
						_rawmeatamount[i]._foodGO.GetComponent<Button>().enabled = false;
						_rawmeatamount[i]._foodGO.GetComponent<Image>().color = new Color(0.5f,0.5f,0.5f,1.0f);
					}
					else{
						_rawmeatamount[i]._foodGO.GetComponent<Button>().enabled = true;
						_rawmeatamount[i]._foodGO.GetComponent<Image>().color = new Color(1f,1f,1f,1.0f);
					}	
					}
			}
			else{
				_rawmeatamount[i]._foodGO.SetActive(false);
			}
		}
		_typeSelectionPanel.SetActive(false);
		_meatSelection.SetActive(true);
	}
	public void _openSelectionPanel(){
		_cookingPanel.SetActive(false);
		_meatSelection.SetActive(false);
		_otherSelection.SetActive(false);
		_fishSelection.SetActive(false);
		_typeSelectionPanel.SetActive(true);
	}
	/// <summary>
	/// Back navigation in two levels. From any food list it goes to the category chooser. From the
	/// cooking panel it recounts the remembered category and shows its list again.
	/// </summary>
	public void _return(){
		if(_meatSelection.activeSelf || _fishSelection.activeSelf || _otherSelection.activeSelf){
			_openSelectionPanel();
			Debug.Log("return");
			return;
		}
		if(_cookingPanel.activeSelf){
		_cookingPanel.SetActive(false);
		if(_selectedType.name == "MeatSelection"){
		Inventory_Script.Instance._countResources_RawMeat();
		_selectedType.SetActive(true);
		return;
		}
		if(_selectedType.name == "FishSelection"){
		Inventory_Script.Instance._countResources_RawFish();
		_selectedType.SetActive(true);
		return;
		}
		if(_selectedType.name == "OtherSelection"){
		Inventory_Script.Instance._countResources_Other();
		_selectedType.SetActive(true);
		Debug.Log("cooking");
		return;
		}
	}
	}
	/// <summary>
	/// Finds the clicked button's item in the active category and primes the cooking panel with it.
	/// The slider runs from 1 to the owned count, and _preCalReqLv loads the food's stats. Meat and
	/// fish match when the stored name contains the button name; the other category matches the
	/// reverse way, when the button name contains the stored name.
	/// </summary>
	public void _openCookingPanel(GameObject _selFood){
		_amountToCookSlider.enabled = true;
		_meatSelection.SetActive(false);
		_fishSelection.SetActive(false);
		_otherSelection.SetActive(false);
		if(_selectedType.name == "MeatSelection"){
			for(int i = 0;i < _rawmeatamount.Count;i++){
				if(_rawmeatamount[i]._foodName.Contains(_selFood.name)){
				_selFoodTypeRes = _rawmeatamount[i]._foodAmount;
				_selFoodTypeResText.text = _selFoodTypeRes.ToString();
				_amountToCookText.text = 1.ToString();
				_amountToCookSlider.value = 1;
				_amountToCookSlider.minValue = 1;
				_amountToCookSlider.maxValue = _selFoodTypeRes;
				_selFoodTypeName = _rawmeatamount[i]._foodName;
				// Only meat gets " Meat" appended to the display name. _cookSelected uses the
				// stored _selFoodTypeName, not this text.
				_selFoodTypeNameText.text = _selFoodTypeName + " Meat";
				_selFoodResImage.sprite = _selFood.GetComponent<Image>().sprite;
				_selFoodImage.sprite = _selFood.GetComponent<Image>().sprite;
				_meatSelection.SetActive(false);
				_cookingPanel.SetActive(true);
				_preCalReqLv();
				break;
				}
			}
			return;
		}
		
		if(_selectedType.name == "FishSelection"){
			for(int i = 0;i < _rawfishamount.Count;i++){
				if(_rawfishamount[i]._foodName.Contains(_selFood.name)){
				_selFoodTypeRes = _rawfishamount[i]._foodAmount;
				_selFoodTypeResText.text = _selFoodTypeRes.ToString();
				_amountToCookText.text = 1.ToString();
				_amountToCookSlider.value = 1;
				_amountToCookSlider.minValue = 1;
				_amountToCookSlider.maxValue = _selFoodTypeRes;
				_selFoodTypeName = _rawfishamount[i]._foodName;
				_selFoodTypeNameText.text = _selFoodTypeName;
				_selFoodResImage.sprite = _selFood.GetComponent<Image>().sprite;
				_selFoodImage.sprite = _selFood.GetComponent<Image>().sprite;
				_meatSelection.SetActive(false);
				_cookingPanel.SetActive(true);
				_preCalReqLv();
				break;
				}
			}
			return;
		}
		
		if(_selectedType.name == "OtherSelection"){
			for(int i = 0;i < _otherfoodamount.Count;i++){
				if(_selFood.name.Contains(_otherfoodamount[i]._foodName)){
				_selFoodTypeRes = _otherfoodamount[i]._foodAmount;
				_selFoodTypeResText.text = _selFoodTypeRes.ToString();
				_amountToCookText.text = 1.ToString();
				_amountToCookSlider.value = 1;
				_amountToCookSlider.minValue = 1;
				_amountToCookSlider.maxValue = _selFoodTypeRes;
				_selFoodTypeName = _otherfoodamount[i]._foodName;
				_selFoodTypeNameText.text = _selFoodTypeName;
				_selFoodResImage.sprite = _selFood.GetComponent<Image>().sprite;
				_selFoodImage.sprite = _selFood.GetComponent<Image>().sprite;
				_meatSelection.SetActive(false);
				_cookingPanel.SetActive(true);
				_preCalReqLv();
				break;
				}
			}
			return;
		}
	}
	/// <summary>
	/// Slider change callback. It only runs when the slider moves, so _amountToCook is not
	/// refreshed if the player keeps the default value.
	/// </summary>
	public void _updateAmountToCook(){
		_amountToCookText.text = _amountToCookSlider.value.ToString();
		_amountToCook = (int)_amountToCookSlider.value;
	}
	/// <summary>
	/// After a finished run, _refreshResource leaves _amountToCook at 0. If the slider was not
	/// touched it still shows 1, so the count is bumped to 1 to match. The slider is locked while
	/// the player animation runs.
	/// </summary>
	public void _startCooking(){
		if(_amountToCook == 0){
			_amountToCook = 1;
		}
		_calculateBonus();
		_amountToCookSlider.enabled = false;
		Player.instance.animator.SetBool("_working",true);
		Player.instance.animator.SetBool("_cooking",true);
	}

	/// <summary>
	/// Builds the cooked item's name from the raw name. The listed animal names give "Cooked X
	/// Meat", Einkorn or Barley give "X Bread", and anything else gives "Cooked X". The item
	/// definition is then looked up by exact ItemName in the resource container.
	/// </summary>
	public void _cookSelected(){
		string _cooked = string.Empty;
		if(_selFoodTypeName.Contains("Boar") ||_selFoodTypeName.Contains("Glyptodon") ||_selFoodTypeName.Contains("Horse") ||_selFoodTypeName.Contains("Mouflon") ||_selFoodTypeName.Contains("Ibex") ||_selFoodTypeName.Contains("Elk") ||_selFoodTypeName.Contains("Tiger") ||_selFoodTypeName.Contains("Wolf") ||_selFoodTypeName.Contains("Auroch") ||_selFoodTypeName.Contains("Bear") ||_selFoodTypeName.Contains("Rhino") ||_selFoodTypeName.Contains("Mammoth")){
			_cooked = "Cooked " + _selFoodTypeName + " Meat";

		}
		else{
			if(_selFoodTypeName.Contains("Einkorn") || _selFoodTypeName.Contains("Barley")){
				_cooked = _selFoodTypeName + " Bread";
			}
			else{

			_cooked = "Cooked " + _selFoodTypeName ;
			}
		}
		_itemsPopUpController.instance.SetPopUpItemBasic(_cooked,0);
		// A temporary item object carries an ItemScript into the player's inventory and is
		// destroyed once AddItem has been called.
		GameObject go = Instantiate(InventoryManager.Instance.itemObject);
        go.AddComponent<ItemScript>();
        ItemScript script = go.GetComponent<ItemScript>();
        script.Item = InventoryManager.Instance.ItemContainer.Resources.Find(x => x.ItemName == _cooked );
		Player.instance.DeluxeInventory.AddItem(script);
        Destroy(go);
	}
	/// <summary>
	/// The level margin over the food's requirement raises the cook chance one-for-one. It shortens
	/// cycles only once it reaches _cookCyclesFactor. Example: base 10 cycles, factor 3 and margin
	/// 7 give 10 - 7/3 = 10 - 2 = 8 cycles, never below 1. Below the factor, the previously stored
	/// _cookCyclesSize is kept.
	/// </summary>
	public void _calculateBonus(){
		int lvlBonus = 0;
		if(TEST.instance.GamesparksLive){
			lvlBonus = PlayerStats.instance._returnLv(GameSparksManager.instance._ctgdata[1]._skillExp) - _reqCookLv;
		}
		else{
			lvlBonus = TEST.instance._cookingLevel - _reqCookLv;
		}
		_cookChance = _foodCookChance + lvlBonus;
		if(lvlBonus<_cookCyclesFactor){
			
		}
		else{
			// Integer division already floors non-negative values, so FloorToInt does not change
			// the result.
			float _cycleBonus = lvlBonus / _cookCyclesFactor;
			int _cycles = Mathf.FloorToInt(_cycleBonus);
			_cookCycles = _cookCyclesBase - _cycles;
			if(_cookCycles < 1){
				_cookCycles = 1;
			}
			_cookCyclesSize = _cookCycles;
		}
		_cookCycles = _cookCyclesSize;
	}
	/// <summary>
	/// Copies the first food-data entry whose name is contained in the selected food name, scales
	/// cycles by _cookCycleCoeff and resets the size and base to that value before applying the
	/// bonus. If nothing matches, the previous food's figures stay in place.
	/// </summary>
	public void _preCalReqLv(){
		for(int i = 0;i < _materialsList.instance._fooddata.Count;i++){
			if(_selFoodTypeName.Contains(_materialsList.instance._fooddata[i]._foodName)){
				_foodCookChance = (int)_materialsList.instance._fooddata[i]._cookingChance;
				_cookExp = _materialsList.instance._fooddata[i]._cookExp;
				_cookCycles = _materialsList.instance._fooddata[i]._cookCycles;
				_reqCookLv = _materialsList.instance._fooddata[i]._reqLvCook;
				_cookCycles = _cookCycles * _cookCycleCoeff;
				_cookCyclesSize = _cookCycles;
				_cookCyclesBase = _cookCycles;
				break;
			}
		}
		_calculateBonus();
	}
	/// <summary>
	/// Accounts for one cooked unit. It counts down the run and tells the player to stop cooking
	/// when the run reaches 0. It recomputes the bonus in case the level changed, and removes one
	/// unit from the matching category entry, the display and the slider maximum.
	/// </summary>
	public void _refreshResource(){
		_amountToCook--;
		if(_amountToCook == 0){
		Player.instance._stepOutCooking();
		}
		_calculateBonus();
		if(_selectedType.name == "MeatSelection"){
			for(int i = 0;i < _rawmeatamount.Count;i++){
				if(_rawmeatamount[i]._foodName.Contains(_selFoodTypeName)){
					_rawmeatamount[i]._foodAmount--;
					_selFoodTypeRes--;
					_selFoodTypeResText.text = _rawmeatamount[i]._foodAmount.ToString();
					_amountToCookSlider.maxValue = _rawmeatamount[i]._foodAmount;
					break;
					}
				}
				return;
			}
		if(_selectedType.name == "FishSelection"){
			for(int i = 0;i < _rawfishamount.Count;i++){
				if(_rawfishamount[i]._foodName.Contains(_selFoodTypeName)){
					_rawfishamount[i]._foodAmount--;
					_selFoodTypeRes--;
					_selFoodTypeResText.text = _rawfishamount[i]._foodAmount.ToString();
					_amountToCookSlider.maxValue = _rawfishamount[i]._foodAmount;
					break;
					}
				}
				return;
			}
		if(_selectedType.name == "OtherSelection"){
			for(int i = 0;i < _otherfoodamount.Count;i++){
				if(_otherfoodamount[i]._foodName.Contains(_selFoodTypeName)){
					_otherfoodamount[i]._foodAmount--;
					_selFoodTypeRes--;
					_selFoodTypeResText.text = _otherfoodamount[i]._foodAmount.ToString();
					_amountToCookSlider.maxValue = _otherfoodamount[i]._foodAmount;
					break;
					}
				}
				return;
			}	
	}
	/// <summary>
	/// Copies the fire-type slider into the wood requirement and shows it as "NX".
	/// </summary>
	public void _updateFireType(){
		_woodAmountNeeded = (int)_fireTypeSlider.value;
		_woodAmountNeededText.text = _woodAmountNeeded.ToString() + "X";
	}
	public void _openWoodSelection(){
		Inventory_Script.Instance._countResources_Wood();
	}

	/// <summary>
	/// Shows each wood type the player owns and greys those above the firecraft level. The
	/// requirement is read from _wooddata at the same index, so both lists must share one order.
	/// _idMatch is set to 2 when at least one wood is owned, and only then does the wood panel
	/// replace the base fire panel.
	/// </summary>
	public void _setWoodAmount(){
		int _idMatch = 0;
		for(int i = 0;i < _woodamount.Count;i++){
			if(_woodamount[i]._woodNmb >0){
				_woodamount[i]._woodGO.GetComponentInChildren<Text>().text = _woodamount[i]._woodNmb.ToString();
					_woodamount[i]._woodGO.SetActive(true);
					if(TEST.instance.GamesparksLive){
					// _ctgdata[2] is the live counterpart of TEST._firecraftLevel used in the
					// offline branch.
					if(_materialsList.instance._wooddata[i]._woodFireLvReq > PlayerStats.instance._returnLv(GameSparksManager.instance._ctgdata[2]._skillExp))
					{
						_woodamount[i]._woodGO.GetComponent<Button>().enabled = false;
						_woodamount[i]._woodGO.GetComponent<Image>().color = new Color(0.5f,0.5f,0.5f,1.0f);
					}
					else{
						_woodamount[i]._woodGO.GetComponent<Button>().enabled = true;
						_woodamount[i]._woodGO.GetComponent<Image>().color = new Color(1f,1f,1f,1.0f);
					}
					}
					else{
					if(_materialsList.instance._wooddata[i]._woodFireLvReq >TEST.instance._firecraftLevel)
					{
						_woodamount[i]._woodGO.GetComponent<Button>().enabled = false;
						_woodamount[i]._woodGO.GetComponent<Image>().color = new Color(0.5f,0.5f,0.5f,1.0f);
					}
					else{
						_woodamount[i]._woodGO.GetComponent<Button>().enabled = true;
						_woodamount[i]._woodGO.GetComponent<Image>().color = new Color(1f,1f,1f,1.0f);
					}
					}
				_idMatch = 2;
			}
			else{
				_woodamount[i]._woodGO.SetActive(false);
			}
		}
		if(_idMatch == 2){
			_baseFirePanel.SetActive(false);
			_woodSelPanel.SetActive(true);
		}
	}
	/// <summary>
	/// Selects wood by list index. It records its name, owned count, sprite and experience, and
	/// re-gates the layout buttons. It must run before _selectWoodForm, which compares the layout's
	/// wood need with _selWoodTypeAvail. The set-up button only appears when the window is visible.
	/// </summary>
	public void _selectWoodType(int _wood){
		for(int i = 0;i < _woodamount.Count;i++){
			if(i == _wood){
				_selWoodTypeAvail = _woodamount[i]._woodNmb;
				_selWoodTypeAvailText.text = _selWoodTypeAvail.ToString();
				_selWoodImage.enabled = true;
				_selWoodImage.sprite = _woodamount[i]._woodGO.GetComponent<Image>().sprite;
				_selWoodStg = _woodamount[i]._woodName;
				break;
			}

		}
		_selWoodInt = _wood;
		_woodSelPanel.SetActive(false);
		_baseFirePanel.SetActive(true);
		_woodTypeExp = _materialsList.instance._wooddata[_wood]._woodFireExp;
		_scanWoodForm();
		_fireTypeMask.SetActive(false);
		if(_canvasGroup.alpha == 1){
		_setUpGO.SetActive(true);
		}
	}
	/// <summary>
	/// Prepares ignition for the chosen technique. Burn time is the layout's _setDuration x 60 x
	/// (woodFireDuration / 10), with the wood value defaulting to 10. Example: _setDuration 5 and
	/// woodFireDuration 30 give 5 x 60 x 3 = 900 seconds.
	/// </summary>
	public void _selFireTech(int _fireTechNmb){
		_firetechReturnBtn.SetActive(false);
		int _duration = 10;
		_fireTechPanel.SetActive(false);
		_selTechText.text = _firetech[_fireTechNmb]._techName;
		for(int i = 0;i < _materialsList.instance._wooddata.Count;i++){
			if(_selWoodStg.Contains(_materialsList.instance._wooddata[i]._woodName)){
				_duration = _materialsList.instance._wooddata[i]._woodFireDuration;
			break;
			}
		}
		// Integer division, so wood durations below 10 give a factor of 0 and values such as 35
		// are truncated to 3.
		_duration = _duration / 10;
		// Finds the layout by its visual object, so _selectWoodForm must already have set
		// _selectedForm.
		_fireDuration = _firetype.Find(x => x._typeGOVisual == _selectedForm)._setDuration * 60 * _duration;
		int _levelBonus = 0;
		if(TEST.instance.GamesparksLive){
			_levelBonus = PlayerStats.instance._returnLv(GameSparksManager.instance._ctgdata[2]._skillExp) - _firetech[_fireTechNmb]._fireLvReq;
		}
		else{
			_levelBonus = TEST.instance._firecraftLevel - _firetech[_fireTechNmb]._fireLvReq;
		}
		var _timeBonus = _levelBonus * _ignitionTimeModifier;
		// Random.Range with ints excludes its maximum, so the spread is from -_ignitionVariable up
		// to _ignitionVariable - 1. A negative level margin adds time instead of removing it.
		int _randomIgnition = UnityEngine.Random.Range(-_ignitionVariable, _ignitionVariable);
		_ignitionTime = _firetech[_fireTechNmb]._ignitionTime + _randomIgnition - (int)_timeBonus;
		_igniteGO.SetActive(true);
		
	}
	/// <summary>
	/// Runs when the set-up bar fills. It shows the chosen layout and locks the earlier steps. If
	/// the owned count is below the layout's need it stops there, before removing anything.
	/// </summary>
	public void _prepareFireTechnique(){
		_selectedForm.SetActive(true);
		_fireWoodMask.SetActive(true);
		_clearLand.SetActive(true);
		_fireTypeMask.SetActive(true);
		_fireTechMask.SetActive(false);
		if(_woodAmountNeeded > _selWoodTypeAvail){
			return;
		}
		// For each unit needed, it removes from the first inventory slot holding that wood, then
		// saves the inventory once.
		for(int x = 0;x < _woodAmountNeeded;x++){
			for(int i = 0;i < Inventory_Script.Instance.inventorySlots.Length; i++)
		{
			if(!Inventory_Script.Instance.GetComponent<Inventory_Script>().inventorySlots[i].IsEmpty && Inventory_Script.Instance.GetComponent<Inventory_Script>().inventorySlots[i].CurrentItem.Item.ItemName == _woodamount[_selWoodInt]._woodName){
				Inventory_Script.Instance.GetComponent<Inventory_Script>().inventorySlots[i].RemoveItem();
				break;
			}
		}
		}
		 Inventory_Script.Instance.SaveInventory();
		if(TEST.instance.GamesparksLive){
					string _buildStg = GameSparksManager.instance._buildlist[1]._buildString;
					string[] _build = _buildStg.Split('/');
					string _bX = _build[1];
					int _bY = int.Parse(_build[2]);
					// Experience is awarded by setting PlayerStats.Experience and then calling
					// AddExperience.
					PlayerStats.instance.Experience = _firetype[_selFireForm]._formExp;
					PlayerStats.instance.AddExperience(2);
					// Layouts are stored one-based so that 0 in the saved form field can mean no
					// layout. This leaves _selFireForm one higher until _selectWoodForm sets it
					// again. The saved burn seconds and trailing flag are written as 0, marking
					// the fire as laid but not lit.
					_selFireForm++;
					string _buildState = _selFireForm + "-" + _selWoodInt.ToString() + "-" + 0 + "";
					_buildStg = "2" + "/" + _bX + "/" + _bY + "/" + _buildState + "/" + 0;
					GameSparksManager.instance._updateBuilding(1, _buildStg);
				}
		_selWoodTypeAvail = _selWoodTypeAvail - _woodAmountNeeded;
		_selWoodTypeAvailText.text = _selWoodTypeAvail.ToString();
		_fireWoodMask.SetActive(true);
		_setUpSliderGO.SetActive(false);
		_setUpGO.GetComponent<Image>().color = new Color(0.5f,0.5f,0.5f,1.0f);
		_setUpGO.GetComponent<Button>().enabled = false;
		_setUpGO.SetActive(false);
	}
	/// <summary>
	/// Starts the set-up bar that FixedUpdate fills. The player is frozen in the set-up pose until
	/// it completes. The bar's fill and _setUpTime were reset by _selectWoodForm.
	/// </summary>
	public void _setUpLayout(){
		Player.instance._freeToMove = false;
		Player.instance._setupLayout();
		_settingUp = true;
		_setUpGO.SetActive(false);
					_setUpSliderGO.SetActive(true);
					_setUpGO.GetComponent<Image>().color = new Color(0.5f,0.5f,0.5f,1.0f);
					_setUpGO.GetComponent<Button>().enabled = false;
	}
	/// <summary>
	/// Greys all layout buttons and hides their visuals, then highlights the chosen one and loads
	/// its wood need. When the owned wood covers the need, it enables set-up with the layout's
	/// duration minus one frame and an empty bar. When it does not, the need text is coloured and
	/// set-up is disabled.
	/// </summary>
	public void _selectWoodForm(int _form){
		for(int i = 0;i < _firetype.Count;i++){
			_firetype[i]._typeGO.GetComponent<Image>().color = Color.gray;
			_firetype[i]._typeGOVisual.SetActive(false);
		}
		for(int i = 0;i < _firetype.Count;i++){
			if(_form == i){
				_selFireForm = i;
				_selectedForm = _firetype[i]._typeGOVisual;
				_firetype[i]._typeGO.GetComponent<Image>().color = _selTypeColor;
				_woodAmountNeeded = _firetype[i]._typeAmount;
				_woodAmountNeededText.text = _woodAmountNeeded.ToString() + "X";
				if(_woodAmountNeeded > _selWoodTypeAvail){
					_woodAmountNeededText.color = _fireTypeColor;
					_setUpGO.GetComponent<Image>().color = Color.gray;
					_setUpGO.GetComponent<Button>().enabled = false;
				}
				else{
					_setUpGO.GetComponent<Image>().color = Color.white;
					_setUpGO.GetComponent<Button>().enabled = true;
					_setUpGO.SetActive(true);
					_woodAmountNeededText.color = new Color(0,1,0,1);
					_setUpTime = _firetype[i]._setDuration;
					_setUpTime = Mathf.Max(0, _setUpTime - Time.deltaTime);
					TimeSpan _tsMili = TimeSpan.FromSeconds(_setUpTime);
					_setUpSlider.fillAmount = 0;
					_currentTime = _setUpTime;
					
				}
				
			}
			else{
				if(TEST.instance.GamesparksLive){
					if(_firetype[i]._fireLvReq < PlayerStats.instance._returnLv(GameSparksManager.instance._ctgdata[2]._skillExp))
					{
						_firetype[i]._typeGO.GetComponent<Image>().color = Color.white;
					}
					else{
						_firetype[i]._typeGO.GetComponent<Image>().color = Color.gray;
					}
				}
				else{
					if(_firetype[i]._fireLvReq < TEST.instance._firecraftLevel)
					{
						_firetype[i]._typeGO.GetComponent<Image>().color = Color.white;
					}
					else{
						_firetype[i]._typeGO.GetComponent<Image>().color = Color.gray;
					}
				}
			}
		}
	}
	/// <summary>
	/// Enables each layout whose requirement is at or below the firecraft level and disables set-up
	/// until a layout is chosen.
	/// </summary>
	public void _scanWoodForm(){
		_setUpGO.GetComponent<Button>().enabled = false;
		_setUpGO.GetComponent<Image>().color = Color.gray;
		for(int i = 0;i < _firetype.Count;i++){
			if(TEST.instance.GamesparksLive){
				if(_firetype[i]._fireLvReq > PlayerStats.instance._returnLv(GameSparksManager.instance._ctgdata[2]._skillExp)){
					_firetype[i]._typeGO.GetComponent<Button>().enabled = false;
					_firetype[i]._typeGO.GetComponent<Image>().color = Color.gray;
				}
				else{
					_firetype[i]._typeGO.GetComponent<Image>().color = Color.white;
					_firetype[i]._typeGO.GetComponent<Button>().enabled = true;
				}
			}
			else{
				if(_firetype[i]._fireLvReq >TEST.instance._firecraftLevel){
					_firetype[i]._typeGO.GetComponent<Button>().enabled = false;
					_firetype[i]._typeGO.GetComponent<Image>().color = Color.gray;
				}
				else{
					_firetype[i]._typeGO.GetComponent<Image>().color = Color.white;
					_firetype[i]._typeGO.GetComponent<Button>().enabled = true;
				}
			}
		}
	}
	/// <summary>
	/// The fire, cook and land tabs are mutually exclusive; each opener hides the other two.
	/// </summary>
	public void _openFirePanel(){
		_woodSelPanel.SetActive(false);
		_baseFirePanel.SetActive(true);
		_fireplacePanel.SetActive(true);
		_cookMainPanel.SetActive(false);
		_landPanel.SetActive(false);
	}
	public void _openCookPanel(){
		_cookMainPanel.SetActive(true);
		_fireplacePanel.SetActive(false);
		_landPanel.SetActive(false);
	}
	public void _openLandPanel(){
		_cookMainPanel.SetActive(false);
		_fireplacePanel.SetActive(false);
		_landPanel.SetActive(true);
	}
	/// <summary>
	/// Opens the technique list and gates every technique by level, without checking the player's
	/// tools.
	/// </summary>
	public void _openFireTech(){
		_fireTechPanel.SetActive(true);
		for(int i = 0;i < _firetech.Count;i++){
			if(TEST.instance.GamesparksLive){
				if(_firetech[i]._fireLvReq > PlayerStats.instance._returnLv(GameSparksManager.instance._ctgdata[2]._skillExp)){
					_firetech[i]._techGO.GetComponent<Button>().enabled = false;
					_firetech[i]._techGO.GetComponent<Image>().color = Color.gray;
				}
				else{
					_firetech[i]._techGO.GetComponent<Button>().enabled = true;
					_firetech[i]._techGO.GetComponent<Image>().color = Color.white;
				}
			}
			else{
				if(_firetech[i]._fireLvReq >TEST.instance._firecraftLevel){
					_firetech[i]._techGO.GetComponent<Button>().enabled = false;
					_firetech[i]._techGO.GetComponent<Image>().color = Color.gray;
				}
				else{
					_firetech[i]._techGO.GetComponent<Button>().enabled = true;
					_firetech[i]._techGO.GetComponent<Image>().color = Color.white;
				}
			}
		}
	}
	public void _returnToFirepanel(){
		_firetechReturnBtn.SetActive(false);
		_fireTechPanel.SetActive(false);
	}
	/// <summary>
	/// Shows only the techniques whose tool the player holds, at fixed list positions 0 to 3, then
	/// applies the same level gating as _openFireTech.
	/// </summary>
	public void _openFireTechnique(){
		_fireTechPanel.SetActive(true);
		_firetechReturnBtn.SetActive(true);
		for(int i = 0;i < _firetech.Count;i++){
			_firetech[i]._techGO.SetActive(false);
		}
		if(Player.instance._checkforIronpyrite()){
			_firetech[0]._techGO.SetActive(true);
		}
		if(Player.instance._checkforFirePlow()){
			_firetech[1]._techGO.SetActive(true);
		}
		if(Player.instance._checkforHandDrill()){
			_firetech[2]._techGO.SetActive(true);
		}
		if(Player.instance._checkforBowDrill()){
			_firetech[3]._techGO.SetActive(true);
		}
		for(int i = 0;i < _firetech.Count;i++){
			if(TEST.instance.GamesparksLive){
				if(_firetech[i]._fireLvReq > PlayerStats.instance._returnLv(GameSparksManager.instance._ctgdata[2]._skillExp)){
					_firetech[i]._techGO.GetComponent<Button>().enabled = false;
					_firetech[i]._techGO.GetComponent<Image>().color = Color.gray;
				}
				else{
					_firetech[i]._techGO.GetComponent<Button>().enabled = true;
					_firetech[i]._techGO.GetComponent<Image>().color = Color.white;
				}
			}
			else{
				if(_firetech[i]._fireLvReq >TEST.instance._firecraftLevel){
					_firetech[i]._techGO.GetComponent<Button>().enabled = false;
					_firetech[i]._techGO.GetComponent<Image>().color = Color.gray;
				}
				else{
					_firetech[i]._techGO.GetComponent<Button>().enabled = true;
					_firetech[i]._techGO.GetComponent<Image>().color = Color.white;
				}
			}
		}

	}
	/// <summary>
	/// Returns to empty ground: hides ash and panels, zeroes the wood need, re-gates layouts and
	/// disables cooking. The saved string keeps its form field, while the trailing flag is written
	/// as 0.
	/// </summary>
	public void _clearLayoutLand(){
		_ashGO.SetActive(false);
		_setUpGO.SetActive(false);
		_fireWoodMask.SetActive(false);
		_fireTechMask.SetActive(true);
		_fireTypeMask.SetActive(true);
		_finalFirePanel.SetActive(false);
		_clearLand.SetActive(false);
		_woodAmountNeeded = 0;
		_woodAmountNeededText.text = 0.ToString() + "X";
		_selWoodImage.enabled = false;
		_scanWoodForm();
		_cookButton.GetComponent<Button>().enabled = false;
		_cookButton.GetComponent<Image>().color = Color.gray;
		string _buildStg = GameSparksManager.instance._buildlist[1]._buildString;
		string[] _build = _buildStg.Split('/');
		_selWoodTypeAvailText.text = 0.ToString();
					string _bX = _build[1];
					int _bY = int.Parse(_build[2]);
					_buildStg = "2" + "/" + _bX + "/" + _bY + "/" + _build[3] + "/" + 0;
					GameSparksManager.instance._updateBuilding(1, _buildStg);
					GameSparksManager.instance._buildlist[1]._buildString = _buildStg;
	}
	/// <summary>
	/// Starts the lighting bar that FixedUpdate fills from _ignitionTime. The bar is reset to empty
	/// and the player is frozen until it completes.
	/// </summary>
	public void _igniteFire(){
		_igniteGO.SetActive(false);
		_lightingFire = true;
		_clearLand.SetActive(false);
		_fireTechMask.SetActive(true);
		Player.instance._setupLayout();
		_setUpSlider.fillAmount = 0;
		_setUpSliderGO.SetActive(true);
		Player.instance._freeToMove=false;
	}
	/// <summary>
	/// Feeds one unit of the selected wood into a burning fire. It does nothing unless a fire is
	/// burning, a wood is chosen and at least one unit is counted.
	/// </summary>
	public void _addWood(){
		if(!_usingFire){
			return;
		}
		int _idMatch = 0;			
		if(_selWoodStg == string.Empty){
			return;
		}
		if(_selWoodTypeAvail == 0){
			return;
		}
		_selWoodTypeAvail = _selWoodTypeAvail - 1;
		_selWoodTypeAvailText.text = _selWoodTypeAvail.ToString();
		string _buildStg = GameSparksManager.instance._buildlist[1]._buildString;	
		// Removes from the first inventory slot holding the selected wood, then saves the
		// inventory.
		for(int i = 0;i < Inventory_Script.Instance.inventorySlots.Length; i++)
		{
			if(!Inventory_Script.Instance.GetComponent<Inventory_Script>().inventorySlots[i].IsEmpty && Inventory_Script.Instance.GetComponent<Inventory_Script>().inventorySlots[i].CurrentItem.Item.ItemName == _woodamount[_selWoodInt]._woodName){
				Inventory_Script.Instance.GetComponent<Inventory_Script>().inventorySlots[i].RemoveItem();
				break;
			}
		}
		Inventory_Script.Instance.SaveInventory();
		string[] _build = _buildStg.Split('/');
		string _bX = _build[1];
		int _bY = int.Parse(_build[2]);
		string _targ = _build[3];
		string[] _target = _targ.Split('-');
		int _targID = int.Parse(_target[0]);
		int _wood = int.Parse(_target[1]);
		int _dur = int.Parse(_target[2]);
		int _woodDur = 10;
		for(int i = 0;i < _materialsList.instance._wooddata.Count;i++){
			if(_selWoodStg.Contains(_materialsList.instance._wooddata[i]._woodName)){
				_woodDur = _materialsList.instance._wooddata[i]._woodFireDuration;
				_idMatch = _materialsList.instance._wooddata[i]._woodFireExp;
				break;
			}
		}
		// Each unit adds (woodFireDuration / 10) x 60 seconds, for example 30 gives 180. That
		// amount is added to both the live countdown and the saved total. The saved seconds are a
		// total measured from ignition, so _loadFireplace subtracting elapsed time still gives the
		// extended remainder.
		_woodDur = _woodDur / 10;
		float _duration = 60 *  _woodDur;
		_fireTime = _fireTime + _duration;
		_dur = _dur + (int)_duration;
		 _buildStg = "2" + "/" + _bX + "/" + _bY + "/" + _targID + "-" + _wood + "-" + _dur + "" + "/" + 2;
			GameSparksManager.instance._updateBuilding(1, _buildStg);
			GameSparksManager.instance._buildlist[1]._buildString = _buildStg;
		PlayerStats.instance.Experience = _woodTypeExp;
		PlayerStats.instance.AddExperience(2);
	}
	/// <summary>
	/// Runs when lighting completes. It switches to the burning panel, starts the countdown from
	/// _fireDuration and enables cooking. The duration is shown as raw seconds until the next
	/// FixedUpdate reformats it.
	/// </summary>
	public void _prepareFirePanel(){
		_addWoodBtn.SetActive(true);
		_setUpSliderGO.SetActive(false);
		_igniteGO.SetActive(false);
		_fireWoodMask.SetActive(false);
		_fireTypeMask.SetActive(true);
		_fireTechMask.SetActive(true);
		_clearLand.SetActive(true);
		_finalFirePanel.SetActive(true);
		_fireDurTime.text = _fireDuration.ToString();
		_fireTime = _fireDuration;
		_usingFire = true;
		_cookButton.GetComponent<Button>().enabled = true;
		_cookButton.GetComponent<Image>().color = Color.white;
		if(TEST.instance.GamesparksLive){
			string _buildStg = GameSparksManager.instance._buildlist[1]._buildString;
			string[] _build = _buildStg.Split('/');
			string _bX = _build[1];
			int _bY = int.Parse(_build[2]);
			string _targ = _build[3];
			string[] _target = _targ.Split('-');
			int _targID = int.Parse(_target[0]);
			int _wood = int.Parse(_target[1]);
			int _dur = (int)_fireDuration;
			_fireGO.SetActive(true);
			// The saved form id is one-based, so it is lowered to index the layout list for the
			// flame scale and then restored before saving.
			_targID = _targID - 1;
			_fireGO.transform.localScale = new Vector3(_firetype[_targID].fireSize, _firetype[_targID].fireSize, _firetype[_targID].fireSize);
			// Technique experience is found by matching the technique name shown in _selTechText.
			PlayerStats.instance.Experience = _firetech.Find(x => x._techName == _selTechText.text)._techExp;
			PlayerStats.instance.AddExperience(2);
			_targID = _targID + 1;
			GameSparksManager.instance._getServerTime();
			// Records the ignition timestamp that _loadFireplace later subtracts from server time
			// to find the elapsed burn.
			GameSparksManager.instance._fireSet = GameSparksManager.instance._serverTime;
			_fireTextMessage.text = "it's very warm here!";
			_addFireText.text = "Will last for around:";
			// Saves the full burn seconds with a trailing flag of 2, marking the fire as lit.
			_buildStg = "2" + "/" + _bX + "/" + _bY + "/" + _targID + "-" + _wood + "-" + _dur + "" + "/" + 2;
			GameSparksManager.instance._igniteFire(_buildStg);
			GameSparksManager.instance._buildlist[1]._buildString = _buildStg;
		}
		else{}
	}
	/// <summary>
	/// Rebuilds the scene from the saved string "state/a/b/form-wood-seconds/flag". Only state 2 is
	/// handled. Form 0 means cleared land. A burn of 0 seconds means a layout laid but not lit. A
	/// flag of 0 stops before any burn is restored. Otherwise it computes the remaining burn time
	/// or shows ash.
	/// </summary>
	public void _loadFireplace(){
		string _buildStg = GameSparksManager.instance._buildlist[1]._buildString;
			string[] _build = _buildStg.Split('/');
			int _buildState = int.Parse(_build[0]);
			if (_buildState == 2){
				string _targ = _build[3];
			string[] _target = _targ.Split('-');
			int _targID = int.Parse(_target[0]);
			int _timeSt = int.Parse(_build[4]);
			if(_targID == 0){
				_clearLayoutLand();
				return;
			}
			// Wood is a _woodamount index. The form is stored one-based and is converted back to
			// an index below.
			int _wood = int.Parse(_target[1]);
			int _dur = int.Parse(_target[2]);
			_targID = _targID - 1;
			if(_dur == 0){
				// Wood must be selected before the form, so the form's wood check sees the owned
				// count.
				_selectWoodType(_wood);
				_selectWoodForm(_targID);
				_fireTechMask.SetActive(false);
				_fireWoodMask.SetActive(false);
				_clearLand.SetActive(true);
				_cookButton.GetComponent<Button>().enabled = true;
				_cookButton.GetComponent<Image>().color = Color.white;
				_firetype[_targID]._typeGOVisual.SetActive(true);
				return;
			}
			long _fireSet = GameSparksManager.instance._fireSet;
			if(_timeSt == 0){
				return;
			}
			GameSparksManager.instance._getServerTime();
			long _serverTime = GameSparksManager.instance._serverTime;
			// Both timestamps are treated as Unix milliseconds. Example: a 900-second burn with
			// timestamps 600000 ms apart leaves 300 seconds, shown as "0:5:0".
			System.DateTime dateTimeSt = new System.DateTime(1970, 1, 1, 0, 0,0, System.DateTimeKind.Utc).AddMilliseconds(_fireSet);
			System.DateTime dateTimeEnd = new System.DateTime(1970, 1, 1, 0, 0,0, System.DateTimeKind.Utc).AddMilliseconds(_serverTime);
			TimeSpan ts = dateTimeEnd - dateTimeSt;
			var _timeDif = (int)ts.TotalSeconds;
			_selectWoodType(_wood);
			_selectWoodForm(_targID);
			// Elapsed time beyond the saved burn seconds means the fire went out while away, so
			// the ash state is shown instead of a countdown.
			if(_dur < _timeDif){
				_fireWoodMask.SetActive(false);
				_fireTechMask.SetActive(false);
				_fireTypeMask.SetActive(false);
				_finalFirePanel.SetActive(true);
				_fireTextMessage.text = "seems like it burnt out.";
				_addFireText.text = "I will need to clear the ash.";
				_addWoodBtn.SetActive(false);
				_ashGO.SetActive(true);
				_fireDurTime.text = String.Empty;
				_cookButton.GetComponent<Button>().enabled = false;
				_cookButton.GetComponent<Image>().color = Color.gray;
				_usingFire = false;
				_setUpGO.SetActive(false);
				_clearLand.SetActive(true);
			}
			else{
				var _newDur = _dur - _timeDif;
				_fireTime = _newDur;
				_addWoodBtn.SetActive(true);
				_fireTextMessage.text = "it's very warm here!";
				_addFireText.text = "Will last for around:";
				TimeSpan _tsMili = TimeSpan.FromSeconds(_fireTime);
				var duration = string.Format("{0}:{1}:{2}",(int)_tsMili.TotalHours,_tsMili.Minutes,_tsMili.Seconds);
				_fireDurTime.text = duration.ToString();

				_fireTechMask.SetActive(true);
				_fireTypeMask.SetActive(true);
				_finalFirePanel.SetActive(true);
				_usingFire = true;
				_cookButton.GetComponent<Button>().enabled = true;
				_cookButton.GetComponent<Image>().color = Color.white;
				_firetype[_targID]._typeGOVisual.SetActive(true);
				_fireGO.SetActive(true);
				_fireGO.transform.localScale = new Vector3(_firetype[_targID].fireSize, _firetype[_targID].fireSize, _firetype[_targID].fireSize);
			}
		}
		
	}
	/// <summary>
	/// Every 5 seconds requests fresh server time, then starts a new copy of itself and ends, so
	/// one instance stays pending at a time.
	/// </summary>
	public IEnumerator _serverTime(){
		yield return new WaitForSeconds(5);
		GameSparksManager.instance._getServerTime();
		long _serverTime = GameSparksManager.instance._serverTime;
		StartCoroutine("_serverTime");
	}
}
