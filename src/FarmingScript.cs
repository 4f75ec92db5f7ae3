/*
 * Runs one farm plot through a cycle: choose seeds, fill a planting bar, grow for a set number of
 * seconds, then fill the same bar again to harvest. FixedUpdate drives the three timed phases from
 * the _planting, _harvesting and _growingPlants flags, and the method that ends each phase sets up
 * the next one. Farm state persists in the build string at entry 8 of GameSparksManager's build
 * list, which _openWindow, _loadFarm and _refreshPlant read and which planting and harvest
 * rewrite. Elapsed growth is measured against the server time stored in _farmSet at planting, so
 * plant stages carry over between sessions.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class FarmingScript : MonoBehaviour {
	//FarmScript time incrementer and calculations
	public static FarmingScript instance;
	//Plant crop
	public GameObject _plantingBar;
	public Image _plantingImage;
	public Text _plantingPercentageText;
	public float _plantingPercentage;
	public bool _planting;
	public float _plantingTime;
	//seeds selection
	public GameObject _seedSelection;
	public GameObject _growingPanel;
	public CanvasGroup _canvasGroup;
	public string _selectedSeeds;
	//growing 
	public float _growingTime;
	public bool _growingPlants;
	public Text _growingTimeText;
	public Text _infoText;
	public GameObject _harvestBtn;
	/// <summary>
	/// One entry per seed kind. Its list index is saved in the build string as the seed field, and
	/// _loadFarm and _refreshPlant index this list with it, so the list order has to stay the same
	/// between sessions.
	/// </summary>
	[System.Serializable]
	public class _seedsAmount
	{
		public string _seedsName;
		/// <summary>
		/// Seeds owned; a button is shown only while this is above zero.
		/// </summary>
		public int _seedsNmb;
		public GameObject _seedsGO;
		/// <summary>
		/// Growth duration in seconds, copied into _growingTime and saved as the duration field.
		/// </summary>
		public int _growingTime;
		/// <summary>
		/// Stage objects: LV1 appears after a fifth of the duration, LV2 replaces it after half,
		/// and LV3 shows when growth ends.
		/// </summary>
		public GameObject plantLV1;
		public GameObject plantLV2;
		public GameObject plantLV3;
		public int _plantingExp;
		public int _harvestExp;
		public string _productItem;
		public int _lvlReq;

		public _seedsAmount(string _seedsname, int _seedsnmb, GameObject _seedsgo, int _growingtime, GameObject plantlv1, GameObject plantlv2, GameObject plantlv3, int _plantingexp, int _harvestexp,string _productitem, int _lvlreq)
		{
			_seedsName = _seedsname;
			_seedsNmb = _seedsnmb;
			_seedsGO = _seedsgo;
			_growingTime = _growingtime;
			plantLV1 = plantlv1;
			plantLV2 = plantlv2;
			plantLV3 = plantlv3;
			_plantingExp = _plantingexp;
			_harvestExp = _harvestexp;
			_productItem = _productitem;
			_lvlReq = _lvlreq;
		}
	}
	public List<_seedsAmount> _seedsamount = new List<_seedsAmount>();
	public Inventory DeluxeInventory;
	public bool _harvesting;
	void FixedUpdate () {
		//planting crops
		if (_planting) 
		{
			// Adds 1/_plantingTime per second, so the bar fills in _plantingTime seconds; with 2 s
			// and the default 0.02 s fixed step, each step adds 0.01. Image clamps fillAmount at
			// 1, so the exact equality below is reached.
			_plantingImage.fillAmount += 1f / _plantingTime * Time.deltaTime;
			_plantingPercentage = _plantingImage.fillAmount * 100;
			_plantingPercentageText.text = _plantingPercentage.ToString ("F0") + "%";
			if (_plantingImage.fillAmount == 1f) {
				_prepareGrowingPanel ();
				_planting = false;
			}
		}
		//harvesting crops -> like planting
		if (_harvesting) 
		{
			// Harvest reuses the planting bar and _plantingTime, so it must not run while
			// planting, since both would advance the same fill.
			_plantingImage.fillAmount += 1f / _plantingTime * Time.deltaTime;
			_plantingPercentage = _plantingImage.fillAmount * 100;
			_plantingPercentageText.text = _plantingPercentage.ToString ("F0") + "%";
			if (_plantingImage.fillAmount == 1f) {
				_harvestNow ();
				_harvesting = false;
			}
		}
		//growing plants
		if (_growingPlants) 
		{
			// Clamping at zero guarantees the equality check below is hit. Inside FixedUpdate,
			// Time.deltaTime is the fixed step.
			_growingTime = Mathf.Max (0, _growingTime - Time.deltaTime);
			System.TimeSpan _gt = System.TimeSpan.FromSeconds (_growingTime);
			// Shows total hours and unpadded fields, e.g. 3725 s appears as 1:2:5.
			string _timePlants = string.Format ("{0}:{1}:{2}", (int) _gt.TotalHours, _gt.Minutes, _gt.Seconds);
			_growingTimeText.text = _timePlants.ToString ();
			// Completion runs once because _growingPlants is cleared here, which also ends the
			// _growingLapse chain after its current wait.
			if (_growingTime == 0) 
			{
				//on fini
				_setCorrectSize();
				_growingTimeText.text = string.Empty.ToString ();
				_growingPlants = false;
				_harvestBtn.SetActive (true);
				_infoText.text = "ready for harvest";
				_harvestBtn.GetComponent<Button> ().enabled = true;
				_harvestBtn.GetComponent<Image> ().color = Color.white;
			}
		}
	}

	void Awake () {
		instance = this;
	}

	void Start () 
	{
		if (TEST.instance.GamesparksLive) 
		{
			_loadFarm ();
		}
	}
	/// <summary>
	/// Shows the final stages of the first seed whose name matches _selectedSeeds; with no match
	/// nothing changes.
	/// </summary>
	public void _setCorrectSize()
	{
		for (int i = 0; i < _seedsamount.Count; i++) 
		{
			if (_seedsamount [i]._seedsName == _selectedSeeds) 
			{
				_seedsamount [i].plantLV2.SetActive (true);
				_seedsamount [i].plantLV3.SetActive (true);
				break;
			}
		}
	}
	/// <summary>
	/// Toggles the window. A fully visible window is hidden. Otherwise the window opens only when
	/// the first build field is 2: it shows the growing panel while growing or when the finished
	/// field is nonzero, and seed selection when that field is 0.
	/// </summary>
	public void _openWindow()
	{
		if (_canvasGroup.alpha == 1) 
		{
			_canvasGroup.alpha = 0f;
			_canvasGroup.blocksRaycasts = false;	
		}
		else
		{
			// Fields split by '/' are skill, state, level, a dash-separated type-seed-duration
			// string, and a finished flag; e.g. "2/1/5/3-0-600/2" gives seed 0, 600 seconds and
			// finished 2.
			string _buildString = GameSparksManager.instance._buildlist [8]._buildString;
			string[] _splitString = _buildString.Split ('/');
			int _isSkill = int.Parse (_splitString [0]);
			if (_isSkill == 2) 
			{
				int _finished = int.Parse (_splitString [4]);
				if (_growingPlants) 
				{
					_growingPanel.SetActive (true);
				}
				else if (_finished == 0) 
				{
					//update to be ready to grow again
					_growingPanel.SetActive (false);
					_openSeedsSelection ();
				} 
				else 
				{
					//ready for harvest
					_growingPanel.SetActive (true);
				}
				_canvasGroup.alpha = 1;
				_canvasGroup.blocksRaycasts = true;
			}
		}
	}
	public void _closeWindow()
	{
		_canvasGroup.alpha = 0f;
		_canvasGroup.blocksRaycasts = false;
	}
	public void _openSeedsSelection()
	{
		Inventory_Script.Instance._countResources_Seeds ();
	}
	/// <summary>
	/// Shows a button, labelled with the count, for each seed kind in stock, and hides those with
	/// none. A button is enabled only if the player's level meets _lvlReq; otherwise it is greyed
	/// and disabled.
	/// </summary>
	public void _setSeedsAmount()
	{
		_seedSelection.SetActive (true);
		//display selectable buttons
		for (int i = 0; i < _seedsamount.Count;i++)
		{
			if (_seedsamount [i]._seedsNmb > 0) 
			{
				_seedsamount [i]._seedsGO.GetComponentInChildren<Text> ().text = _seedsamount [i]._seedsNmb.ToString ();
				_seedsamount [i]._seedsGO.SetActive (true);
				if (TEST.instance.GamesparksLive) {
					// When live, the level comes from PlayerStats applied to the skill experience
					// in _ctgdata[4]; offline it is TEST's crafting level.
					if (_seedsamount [i]._lvlReq <= PlayerStats.instance._returnLv (GameSparksManager.instance._ctgdata [4]._skillExp)) 
					{
						//lvl up
						_seedsamount [i]._seedsGO.GetComponent<Button> ().enabled = true;
						_seedsamount [i]._seedsGO.GetComponent<Image> ().color = Color.white;
					} 
					else 
					{
						//to low
						_seedsamount [i]._seedsGO.GetComponent<Button> ().enabled = false;
						_seedsamount [i]._seedsGO.GetComponent<Image> ().color = Color.gray;
					}
				}
				else
				{
					if (_seedsamount [i]._lvlReq <= TEST.instance._craftingLevel) 
					{
						//lvl up
						_seedsamount [i]._seedsGO.GetComponent<Button> ().enabled = true;
						_seedsamount [i]._seedsGO.GetComponent<Image> ().color = Color.white;
					}
					else 
					{
						//to low
						_seedsamount [i]._seedsGO.GetComponent<Button> ().enabled = false;
						_seedsamount [i]._seedsGO.GetComponent<Image> ().color = Color.gray;
					}
				}
			}
			else 
			{
				//turn off
				_seedsamount[i]._seedsGO.SetActive (false);
			}
		}
	}
	//called by buttons
	public void _selectSeedsType(GameObject _seedsGO)
	{
		//name of selected seeds
		_selectedSeeds = _seedsGO.name;
		//show plantingbar
		_plantingBar.SetActive (true);
		//clear it
		_plantingImage.fillAmount = 0f;
		//fill it
		_planting = true;
		//prevent movement and setup layout for rotation
		Player.instance._setupLayout();
		// Movement stays locked until _prepareGrowingPanel frees it when the bar fills. The
		// button's object name, stored above, must equal a _seedsName for that method to find the
		// seed.
		Player.instance._freeToMove = false;
		//planting turned off -> else if -> show growing plants (in prepare growing panel)
	}
	/// <summary>
	/// Runs when the planting bar is full. It consumes one matched seed, loads its growth time and
	/// planting experience, and shows the growing panel with the harvest button disabled. It then
	/// frees the player and, when live, saves the plot and planting time before growth starts.
	/// </summary>
	public void _prepareGrowingPanel()
	{
		_plantingBar.SetActive (false);
		//clear
		_plantingImage.fillAmount = 0f;
		//reduce seeds by 1 and set ref for planting time and exp

		int _reff = 0;
		// The matching index becomes _reff and is saved as the seed field; if no name matches,
		// _reff stays 0 and _growingTime keeps its previous value.
		for (int i = 0; i < _seedsamount.Count;i++)
		{
			if (_selectedSeeds == _seedsamount [i]._seedsName) 
			{
				//remove 1 seed
				Inventory_Script.Instance._removeItem(_selectedSeeds);
				Inventory_Script.Instance.SaveInventory();
				//will now grow -> matches the replanting item
				_growingTime = _seedsamount [i]._growingTime;
				//add exp for planting
				PlayerStats.instance.Experience = _seedsamount [i]._plantingExp;
				PlayerStats.instance.AddExperience (7);
				_reff = i;
				_selectedSeeds = _seedsamount [i]._seedsName;
				break;
			}
		}
		_infoText.text = "planted and slowly growing";
		_harvestBtn.GetComponent<Button> ().enabled = false;
		_harvestBtn.GetComponent<Image> ().color = Color.gray;
		//panel grow has correct seeds activate for the planted item
		_growingPanel.SetActive (true);
		Player.instance._stopLayout ();
		//rotation and free to move turned back on
		Player.instance._freeToMove = true;
		//gamesparks set string and timer
		if (TEST.instance.GamesparksLive) 
		{
			string _buildString = GameSparksManager.instance._buildlist [8]._buildString;
			string[] _splitString = _buildString.Split ('/');
			string _currentState = _splitString [1];
			int _playerLvl = int.Parse(_splitString [2]);
			string _createstring = _splitString [3];
			string[] _splitcreatestring = _createstring.Split ('-');
			int _skillType = int.Parse (_splitcreatestring [0]);
			int _startReq = _reff;
			int _durationtime = (int)_growingTime;
			GameSparksManager.instance._getServerTime ();
			// The planting moment is the last fetched server time in milliseconds; _loadFarm and
			// _refreshPlant measure elapsed growth from it.
			GameSparksManager.instance._farmSet = GameSparksManager.instance._serverTime;
			// Keeps skill 2, state, level and the existing type, then writes seed index, duration
			// and finished flag 2; e.g. state 1, level 5, type 3, seed 1, 600 s give
			// "2/1/5/3-1-600/2".
			_buildString = "2/" +_currentState+"/"+_playerLvl+"/"+ _skillType + "-" + _startReq+ "-"+_durationtime+ "/2";
			GameSparksManager.instance._plantFarm(_buildString);
			// The local copy is updated as well, so _openWindow and _refreshPlant see the new
			// state.
			GameSparksManager.instance._buildlist [8]._buildString = _buildString;
		}
		//and grow
		_growingPlants = true;
		//give time to start time ticks -> grids/farming
		StartCoroutine("_growingLapse");
		//growing turned off and button "onStart" -> onclick harvest -> optional cancel
	}

	/// <summary>
	/// Starts the harvest bar; FixedUpdate calls _harvestNow when it fills, and movement stays
	/// locked until then.
	/// </summary>
	public void _harvestFarm()
	{
		//if done and harvestbutton clicked -> turn off grow panel and grow bool
		Player.instance._setupLayout();
		Player.instance._freeToMove = false;
		//planting bar on
		_plantingBar.SetActive(true);
		//clear
		_plantingImage.fillAmount = 0f;
		_harvesting = true;
	}
	/// <summary>
	/// Finishes a harvest. It grants the selected seed's product and experience, hides all plant
	/// stages, marks the plot unplanted in the build string, and reopens seed selection.
	/// </summary>
	public void _harvestNow()
	{
		_plantingBar.SetActive(false);
		//clear
		_plantingImage.fillAmount = 0f;
		Player.instance._stopLayout();
		Player.instance._freeToMove = true;
		//add product to storage
		string _productGoal = string.Empty;
		int _exp = 0;
		// There is no break, so with repeated names the last match wins; with no match the product
		// stays empty and experience stays 0.
		for (int i = 0; i < _seedsamount.Count; i++)
		{
			if (_selectedSeeds == _seedsamount [i]._seedsName) 
			{
				_productGoal =_seedsamount[i]._productItem;
				_exp = _seedsamount [i]._harvestExp;
			}
		}
		//give exp for harvesting
		PlayerStats.instance.Experience = _exp;
		PlayerStats.instance.AddExperience (7);
		// Each pass adds one unit, so a harvest always yields 10. A temporary object gets an
		// ItemScript holding the resource found by name, is added to DeluxeInventory and
		// destroyed, then the inventory is saved and a popup shown.
		for (int a = 0; a < 10; a++) 
		{
			GameObject obj = Instantiate (InventoryManager.Instance.itemObject);
			obj.AddComponent<ItemScript> ();
			ItemScript Item = obj.GetComponent<ItemScript> ();
			Item.Item = InventoryManager.Instance.ItemContainer.Resources.Find (x => x.ItemName == _productGoal);
			DeluxeInventory.AddItem (Item);
			Destroy (obj);
			Inventory_Script.Instance.SaveInventory ();
			_itemsPopUpController.instance.SetPopUpItemBasic (_productGoal, 0);
			for (int i = 0; i < _seedsamount.Count; i++) 
			{
				//everything off again
				_seedsamount [i].plantLV1.SetActive (false);
				_seedsamount [i].plantLV2.SetActive (false);
				_seedsamount [i].plantLV3.SetActive (false);
			}
		}
		//reset build info
		string _buildString = GameSparksManager.instance._buildlist [8]._buildString;
		string[] _splitString = _buildString.Split ('/');
		string _currentState = _splitString [1];
		int _playerLvl = int.Parse(_splitString [2]);
		string _createstring = _splitString [3];
		// Keeps the type-seed-duration part and sets the finished flag to 0, so the next open
		// offers seed selection; e.g. "2/1/5/3-1-600/2" becomes "2/1/5/3-1-600/0".
		_buildString = "2/" +_currentState+"/"+_playerLvl+"/"+ _createstring+ "/0";
		GameSparksManager.instance._updateBuilding(8,_buildString);
		GameSparksManager.instance._buildlist [8]._buildString = _buildString;
		//turn off growing panel
		_growingPanel.SetActive(false);
		//turn on seedSelection for new selection -> error fix for stretched images
		_seedSelection.SetActive(true);
		//choose type of seeds -> start again
		_openSeedsSelection ();
	}

	/// <summary>
	/// Restores the plot from the saved build string and planting time, but only when the skill
	/// field is 2. A zero duration or an unplanted plot shows seed selection. Otherwise the elapsed
	/// server time is compared with the duration to show either the harvest-ready panel or the
	/// current stage with the time remaining.
	/// </summary>
	public void _loadFarm()
	{
		string _buildString = GameSparksManager.instance._buildlist [8]._buildString;
		string[] _splitString = _buildString.Split ('/');
		int _isSkill = int.Parse (_splitString [0]);
		if (_isSkill == 2) 
		{
			//planting skill
			string _createstring = _splitString [3];
			string[] _splitcreatestring = _createstring.Split ('-');
			int _finished = int.Parse (_splitString [4]);
			int _seedsType = int.Parse(_splitcreatestring[1]);
			_selectedSeeds = _seedsamount [_seedsType]._seedsName;
			int _durationTime = int.Parse(_splitcreatestring[2]);
			if (_durationTime == 0) 
			{
				_seedSelection.SetActive (true);
				return;
			}
			long _loginSet = GameSparksManager.instance._farmSet;
			if (_finished == 0) {
				//create -> will be reset in 1. not active GO -> correct region for _openSeedsSelection to count right
				_growingPanel.SetActive (false);
				//turn on seedSelection for new selection
				_seedSelection.SetActive (true);
			} 
			else 
			{
				//is the buildstring leftover from last time -> finished 1 step
				//check time difference
				GameSparksManager.instance._getServerTime ();
				long _now = GameSparksManager.instance._serverTime;
				//do time differences -> growingtime
				System.DateTime _then = new System.DateTime (1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc).AddMilliseconds (_loginSet);
				System.DateTime _back = new System.DateTime (1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc).AddMilliseconds (_now);
				System.TimeSpan _timeDifference = _back - _then;
				int _timeDifferenceInSeconds = (int)_timeDifference.TotalSeconds;

				//if out of time -> show harvest panel
				//else grow and update until done
				if (_durationTime < _timeDifferenceInSeconds) 
				{
					//on fini
					_seedsamount[_seedsType].plantLV3.SetActive(true);
					_growingPanel.SetActive (true);
					_growingTimeText.text = string.Empty.ToString ();
					_infoText.text = "ready for harvest";
					_harvestBtn.GetComponent<Button> ().enabled = true;
					_harvestBtn.GetComponent<Image> ().color = Color.white;
				} 
				else 
				{
					//lets grow
					int _fifth = _durationTime / 5;
					int _half = _durationTime / 2;
					//to make visibility change
					//turn on planting lvl 1
					if (_timeDifferenceInSeconds > _fifth)
					{
						_seedsamount[_seedsType].plantLV1.SetActive(true);
					}
					if(_timeDifferenceInSeconds > _half)
					{
						_seedsamount[_seedsType].plantLV1.SetActive(false);
						_seedsamount[_seedsType].plantLV2.SetActive(true);
					}
					_growingPanel.SetActive (true);
					_growingTime = _durationTime - _timeDifferenceInSeconds;
					_infoText.text = "planted and slowly growing";
					System.TimeSpan _gt = System.TimeSpan.FromSeconds (_growingTime);
					string _timePlants = string.Format ("{0}:{1}:{2}", (int) _gt.TotalHours, _gt.Minutes, _gt.Seconds);
					_growingTimeText.text = _timePlants.ToString ();
					_growingPlants = true;
					_harvestBtn.GetComponent<Button> ().enabled = false;
					_harvestBtn.GetComponent<Image> ().color = Color.gray;
					StartCoroutine ("_growingLapse");
				}
			}
		}
	}
	/// <summary>
	/// While growing, re-derives the plant stage every five seconds. It restarts itself by name and
	/// stops on the first wait after _growingPlants turns false.
	/// </summary>
	public IEnumerator _growingLapse()
	{
		yield return new WaitForSeconds (5.0f);
		//growing could be cancelled
		if (_growingPlants) 
		{
			_refreshPlant ();
			StartCoroutine ("_growingLapse");
		}
	}
	/// <summary>
	/// Applies the same stage thresholds as _loadFarm, taking the seed and duration from the build
	/// string and the elapsed time from the stored _serverTime. It only turns stages on; hiding
	/// them is left to _harvestNow.
	/// </summary>
	public void _refreshPlant()
	{
		if (_growingPlants) 
		{
			//refresh plant every x seconds -> proper growing time
			//get time_planting
			long _plantTime = GameSparksManager.instance._farmSet;
			long _now = GameSparksManager.instance._serverTime;
			//do time differences -> growingtime
			System.DateTime _then = new System.DateTime (1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc).AddMilliseconds (_plantTime);
			System.DateTime _back = new System.DateTime (1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc).AddMilliseconds (_now);
			System.TimeSpan _timeDifference = _back - _then;
			int _timeDifferenceInSeconds = (int)_timeDifference.TotalSeconds;
			//lets grow
			//get planting type
			string _buildString = GameSparksManager.instance._buildlist [8]._buildString;
			string[] _splitString = _buildString.Split ('/');
			string _createstring = _splitString [3];
			string[] _splitcreatestring = _createstring.Split ('-');
			int _seedsType = int.Parse(_splitcreatestring[1]);
			_selectedSeeds = _seedsamount [_seedsType]._seedsName;
			int _durationTime = int.Parse(_splitcreatestring[2]);
			int _fifth = _durationTime / 5;
			int _half = _durationTime / 2;
			//to make visibility change
			//turn on planting lvl 1
			if (_timeDifferenceInSeconds > _fifth)
			{
				_seedsamount[_seedsType].plantLV1.SetActive(true);
			}
			if(_timeDifferenceInSeconds > _half)
			{
				_seedsamount[_seedsType].plantLV1.SetActive(false);
				_seedsamount[_seedsType].plantLV2.SetActive(true);
			}
		}
	}
}
