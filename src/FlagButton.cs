/*
 * Forwards a click to GUIManager, passing this object's name to _prepareFlag.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlagButton : MonoBehaviour {

	public void Clicked () {

		GUIManager.instance._prepareFlag(gameObject.name);
	}

}
