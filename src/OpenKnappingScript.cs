/*
 * The knapping library: Open shows the chosen panel and tints each entry by the knapping level
 * (category 6): white when reached, black when not, as _openHuntingScript does for hunting.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OpenKnappingScript : MonoBehaviour
{

	[System.Serializable]
	public class _panelList
	{
		public GameObject _panelGO;
		public GameObject _titleGO;
		public GameObject _sliderGO;
		public GameObject _scrollbarGO;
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
		int _level = PlayerStats.instance.CurrentLevelsI [6];
		Transform _children = _panellist [Selected]._panelGO.transform.GetChild (0).transform;
		for (int i = 0; i < _children.childCount; i++) {
			Transform _child = _children.GetChild (i);
			int _childLevel = System.Convert.ToInt32 (_child.gameObject.GetComponentInChildren<Text> ().text);
			Image[] _image = _child.gameObject.GetComponentsInChildren<Image> ();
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
