/*
 * Each time the panel is enabled, its two buttons are unlocked from the level stored at
 * CurrentLevelsI[20]. The mesolithic button opens at 30 and the neolithic one at 50; below that,
 * each is greyed and disabled. Example: level 40 enables only the mesolithic button.
 */
using UnityEngine;
using UnityEngine.UI;

public class _consPanel : MonoBehaviour {

    public GameObject _mesolithicButton;
    public GameObject _neolithicButton;

	void OnEnable ()
    {
        int _curLv = PlayerStats.instance.CurrentLevelsI[20];
        if(_curLv < 30) { _mesolithicButton.GetComponent<Button>().enabled = false; _mesolithicButton.GetComponent<Image>().color = Color.gray; }
        else { _mesolithicButton.GetComponent<Button>().enabled = true; _mesolithicButton.GetComponent<Image>().color = Color.white; }

        if (_curLv < 50) { _neolithicButton.GetComponent<Button>().enabled = false; _neolithicButton.GetComponent<Image>().color = Color.gray; }
        else { _neolithicButton.GetComponent<Button>().enabled = true; _neolithicButton.GetComponent<Image>().color = Color.white; }

    }
}
