/*
 * Fills one map room when TEST.instance.GamesparksLive is set, working together with a
 * GameSparksManager found by tag. If the manager's _roomSet is 0, it generates a fresh random
 * layout and records each object as a map-object entry. Otherwise it respawns objects from entries
 * already recorded. Rooms are located by _getRoom, which also updates UI and returns 500 when
 * nothing matches. Positions are stored as invariant-culture "x,y,z" strings and levels as
 * "level-status-maxlevel". Both paths then link AI and play the room's ambience, and the player
 * and camera are placed on a random room edge.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class _spawningScript : MonoBehaviour
{
    #region Static Public variables
    /// <summary>
    /// Inspector description of one room. The plain bounds apply to most objects, while the FS
    /// bounds apply only to prefabs whose name contains "_fish". _objects[j] is placed _amount[j]
    /// times, so _objects must have at least as many entries as _amount.
    /// </summary>
    [Serializable]
    public class Rooms
    {
        /// <summary>
        /// Key matched against the manager's _currentPosition; "_11" is the room where buildings
        /// are restored.
        /// </summary>
        public string _roomNumber;
        public string _roomName;
        public int _zMin;
        public int _zMax;
        public int _xMin;
        public int _xMax;
        public int _zMinFS;
        public int _zMaxFS;
        public int _xMinFS;
        public int _xMaxFS;
        public GameObject _border;
        public GameObject _terrain;
        public GameObject[] _objects;
        public int[] _amount;
        public int _maxLv;
        public int _minLv;
        public AudioClip _ambienceSound;
        public AudioClip _song01;
        public AudioClip _song02;
        public AudioClip _song03;
    }

    /// <summary>
    /// Building entry; _setBackBuildings reads this list by the same index as the manager's
    /// _buildlist, so both lists must be in the same order.
    /// </summary>
    [Serializable]
    public class _mainBuildings
    {
        public _mainBuildings(string _buildname, GameObject _buildgo)
        {
            _buildName = _buildname;
            _buildGO = _buildgo;
        }
        public string _buildName;
        public GameObject _buildGO;
        public int _reqMaterialAmount;

    }
    #endregion

    #region Static Private variables
    #endregion

    #region Public Variables
    public GameObject _soundAmbienceGO;
    public static _spawningScript instance;
    public GameObject _player;
    public GameObject _camera;
    /// <summary>
    /// Running ID counter. For example, with a value of 5, the object gets "5" and a spawned baby
    /// gets "6"; both _genObj and _roomGen then advance it, so the next call uses 7.
    /// </summary>
    int _objectCount;
    public List<_mainBuildings> _mainbuildings = new List<_mainBuildings>();
    public GameObject _constructionButton;
    public Rooms[] _Rooms;
    /// <summary>
    /// The selected room's bounds, copied by _roomGen; _genObj reads them, so they must be set
    /// before any placement.
    /// </summary>
    int _xMin;
    int _xMax;
    int _zMin;
    int _zMax;

    int _xMinFS;
    int _xMaxFS;
    int _zMinFS;
    int _zMaxFS;
    /// <summary>
    /// Every object placed in this generation, used for the spacing check; _roomGen replaces it
    /// with a new list for each room.
    /// </summary>
    public List<GameObject> _objectList;
    /// <summary>
    /// False while generating a new room and true while restoring; new entries are recorded only
    /// when it is false.
    /// </summary>
    private bool _roomStatus;
    private GameObject _gamesparksGO;
    Vector3 position;
    public List<_Animals> _animals = new List<_Animals>();
    #endregion

    #region Local variables
    float _distanceRule = 2f;

    #endregion

    #region Structures
    /// <summary>
    /// Table entry for a tameable animal: its name is matched by substring in _getAnimalNmb, along
    /// with an icon, prefab, taming item and rate, and base stats.
    /// </summary>
    [Serializable]
    public class _Animals
    {
        public _Animals(string _name, string _status, Sprite _iconsprite, GameObject _animalgo, string _tamingitem, float _tamingrate, int _basestr, int _basequi, int _basevit, int _basetou, int _baserefl, int _baserag, int _baseexper)
        {
            _Name = _name;
            _Status = _status;
            _iconSprite = _iconsprite;
            _animalGO = _animalgo;
            _tamingItem = _tamingitem;
            _tamingRate = _tamingrate;
            _baseStr = _basestr;
            _baseQui = _basequi;
            _baseVit = _basevit;
            _baseTou = _basetou;
            _baseRefl = _baserefl;
            _baseRag = _baserag;
            _baseExper = _baseexper;
        }

        public string _Name;
        public string _Status;
        public Sprite _iconSprite;
        public GameObject _animalGO;
        public string _tamingItem;
        public float _tamingRate;
        public int _baseStr;
        public int _baseQui;
        public int _baseVit;
        public int _baseTou;
        public int _baseRefl;
        public int _baseRag;
        public int _baseExper;
    }
    #endregion

    #region Private Functions
    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        // Without this flag, no rooms are hidden or built and the player is not moved.
        if (TEST.instance.GamesparksLive)
        {
            for (int i = 0; i < _Rooms.Length; i++)
            {
                // Rooms with no terrain are skipped, and the border is hidden only together with
                // the terrain.
                if (_Rooms[i]._terrain != null)
                {
                    _Rooms[i]._terrain.SetActive(false);
                    _Rooms[i]._border.SetActive(false);
                }
            }

            // The manager's object must carry the "Gamesparks" tag; otherwise
            // FindGameObjectWithTag returns null and the next line throws.
            _gamesparksGO = GameObject.FindGameObjectWithTag("Gamesparks");
            _gamesparksGO.GetComponent<GameSparksManager>()._playerActive = true;

            // A value of 0 means the room has not yet been built in this session. The generate
            // path sets 2 afterwards, and the restore path sets 2 itself.
            if (_gamesparksGO.GetComponent<GameSparksManager>()._roomSet == 0)
            {
                _roomStatus = false;
                _roomGen(_gamesparksGO.GetComponent<GameSparksManager>()._currentPosition);
                _gamesparksGO.GetComponent<GameSparksManager>()._roomSet = 2;
            }
            else
            {
                _roomStatus = true;
                _setBackObjects(_gamesparksGO.GetComponent<GameSparksManager>()._currentPosition);
            }
        }
        if (TEST.instance.GamesparksLive)
            _setPlayer();
    }

    /// <summary>
    /// Rebuilds a room from the recorded map objects. It shows the terrain and border, then spawns
    /// each entry whose health is above zero from the room's prefab of the same name, applying the
    /// saved position, rotation, health, ID name and level.
    /// </summary>
    public void _setBackObjects(string _roomName)
    {
        int _selection = _getRoom(_roomName);
        // 500 is the not-found value from _getRoom, so nothing is built for an unknown room.
        if (_selection == 500)
            return;

        _Rooms[_selection]._terrain.SetActive(true);
        _Rooms[_selection]._border.SetActive(true);

        int _objlistsize = _gamesparksGO.GetComponent<GameSparksManager>()._mapobjects.Count;
        for (int i = 0; i < _objlistsize; i++)
        {
            int _iconnmb = _gamesparksGO.GetComponent<GameSparksManager>()._mapobjects[i]._objNumber;
            string _icontype = _gamesparksGO.GetComponent<GameSparksManager>()._mapobjects[i]._objName;
            string _iconlv = _gamesparksGO.GetComponent<GameSparksManager>()._mapobjects[i]._objType;
            int _iconhealth = _gamesparksGO.GetComponent<GameSparksManager>()._mapobjects[i]._objHealth;
            string _iconpos = _gamesparksGO.GetComponent<GameSparksManager>()._mapobjects[i]._objPos;
            int _iconrot = _gamesparksGO.GetComponent<GameSparksManager>()._mapobjects[i]._objRot;
            int _iconevent = _gamesparksGO.GetComponent<GameSparksManager>()._mapobjects[i]._objState;

            if (_iconhealth > 0)
            {
                // Parsed with the same culture used when writing; for example, "3.50,0.00,-2.25"
                // gives (3.5, 0, -2.25).
                string[] split = _iconpos.Split(',');
                float x = float.Parse(split[0], CultureInfo.InvariantCulture);
                float y = float.Parse(split[1], CultureInfo.InvariantCulture);
                float z = float.Parse(split[2], CultureInfo.InvariantCulture);
                GameObject objecttospawn = _getObject(_selection, _icontype);
                // A name with no matching prefab returns from the whole method, so later entries,
                // AI linking, the _roomSet update and the ambience are all skipped.
                if (objecttospawn == null)
                    return;

                position = new Vector3(x, y, z);
                GameObject _object = Instantiate(objecttospawn, position, Quaternion.identity);

                // "4-0-6" sets _lv to 4 and _status to 0. A string without a dash skips this
                // block, but any string with a dash must have three parts because index 2 is
                // parsed.
                string[] lvstring = _iconlv.Split('-');
                int len = lvstring.Length;
                if (len > 1)
                {
                    int _singleiconlv = int.Parse(lvstring[0]);
                    int _singlestatus = int.Parse(lvstring[1]);
                    int _singlemaxlevel = int.Parse(lvstring[2]);

                    _object.GetComponent<_rex>()._status = _singlestatus;
                    _object.GetComponent<_rex>()._lv = _singleiconlv;
                }
                _object.GetComponent<ObjectScript>()._randomRotation = _iconrot;
                _object.GetComponent<ObjectScript>()._rotateObject();

                _object.GetComponent<ObjectScript>()._objectHealth = _iconhealth;
                // Restores the numeric ID name that _genObj gave the object.
                _object.name = _iconnmb.ToString();

                if (_object.GetComponent<ObjectScript>()._objectHealth <= 0)
                    _object.SetActive(false);

                // _genObj records 2 here for inactive animals; any nonzero value marks the _rex as
                // inactive again.
                if (_iconevent != 0)
                    _object.GetComponent<_rex>()._inactive = true;
            }
        }
        _hostilePanel.instance._linkAI();
        _gamesparksGO.GetComponent<GameSparksManager>()._roomSet = 2;

        _soundAmbienceGO.GetComponent<_ambienceSounds>()._playAudioClip(_Rooms[_selection]._ambienceSound);
        return;

    }

    /// <summary>
    /// Generates a new room. It copies the room's bounds into fields, shows the terrain and border,
    /// and places _amount[j] random copies of _objects[j] for each j, giving each copy a fresh ID.
    /// It then links AI, plays the ambience, and hands the room's three songs to the _songScript on
    /// this same GameObject.
    /// </summary>
    public void _roomGen(string _roomName)
    {
        int _selection = _getRoom(_roomName);
        if (_selection == 500)
            return;

        _xMin = _Rooms[_selection]._xMin;
        _xMax = _Rooms[_selection]._xMax;
        _zMin = _Rooms[_selection]._zMin;
        _zMax = _Rooms[_selection]._zMax;

        _xMinFS = _Rooms[_selection]._xMinFS;
        _xMaxFS = _Rooms[_selection]._xMaxFS;
        _zMinFS = _Rooms[_selection]._zMinFS;
        _zMaxFS = _Rooms[_selection]._zMaxFS;

        _Rooms[_selection]._terrain.SetActive(true);
        _Rooms[_selection]._border.SetActive(true);


        _objectList = new List<GameObject>(_Rooms[_selection]._amount.Length);

        // For example, _amount {3, 2} places three copies of _objects[0] and then two of
        // _objects[1], using consecutive IDs plus one extra for each baby spawned.
        for (int j = 0; j < _Rooms[_selection]._amount.Length; j++)
        {
            for (int i = 0; i < _Rooms[_selection]._amount[j]; i++)
            {
                _genObj(_Rooms[_selection]._objects[j].gameObject, _objectCount, _Rooms[_selection]._maxLv, _Rooms[_selection]._minLv);
                _objectCount++;
            }
        }

        _hostilePanel.instance._linkAI();

        _soundAmbienceGO.GetComponent<_ambienceSounds>()._playAudioClip(_Rooms[_selection]._ambienceSound);
        gameObject.GetComponent<_songScript>()._clip01 = _Rooms[_selection]._song01;
        gameObject.GetComponent<_songScript>()._clip02 = _Rooms[_selection]._song02;
        gameObject.GetComponent<_songScript>()._clip03 = _Rooms[_selection]._song03;

    }

    /// <summary>
    /// Linear search of the room's prefabs by exact name, returning the first match or null.
    /// Recorded names have "(Clone)" removed, so they match prefab names.
    /// </summary>
    public GameObject _getObject(int _room, string _objName)
    {
        for (int i = 0; i < _Rooms[_room]._objects.Length; i++)
        {
            if (_Rooms[_room]._objects[i].name == _objName)
            {
                return _Rooms[_room]._objects[i].gameObject;
            }
        }
        return null;
    }

    /// <summary>
    /// Besides finding the index, this updates the UI. Room "_11" restores buildings, while any
    /// other room disables the construction button and greys the Image at index 1.
    /// GetComponentsInChildren includes the button's own Image, so index 1 is the first Image below
    /// it. The location label is set as well. When nothing matches, it returns 500 without touching
    /// the UI.
    /// </summary>
    public int _getRoom(string _roomName)
    {
        for (int i = 0; i < _Rooms.Length; i++)
        {
            if (_Rooms[i]._roomNumber == _roomName)
            {
                if (_Rooms[i]._roomNumber == "_11")
                {
                    _setBackBuildings();
                }
                else
                {
                    _constructionButton.GetComponent<Button>().enabled = false;
                    Image[] _img = _constructionButton.GetComponentsInChildren<Image>();
                    _img[1].color = Color.gray;
                }

                GUI_MANAGER.instance._locationName.text = _Rooms[i]._roomName;
                return i;
            }
        }
        return 500;
    }

    /// <summary>
    /// Places one copy of _obj at a random point within the room bounds. The point must be at least
    /// 5 units (2.5 × _offset) away from every object in _objectList. It retries with no attempt
    /// limit until such a point is found, and then records the object.
    /// </summary>
    public void _genObj(GameObject _obj, int cnt, int _maxLv, int _minLv)
    {
        float _px = 0f;
        float _pz = 0f;
        float _offset = 2f;

        bool _search = true;
        // Prefabs whose name contains "_fish" use the FS bounds instead of the plain ones.
        if (_obj.name.Contains("_fish"))
        {
            while (_search)
            {
                // Random.Range with int arguments excludes the maximum, so bounds 0 and 10 give
                // whole numbers from 0 to 9.
                _px = UnityEngine.Random.Range(_xMinFS, _xMaxFS);
                _pz = UnityEngine.Random.Range(_zMinFS, _zMaxFS);
                Vector3 _gopos = new Vector3(_px, 0f, _pz);

                _search = false;
                for (int i = 0; i < _objectList.Count; i++)
                {
                    if (Vector3.Distance(_objectList[i].transform.position, _gopos) < 2.5f * _offset)
                    {
                        _search = true;
                        break;
                    }
                }
            }
        }
        else
        {
            while (_search)
            {
                _px = UnityEngine.Random.Range(_xMin, _xMax);
                _pz = UnityEngine.Random.Range(_zMin, _zMax);
                Vector3 _gopos = new Vector3(_px, 0f, _pz);

                _search = false;
                for (int i = 0; i < _objectList.Count; i++)
                {
                    if (Vector3.Distance(_objectList[i].transform.position, _gopos) < 2.5f * _offset)
                    {
                        _search = true;
                        break;
                    }
                }
            }
        }

        // Height comes from the prefab's own position rather than being random.
        float _py = _obj.transform.position.y;
        GameObject _gamObj = Instantiate(_obj, new Vector3(_px, _py, _pz), Quaternion.identity);
        int _ro = UnityEngine.Random.Range(0, 360);
        _gamObj.GetComponent<ObjectScript>()._randomRotation = _ro;
        _gamObj.GetComponent<ObjectScript>()._rotateObject();
        int _typenumber = _gamObj.GetComponent<ObjectScript>()._categoryType;
        string _finalLevel = string.Empty;
        int _SptEv = 0;

        // Category 9 objects carry a _rex and receive a level, and they may also spawn a baby
        // nearby.
        if (_typenumber == 9)
        {
            float babysprref = _gamObj.GetComponent<_rex>()._babySpawnRate;

            // The spawn rate is scaled by 10 and compared with an integer from 0 to 999. For
            // example, a rate of 5 gives 50, so results 0 to 49 spawn a baby, which is a 5%
            // chance.
            float calculatedval = (babysprref * 10f);

            float _randompos = UnityEngine.Random.Range(0, 1000);

            if (calculatedval > _randompos)
            {
                string _singleiconlv = string.Empty;
                int _Ev = 0;

                // An angle a gives the offset (sin a, 0, cos a) × 2, which is subtracted, so the
                // baby sits 2 units from the parent in a random horizontal direction.
                float _spawnx = UnityEngine.Random.Range(0f, (float)Math.PI * 2);
                Vector3 _offsetvalue = new Vector3((float)Math.Sin(_spawnx), 0f, (float)Math.Cos(_spawnx)) * 2;

                Vector3 _rexPos = new Vector3(_gamObj.transform.position.x, _obj.transform.position.y, _gamObj.transform.position.z);
                GameObject _gamObj2 = Instantiate(_obj, (_rexPos - (_offsetvalue)), Quaternion.identity);

                int _rot = UnityEngine.Random.Range(0, 360);
                _gamObj2.GetComponent<ObjectScript>()._randomRotation = _rot;
                _gamObj2.GetComponent<ObjectScript>()._rotateObject();

                string _icon = _gamObj2.name.Replace("(Clone)", string.Empty);

                // The baby takes the next ID after its parent, and _objectCount advances here so
                // that ID is not reused.
                int _count = cnt + 1;
                _gamObj2.name = _count.ToString();

                _objectList.Add(_gamObj2);

                // The baby is stored as level 1 with status 0, and the room's minimum level goes
                // in the third part, for example "1-0-3".
                int _lv2 = _minLv;
                _gamObj2.GetComponent<_rex>()._status = 0;
                _gamObj2.GetComponent<_rex>()._lv = 1;
                _singleiconlv = _gamObj2.GetComponent<_rex>()._lv + "-0-" + _lv2;

                if (_gamObj2.GetComponent<_rex>()._inactive)
                    _Ev = 2;

                // The health recorded for the baby is read from the parent object.
                int _health = _gamObj.GetComponent<ObjectScript>()._objectHealth;
                string xval = _gamObj2.transform.position.x.ToString("F2", CultureInfo.InvariantCulture);
                string zval = _gamObj2.transform.position.z.ToString("F2", CultureInfo.InvariantCulture);
                string yval = _gamObj2.transform.position.y.ToString("F2", CultureInfo.InvariantCulture);
                string _objPosition = xval + "," + yval + "," + zval;
                if (!_roomStatus)
                {
                    TestDisplayName.instance._genList(_count, _icon, _singleiconlv, _health, _objPosition, _rot, _Ev);
                    _gamesparksGO.GetComponent<GameSparksManager>()._mapobjects.Add(new GameSparksManager._mapObjects(_count, _icon, _singleiconlv, _health, _objPosition, _rot, _Ev));
                    _objectCount++;
                }
            }

            // Ints exclude the maximum, so a minimum of 1 and a maximum of 5 give levels 1 to 4;
            // the third part repeats the rolled level.
            int _lv = UnityEngine.Random.Range(_minLv, _maxLv);

            _gamObj.GetComponent<_rex>()._lv = _lv;

            _finalLevel = _gamObj.GetComponent<_rex>()._lv + "-" + _gamObj.GetComponent<_rex>()._status + "-" + _lv;
            if (_gamObj.GetComponent<_rex>()._inactive)
                _SptEv = 2;
        }

        // This rolls the level again and rebuilds the string, replacing what the block above set,
        // so only this roll is stored.
        if (_typenumber == 9)
        {
            int _lv = UnityEngine.Random.Range(_minLv, _maxLv);
            _gamObj.GetComponent<_rex>()._lv = _lv;
            _finalLevel = _gamObj.GetComponent<_rex>()._lv + "-" + _gamObj.GetComponent<_rex>()._status + "-" + _lv;
            if (_gamObj.GetComponent<_rex>()._inactive)
                _SptEv = 2;
        }

        // The recorded type is the prefab name, while the scene object is renamed to its numeric
        // ID, which _setBackObjects later restores.
        string _name = _gamObj.name.Replace("(Clone)", string.Empty);
        _gamObj.name = cnt.ToString();

        _objectList.Add(_gamObj);

        int _characterHealth = _gamObj.GetComponent<ObjectScript>()._objectHealth;

        // For example, (3, 0.5, -7) is stored as "3.00,0.50,-7.00".
        string _charPositionX = _px.ToString("F2", CultureInfo.InvariantCulture);
        string _charPositionZ = _pz.ToString("F2", CultureInfo.InvariantCulture);
        string _charPositionY = _py.ToString("F2", CultureInfo.InvariantCulture);

        string _charPosition = _charPositionX + "," + _charPositionY + "," + _charPositionZ;
        // Only while building a new room is the entry added both to TestDisplayName's list and to
        // the _mapobjects that _setBackObjects reads.
        if (!_roomStatus)
        {
            TestDisplayName.instance._genList(cnt, _name, _finalLevel, _characterHealth, _charPosition, _ro, _SptEv);
            _gamesparksGO.GetComponent<GameSparksManager>()._mapobjects.Add(new GameSparksManager._mapObjects(cnt, _name, _finalLevel, _characterHealth, _charPosition, _ro, _SptEv));
        }
    }

    /// <summary>
    /// Moves the player and camera together to one of four room edges, chosen by Random.Range(1,
    /// 5), which gives 1 to 4. A random integer sets the position along that edge. Room "_00" uses
    /// edges near ±12, and every other room uses edges near ±30. For example, in "_00" a draw of 2
    /// with a value of 5 puts the player at (5, 0.13, 13). The camera uses the same x and z with y
    /// at 0.
    /// </summary>
    public void _setPlayer()
    {
        if (_gamesparksGO.GetComponent<GameSparksManager>()._currentPosition == "_00")
        {
            int _rand = UnityEngine.Random.Range(1, 5);

            if (_rand == 1)
            {
                int _cam = UnityEngine.Random.Range(-11, 13);
                _player.transform.position = new Vector3(-12f, 0.13f, _cam);
                _camera.transform.position = new Vector3(-12f, 0f, _cam);
            }
            if (_rand == 2)
            {
                int _cam = UnityEngine.Random.Range(-12, 12);
                _player.transform.position = new Vector3(_cam, 0.13f, 13f);
                _camera.transform.position = new Vector3(_cam, 0f, 13f);
            }
            if (_rand == 3)
            {
                int _cam = UnityEngine.Random.Range(-11, 13);
                _player.transform.position = new Vector3(12f, 0.13f, _cam);
                _camera.transform.position = new Vector3(12f, 0f, _cam);
            }
            if (_rand == 4)
            {
                int _cam = UnityEngine.Random.Range(-12, 12);
                _player.transform.position = new Vector3(_cam, 0.13f, -11f);
                _camera.transform.position = new Vector3(_cam, 0f, -11f);
            }
        }
        else
        {
            int _rand = UnityEngine.Random.Range(1, 5);
            if (_rand == 1)
            {
                int _cam = UnityEngine.Random.Range(-31, 28);
                _player.transform.position = new Vector3(-30f, 0.13f, _cam);
                _camera.transform.position = new Vector3(-30f, 0f, _cam);
            }
            if (_rand == 2)
            {
                int _cam = UnityEngine.Random.Range(-30, 30);
                _player.transform.position = new Vector3(_cam, 0.13f, 28f);
                _camera.transform.position = new Vector3(_cam, 0f, 28f);
            }
            if (_rand == 3)
            {
                int _cam = UnityEngine.Random.Range(-31, 28);
                _player.transform.position = new Vector3(30f, 0.13f, _cam);
                _camera.transform.position = new Vector3(30f, 0f, _cam);
            }
            if (_rand == 4)
            {
                int _cam = UnityEngine.Random.Range(-30, 30);
                _player.transform.position = new Vector3(_cam, 0.13f, -31f);
                _camera.transform.position = new Vector3(_cam, 0f, -31f);
            }
        }           
    }

    /// <summary>
    /// For each build entry with a non-empty name, parses "state/x,y,z". A state of 2, as in
    /// "2/1.00,0.00,4.50", moves the _mainbuildings object at the same index to (1, 0, 4.5) and
    /// shows it. Other states leave the object unchanged.
    /// </summary>
    public void _setBackBuildings()
    {
        for (int i = 0; i < _gamesparksGO.GetComponent<GameSparksManager>()._buildlist.Count; i++)
        {
            if (_gamesparksGO.GetComponent<GameSparksManager>()._buildlist[i]._buildName != string.Empty)
            {
                string _buildString = _gamesparksGO.GetComponent<GameSparksManager>()._buildlist[i]._buildString;
                string[] split12 = _buildString.Split('/');
                int _buildState = int.Parse(split12[0]);

                if (_buildState == 2)
                {
                    string _position = split12[1];

                    string[] split1 = _position.Split(',');
                    float x = float.Parse(split1[0], CultureInfo.InvariantCulture);
                    float y = float.Parse(split1[1], CultureInfo.InvariantCulture);
                    float z = float.Parse(split1[2], CultureInfo.InvariantCulture);
                    _mainbuildings[i]._buildGO.transform.position = new Vector3(x, y, z);
                    _mainbuildings[i]._buildGO.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Returns the first animal whose _Name appears anywhere in the given name, so list order
    /// decides the result when one name contains another. Returns 500 when nothing matches.
    /// </summary>
    public int _getAnimalNmb(string _name)
    {
        int _animalToTame = 500;
        for (int i = 0; i < _animals.Count; i++)
        {
            if (_name.Contains(_animals[i]._Name))
            {
                return i;
            }
        }
        return _animalToTame;
    }

    /// <summary>
    /// Reverse lookup by index; 500 or any other out-of-range index makes the List indexer throw
    /// ArgumentOutOfRangeException.
    /// </summary>
    public string _getAnimalName(int _index)
    {
        return _animals[_index]._Name;
    }
    #endregion
}
