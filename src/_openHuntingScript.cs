/*
 * Shows one library panel from a list and hides the others. The selected panel's entries are
 * tinted white or black by comparing each entry's numeric label with the player's level for that
 * panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class _openHuntingScript : MonoBehaviour
{

	[System.Serializable]
	public class _panelList
	{
		public GameObject _panelGO;
		public GameObject _titleGO;
		public GameObject _sliderGO;
		public GameObject _scrollbarGO;
		public int _levelNmb;

		public _panelList (GameObject _panelgo, GameObject _titlego, GameObject _slidergo, GameObject _scrollbargo, int _levelnmb)
		{
			_panelGO = _panelgo;
			_titleGO = _titlego;
			_sliderGO = _slidergo;
			_scrollbarGO = _scrollbargo;
			_levelNmb = _levelnmb;
		}
	}

	public List<_panelList> _panellist = new List<_panelList> ();


	public void Open (int Selected)
	{
		for (int i = 0; i < _panellist.Count; i++) {
			_panellist [i]._panelGO.SetActive (false);
			_panellist [i]._sliderGO.SetActive (false);
			_panellist [i]._scrollbarGO.SetActive (false);
			_panellist [i]._titleGO.SetActive (false);
		}
		// _levelNmb selects which of the player's skill levels gates this panel.
		int _level = PlayerStats.instance.CurrentLevelsI [_panellist [Selected]._levelNmb];
		Transform _children = _panellist [Selected]._panelGO.transform.GetChild (0).transform;
		for (int i = 0; i < _children.transform.childCount; i++) {
			Transform _child = _children.transform.GetChild (i);
			// Each entry's first Text must hold a whole number, which is the required level; any
			// other text makes Convert.ToInt32 throw.
			int _childLevel = System.Convert.ToInt32 (_child.gameObject.GetComponentInChildren<Text> ().text);
			Image[] _image = _child.gameObject.transform.GetComponentsInChildren<Image> ();
			// At level 5, an entry labelled "10" is blacked out and one labelled "5" is shown
			// white.
			if (_level >= _childLevel) {
				_image [1].color = new Color (1f, 1f, 1f, 1f);
			} else {
				_image [1].color = new Color (0f, 0f, 0f, 1f);
			}
		}

	
		_panellist [Selected]._panelGO.SetActive (true);
		_panellist [Selected]._sliderGO.SetActive (true);
		_panellist [Selected]._scrollbarGO.SetActive (true);
		_panellist [Selected]._titleGO.SetActive (true);
	}
}
