/*
 * Moves a player marker along a NavMesh path between named rooms on a map, with travel bookings
 * stored on the GameSparks server through LogEventRequest events. Awake and _setLocationsList_01
 * either restore a booking through _retrieveBooking or snap to the saved position, and
 * _getLocationPositions resolves room names to departure and arrival points. It then hands off to
 * _positionPlayerFresh for a new trip or to _positionPlayer for a resumed one; both fill corners
 * and _dist and start Wait. After that, FixedUpdate steps the marker corner by corner and counts
 * the timer down until SetCorrectPosition records arrival. State is shared through the static
 * instance and the GameSparksManager found by the "Gamesparks" tag.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.AI;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;

public class _tyrell : MonoBehaviour {
	[System.Serializable]
	public class _Locations {
		public string 		_locationName;					//-- Used to figure out the area the player is traveling too...
		public Vector3 		_locationPosition;				//-- The position of these locations...
		public _Locations(string _locationname, Vector3 _locationposition) {
			_locationName = _locationname;
			_locationPosition = _locationposition;
		}
	}
	public bool 				_deathActive;
	/// <summary>
	/// Threshold in seconds (300) compared in _checkDeath with the seconds since the stored death
	/// time; a longer lapse gives _deathStatus 1, otherwise 2.
	/// </summary>
	public int 					_deathTimeSec = (60*5);

	public List<_Locations> 	_locations = new List<_Locations>();				//-- The list of locations Tyrell takes the player too...

	public Sprite 				_lineRendererImg;
	public GameObject			_timerBG;

	public Text					_currency;

	public static _tyrell		instance;
	LineRenderer 				_lineRenderer;
	/// <summary>
	/// Destination room name of the current trip; SetCorrectPosition copies it into
	/// _currentPosition on arrival, and _speedUp reuses it as the booking destination.
	/// </summary>
	string 						_destinationString = "Empty";
	public Transform 			_player;
	public GameObject 			_departureObject, _arrivalObject;
	NavMeshAgent 				_playerAgent;
	/// <summary>
	/// Shared NavMeshPath that every NavMesh.CalculatePath call in this class fills; it is created
	/// in Awake, before any path is calculated.
	/// </summary>
	NavMeshPath 				Path; 

	/// <summary>
	/// Speeds are sent to the server as strings, and every place that turns them into a movement
	/// rate divides by 100, so 50 becomes 0.5 units per second and 700 becomes 7.
	/// </summary>
	public float 				_speed = 50.0f;
	public float 				_speedUpSpeed = 700.0f;

	/// <summary>
	/// Index into corners of the point being approached; reset to 0 whenever a new path is set.
	/// </summary>
	public int 					_currentCorner = 0;
	public bool					_repositioning;
	/// <summary>
	/// Used to fast-forward a resumed trip: _currentpos is the distance already covered (rate times
	/// elapsed seconds), and _startdistance counts up from 0 as FixedUpdate walks the marker
	/// forward.
	/// </summary>
	public float				_startdistance;
	public float				_currentpos;

	/// <summary>
	/// Room name where the player currently is, initialised from GameSparksManager in Awake.
	/// </summary>
	string 						_currentPosition = "_home";

	/// <summary>
	/// Path corners of the current trip; FixedUpdate, _spendEnergy and _consumeEnergyPoints all
	/// read them, so _positionPlayerFresh or _positionPlayer must set them first.
	/// </summary>
	public Vector3[] 			corners;

	/// <summary>
	/// Seconds between the server's departure time and current time, and the movement rate in units
	/// per second.
	/// </summary>
	public float 				_retrievedTimeTravelled;
	public float 				_retrievedTravelSpeed;
	public bool 				_isMoving;

	public Text 				_time;

	public GameObject 			_travelGO, _enterGO;

	public Text 				_locationName;

	/// <summary>
	/// Divisor that turns travel seconds into an energy cost in _spendEnergy; it is truncated to
	/// int there, so a value below 1 makes the divisor zero and the integer division throws.
	/// </summary>
	public float 				_energyCoefficient;
	public int 					_energyPoints;

	public int 					_energyRequired;

	public GameObject 			_spendEnergyGO;
	public Text 				_energyRequiredGO;
	public Text 				_energyPointsGO;

	public Text 				_NEWTIMERTEXT;

	/// <summary>
	/// Remaining travel time in seconds shown by the timer texts.
	/// </summary>
	float 						_dist;

	/// <summary>
	/// True while a trip is being set up or is under way; _sendBooking returns early while it is
	/// set, and SetCorrectPosition or an already active player clears it.
	/// </summary>
	public bool 				_working;

	/// <summary>
	/// Set by _startMovingWithoutRetrieving so that the next _getLocationPositions call takes the
	/// fresh-trip branch; cleared at the end of that call.
	/// </summary>
	public bool 				_Rule;

	public float 				_scrollSpeed;

	/// <summary>
	/// NavMesh area bitmask that holds only the Walkable area, built in Awake.
	/// </summary>
	int groundMask;

	public Shader				myShader;

	public Image 				_loadingPanelImage;

	/// <summary>
	/// Sets instance first so other scripts can reach this object; the ground mask, line renderer
	/// and path are created before _setLocationsList_01, because the calls that follow it read
	/// them.
	/// </summary>
	void Awake() {
		instance = this;

		//-- Need to set the player data here in-case we have not been to the map before...
		GameObject gsMan = GameObject.FindGameObjectWithTag("Gamesparks");
		// When the player is not marked active, player data is requested from the server; the
		// reply arrives later, in the callback in _getPlayerData.
		if (!gsMan.GetComponent<GameSparksManager>()._playerActive) {
			_getPlayerData();
		}

		// GetAreaFromName returns an area index, and shifting 1 by that index gives a single-bit
		// mask; for example, index 0 gives mask 1.
		groundMask =1 << NavMesh.GetAreaFromName("Walkable");
		_lineRenderer = GetComponent<LineRenderer>();
		_player = GetComponent<Transform>();
		Path = new NavMeshPath();
		_currentPosition = gsMan.GetComponent<GameSparksManager>()._currentPosition;
		_setLocationsList_01();
	}

	void Start() {
		// Creates a fresh material from myShader for the route line and gives it the sprite's
		// texture; render queue 4000 falls in Unity's Overlay range, so the line draws after
		// opaque and transparent geometry.
		_lineRenderer.sharedMaterial = new Material(myShader);
		_lineRenderer.sharedMaterial.renderQueue = 4000;
		_lineRenderer.sharedMaterial.SetTexture("_MainTex", _lineRendererImg.texture);
		// Negative scale values flip the texture, and the x value of 0.01 stretches a single
		// repeat across the whole line.
		Vector2 _textureOff = new Vector2(-0.01f,-1f);
		_lineRenderer.sharedMaterial.SetTextureScale("_MainTex", _textureOff);
		// Starts the five-second server-time polling loop and then asks the server for the stored
		// booking.
		StartCoroutine("_serverTime");
		_retrieveBooking();
	}

	void FixedUpdate() {
		if (_isMoving) {
			// Time.deltaTime inside FixedUpdate is the fixed step, so the countdown drops in real
			// seconds, and Max keeps it from going below zero.
			_dist = Mathf.Max (0, _dist - Time.deltaTime);
			TimeSpan _ts = TimeSpan.FromSeconds(_dist);
			// Fields are not zero-padded, so 3725 seconds shows as 1:2:5.
			string _newtimeString = string.Format("{0}:{1}:{2}", (int)_ts.TotalHours, _ts.Minutes, _ts.Seconds);
			_NEWTIMERTEXT.text = _newtimeString;
			_time.text = _newtimeString;
			// Only x and z are compared, so a height difference between the marker and the corners
			// does not block progress; the trip ends once the marker sits on the last corner.
			if (transform.position.x != corners[corners.Length -1].x || transform.position.z != corners[corners.Length -1].z) {
				if (transform.position.x != corners[_currentCorner].x || transform.position.z != corners[_currentCorner].z) {
					// Moves at most rate times step per physics tick toward the current corner;
					// once x and z match, the next tick advances to the following corner.
					Vector3 position = Vector3.MoveTowards(transform.localPosition, corners[_currentCorner], _retrievedTravelSpeed * Time.deltaTime);
					GetComponent<Rigidbody>().MovePosition(position);
					_lineRenderer.enabled = true;
					// Scrolls the line texture over time so the route appears to flow;
					// _scrollSpeed is 0.3 on normal trips and 1.2 after _speedUp.
					float _linRendoffset = Time.fixedTime * _scrollSpeed;
					_lineRenderer.sharedMaterial.SetTextureOffset("_MainTex", new Vector2(_linRendoffset, 0));
				} else {
					_currentCorner = _currentCorner + 1;
				}
			} else {
				_isMoving = false;
				SetCorrectPosition();
				_lineRenderer.enabled = false;
			}
		}
		if (_repositioning) {
			// Fast-forwards a resumed trip within a single tick by advancing 1 unit per second of
			// delta time on each pass until _startdistance reaches _currentpos; with _currentpos
			// 10 and a 0.02 step, this takes 500 passes.
			while (_startdistance < _currentpos) {
				_repositioning = true;
				_repositioning = true;
				if (transform.position != corners[_currentCorner]) {
					gameObject.transform.position = Vector3.MoveTowards(transform.position, corners[_currentCorner], 1 * Time.deltaTime);
				} else {
					_currentCorner = _currentCorner + 1;
				}
				_startdistance += 1 * Time.deltaTime;
				if (_startdistance >= _currentpos) {
					_repositioning = false;
				}
			}
			_repositioning = false;
		}
	}

	//*******************************************************************
	//-- Sends the player to the correct position for the next load...--
	//*******************************************************************
	public IEnumerator Wait() {
		// The zero-second wait defers the rest until a later frame; setting _isMoving is what lets
		// FixedUpdate start stepping along corners.
		yield return new WaitForSeconds(0f);
		_NEWTIMERTEXT.enabled = true;
		_timerBG.SetActive(true);
		_isMoving = true;
		_travelGO.SetActive(true);
		_enterGO.SetActive(false);
	}
	//************************************
	//-- SEND BOOKING - TO THE SERVER ---
	//************************************
	public void _sendBooking(string _desLoc) {
		GameObject g = GameObject.FindGameObjectWithTag("Gamesparks");
		g.GetComponent<GameSparksManager>()._roomSet = 0;
		g.GetComponent<GameSparksManager>()._playerActive = false;
		_clearRoom();
		if (_working == true) {
			return;
		} else {

			_scrollSpeed = 0.3f;
			string _depLoc = g.GetComponent<GameSparksManager>()._currentPosition;
			_destinationString = _desLoc;
			float _currentSpeed = _speed;
			string _currentsp = _speed.ToString();
			new LogEventRequest()
				.SetEventKey("_sendBooking")
				.SetEventAttribute ("_travelSpeed", _currentsp)
					.SetEventAttribute ("_depLocation", _depLoc)
					.SetEventAttribute ("_desLocation", _desLoc)
					.Send((response) =>
					{
						if (!response.HasErrors) {
							_startMovingWithoutRetrieving(_currentSpeed, _currentPosition, _desLoc);
						}
					});
		}
		//-- Set the location name.
		for (int i = 0; i < _chopper.instance._rooms.Count; i++ )
		{
			// Matches by substring, so the first room whose _roomName contains the destination
			// wins.
			if (_chopper.instance._rooms[i]._roomName.Contains(_desLoc))
			{
				_locationName.text = _chopper.instance._rooms[i]._gameName;
				_loadingPanelImage.sprite = _chopper.instance._rooms[i]._roomImage;
				break;
			}
		}
	}

	//************************************
	//-- CALCULATE DISTANCE FROM HOME ---
	//************************************
	public void _calculateDistance_01(string _desLoc) {
		for (int i = 0; i < _chopper.instance._rooms.Count; i++) {
			if (_chopper.instance._rooms[i]._roomName.Contains(_currentPosition)) {
				_departureObject.transform.position = _chopper.instance._rooms[i]._roomPosition;
				break;
			}
		}
		for (int i = 0; i < _chopper.instance._rooms.Count; i++) {
			if (_chopper.instance._rooms[i]._roomName.Contains(_desLoc)) {
				_arrivalObject.transform.position = _chopper.instance._rooms[i]._roomPosition;
				break;
			}
		}
		_calculateDistance_02();
	}
	
	public void _calculateDistance_02() {
		NavMesh.CalculatePath(_departureObject.transform.position, _arrivalObject.transform.position, groundMask, Path);
		Vector3[] _pathCorners = Path.corners;
		float _pathDistance = 0;
		for ( int i=0;i < _pathCorners.Length - 1;i++ ) {
			float _distance = Vector3.Distance( _pathCorners[i], _pathCorners[i + 1] );
			_pathDistance += _distance;
		}
		// Estimated seconds are the path length divided by the rate, plus 1; for example, 100
		// units at rate 0.5 shows 201.
		float _currentTraveltime = _pathDistance / _retrievedTravelSpeed;
		_currentTraveltime = _currentTraveltime + 1;
		_chopper.instance._roomDistance.text = _currentTraveltime.ToString();
	}
	
	//***************************************
	//-- Start Moving Tryell Player Sphere ---
	//***************************************
	void _startMovingWithoutRetrieving(float _speed, string _currentPosition, string _desLoc) {
		// The parameters shadow the _speed and _currentPosition fields. Setting _Rule makes
		// _getLocationPositions start a fresh trip from the departure room instead of applying
		// elapsed time.
		_Rule = true;
		_retrievedTravelSpeed = _speed / 100; 			//--  We divide the speed here by 100 because we want the player to leave the building
		string _cPosition = _currentPosition;			//--  and enter the map "PLAYER" so he will appear off the map then come with speed
		string _dLocation = _desLoc;					//--  into view of the map...
		_getLocationPositions(_cPosition, _dLocation);
	}

	//*******************************************************************************
	//-- Retrieve Booking From The Server And Position The Player Correctly on Map ---
	//*******************************************************************************
	public void _retrieveBooking() {
		// Server times are epoch milliseconds, converted to UTC DateTime and subtracted; a
		// departure of 1,000,000 and a server time of 1,090,500 give 90.5 seconds, which truncate
		// to 90. Each GetLong(...).Value throws if its key is missing.
		new LogEventRequest()
			.SetEventKey("_retrieveBooking")
			.Send((response) =>
		      {
			if (!response.HasErrors)
			{
				GSData _retrieveData =  response.ScriptData;
				long _retrieveDepTime = _retrieveData.GetLong("_depTime").Value;
				string _retrieveDepLocation = _retrieveData.GetString("_depLocation");
				string _retrieveDesLocation = _retrieveData.GetString("_desLocation");
				long _retrieveServerTime = _retrieveData.GetLong("ServerTime").Value; 
				_destinationString = _retrieveDesLocation;
				string _retrieveTravelSpeedString = _retrieveData.GetString("_travelSpeed");
				DateTime _dateDeparture = new DateTime(1970, 1,1,0,0,0,DateTimeKind.Utc).AddMilliseconds((double)_retrieveDepTime);
				DateTime _dateCurrent = new DateTime(1970,1,1,0,0,0,DateTimeKind.Utc).AddMilliseconds((double)_retrieveServerTime);
				TimeSpan _timeDifference = _dateCurrent - _dateDeparture;
				float _retrieveTravelSpeedFloat = float.Parse(_retrieveTravelSpeedString);
				_retrievedTravelSpeed = _retrieveTravelSpeedFloat / 100;
				int _retrieveTimeTravelledInt = (int)_timeDifference.TotalSeconds;										//Convert retrieved timespan to seconds...
				_retrievedTimeTravelled = _retrieveTimeTravelledInt;
				_getLocationPositions(_retrieveDepLocation, _retrieveDesLocation);
			} else {
				Debug.Log("Error Loading Player Data...");
			}
		});
	}

	//****************************
	//-- Set all the locations ---
	//****************************
	public void _getLocationPositions(string _depLocation, string _desLocation) {
		// Pins both markers to height 290.7, and _playerCurrentPosition keeps this object's y but
		// takes the destination's x and z. An active player is placed straight at arrival;
		// otherwise _Rule chooses between a fresh trip and resuming from elapsed time.
		Vector3 _playerCurrentPosition = transform.position;
		for (int i = 0; i < _chopper.instance._rooms.Count; i++) {
			if (_chopper.instance._rooms[i]._roomName.Contains(_depLocation)) {
				_departureObject.transform.position = _chopper.instance._rooms[i]._roomPosition;
				_departureObject.transform.position = new Vector3(_departureObject.transform.position.x, 290.7f, _departureObject.transform.position.z);
				break;
			}
		}
		for (int i = 0; i < _chopper.instance._rooms.Count; i++) {
			if (_chopper.instance._rooms[i]._roomName.Contains(_desLocation)) {
				_locationName.text = _chopper.instance._rooms[i]._gameName.ToString();
				_loadingPanelImage.sprite = _chopper.instance._rooms[i]._roomImage;
				_arrivalObject.transform.position = _chopper.instance._rooms[i]._roomPosition;
				_arrivalObject.transform.position = new Vector3(_arrivalObject.transform.position.x, 290.7f, _arrivalObject.transform.position.z);
				_playerCurrentPosition.x = _chopper.instance._rooms[i]._roomPosition.x;
				_playerCurrentPosition.z = _chopper.instance._rooms[i]._roomPosition.z;
				break;
			}
		}
		GameObject g = GameObject.FindGameObjectWithTag("Gamesparks");
		if (g.GetComponent<GameSparksManager>()._playerActive) {
			this.gameObject.transform.position = _arrivalObject.transform.position;
			_working = false;
			_timerBG.SetActive(false);
			_NEWTIMERTEXT.enabled = false;
			_travelGO.SetActive(false);
			_enterGO.SetActive(true);

		} else {
			if (_Rule) {
				_positionPlayerFresh(_desLocation, _playerCurrentPosition);
			} else {
				_currentPosition = _depLocation;
				_positionPlayer(_desLocation, _playerCurrentPosition);			
			}
			_Rule = false;
		}
	}

	/// <summary>
	/// Calculates and draws the route, places the marker at departure and sets the countdown to
	/// length divided by rate, plus 1; for example, 30 units at rate 0.5 gives 61. No elapsed time
	/// is applied.
	/// </summary>
	public void _positionPlayerFresh(string _desLocation, Vector3 _playerCurrentPosition) {
		//-- Calculate the total time travelled...
		NavMesh.CalculatePath(_departureObject.transform.position, _arrivalObject.transform.position, groundMask, Path);
		corners = Path.corners;
		float _pathDistance = 0;
		for ( int i=0;i < corners.Length - 1;i++ ) {
			float _distance = Vector3.Distance( corners[i], corners[i + 1] );
			_pathDistance += _distance;
		}
		_lineRenderer.positionCount = corners.Length;
		_lineRenderer.SetPositions(corners);
		_working = true;
		_currentCorner = 0;
		this.gameObject.transform.position = _departureObject.transform.position;
		_dist = _pathDistance / _retrievedTravelSpeed;
		_dist = _dist + 1;
		StartCoroutine("Wait");
	}
	
	public void _positionPlayer(string _desLocation, Vector3 _playerCurrentPosition) {
		// Despite the name, this value is a distance: rate times elapsed seconds.
		float _timeTravelled = _retrievedTimeTravelled * _retrievedTravelSpeed;
		//-- Calculate the total time travelled...
		NavMesh.CalculatePath(_departureObject.transform.position, _arrivalObject.transform.position, groundMask, Path);
		corners = Path.corners;
		float _pathDistance = 0;
		for ( int i=0;i < corners.Length - 1;i++ ) {
			float _distance = Vector3.Distance( corners[i], corners[i + 1] );
			_pathDistance += _distance;
		}
		_lineRenderer.positionCount = corners.Length;
		_lineRenderer.SetPositions(corners);

		//-- Set the positin of the player according to the current time...

		if (_timeTravelled > _pathDistance) {
			_timerBG.SetActive(false);
			_NEWTIMERTEXT.enabled = false;
			_travelGO.SetActive(false);
			_enterGO.SetActive(true);
			_currentPosition = _desLocation;
			this.gameObject.transform.position = _playerCurrentPosition;
			_lineRenderer.enabled = false;
			GameObject g = GameObject.FindGameObjectWithTag("Gamesparks");
			g.GetComponent<GameSparksManager>()._currentPosition = _desLocation;
		} else {
			_working = true;
			_currentCorner = 0;
			// For a path of 100, a rate of 0.5 and 60 elapsed seconds, the distance covered is 30
			// and the countdown is (100 - 30) / 0.5 + 1 = 141.
			_currentpos = _retrievedTravelSpeed * _retrievedTimeTravelled;
			_startdistance = 0;
			this.gameObject.transform.position = _departureObject.transform.position;
			Vector3 _currentPos = this.gameObject.transform.position;
			this.gameObject.transform.position = new Vector3(_currentPos.x, 290.7f, _currentPos.z);
			_repositioning = true;
			_dist = _pathDistance - _currentpos;
			_dist = _dist / _retrievedTravelSpeed;
			_dist = _dist + 1;
			StartCoroutine("Wait");
		}
	}
	
	/// <summary>
	/// Appends to _locations without clearing it first. Passing the same name twice to
	/// _getLocationPositions puts both markers on the same room.
	/// </summary>
	public void _setLocationsList_01() {
		GameObject[] _locs = GameObject.FindGameObjectsWithTag ("Location");
		for (int i = 0; i < _locs.Length; i++) {
			if (_locs[i].activeInHierarchy)
			{
				string _locName = _locs[i].name;
				Vector3 _locPos = transform.InverseTransformVector(_locs[i].GetComponent<Transform>().transform.position);
				_locations.Add(new _Locations(_locName, _locPos));
			}
		}
		GameObject gsMan = GameObject.FindGameObjectWithTag("Gamesparks");
		if (!gsMan.GetComponent<GameSparksManager>()._playerActive) {
			_retrieveBooking();
		}
		else
		{
			_getLocationPositions(gsMan.GetComponent<GameSparksManager>()._currentPosition, gsMan.GetComponent<GameSparksManager>()._currentPosition);
		}
	}
	//*******************************************************************
	//-- Gather The Players Current Position and send it to the server.
	//*******************************************************************
	string _calculateOurLocation() {
		// Returns the first room within 1 unit of this object, or null when none is that close.
		float _minDist = 1;
		for (int i = 0; i < _chopper.instance._rooms.Count; i++) {
			if (Vector3.Distance(_chopper.instance._rooms[i]._roomPosition, transform.position) < _minDist)
			{
				return _chopper.instance._rooms[i]._roomName;
			}
		}
		return null;
	}

	/// <summary>
	/// Called by FixedUpdate on arrival; writes the destination back to GameSparksManager so the
	/// next load starts there, and swaps the travel UI for the enter UI.
	/// </summary>
	void SetCorrectPosition() {
		_currentPosition = _destinationString;
		GameObject g = GameObject.FindGameObjectWithTag("Gamesparks");
		g.GetComponent<GameSparksManager>()._currentPosition = _currentPosition;
		_timerBG.SetActive(false);
		_working = false;
		_NEWTIMERTEXT.enabled = false;
		_travelGO.SetActive(false);
		_enterGO.SetActive(true);
	}

	public void _clearRoom()
	{
		GameObject g = GameObject.FindGameObjectWithTag("Gamesparks");
		g.GetComponent<GameSparksManager>()._roomSet = 0;
		g.GetComponent<GameSparksManager>()._mapobjects.Clear();
		// The server reply is not acted on, in either the success or the error case.
		new LogEventRequest()
			.SetEventKey("_clearRoom")
				.Send((response) =>
			      {
					if (!response.HasErrors) {
					}
		});
	}

	/// <summary>
	/// Copies LOADINV script data into GameSparksManager: the item strings, 21 skill values into
	/// _ctgdata 0 to 20, building strings into _buildlist 1 to 9, the timers, and the map objects.
	/// Any missing key read through .Value or the int cast throws and stops the remaining copies.
	/// It ends with _checkDeath, which needs the _deathTime set here.
	/// </summary>
	public void _getPlayerData() {
		new LogEventRequest()
			.SetEventKey("LOADINV")
				.Send((response) =>
			      {
			if (!response.HasErrors) {
				Debug.Log("Received Player Data From GameSparks...");
				GSData scriptData = response.ScriptData;
				string _inventory = scriptData.GetString("Inventory");
				string _storage = scriptData.GetString("Storage");
				string _equipment = scriptData.GetString("Equipment");
				int _roomSet = (int)scriptData.GetInt("_roomSet");
				//-- Transfer all the data to useable datatypes.
				GameObject g = GameObject.FindGameObjectWithTag("Gamesparks");
				g.GetComponent<GameSparksManager>()._inventoryItems = _inventory;
				g.GetComponent<GameSparksManager>()._storageItems = _storage;
				g.GetComponent<GameSparksManager>()._equipmentItems = _equipment;
				g.GetComponent<GameSparksManager>()._ctgdata[0]._skillExp = scriptData.GetInt("_FIS").Value;
				g.GetComponent<GameSparksManager>()._ctgdata[1]._skillExp = scriptData.GetInt("_COO").Value;
				g.GetComponent<GameSparksManager>()._ctgdata[2]._skillExp = scriptData.GetInt("_FIR").Value;
				g.GetComponent<GameSparksManager>()._ctgdata[3]._skillExp = scriptData.GetInt("_MIN").Value;
				g.GetComponent<GameSparksManager>()._ctgdata[4]._skillExp = scriptData.GetInt("_CRA").Value;
				g.GetComponent<GameSparksManager>()._ctgdata[5]._skillExp = scriptData.GetInt("_FOR").Value;
				g.GetComponent<GameSparksManager>()._ctgdata[6]._skillExp = scriptData.GetInt("_KNA").Value;
				g.GetComponent<GameSparksManager>()._ctgdata[7]._skillExp = scriptData.GetInt("_FAR").Value;
				g.GetComponent<GameSparksManager>()._ctgdata[8]._skillExp = scriptData.GetInt("_TAM").Value;
				g.GetComponent<GameSparksManager>()._ctgdata[9]._skillExp = scriptData.GetInt("_SKI").Value;
				g.GetComponent<GameSparksManager>()._ctgdata[10]._skillExp = scriptData.GetInt("_RAW").Value;
				g.GetComponent<GameSparksManager>()._ctgdata[11]._skillExp = scriptData.GetInt("_CHO").Value;
				g.GetComponent<GameSparksManager>()._ctgdata[12]._skillExp = scriptData.GetInt("_KNI").Value;
				g.GetComponent<GameSparksManager>()._ctgdata[13]._skillExp = scriptData.GetInt("_AXE").Value;
				g.GetComponent<GameSparksManager>()._ctgdata[14]._skillExp = scriptData.GetInt("_SPE").Value;
				g.GetComponent<GameSparksManager>()._ctgdata[15]._skillExp = scriptData.GetInt("_CLU").Value;
				g.GetComponent<GameSparksManager>()._ctgdata[16]._skillExp = scriptData.GetInt("_MAL").Value;
				g.GetComponent<GameSparksManager>()._ctgdata[17]._skillExp = scriptData.GetInt("_BOW").Value;
				g.GetComponent<GameSparksManager>()._ctgdata[18]._skillExp = scriptData.GetInt("_CLO").Value;
				g.GetComponent<GameSparksManager>()._ctgdata[19]._skillExp = scriptData.GetInt("_COM").Value;
				g.GetComponent<GameSparksManager>()._ctgdata[20]._skillExp = scriptData.GetInt("_INV").Value;
				g.GetComponent<GameSparksManager>()._thellCoins = scriptData.GetFloat("THELL").Value;
				//-- Building Data...
				g.GetComponent<GameSparksManager>()._buildlist[1]._buildString = scriptData.GetString("FIRE");
				g.GetComponent<GameSparksManager>()._buildlist[2]._buildString = scriptData.GetString("SHEL");
				g.GetComponent<GameSparksManager>()._buildlist[3]._buildString = scriptData.GetString("STOR");
				g.GetComponent<GameSparksManager>()._buildlist[4]._buildString = scriptData.GetString("KNAP");
				g.GetComponent<GameSparksManager>()._buildlist[5]._buildString = scriptData.GetString("TANN");
				g.GetComponent<GameSparksManager>()._buildlist[6]._buildString = scriptData.GetString("HUT");
				g.GetComponent<GameSparksManager>()._buildlist[7]._buildString = scriptData.GetString("HOUS");
				g.GetComponent<GameSparksManager>()._buildlist[8]._buildString = scriptData.GetString("FARM");
				g.GetComponent<GameSparksManager>()._buildlist[9]._buildString = scriptData.GetString("WELL");
				g.GetComponent<GameSparksManager>()._farmSet = scriptData.GetLong("_FARMSET").Value;
				g.GetComponent<GameSparksManager>()._fireSet = scriptData.GetLong("_FIRESET").Value;
				g.GetComponent<GameSparksManager>()._deathTime = scriptData.GetLong("_DEATH").Value;
				g.GetComponent<GameSparksManager>()._roomSet = _roomSet;
				List<GSData> objectLocations = response.ScriptData.GetGSDataList("objects");
				// Each entry becomes a _mapObjects record appended to the existing list; a missing
				// objects list makes foreach throw.
				foreach( GSData objectList in objectLocations)
				{
					int _objNumber = objectList.GetInt("_objNumber").Value;
					string _objName = objectList.GetString("_objName");
					string _objType = objectList.GetString("_objType");
					int _objHealth = objectList.GetInt("_objHealth").Value;
					string _objPos = objectList.GetString("_objPos");
					int _objRot = objectList.GetInt("_objRot").Value;
					int _objState = objectList.GetInt("_objState").Value;
					g.GetComponent<GameSparksManager>()._mapobjects.Add(new GameSparksManager._mapObjects(_objNumber, _objName, _objType, _objHealth, _objPos, _objRot, _objState));
				}
				_checkDeath();
			} else {
				Debug.Log("Error Loading Player Data...");
			}
		});
	}

	/// <summary>
	/// Needs _energyRequired from _spendEnergy first. It re-books the same route at _speedUpSpeed
	/// and switches the local rate immediately without waiting for the reply; _consumeEnergyPoints
	/// then resets the countdown over the whole corners path at the new rate.
	/// </summary>
	public void _speedUp() {
		if (_energyRequired > _energyPoints) {
			return;
		}
		string _depLoc = _currentPosition;
		string _desLoc = _destinationString;
		_scrollSpeed = 1.2f;
		string _currentsp = _speedUpSpeed.ToString();
		_retrievedTravelSpeed = _speedUpSpeed / 100;
		new LogEventRequest()
			.SetEventKey("_sendBooking")
				.SetEventAttribute ("_travelSpeed", _currentsp)
				.SetEventAttribute ("_depLocation", _depLoc)
				.SetEventAttribute ("_desLocation", _desLoc)
				.Send((response) =>
			{
				if (!response.HasErrors) {
				}
			});
		_consumeEnergyPoints();
	}
	
	public void _getCurrency() {
		// Writes the cash and GOLD_COIN counts into the _currency text; the int casts truncate any
		// fraction.
		new AccountDetailsRequest()
			.Send((response) =>
			      {
					if (!response.HasErrors) {
						Debug.Log("Account Details Found...");
						string _displayName = response.DisplayName;
						int _cashAvailable = (int)response.Currency1.Value;
						int _goldCoinsAvailable = (int)response.VirtualGoods.GetNumber("GOLD_COIN");
						_currency.text = "_cashAvailable = " + _cashAvailable + " _goldCoinsAvailable = " + _goldCoinsAvailable;
					} else {
						Debug.Log("Error Retrieving Account Details...");
					}
				});
	}
	
	/// <summary>
	/// The cost is integer division of the two truncated values; for example, 201 travel seconds
	/// with a coefficient of 10 costs 20.
	/// </summary>
	public void _spendEnergy() {
		//-- Calculate the total time travelled...
		Vector3[] _pathCorners = corners;
		float _pathDistance = 0;
		for ( int i=0;i < _pathCorners.Length - 1;i++ ) {
			float _distance = Vector3.Distance( _pathCorners[i], _pathCorners[i + 1] );
			_pathDistance += _distance;
		}
		float _currentTraveltime = _pathDistance / _retrievedTravelSpeed;
		_currentTraveltime = _currentTraveltime + 1;
		_energyRequired = (int)_currentTraveltime / (int)_energyCoefficient;
		_energyRequiredGO.text = _energyRequired.ToString();
		_spendEnergyGO.SetActive(true);
	}
	
	public void _consumeEnergyPoints() {
		_energyPoints = _energyPoints - _energyRequired;



		//-- Calculate the total time travelled...
		Vector3[] _pathCorners = corners;
		float _pathDistance = 0;
		for ( int i=0;i < _pathCorners.Length - 1;i++ ) {
			float _distance = Vector3.Distance( _pathCorners[i], _pathCorners[i + 1] );
			_pathDistance += _distance;
		}
		float _currentTraveltime = _pathDistance / _retrievedTravelSpeed;
		_dist = _currentTraveltime + 1;
	}
	/// <summary>
	/// A _deathTime of 0 means no death is recorded. Otherwise, with the 300-second limit, 400
	/// seconds since death gives status 1 and 120 gives status 2, and both then enter the room.
	/// </summary>
	public void _checkDeath()
	{
		long _deathTime = GameSparksManager.instance._deathTime;
		long _serverTime = GameSparksManager.instance._serverTime;
		if (_deathTime == 0)
		{
			return;
		}
		else
		{
			_deathActive = true;
			//-- figure out the time difference...
			DateTime _dateDeath = new DateTime(1970,1,1,0,0,0,DateTimeKind.Utc).AddMilliseconds((double)_deathTime);
			DateTime _dateCurrent = new DateTime(1970,1,1,0,0,0,DateTimeKind.Utc).AddMilliseconds((double)_serverTime);
			TimeSpan _timeDifference = _dateCurrent - _dateDeath;
			int _timeSinceDeath = (int)_timeDifference.TotalSeconds;
			GameSparksManager.instance._deathLapse = _timeSinceDeath;
			if (_deathTimeSec < _timeSinceDeath)
			{
				GameSparksManager.instance._deathStatus = 1;
				GUIManager.instance.EnterRoom();
			}
			else
			{
				GameSparksManager.instance._deathStatus = 2;
				GUIManager.instance.EnterRoom();
			}
		}
	}
	/// <summary>
	/// Every five seconds asks GameSparksManager to refresh the server time, then restarts itself
	/// by name, repeating for as long as the coroutine keeps running.
	/// </summary>
	public IEnumerator _serverTime()
	{
		yield return new WaitForSeconds(5f);
		GameSparksManager.instance._getServerTime();
		long _serverTime = GameSparksManager.instance._serverTime;
		StartCoroutine("_serverTime");
	}
}
