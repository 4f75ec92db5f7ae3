/*
 * Loads a GameSparks leaderboard page for a skill category chosen by index and rebuilds the list
 * UI from it. _retrieveScore clears the previous rows and instantiates one prefab row per entry,
 * with alternating background colours. Each row gets rank, name, experience, level, profile, flag
 * and Facebook fields. It then fills the player's own row from GameSparksManager category data.
 * _openLeaderboard activates this object and loads category 0; _closeLeaderboard hides it along
 * with the panel.
 */
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine.UI;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using UnityEngine;

public class _leaderboardScript : MonoBehaviour {


	public Text _playerRank, _playerDisplayName, _playerLevel, _playerExperience;
	public Image _playerImage, _playerFlag;
	public GameObject _panel;
	public GameObject _unitParent, _unitPrefab, _playerUnit;
	/// <summary>
	/// Rows built by the last successful load; they are destroyed and the list emptied before the
	/// next load fills it.
	/// </summary>
	public List<GameObject> entries = new List<GameObject>();

	public Text _ctgName;

	/// <summary>
	/// _colorVariation toggles between 0 and 1 per row, picking _oddNumbers on 0 and _evenNumbers
	/// on 1.
	/// </summary>
	public Color _evenNumbers, _oddNumbers;
	public int _colorVariation;

	public int _leaderOffset = 0;

	public GameObject _gamesparksGO;

	void Awake(){
		_gamesparksGO = GameObject.FindGameObjectWithTag ("Gamesparks");
    }

    public void _retrieveScore(int _type) {

		// Asks for up to 100 entries, starting at _leaderOffset, from the board whose short code
		// is stored for category _type.
		new LeaderboardDataRequest().SetLeaderboardShortCode(_gamesparksGO.GetComponent<GameSparksManager>()._ctgdata[_type]._retrieveScoreCode).SetOffset(_leaderOffset).SetEntryCount(100).Send((response) => {

            if (!response.HasErrors) {

				for (int i = 0; i < entries.Count; i++) {
					Destroy(entries [i]);
				}
				entries.Clear ();

				foreach (var data in response.Data) {
					var playerRank = data.Rank.ToString ();
					var playerName = data.UserName.ToString ();
					var playerExp = data.GetNumberValue ("_exp").ToString ();

					// Experience of 0 ends the loop, so this row and every later one are left out.
					if (playerExp == "0") {
						break;
					}

					var render = Instantiate (_unitPrefab, _unitParent.transform);

				
					if (_colorVariation == 0) {
						_colorVariation = 1;
						render.GetComponent<Image> ().color = _oddNumbers;
					} else {
						_colorVariation = 0;
						render.GetComponent<Image> ().color = _evenNumbers;
					}


					render.GetComponent<LeaderboardEntry>().rankString = playerRank.ToString();
					render.GetComponent<LeaderboardEntry>().usernameString = playerName.ToString();
					render.GetComponent<LeaderboardEntry>().expString = playerExp.ToString() + " Exp";



					var _playerLv = GUIManager.instance.GetComponent<_lvData> ()._returnLv (System.Convert.ToInt32(playerExp));




					// _returnLv yields a zero-based index, so one is added for display; index 0
					// shows as Lv 1.
					var _lv = _playerLv + 1;

					render.GetComponent<LeaderboardEntry>().lvlString = "Lv " + _lv.ToString();

					render.GetComponent<LeaderboardEntry> ().profileNumber = data.GetNumberValue ("_pro").ToString ();
					render.GetComponent<LeaderboardEntry> ().flagNumber = data.GetNumberValue ("_fla").ToString ();

					if (data.ExternalIds.GetString ("FB") != null) {
					render.GetComponent<LeaderboardEntry>().facebookID = data.ExternalIds.GetString ("FB");
					} else {
					}

					entries.Add (render);

				}

			} else {
                Debug.Log("Error Retrieving Leaderboard Data...");
            }



				// Runs whether or not the request failed, so the category header and the player's
				// row are refreshed either way.
				_ctgName.text = _gamesparksGO.GetComponent<GameSparksManager>()._ctgdata[_type]._skillName;


				if (_gamesparksGO.GetComponent<GameSparksManager>()._ctgdata[_type]._skillExp == 0) {

					_playerUnit.SetActive (false);
				} else {

			
				_playerExperience.text = _gamesparksGO.GetComponent<GameSparksManager>()._ctgdata[_type]._skillExp.ToString();

				_playerLevel.text = (GUIManager.instance.GetComponent<_lvData> ()._returnLv (_gamesparksGO.GetComponent<GameSparksManager>()._ctgdata[_type]._skillExp) + 1).ToString();


				_playerUnit.SetActive (true);

				}

				_panel.SetActive (true);


        });

		_colorVariation = 0;
	}



	public void _openLeaderboard(){



		this.gameObject.SetActive (true);



		_retrieveScore (0);


	}

	public void _closeLeaderboard(){

		this.gameObject.SetActive (false);

		_panel.SetActive (false);

	}

}
