/*
 * Manager of the map scene. Its object also carries _lvData. EnterRoom loads the room scene;
 * _prepareFlag applies the flag whose button is named by its number.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GUIManager : MonoBehaviour {

	public static GUIManager instance;

	void Awake(){

		instance = this;
	}

	public void EnterRoom(){

		SceneManager.LoadSceneAsync (2);
	}

	public void _prepareFlag(string _flagName){

		TestDisplayName.instance.ChangeFlag (System.Convert.ToInt32 (_flagName));
	}
}
