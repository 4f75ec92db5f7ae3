/*
 * Drives the travel destination panel. Awake copies the positions of all objects tagged Location
 * into the matching _rooms entries. The positions are converted into this object's local space,
 * with y and z swapped. _setupLocation fills the panel for a chosen room, asks _tyrell for the
 * distance and remembers the destination. _sendBooking later hands that destination to _tyrell and
 * closes the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class _chopper : MonoBehaviour {

    public static _chopper instance;
    public GameObject _mask;
    public GameObject _travelButton;
    public GameObject _roomPanel;
    public Text _roomName;

    public Text _roomLvReq;
    public Text _roomType;
    public Image _roomImage;
    public Text _roomDistance;

    /// <summary>
    /// Destination sent by _sendBooking; it keeps its default until _setupLocation picks a room.
    /// </summary>
    public string _destinationTarget = "_home";

    [Serializable]
    public class _Rooms
    {
        public string _roomName;
        public string _gameName;
        public Color _roomColor;
        public Sprite _roomImage;
        public int _roomLvReq;
        public int _roomType;
        public int _roomPrice;
        public int _roomFee;
        public Vector3 _roomPosition;

        public _Rooms(string _roomname, string _gamename, Color _roomcolor, Sprite _roomimage, int _roomlvreq, int _roomtype, int _roomprice, int _roomfee, Vector3 _roomposition)
        {
            _roomName = _roomname;
            _gameName = _gamename;
            _roomColor = _roomcolor;
            _roomImage = _roomimage;
            _roomLvReq = _roomlvreq;
            _roomType = _roomtype;
            _roomPrice = _roomprice;
            _roomFee = _roomfee;
            _roomPosition = _roomposition;
        }
    }

    public List<_Rooms> _rooms = new List<_Rooms>();


    void Awake()
    {
        instance = this;
        _setLocationsVectors();
    }

    void _setLocationsVectors()
    {
        GameObject[] _allRooms = GameObject.FindGameObjectsWithTag("Location");
        for (int i = 0; i < _allRooms.Length; i++)
        {
            string _string = _allRooms[i].name;
            // InverseTransformPoint takes off this object's position as well as its rotation and scale.
            Vector3 _oldPosition = transform.InverseTransformPoint(_allRooms[i].GetComponent<Transform>().transform.position);
            SetVectors(_string, _oldPosition);
        }
    }

    void SetVectors(string _string, Vector3 _oldPosition)
    {
        // The first room whose _roomName contains the object's name takes the position; objects
        // with no matching room are ignored. Example: local (3, 4, 5) is stored as (3, -5, 4).
        for (int i = 0; i < _rooms.Count; i++)
        {
            if (_rooms[i]._roomName.Contains(_string))
            {
                _rooms[i]._roomPosition= _oldPosition;
                _rooms[i]._roomPosition.y = _oldPosition.z * - 1;
                _rooms[i]._roomPosition.z = _oldPosition.y;
                return;
            }
        }
    }

	void Start ()
    {

    }

    public void _setupLocation(string _sentRoomName)
    {
        _travelButton.SetActive(true);
        _tyrell.instance._calculateDistance_01(_sentRoomName);
        _destinationTarget = _sentRoomName;
        // There is no break, so when several room names contain the sent name, the last of them
        // fills the panel.
        for (int i = 0; i < _rooms.Count; i++)
        {
            if (_rooms[i]._roomName.Contains(_sentRoomName))
            {
                _roomName.text = _rooms[i]._gameName.ToString();
                _roomLvReq.text = _rooms[i]._roomLvReq.ToString();
                _roomImage.sprite = _rooms[i]._roomImage;
            }
        }

        // While _tyrell reports movement, the panel still opens, but without the travel button.
        if (_tyrell.instance._isMoving) { _travelButton.SetActive(false); }
        _roomPanel.SetActive(true);
        _mask.SetActive(true);
    }

    public void _sendBooking()
    {
        _tyrell.instance._sendBooking(_destinationTarget);
        _roomPanel.SetActive(false);
        _mask.SetActive(false);
    }
}
