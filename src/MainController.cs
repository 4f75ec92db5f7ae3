/*
 * Placing a building on the home terrain. A construction button (_selectBuilding) checks the
 * _consMaterial on that button against the bag, closes the menu and shows the building's world
 * object beside the player as the piece being placed, with a CollisionCheck that sets both flags.
 * While it is held (isSelected) it follows the pointer over the ground. The place button refuses
 * while it overlaps anything (isOverlap), else takes the materials, saves the bag and writes
 * "2/x,y,z/0/0-0-0/0" (built, nothing laid or planted) through Player._updateBuilding.
 */
using System.Globalization;
using UnityEngine;

public class MainController : MonoBehaviour {

	public static MainController instance;

	public bool isOverlap;
	public bool isSelected;

	public GameObject _placePanel;

	GameObject _buildingGO;
	int _buildingType;
	_consMaterial _cost;

	void Awake(){

		instance = this;
	}

	void Update(){

		if (isSelected) {
			Ray _ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			Plane _ground = new Plane (Vector3.up, _buildingGO.transform.position);
			float _distance;
			if (_ground.Raycast (_ray, out _distance))
				_buildingGO.transform.position = _ray.GetPoint (_distance);
		}
	}

	public void _selectBuilding(int _type){

		_cost = GUI_MANAGER.instance._buipanel [_type]._consBtn.GetComponent<_consMaterial> ();
		for (int i = 0; i < _cost.material.Length; i++) {
			if (Inventory_Script.Instance.countResource (_cost.material [i]) < _cost.materialAmount [i]) {
				_errorScript.instance._sendError ("Requires " + _cost.materialAmount [i] + "x " + _cost.material [i]);
				return;
			}
		}

		GUI_MANAGER.instance._closeConsPanel ();
		_buildingType = _type;
		_buildingGO = _spawningScript.instance._mainbuildings [_type]._buildGO;
		Vector3 _player = Player.instance.transform.position;
		_buildingGO.transform.position = new Vector3 (_player.x + 3f, _buildingGO.transform.position.y, _player.z);
		_buildingGO.AddComponent<CollisionCheck> ();
		isOverlap = false;
		_buildingGO.SetActive (true);
		_placePanel.SetActive (true);
	}

	public void _placeBuilding(){

		if (isOverlap) {
			_errorScript.instance._sendError ("Not enough space to build here");
			return;
		}

		for (int i = 0; i < _cost.material.Length; i++) {
			for (int c = 0; c < _cost.materialAmount [i]; c++)
				Inventory_Script.Instance._removeItem (_cost.material [i]);
		}
		Inventory_Script.Instance.SaveInventory ();

		Vector3 _pos = _buildingGO.transform.position;
		string _position = _pos.x.ToString ("F2", CultureInfo.InvariantCulture) + "," + _pos.y.ToString ("F2", CultureInfo.InvariantCulture) + "," + _pos.z.ToString ("F2", CultureInfo.InvariantCulture);
		Player.instance._updateBuilding (_buildingType, "2/" + _position + "/0/0-0-0/0");
		Destroy (_buildingGO.GetComponent<CollisionCheck> ());
		_placePanel.SetActive (false);
	}

	public void _cancelBuilding(){

		Destroy (_buildingGO.GetComponent<CollisionCheck> ());
		_buildingGO.SetActive (false);
		_placePanel.SetActive (false);
	}
}
