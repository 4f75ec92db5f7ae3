/*
 * Opens the skill window registered for a category number, after enabling the main panel's
 * backdrop. Categories 6 and 10 pass control to their library scripts, and 8 and 18 just show
 * their window. Every other category tints the entries under its "Library" child by comparing each
 * entry's level label with the player's level in that category.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class _openingSkillCategory : MonoBehaviour
{

	[System.Serializable]
	public class _categoriesSkills
	{
		public string _categoryName;
		public int _categoryNumber;
		public GameObject _categoryWindow;

		public _categoriesSkills (string _categoryname, int _categorynumber, GameObject _categorywindow)
		{
			_categoryName = _categoryname;
			_categoryNumber = _categorynumber;
			_categoryWindow = _categorywindow;
		}
	}

	public GameObject _mainPanel;
	public List<_categoriesSkills> _categoriesskills = new List<_categoriesSkills> ();

	public void _openWindow (int _categoryNumber)
	{
		_mainPanel.GetComponent<Image> ().enabled = true;
		int _level = PlayerStats.instance.CurrentLevelsI [_categoryNumber];
		// Every entry with a matching number is handled, unless one of the early returns ends the
		// loop.
		for (int i = 0; i < _categoriesskills.Count; i++) {
			if (_categoriesskills [i]._categoryNumber == _categoryNumber) {
				// A matching entry with no window stops the method, leaving the backdrop enabled.
				if (_categoriesskills [i]._categoryWindow == null) {
					return;
				}
				// If a window for category 6 or 10 has no "Library" child, control falls through
				// to the generic tinting below.
				if (_categoryNumber == 6) {
					foreach (Transform _children in _categoriesskills [i]._categoryWindow.transform) {
						if (_children.gameObject.name == "Library") {
							_children.GetChild (0).GetComponent<OpenKnappingScript> ().Open (0);
							_categoriesskills [i]._categoryWindow.SetActive (true);
							return;
						}
					}
				}
				if (_categoryNumber == 10) {
					foreach (Transform _children in _categoriesskills [i]._categoryWindow.transform) {
						if (_children.gameObject.name == "Library") {
							_children.GetChild (0).GetComponent<_openHuntingScript> ().Open (1);
							_categoriesskills [i]._categoryWindow.SetActive (true);
							return;
						}
					}
				}
				if (_categoryNumber == 8 || _categoryNumber == 18) {
					_categoriesskills [i]._categoryWindow.SetActive (true);
					return;
				}
				foreach (Transform _children in _categoriesskills [i]._categoryWindow.transform) {
					if (_children.gameObject.name == "Library") {
						Transform _children2 = _children.GetChild (0).transform;
						Transform _children3 = _children2.GetChild (0).transform;
						for (int a = 0; a < _children3.transform.childCount; a++) {
							Transform _child = _children3.transform.GetChild (a);
							// Children whose names contain "Time" have no level label and are
							// skipped.
							if (_child.gameObject.name.Contains ("Time")) {
								continue;
							}
							int _childLevel = System.Convert.ToInt32 (_child.gameObject.GetComponentInChildren<Text> ().text);
							Image[] _image = _child.transform.GetComponentsInChildren<Image> ();
							if (_level >= _childLevel) {
								_image [1].color = new Color (1f, 1f, 1f, 1f);
								// Category 9 entries have a second image that is tinted to match.
								if (_categoryNumber == 9) {
									_image [2].color = new Color (1f, 1f, 1f, 1f);
								}
							} else {
								_image [1].color = new Color (0f, 0f, 0f, 1f);
								if (_categoryNumber == 9) {
									_image [2].color = new Color (0f, 0f, 0f, 1f);
								}
							}
						}
					
					}
				}
				_categoriesskills [i]._categoryWindow.SetActive (true);
			}
		}
	}
}
