/*
 * Keeps one persistent object that mirrors the player's saved state and sends changes to the
 * GameSparks backend. Each method either caches a value locally or only sends it, then sends a
 * LogEventRequest whose event key and attribute names must match what the server script reads.
 * Replies arrive asynchronously, so local fields and the server can differ until a callback runs.
 * Server time is fetched once, when the first instance wakes. The building list changes locally
 * only after the server confirms the update.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Collections.Generic;
using GameSparks.Core;
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

public class GameSparksManager : MonoBehaviour {

	/// <summary>
	/// Set by the first Awake and never replaced, so every other script reaches the same object
	/// across scene loads.
	/// </summary>
	public static GameSparksManager instance = null;										//Static instance of GameSparksManager which allows it to be accessed by any other script

	//SERVER VARIABLES
	public float _thellCoins;
	/// <summary>
	/// Filled only by the SRVTIME reply, so it stays 0 until that reply arrives and reads made
	/// right after startup may see 0.
	/// </summary>
	public long _serverTime;
	public string _previousScene = string.Empty;

	public int _deathStatus;
	public int _deathLapse;

	public string _currentSceneStg;
	public string _displayName;
	public string _username;
	public string _id;
	/// <summary>
	/// The three item strings copy the last text passed to the matching save method. They are set
	/// before the request goes out, so they hold the new value whatever the server answers.
	/// </summary>
	public string _inventoryItems;
	public string _storageItems;
	public string _equipmentItems;

	public int _roomSet;
	public string _currentPosition;
	public long _farmSet;
	public long _fireSet;
	public long _deathTime;

	public int _flagNumber;
	public int _profileNumber;



	public bool _playerActive;

	/// <summary>
	/// Serializable so Unity can store a list of these on the component; the constructor copies its
	/// seven arguments in order.
	/// </summary>
	[Serializable]
	public class _mapObjects {
		public int _objNumber;
		public string _objName;
		public string _objType;
		public int _objHealth;
		public string _objPos;
		public int _objRot;
		public int _objState;
		public _mapObjects (int _objnumber, string _objname, string _objtype, int _objhealth, string _objpos, int _objrot, int _objstate) {
			_objNumber = _objnumber;
			_objName = _objname;
			_objType = _objtype;
			_objHealth = _objhealth;
			_objPos = _objpos;
			_objRot = _objrot;
			_objState = _objstate;
		}
	}

	public List<_mapObjects> _mapobjects = new List<_mapObjects>();
	//BUILDING
	[Serializable]
	public class _buildList {
		public string _buildName;
		public string _buildString;
		/// <summary>
		/// _updateBuilding looks an entry up by its list position, so that position is the building
		/// number sent to the server.
		/// </summary>
		public _buildList (string _buildname, string _buildstring) {
			_buildName = _buildname;
			_buildString = _buildstring;
		}
	}
	public List<_buildList> _buildlist = new List<_buildList>();

	//CTGDATA
	[Serializable]
	public class _ctgData {
		public string _skillName;
		public int _skillExp;
		public Color _skillColor;
		public string _retrieveScoreCode;
		public _ctgData(string _skillname, int _skillexp, Color _skillcolor, string _retrievescorecode) {
			_skillName = _skillname;
			_skillExp = _skillexp;
			_skillColor = _skillcolor;
			_retrieveScoreCode = _retrievescorecode;
		}
	}
	public List<_ctgData> _ctgdata = new List<_ctgData>();


	//Awake is always called before any Start functions
	void Awake () {
		//Check if instance already exists
		if (instance == null) {
			// The first instance keeps itself through scene loads and asks for server time once;
			// later copies never make that request.
			instance = this;
			DontDestroyOnLoad(gameObject);
			_getServerTime();
		} else {
			// A later scene's own copy destroys itself at once, leaving the existing instance and
			// its data in place.
			Destroy(gameObject);
		}
	}

	#region Server Functions
	/// <summary>
	/// Caches the string, then sends it under the event key and attribute SAVEINV; the method
	/// returns before the server answers.
	/// </summary>
	public void _saveInventory (string _invItems) {
		_inventoryItems = _invItems;
		new LogEventRequest().SetEventKey("SAVEINV").SetEventAttribute("SAVEINV", _invItems).Send((response) => {
			if(!response.HasErrors) {

			} else {

			}
		});
	}

	public void _saveStorage (string _storItems) {
		_storageItems = _storItems;
		new LogEventRequest().SetEventKey("SAVESTO").SetEventAttribute("SAVESTO", _storItems).Send((response) => {
			if(!response.HasErrors) {
			} else {
			}});
	}

	public void _saveEquipment (string _equipItems) {
		_equipmentItems = _equipItems;
		new LogEventRequest().SetEventKey("SAVEEQUIP").SetEventAttribute("SAVEEQUIP", _equipItems).Send((response) => {
			if(!response.HasErrors) {
			} else {
			}});
	}
	public void _updateCoins() {
		// THELLS is the attribute name under the UPDCOINS key; the float is cast to long, dropping
		// any fraction.
		new LogEventRequest().SetEventKey("UPDCOINS").SetEventAttribute("THELLS", (long)_thellCoins ).Send((response) => {
			if(!response.HasErrors) {
			} else {
			}
		});
	}

	public void _setDeath() {
		// Only an event key is sent, with no attributes; no local field such as _deathStatus is
		// changed here.
		new LogEventRequest().SetEventKey("_setDeath").Send((response) => {
			if(!response.HasErrors) {
			} else {
			}
		});
	}

	public void _respawn() {
		new LogEventRequest().SetEventKey("_respawn").Send((response) => {
			if(!response.HasErrors) {
			} else {
			}
		});
	}

	public void _getServerTime() {
		new LogEventRequest().SetEventKey("SRVTIME").Send((response) => {
			if(!response.HasErrors) {
				GSData data = response.ScriptData;
				// ScriptData carries the reply, and GetLong yields a nullable long that .Value
				// unwraps, so the reply must include ServerTime.
				_serverTime = data.GetLong("ServerTime").Value;
			} else {
				// Any error, not only a network one, shows the same warning, and _serverTime keeps
				// its old value.
				_errorScript.instance._sendError("Poor connection to the server, progress may be lost");
			}});
	}

	public void _updateBuilding (int _buildingNmb, string _string) {
		// The index must already exist in _buildlist when the reply comes back, because the
		// success branch writes into that slot. On an error reply the list is left alone.
		new LogEventRequest().SetEventKey("UPDBUI").SetEventAttribute("_type", _buildingNmb).SetEventAttribute("_data", _string).Send((response) => {
			if(!response.HasErrors) {
				_buildlist[_buildingNmb]._buildString = _string;
			} else {
			}
		});
	}

	public void _igniteFire (string _data) {
		// Fire data goes up as one opaque string, and no local field such as _fireSet is updated.
		new LogEventRequest().SetEventKey("_igniteFire").SetEventAttribute("_fireStg", _data).Send((response) => {
			if(!response.HasErrors) {
			} else {
			}
		});
	}

	public void _plantFarm (string _data) {
		// Farm data is sent the same way as fire data, and _farmSet is not touched.
		new LogEventRequest().SetEventKey("_plantFarm").SetEventAttribute("_farmStg", _data).Send((response) => {
			if(!response.HasErrors) {
			} else {
			}
		});
	}

	public void _sendCombatExp (int _rawExp, int _choExp, int _knifeExp, int _axeExp, int _spearExp, int _clubExp, int _malletExp, int _bowExp, string _objNumber) {
		// The object number arrives as text and is parsed before the request is built. A
		// non-numeric string throws FormatException and nothing is sent; null becomes 0.
		int _objNmb = System.Convert.ToInt32(_objNumber);
		// Each weapon skill's experience goes under its own attribute name; what matters is the
		// names, not the order of the chained calls.
		new LogEventRequest().SetEventKey("_addCombatExp").SetEventAttribute("_rawAtkExp", _rawExp)
			.SetEventAttribute("_choAtkExp", _choExp).SetEventAttribute("_axeAtkExp", _axeExp).SetEventAttribute("_knifeAtkExp", _knifeExp)
			.SetEventAttribute("_spearAtkExp", _spearExp).SetEventAttribute("_clubAtkExp", _clubExp).SetEventAttribute("_malletAtkExp", _malletExp)
			.SetEventAttribute("_bowAtkExp", _bowExp).SetEventAttribute("_objectNmb", _objNmb).Send((response) => {
			if(!response.HasErrors) {
			} else {
			}
		});
	}
	#endregion Server Functions
}
