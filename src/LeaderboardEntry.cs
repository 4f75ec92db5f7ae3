/*
 * One row of the leaderboard. _leaderboardScript fills the strings right after making the row;
 * Start then shows them: rank, name, exp and level as texts, the profile picture by its number
 * (ProPics[0] is picture 1) and the flag from Resources FlagIcons/<n>.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeaderboardEntry : MonoBehaviour {

	public string rankString, usernameString, expString, lvlString, profileNumber, flagNumber, facebookID;

	public Text _rank, _username, _exp, _lvl;
	public Image _profilePic, _flagPic;
	public Sprite[] ProPics;

	void Start(){

		_rank.text = rankString;
		_username.text = usernameString;
		_exp.text = expString;
		_lvl.text = lvlString;

		int _pro;
		if (int.TryParse (profileNumber, out _pro) && _pro >= 1 && _pro <= ProPics.Length) {
			_profilePic.sprite = ProPics [_pro - 1];
		}

		_flagPic.sprite = Resources.Load<Sprite> ("FlagIcons/" + flagNumber);
	}
}
