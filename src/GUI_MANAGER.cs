/*
 * Drives the main game screens from one static instance: the death panel and its countdown,
 * respawning, the per-building panels with their interaction buttons, and the construction menu.
 * Building state comes from GameSparksManager's _buildlist, whose _buildString is split on '/' and
 * whose first field is read as a status number. Entries in _buipanel, _buildlist and the spawning
 * script's _mainbuildings are matched by the same index. Start reads the stored death status once
 * and restores the matching death screen. Counting down is handed to the player's _inactiveScript
 * object, which receives the seconds left and the Text to update.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class GUI_MANAGER : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, which Unity runs before any Start, so the static reference is set by the
    /// time Start methods look it up.
    /// </summary>
    public static GUI_MANAGER instance;

    public GameObject _petTab;

    public GameObject _bazaarBtn;


    public Sprite _homeImage;

    public GameObject _deathPanel;
    public GameObject _returnBtn;
    public GameObject _ADreturnBtn;

    /// <summary>
    /// Full death wait in seconds. 300 is shown as 0:5:0, because minutes and seconds are not
    /// zero-padded.
    /// </summary>
    public int _deathWaitSec = 300;
    public Text _deathTime;

    public Text _locationName;

    /// <summary>
    /// The index in this list is the building type number used by every method below. It must line
    /// up with GameSparksManager._buildlist and the spawning script's _mainbuildings.
    /// </summary>
    public List<_buiPanel> _buipanel = new List<_buiPanel>();

    public GameObject _construcionPanel;

    public GameObject _gamesparksGO;

    public GameObject _spawningGO;

    
    public GameObject _fishingBtn;
    public GameObject _craftingBtn;
    public GameObject _knappingBtn;
    public GameObject _miningBtn;
    public GameObject _firecraftBtn;
    public GameObject _forestryBtn;
    public GameObject _huntingBtn;
    public GameObject _cookingBtn;
    public GameObject _farmingBtn;
    public GameObject _tamingBtn;
    public GameObject _skinningBtn;
    public GameObject _equipmentBtn;
    public GameObject _constructionBtn;

    
    void Awake()
    {
        instance = this;
    }

	// Use this for initialization
	void Start () 
    {
        

        // Without a live GameSparks connection, _gamesparksGO keeps whatever the inspector
        // assigned and no death screen is restored.
        if (TEST.instance.GamesparksLive)
        {
            _gamesparksGO = GameObject.FindGameObjectWithTag("Gamesparks");

            // Status 1 restores the death panel with the return button already usable. Status 2
            // restores it with the remaining countdown. Both also set the player animator's
            // working and death flags.
            if (GameSparksManager.instance._deathStatus == 1)
            {
                _loadDeathTabActive();

                Player.instance.animator.SetBool("_working", true);
                Player.instance.animator.SetBool("DEATH", true);
            }

            if (GameSparksManager.instance._deathStatus == 2)
            {
                _loadDeathTabInactive();

                Player.instance.animator.SetBool("_working", true);
                Player.instance.animator.SetBool("DEATH", true);
            }
        }
	
	}

    /// <summary>
    /// Activates only the panel whose index equals _type. An index outside the list does nothing.
    /// </summary>
    public void _openPanel(int _type)
    {
        for (int i = 0; i < _buipanel.Count; i++)
        {
            if (i == _type)
            {
                _buipanel[i]._buiGO.SetActive(true);
                return;
            }
        }
    }

    /// <summary>
    /// Records the death through GameSparksManager, then gives the _inactiveScript the full wait
    /// and the label before activating its object, so the countdown starts from _deathWaitSec.
    /// </summary>
    public void _setDeath()
    {
        GameSparksManager.instance._setDeath();
        GameSparksManager.instance._deathStatus = 2;

        Player.instance._inactiveGO.GetComponent<_inactiveScript>()._deathTime = _deathWaitSec;
        Player.instance._inactiveGO.GetComponent<_inactiveScript>()._timeText = _deathTime;

        TimeSpan time = TimeSpan.FromSeconds(_deathWaitSec);
        string str = string.Format("{0}:{1}:{2}", (int)time.TotalHours, time.Minutes, time.Seconds);
        _deathTime.text = str.ToString();

        _deathPanel.SetActive(true);

        _returnBtn.SetActive(true);

        // The return button is shown but disabled and grey. _loadDeathTabActive is what makes it
        // clickable and white again.
        _returnBtn.GetComponent<Button>().enabled = false;
        _returnBtn.GetComponent<Image>().color = Color.gray;

        Player.instance._inactiveGO.GetComponent<_inactiveScript>()._usingDeath = true;

        Player.instance._inactiveGO.SetActive(true);
    }

    public void _loadDeathTabInactive()
    {
        // Time already spent dead is taken off the full wait. With 300 and a lapse of 120, the
        // countdown resumes at 180 and reads 0:3:0.
        int waitTime = _deathWaitSec - GameSparksManager.instance._deathLapse;

        TimeSpan time = TimeSpan.FromSeconds(waitTime);
        string str = string.Format("{0}:{1}:{2}", (int)time.TotalHours, time.Minutes, time.Seconds);
        _deathTime.text = str.ToString();

        


        _deathPanel.SetActive(true);

        _returnBtn.SetActive(true);

        _returnBtn.GetComponent<Button>().enabled = false;
        _returnBtn.GetComponent<Image>().color = Color.gray;

        Player.instance._inactiveGO.GetComponent<_inactiveScript>()._deathTime = waitTime;
        Player.instance._inactiveGO.GetComponent<_inactiveScript>()._timeText = _deathTime;

        Player.instance._inactiveGO.GetComponent<_inactiveScript>()._usingDeath = true;

        Player.instance._inactiveGO.SetActive(true);

        // Unlike _setDeath, this path also flags the player as inactive.
        Player.instance._inactive = true;
    }

    public void _loadDeathTabActive()
    {
        Debug.Log("_loadDeathTabActive");
        _deathPanel.SetActive(true);

        // Hides _ADreturnBtn, clears the countdown text and makes the return button clickable and
        // white, undoing the grey state that the other two death methods set.
        _ADreturnBtn.SetActive(false);

        Player.instance._inactive = true;

        _deathTime.text = string.Empty;

        _returnBtn.GetComponent<Button>().enabled = true;
        _returnBtn.GetComponent<Image>().color = Color.white;
    }

    /// <summary>
    /// Shows the interaction button for building _type unless the status field of its build string
    /// is 0. For the cleared string "0/0,0,0/0/0/0" it stays hidden. _type must be a valid
    /// _buildlist index, and int.Parse throws if the first field is not a number.
    /// </summary>
    public void _openIntBtn(int _type)
    {
        string buildStr = _gamesparksGO.GetComponent<GameSparksManager>()._buildlist[_type]._buildString;
        string[] sliptStr = buildStr.Split('/');

        int _status = int.Parse(sliptStr[0]);

        if (_status == 0)
            return;

        for (int i = 0; i < _buipanel.Count; i++)
        {
            if (i == _type)
            {
                _buipanel[i]._intBtn.SetActive(true);
                return;
            }
        }
    }

    /// <summary>
    /// Hides the interaction button for building _type and closes its panel. Types 1, 2, 3, 5, 6, 7
    /// and 8 close through their own panel script; any other type just has _buiGO deactivated.
    /// </summary>
    public void _closeCtg(int _type)
    {
        for (int i = 0; i < _buipanel.Count; i++)
        {
            if (i == _type)
            {
                _buipanel[i]._intBtn.SetActive(false);

                // The fireplace also hides its set-up and ignite objects before its window closes.
                if (_type == 1)
                {
                    _buipanel[i]._buiGO.GetComponentInChildren<_fireplaceScript>()._setUpGO.SetActive(false);
                    _buipanel[i]._buiGO.GetComponentInChildren<_fireplaceScript>()._igniteGO.SetActive(false);
                    _buipanel[i]._buiGO.GetComponentInChildren<_fireplaceScript>()._closeWindow();
                }
                else if (_type == 2)
                {
                    _buipanel[i]._buiGO.GetComponentInChildren<_shelterScript>()._closeWindow();
                }
                else if (_type == 3)
                {
                    _buipanel[i]._buiGO.GetComponentInChildren<_storageScript>()._closePanel();
                }
                else if (_type == 5)
                {
                    _buipanel[i]._buiGO.GetComponentInChildren<_tanningScript>()._closeWindow();
                }
                else if (_type == 6)
                {
                    _buipanel[i]._buiGO.GetComponentInChildren<_hutPanel>()._closeWindow();
                }
                else if (_type == 7)
                {
                    _buipanel[i]._buiGO.GetComponentInChildren<_housePanel>()._closeWindow();
                }
                else if (_type == 8)
                {
                    _buipanel[i]._buiGO.GetComponentInChildren<FarmingScript>()._closeWindow();
                }
                else
                {
                    _buipanel[i]._buiGO.SetActive(false);
                }

                break;
            }
        }
    }
    
    #region Construction
    public void _respawn()
    {
        // The stored status is reset to 0 before the server respawn call. Start restores a death
        // screen only for statuses 1 and 2, so none is restored afterwards.
        GameSparksManager.instance._deathStatus = 0;
        GameSparksManager.instance._respawn();

        // The map shows the home image and the position is set to "_11" before the scene manager
        // respawns the player.
        Player.instance._sceneManager.GetComponent<_sceneManager>()._mapImage.sprite = _homeImage;

        GameSparksManager.instance._currentPosition = "_11";
        Player.instance._sceneManager.GetComponent<_sceneManager>()._respawn();
    }

    /// <summary>
    /// Opens the construction menu. For each slot with a non-empty build name, it disables and
    /// greys the construction button when the status is 2, and re-enables it otherwise. The loop
    /// runs to _buipanel.Count but indexes _buildlist, so that list must be at least as long.
    /// </summary>
    public void _openConsPanel()
    {
        _construcionPanel.SetActive(true);

        for (int i = 0; i < _buipanel.Count; i++)
        {
            if (_gamesparksGO.GetComponent<GameSparksManager>()._buildlist[i]._buildName != string.Empty)
            {
                string buildStr = _gamesparksGO.GetComponent<GameSparksManager>()._buildlist[i]._buildString;
                string[] sliptStr = buildStr.Split('/');

                int _status = int.Parse(sliptStr[0]);


                if (_status == 2)
                {
                    _buipanel[i]._consBtn.GetComponent<Button>().enabled = false;
                    _buipanel[i]._consBtn.GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
                }
                else
                {
                    _buipanel[i]._consBtn.GetComponent<Button>().enabled = true;
                    _buipanel[i]._consBtn.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                }
            }
            
        }
    }

    public void _closeConsPanel()
    {
        _construcionPanel.SetActive(false);
    }

    public void _clearBuilding(int _type)
    {
        // This fixed string is written to the player's copy and to GameSparksManager's list. The
        // spawned building object and the interaction button are then hidden. Its leading 0 is the
        // status that makes _openIntBtn ignore the slot.
        string _replace = "0/0,0,0/0/0/0";

        Player.instance._updateBuilding(_type,_replace);
        
        _gamesparksGO.GetComponent<GameSparksManager>()._buildlist[_type]._buildString = _replace;
        _spawningGO.GetComponent<_spawningScript>()._mainbuildings[_type]._buildGO.SetActive(false);
        _buipanel[_type]._intBtn.SetActive(false);

        // Only fireplace, shelter and storage close through their own scripts here. Every other
        // type, including those that _closeCtg handles specially, just has _buiGO deactivated.
        if (_type == 1)
        {
            _buipanel[_type]._buiGO.GetComponentInChildren<_fireplaceScript>()._setUpGO.SetActive(false);
            _buipanel[_type]._buiGO.GetComponentInChildren<_fireplaceScript>()._igniteGO.SetActive(false);
            _buipanel[_type]._buiGO.GetComponentInChildren<_fireplaceScript>()._closeWindow();
        }
        else if (_type == 2)
        {
            _buipanel[_type]._buiGO.GetComponentInChildren<_shelterScript>()._closeWindow();
        }
        else if (_type == 3)
        {
            _buipanel[_type]._buiGO.GetComponentInChildren<_storageScript>()._closePanel();
        }
        else
        {
            _buipanel[_type]._buiGO.SetActive(false);
        }
    }

    /// <summary>
    /// One entry per building type, holding its name, panel object, interaction button and
    /// construction button. It is Serializable so the list can be filled in the inspector.
    /// </summary>
    [System.Serializable]
    public class _buiPanel
    {
        public string _buiName;
        public GameObject _buiGO;
        public GameObject _intBtn;
        public GameObject _consBtn;
        

        public _buiPanel(string _buiname, GameObject _buigo, GameObject _intbtn, GameObject _consbtn)
        {
            _buiName = _buiname;
            _buiGO = _buigo;
            _intBtn = _intbtn;
            _consBtn = _consbtn;
        }
    }

    #endregion

}
