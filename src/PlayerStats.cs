/*
 * Turns experience into per-category levels. A caller puts the pending amount into the shared
 * Experience field, and the Add methods credit it against the cumulative thresholds in LvData,
 * fill the bar and raise the level one step per call, calling themselves again while the total
 * still reaches the next threshold. Start sets all 21 categories to level 1 and replays saved or
 * zero experience with _gameStart true, which holds back pop-ups, sounds, player updates and
 * backend sends. Outside start, gains in categories other than 10–17 also run
 * AddInventionExperience on category 20 with _inventionExp, and category 20's level locks or
 * unlocks the GUI skill buttons. The pet path does the same stepping on _petScript state and
 * stores the result in equipment slot 14, while EndExp, StartExp, ExpBar and ExpReq are scratch
 * fields that every method overwrites.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameSparks.Core;

/// <summary>
/// Every per-category array (CurrentLevelsI, CurrentExperiences, ExpBars, States, CurrentLevelsT)
/// is indexed by the same category number, and Start writes indices 0 to 20, so each needs at least
/// 21 entries.
/// </summary>
public class PlayerStats : MonoBehaviour
{

    /// <summary>
    /// Set in Awake, with the last Awake winning; _setIconsAvailable reads the levels through it
    /// rather than through this.
    /// </summary>
    public static PlayerStats instance;
    /// <summary>
    /// Start writes the raw coin count here, while _updateCoins writes the K/M/B form from
    /// KMBMaker.
    /// </summary>
    public Text _thellCoinsText;
    /// <summary>
    /// Unity does not serialize nested arrays directly, so this wrapper lets the Inspector hold an
    /// array of string arrays.
    /// </summary>
    [System.Serializable]
    public class ForStrings                          // klasa dla wiekszej liczby stringow
    {
        public string[] Strings;
    }

    [System.Serializable]
    public class ForSprites                          // klasa dla wieksze j liczby sprite
    {
        public Sprite[] Sprites;
    }

    /// <summary>
    /// Indexed as [rank category][tier]; SetFishingRankIcon only uses entry 0 and tiers 0 to 9, so
    /// that entry needs ten strings and ten sprites.
    /// </summary>
    public ForStrings[] CategoriesStrings;
    public ForSprites[] CategoriesSprites;

    /// <summary>
    /// Level per category, used directly as an index into LvData at level - 1, level and level + 1,
    /// so levels must start at 1 and LvData must reach two past the highest level.
    /// </summary>
    public int[] CurrentLevelsI;                     // lvls
    public Image[] ExpBars;                          // paski exp
    public Image[] RankImages;                       // ikonki rangi
    public Text[] RankCategories;                    // color names du poziomu PlAYER RANK
    public Text[] CurrentLevelsT;                    // lvls text
    public Text[] States;                            // levels ext to do with skill panel
    /// <summary>
    /// Running total per category, never reset on level-up; progress within a level is found by
    /// subtracting LvData[level - 1].
    /// </summary>
    public float[] CurrentExperiences;               // ile mam exp obecnie
    /// <summary>
    /// Cumulative thresholds: level n spans LvData[n - 1] to LvData[n]. The stepping assumes the
    /// values rise with the index.
    /// </summary>
    public float[] LvData;
    /// <summary>
    /// EndExp through ExpReq are overwritten by every Add call, including nested ones, so after a
    /// call they describe whichever level was computed last.
    /// </summary>
    public float EndExp;                             // wiekszy z zakresu lv data
    public float StartExp;                           // mniejszy z zakresu lv data
    /// <summary>
    /// Input to AddExperience and AddExperiencePet: callers load the amount here first, and the
    /// methods use it up and clear it.
    /// </summary>
    public float Experience;                         // ile mam exp obecnie na pasku
    public float ExpBar;                             // ile mam exp obecnie
    public float ExpReq;                             // ile mam brakuje do poziomu
    /// <summary>
    /// Set to a quarter of Experience at the start of each AddExperience call and used up by
    /// AddInventionExperience.
    /// </summary>
    public float _inventionExp;
    /// <summary>
    /// Gates the pet level-up sound and particle restart. _refreshExpPet keeps it false for one
    /// second so replayed levels stay quiet.
    /// </summary>
    public bool _needLvlUpPet = false;


    void Awake()                                        // singleton
    {
        // Assigned in Awake so other scripts can reach the instance from their own Start.
        instance = this;
    }

    void Start()
    {

        // While this flag is true, the Add methods skip pop-ups, sounds, player calls and backend
        // sends, so replaying saved progress is silent.
        _gameStart = true;                              // current levels inity
        // All 21 categories start at level 1, which the LvData[level - 1] lookups need; category
        // 20 later drives the button unlocks.
        CurrentLevelsI[0] = 1;
        CurrentLevelsI[1] = 1;
        CurrentLevelsI[2] = 1;
        CurrentLevelsI[3] = 1;
        CurrentLevelsI[4] = 1;
        CurrentLevelsI[5] = 1;
        CurrentLevelsI[6] = 1;
        CurrentLevelsI[7] = 1;
        CurrentLevelsI[8] = 1;
        CurrentLevelsI[9] = 1;
        CurrentLevelsI[10] = 1;
        CurrentLevelsI[11] = 1;
        CurrentLevelsI[12] = 1;
        CurrentLevelsI[13] = 1;
        CurrentLevelsI[14] = 1;
        CurrentLevelsI[15] = 1;
        CurrentLevelsI[16] = 1;
        CurrentLevelsI[17] = 1;
        CurrentLevelsI[18] = 1;
        CurrentLevelsI[19] = 1;
        CurrentLevelsI[20] = 1;


        // When the backend is live, each entry i of _ctgdata is replayed into category i, so the
        // list order must match the category numbers.
        if (TEST.instance.GamesparksLive)                            // jak gamesparks jest zaznaczony
        {
            GameObject gs = GameObject.FindGameObjectWithTag("Gamesparks");

            // Raw count; later updates go through KMBMaker in _updateCoins.
            _thellCoinsText.text = gs.GetComponent<GameSparksManager>()._thellCoins.ToString();

            for (int i = 0; i < gs.GetComponent<GameSparksManager>()._ctgdata.Count; i++)  // pobierz current exp z gamesparkow j
            {
                // The stored total is fed in as one pending amount, and AddExperience's self-calls
                // step it up through as many levels as it covers.
                Experience = gs.GetComponent<GameSparksManager>()._ctgdata[i]._skillExp;
                AddExperience(i);
            }
        }
        else                                                            // dla temp data
        {
            // Offline, a zero amount still runs AddExperience so every bar and label shows its
            // level 1 state.
            for (int i = 0; i < 21; i++)
            {
                Experience = 0;
                AddExperience(i);
            }
        }

        // Cleared only after the replay, so every gain from now on shows pop-ups and syncs.
        _gameStart = false;
        // Runs once more with the final category 20 level.
        _setIconsAvailable();
    }

    /// <summary>
    /// Updates the label in K/M/B form, then asks the manager to update the coins.
    /// </summary>
    public void _updateCoins()
    {
        _thellCoinsText.text = KMBMaker(GameSparksManager.instance._thellCoins);
        GameSparksManager.instance._updateCoins();

    }

    /// <summary>
    /// Credits Experience to one category. Example with LvData {0,100,250,450}, level 1 and
    /// Experience 300: the cap LvData[2] = 250 is credited, leaving 50; the total 250 passes ExpReq
    /// 100, so the level becomes 2; the total still meets the new EndExp 250, so the method calls
    /// itself and credits the 50, giving a total of 300 and level 3; the bar shows 50 of 200 and
    /// the label reads "300 / 450".
    /// </summary>
    public void AddExperience(int Category)                        // dodaj exp do poziomu umiejętności
    {

        // Taken before any of Experience is used up, so 120 gives 30. During Start it is still
        // overwritten but never credited.
        _inventionExp = Experience / 4;
        _setIconsAvailable();

        // popup info
        if (!_gameStart && Experience != 0 && Category != 20)
        {
            // style dodaj exp
            _expPopUpController.instance._setPopUpExp(Experience);
        }

        // Bounds of the current level in cumulative terms; at level 1 they are LvData[0] and
        // LvData[1].
        EndExp = LvData[CurrentLevelsI[Category]];               // sprawdz level exp energy np. od 100 do 200 w gore
        StartExp = LvData[CurrentLevelsI[Category] - 1];

        float _exp;
        // Threshold one level ahead, used as a cap on how much of Experience is credited in this
        // pass; anything above it stays in Experience for the nested call. The last level has no cap.
        float _nextLv = CurrentLevelsI[Category] + 1 < LvData.Length ? LvData[CurrentLevelsI[Category] + 1] : Experience;

        // Example: Experience 120 against a cap of 250 credits all 120 and leaves 0; Experience
        // 300 credits 250 and keeps 50.
        if (Experience >= _nextLv)
        {
            _exp = _nextLv;
            Experience = Experience - _nextLv;
        }
        else
        {
            _exp = Experience;
            Experience = Experience - _exp;
        }

        // dodaj exp do skilla
        CurrentExperiences[Category] += _exp;
        // Progress inside the current level; the fill can go above 1 until the level-up below
        // recomputes it.
        ExpBar = CurrentExperiences[Category] - StartExp;
        ExpReq = EndExp - StartExp;

        /// ustaw slider
        ExpBars[Category].fillAmount = ExpBar / ExpReq;


        // At most one level is gained per call; further levels come from the self-call below.
        if (ExpBar >= ExpReq && CurrentLevelsI[Category] + 1 < LvData.Length)                                                  // jak wiekszy od wymaganego exp
        {
            // popup info
            if (!_gameStart)                   // nie dzialaj na initcie
            {
                // The skill name comes only from backend data, so offline pop-ups end with no
                // name.
                string _skill = string.Empty;
                if (TEST.instance.GamesparksLive)                            // jak gamesparks jest zaznaczony
                {
                    _skill = GameSparksManager.instance._ctgdata[Category]._skillName;
                }

                // The pop-up names the level about to be reached, because the increment happens
                // after this block.
                int _plusLvl = CurrentLevelsI[Category] + 1;
                _lvlUpScript.instance._setPopUpLevel("You have reached level " + _plusLvl + " " + _skill);
                Player.instance._lvlUp();
                _clickSounds.instance._playLvUp();
                _setIconsAvailable();

                // A category 19 level-up refills the player. Health is set to _maxHp both before
                // and after _calculateStats, so it matches whatever maximum the recalculation
                // leaves.
                if (Category == 19)
                {
                    Player.instance._lv = _plusLvl;
                    Player.instance._currentUnitHealth = Player.instance._maxHp;
                    Player.instance._unitHealthSlider.value = 1;
                    Player.instance._calculateStats();
                    Player.instance._currentUnitHealth = Player.instance._maxHp;
                    Player.instance._calculateStats();
                    Player.instance._lerpLayer.fillAmount = 1;
                }
            }

            // kolejny level
            CurrentLevelsI[Category]++;
            // Runs right after the increment, so a category 20 level-up unlocks buttons at once.
            _setIconsAvailable();
            // Recomputed for the new level; in the 120-experience example the bar drops from
            // 120/100 to 20/150.
            EndExp = LvData[CurrentLevelsI[Category]];                 // sprawdz level exp energy np. od 100 do 200 w gore
            StartExp = LvData[CurrentLevelsI[Category] - 1];
            ExpReq = EndExp - StartExp;
            ExpBar = CurrentExperiences[Category] - StartExp;
            ExpBars[Category].fillAmount = ExpBar / ExpReq;   // slider na nowo

        }
        else                                                  // reset we just add xp
        {
            // Cleared only when no level was gained; after a level-up any amount left above the
            // cap stays for the self-call.
            Experience = 0;
        }



        // Shows the running total over the next threshold, rounded to whole numbers, for example
        // "120 / 250".
        States[Category].text = CurrentExperiences[Category].ToString("0") + "  /  " + EndExp.ToString("0");
        CurrentLevelsT[Category].text = "Lv. " + CurrentLevelsI[Category];                      // stany 

        // Calls itself while the total still reaches the threshold and stops once LvData outgrows
        // it, or at the last level of LvData. Each nested call also runs the send block below, so a gain across several levels can
        // send more than once. The self-call takes a quarter of the leftover as its own share, so
        // this call keeps the rest of its share for category 20.
        if (CurrentExperiences[Category] >= EndExp && CurrentLevelsI[Category] + 1 < LvData.Length)
        {
            float _share = _inventionExp - Experience / 4;
            AddExperience(Category);
            _inventionExp = _share;
        }

        // The backend receives the running total truncated to an int.
        int _exp_t = (int)CurrentExperiences[Category];

        // Categories 10 to 17 stop here, with no category 20 share and no backend send.
        if (Category == 10 || Category == 11 || Category == 12 || Category == 13 || Category == 14 || Category == 15 || Category == 16 || Category == 17)
        { return; }         // tier crafty

        // send exp to gsm
        if (!_gameStart)                                                           // nie dzialaj na initcie 
        {
            // Credits _inventionExp to category 20. This is skipped during Start.
            AddInventionExperience(20);
            // The listed categories go through _sendBasicExp and all others through _pushToGS;
            // both carry the truncated total and run only when the backend is live.
            if (Category == 6 || Category == 1 || Category == 2 || Category == 4 || Category == 18 || Category == 7 || Category == 8 || Category == 19 || Category == 20)  // jak to profesja zbierana
            {
                if (TEST.instance.GamesparksLive)                            // jak gamesparks jest zaznaczony
                {
                    Player.Instance._sendBasicExp(Category, _exp_t); // wyslij exp do gsm
                }
            }
            else if (TEST.instance.GamesparksLive)      // jesli to inna profes
            {
                Player.Instance._pushToGS(Category, _exp_t);        // wyslij exp do gsm
            }
        }
    }

    /// <summary>
    /// Same stepping as AddExperience, but the pending amount comes from _inventionExp. Its pop-up
    /// shows that amount as an int, and there is no health refill. When the total still reaches the
    /// next threshold, it calls itself for the same category with what is left of _inventionExp.
    /// </summary>
    public void AddInventionExperience(int Category)                        // dodaj exp do poziomu umiejętności
    {

        // Refreshes button gating before the credit; the level-up branch repeats it.
        _setIconsAvailable();

        // popup info
        if (!_gameStart)
        {
            // style dodaj exp
            _expPopUpController.instance._setPopUpExpInv((int)_inventionExp);
        }

        // Bounds of the current level of the category, normally 20.
        EndExp = LvData[CurrentLevelsI[Category]];                 // sprawdz level exp energy np. od 100 do 200 w gore
        StartExp = LvData[CurrentLevelsI[Category] - 1];
        float _exp;
        // Cap for this pass; a larger _inventionExp keeps the excess. The last level has no cap.
        float _nextLv = CurrentLevelsI[Category] + 1 < LvData.Length ? LvData[CurrentLevelsI[Category] + 1] : _inventionExp;


        // Example: Experience 120 gave _inventionExp 30; with category 20 at level 1 and a cap of
        // 250, all 30 is credited and _inventionExp becomes 0.
        if (_inventionExp >= _nextLv)               // jesli wiekszy od nae ksiązkowego nextlv
        {
            _exp = _nextLv;
            _inventionExp = _inventionExp - _nextLv;  // dodaj resztę exp do nass
        }
        else                                        // przypisz currexp jako main
        {
            _exp = _inventionExp;
            _inventionExp = _inventionExp - _exp;
        }

        // current exp + / next lvl ranges
        CurrentExperiences[Category] += _exp;
        // Progress into the current level against the level's span.
        ExpBar = CurrentExperiences[Category] - StartExp;
        ExpReq = EndExp - StartExp;

        /// slider increace set
        ExpBars[Category].fillAmount = ExpBar / ExpReq;


        // Only one level per call here as well.
        if (ExpBar >= ExpReq && CurrentLevelsI[Category] + 1 < LvData.Length)   // jesli wiecej niż ksiązkowy
        {
            /* wyslij wiadomosc po levelupie skilla */
            if (!_gameStart)                   // nie dzialaj na initcie
            {
                string _skill = string.Empty;
                if (TEST.instance.GamesparksLive)                            // jak gamesparks jest zaznaczony
                {
                    _skill = GameSparksManager.instance._ctgdata[Category]._skillName;
                }

                // Shows the level about to be reached, because the increment follows.
                int _plusLvl = CurrentLevelsI[Category] + 1;
                _lvlUpScript.instance._setPopUpLevel("You have reached level " + _plusLvl + " " + _skill);
                Player.instance._lvlUp();
                _clickSounds.instance._playLvUp();

                _setIconsAvailable();
            }

            // After this, category 20's new level is what _setIconsAvailable reads.
            CurrentLevelsI[Category]++; // lvlup
            _setIconsAvailable();

            // Recompute the bounds and bar for the new level.
            EndExp = LvData[CurrentLevelsI[Category]];                 // sprawdz level exp energy np. od 100 do 200 w gore
            StartExp = LvData[CurrentLevelsI[Category] - 1];
            ExpReq = EndExp - StartExp;
            ExpBar = CurrentExperiences[Category] - StartExp;
            ExpBars[Category].fillAmount = ExpBar / ExpReq;

        }
        else      /* we just add xp */
        {
            // Cleared only when no level was gained.
            _inventionExp = 0;
        }

        // Running total over the next threshold, for example "130 / 250".
        States[Category].text = CurrentExperiences[Category].ToString("0") + "  /  " + EndExp.ToString("0");
        CurrentLevelsT[Category].text = "Lv. " + CurrentLevelsI[Category];

        // The continuation credits what is left of _inventionExp.
        if (CurrentExperiences[Category] >= EndExp && CurrentLevelsI[Category] + 1 < LvData.Length)
        {
            AddInventionExperience(Category);
        }


        // Truncated to an int for the send.
        int _exp_t = (int)CurrentExperiences[Category];

        // With category 20 this never returns early; only direct callers that pass 10 to 17 skip
        // the send.
        if (Category == 10 || Category == 11 || Category == 12 || Category == 13 || Category == 14 || Category == 15 || Category == 16 || Category == 17)
        { return; }         // tier crafty

        // send exp to gsm
        if (!_gameStart)                   // nie dzialaj na initcie
        {
            // Category 20 is in this list, so category 20 gains are sent through _sendBasicExp.
            if (Category == 6 ||
                Category == 1 ||
                Category == 2 ||
                Category == 4 ||
                Category == 18 ||
                Category == 7 || Category == 8 ||
                Category == 19 || Category == 20)  // jak to profesja zbierana
            {
                if (TEST.instance.GamesparksLive)                            // jak gamesparks jest zaznaczony
                {
                    Player.Instance._sendBasicExp(Category, _exp_t); // wyslij exp do gsm
                }
            }
            else if (TEST.instance.GamesparksLive)      // jesli to inna profes
            {
                Player.Instance._pushToGS(Category, _exp_t);        // wyslij exp do gsm
            }
        }
    }


    /// <summary>
    /// Picks a rank tier by tens of Level, for example 47 gives tier 4. Everything is written to
    /// entry 0 of RankImages, RankCategories and the category tables, whatever the level.
    /// </summary>
    public void SetFishingRankIcon(float Level)
    {
        // Fixed at 0, so only the first rank slot is ever changed.
        int _lvlCategory = 0;

        // Level 90 and above, including anything past 99, falls to tier 9 at the outer else.
        if (Level < 90)
        {
            if (Level < 80)
            {
                if (Level < 70)
                {
                    if (Level < 60)
                    {
                        if (Level < 50)
                        {
                            if (Level < 40)
                            {
                                if (Level < 30)
                                {
                                    if (Level < 20)
                                    {
                                        if (Level < 10)
                                        {
                                            // Below 10, which includes negative values.
                                            RankImages[_lvlCategory].sprite = CategoriesSprites[_lvlCategory].Sprites[0];
                                            RankCategories[_lvlCategory].text = CategoriesStrings[_lvlCategory].Strings[0].ToString();


                                        }
                                        else // 10-19
                                        {
                                            RankImages[_lvlCategory].sprite = CategoriesSprites[_lvlCategory].Sprites[1];
                                            RankCategories[_lvlCategory].text = CategoriesStrings[_lvlCategory].Strings[1].ToString();

                                        }

                                    }
                                    else // 20-29
                                    {

                                        RankImages[_lvlCategory].sprite = CategoriesSprites[_lvlCategory].Sprites[2];
                                        RankCategories[_lvlCategory].text = CategoriesStrings[_lvlCategory].Strings[2].ToString();

                                    }

                                }
                                else // 30-39
                                {

                                    RankImages[_lvlCategory].sprite = CategoriesSprites[_lvlCategory].Sprites[3];
                                    RankCategories[_lvlCategory].text = CategoriesStrings[_lvlCategory].Strings[3].ToString();

                                }

                            }
                            else // 40-49
                            {
                                RankImages[_lvlCategory].sprite = CategoriesSprites[_lvlCategory].Sprites[4];
                                RankCategories[_lvlCategory].text = CategoriesStrings[_lvlCategory].Strings[4].ToString();

                            }

                        }
                        else // 50-59
                        {
                            RankImages[_lvlCategory].sprite = CategoriesSprites[_lvlCategory].Sprites[5];
                            RankCategories[_lvlCategory].text = CategoriesStrings[_lvlCategory].Strings[5].ToString();

                        }

                    }
                    else // 60-69
                    {
                        RankImages[_lvlCategory].sprite = CategoriesSprites[_lvlCategory].Sprites[6];
                        RankCategories[_lvlCategory].text = CategoriesStrings[_lvlCategory].Strings[6].ToString();

                    }

                }
                else // 70-79
                {

                    RankImages[_lvlCategory].sprite = CategoriesSprites[_lvlCategory].Sprites[7];
                    RankCategories[_lvlCategory].text = CategoriesStrings[_lvlCategory].Strings[7].ToString();

                }
            }
            else// 80-89
            {

                RankImages[_lvlCategory].sprite = CategoriesSprites[_lvlCategory].Sprites[8];
                RankCategories[_lvlCategory].text = CategoriesStrings[_lvlCategory].Strings[8].ToString();

            }

        }
        else // 90-99
        {

            RankImages[_lvlCategory].sprite = CategoriesSprites[_lvlCategory].Sprites[9];
            RankCategories[_lvlCategory].text = CategoriesStrings[_lvlCategory].Strings[9].ToString();
        }

    }
    /// <summary>
    /// Zwraca poziom na podstawie expa
    /// </summary>
    public int _returnLv(int _experience)
    {
        // Returns 99 minus the number of LvData entries above _experience, with 0 raised to 1, so an
        // amount equal to a threshold already has the level that AddExperience gives it. Example:
        // with {0,100,250,450}, an amount of 120 leaves two entries above it, giving 97. If more
        // than 99 entries count, the result goes below zero and is returned as is.
        int _level = 99;

        for (int i = 0; i < LvData.Length; i++)
        {
            if (_experience < LvData[i])
            { _level = _level - 1; }
        }

        if (_level == 0)
        { _level = 1; }

        return _level;
    }

    /// <summary>
    /// Divides by the largest of thousand, million or billion not above num and appends K, M or B.
    /// The default ToString keeps all decimals, so 1500 gives "1.5K" and 1234567 gives "1.234567M";
    /// values below 1000, including negatives, come back unchanged.
    /// </summary>
    public static string KMBMaker(double num)
    {
        double rdblNum = 0;
        string rstrVal = String.Empty;
        if (num < 1000)
        {
            rdblNum = num;
            rstrVal = String.Empty;
        }
        else if (num < 1000000)
        {
            rdblNum = num / 1000;
            rstrVal = "K";
        }
        else if (num < 1000000000)
        {
            rdblNum = num / 1000000;
            rstrVal = "M";
        }
        else
        {
            rdblNum = num / 1000000000;
            rstrVal = "B";
        }
        return rdblNum.ToString() + string.Empty + rstrVal;
    }


    /// <summary>
    /// Locks skill buttons by the category 20 level: construction from 2, skinning, knapping and
    /// equipment from 5, fishing from 8, firecraft and cooking from 10, crafting from 15, taming
    /// from 30 and farming from 50. At level 12, for example, crafting, taming and farming stay
    /// locked.
    /// </summary>
    public void _setIconsAvailable()
    {



        // Read through the static instance, so it needs Awake to have run.
        int _playerLvl = PlayerStats.instance.CurrentLevelsI[20];

        // Locking turns off the Button component and greys the second Image found.
        if (_playerLvl < 15)
        {
            GUI_MANAGER.instance._craftingBtn.GetComponent<Button>().enabled = false;
            Image[] _img = GUI_MANAGER.instance._craftingBtn.GetComponentsInChildren<Image>();
            // GetComponentsInChildren lists the object's own Image first, so index 1 is the next
            // one in hierarchy order, and each button needs at least two Images.
            _img[1].color = Color.gray;
        }
        else
        {
            GUI_MANAGER.instance._craftingBtn.GetComponent<Button>().enabled = true;
            Image[] _img = GUI_MANAGER.instance._craftingBtn.GetComponentsInChildren<Image>();
            _img[1].color = Color.white;
        }

        if (_playerLvl < 8)
        {
            GUI_MANAGER.instance._fishingBtn.GetComponent<Button>().enabled = false;
            Image[] _img = GUI_MANAGER.instance._fishingBtn.GetComponentsInChildren<Image>();
            _img[1].color = Color.gray;
        }
        else
        {
            GUI_MANAGER.instance._fishingBtn.GetComponent<Button>().enabled = true;
            Image[] _img = GUI_MANAGER.instance._fishingBtn.GetComponentsInChildren<Image>();
            _img[1].color = Color.white;
        }


        if (_playerLvl < 10)
        {
            GUI_MANAGER.instance._firecraftBtn.GetComponent<Button>().enabled = false;
            Image[] _img = GUI_MANAGER.instance._firecraftBtn.GetComponentsInChildren<Image>();
            _img[1].color = Color.gray;
        }
        else
        {
            GUI_MANAGER.instance._firecraftBtn.GetComponent<Button>().enabled = true;
            Image[] _img = GUI_MANAGER.instance._firecraftBtn.GetComponentsInChildren<Image>();
            _img[1].color = Color.white;
        }

        if (_playerLvl < 10)
        {
            GUI_MANAGER.instance._cookingBtn.GetComponent<Button>().enabled = false;
            Image[] _img = GUI_MANAGER.instance._cookingBtn.GetComponentsInChildren<Image>();
            _img[1].color = Color.gray;
        }
        else
        {
            GUI_MANAGER.instance._cookingBtn.GetComponent<Button>().enabled = true;
            Image[] _img = GUI_MANAGER.instance._cookingBtn.GetComponentsInChildren<Image>();
            _img[1].color = Color.white;
        }


        if (_playerLvl < 5)
        {
            GUI_MANAGER.instance._skinningBtn.GetComponent<Button>().enabled = false;
            Image[] _img = GUI_MANAGER.instance._skinningBtn.GetComponentsInChildren<Image>();
            _img[1].color = Color.gray;
        }
        else
        {
            GUI_MANAGER.instance._skinningBtn.GetComponent<Button>().enabled = true;
            Image[] _img = GUI_MANAGER.instance._skinningBtn.GetComponentsInChildren<Image>();
            _img[1].color = Color.white;
        }


        if (_playerLvl < 5)
        {
            GUI_MANAGER.instance._knappingBtn.GetComponent<Button>().enabled = false;
            Image[] _img = GUI_MANAGER.instance._knappingBtn.GetComponentsInChildren<Image>();
            _img[1].color = Color.gray;
        }
        else
        {
            GUI_MANAGER.instance._knappingBtn.GetComponent<Button>().enabled = true;
            Image[] _img = GUI_MANAGER.instance._knappingBtn.GetComponentsInChildren<Image>();
            _img[1].color = Color.white;
        }


        if (_playerLvl < 2)
        {
            GUI_MANAGER.instance._constructionBtn.GetComponent<Button>().enabled = false;
            Image[] _img = GUI_MANAGER.instance._constructionBtn.GetComponentsInChildren<Image>();
            _img[1].color = Color.gray;
        }
        else
        {
            GUI_MANAGER.instance._constructionBtn.GetComponent<Button>().enabled = true;
            Image[] _img = GUI_MANAGER.instance._constructionBtn.GetComponentsInChildren<Image>();
            _img[1].color = Color.white;
        }

        if (_playerLvl < 5)
        {
            GUI_MANAGER.instance._equipmentBtn.GetComponent<Button>().enabled = false;
            Image[] _img = GUI_MANAGER.instance._equipmentBtn.GetComponentsInChildren<Image>();
            _img[1].color = Color.gray;
        }
        else
        {
            GUI_MANAGER.instance._equipmentBtn.GetComponent<Button>().enabled = true;
            Image[] _img = GUI_MANAGER.instance._equipmentBtn.GetComponentsInChildren<Image>();
            _img[1].color = Color.white;
        }

        if (_playerLvl < 30)
        {
            GUI_MANAGER.instance._tamingBtn.GetComponent<Button>().enabled = false;
            Image[] _img = GUI_MANAGER.instance._tamingBtn.GetComponentsInChildren<Image>();
            _img[1].color = Color.gray;
        }
        else
        {
            GUI_MANAGER.instance._tamingBtn.GetComponent<Button>().enabled = true;
            Image[] _img = GUI_MANAGER.instance._tamingBtn.GetComponentsInChildren<Image>();
            _img[1].color = Color.white;
        }

        if (_playerLvl < 50)
        {
            GUI_MANAGER.instance._farmingBtn.GetComponent<Button>().enabled = false;
            Image[] _img = GUI_MANAGER.instance._farmingBtn.GetComponentsInChildren<Image>();
            _img[1].color = Color.gray;
        }
        else
        {
            GUI_MANAGER.instance._farmingBtn.GetComponent<Button>().enabled = true;
            Image[] _img = GUI_MANAGER.instance._farmingBtn.GetComponentsInChildren<Image>();
            _img[1].color = Color.white;
        }


    }











    /*            pet exp fns           */




    public void _testAddPetExp(int exp)
    {

        // Loads the amount and runs the pet path as a normal gain.
        Experience = exp;
        AddExperiencePet();
    }

    /// <summary>
    /// Each helper below loads the amount into Experience and runs the normal path for one fixed
    /// category (forestry 5, mining 3, farming 7, crafting 4, cooking 1, firecraft 2, knapp 6), so
    /// once _gameStart is false it triggers pop-ups and sends like a real gain.
    /// </summary>
    public void _testAddforestryexp(int exp)
    {

        Experience = exp;

        AddExperience(5);
    }

    public void _testAddminingexp(int exp)
    {

        Experience = exp;

        AddExperience(3);
    }

    public void _testAddfarmingexp(int exp)
    {

        Experience = exp;

        AddExperience(7);
    }

    public void _testAddcraftingexp(int exp)
    {

        Experience = exp;

        AddExperience(4);
    }

    public void _testAddcookingexp(int exp)
    {

        Experience = exp;

        AddExperience(1);
    }

    public void _testAddfirecraftexp(int exp)
    {

        Experience = exp;

        AddExperience(2);
    }

    public void _testAddknapptexp(int exp)
    {

        Experience = exp;

        AddExperience(6);
    }


    /// <summary>
    /// Same stepping as AddExperience, but on _petScript.instance._currentLevel and _currentExp. A
    /// level-up outside start refills the pet's health, updates its stats and the panels, and
    /// copies health and experience into equipment slot 14. Every call, nested ones included, saves
    /// the inventory at the end. At the last level of LvData the whole amount is credited and the
    /// level stays.
    /// </summary>
    public void AddExperiencePet()                        // dodaj exp do poziomu umiejętności
    {


        // Needs _currentLevel of at least 1 and within LvData.
        EndExp = LvData[_petScript.instance._currentLevel];                 // sprawdz level exp energy np. od 100 do 200 w gore
        StartExp = LvData[_petScript.instance._currentLevel - 1];

        float _exp;
        // Cap on what is credited this pass; the excess stays in Experience for the self-call. The
        // last level has no cap.
        float _nextLv = _petScript.instance._currentLevel + 1 < LvData.Length ? LvData[_petScript.instance._currentLevel + 1] : Experience;

        // Example: Experience 300 against a cap of 250 credits 250 and keeps 50.
        if (Experience >= _nextLv)
        {
            _exp = _nextLv;
            Experience = Experience - _nextLv;
        }
        else
        {
            _exp = Experience;
            Experience = Experience - _exp;
        }

        // dodaj exp do skilla
        _petScript.instance._currentExp += (int)_exp;
        // _currentExp is an int, so the credited amount was truncated when it was added.
        ExpBar = _petScript.instance._currentExp - StartExp;
        ExpReq = EndExp - StartExp;

        /// ustaw slider
        _petScript.instance._expBar.fillAmount = ExpBar / ExpReq;
        // The bar and the panel bar always get the same fraction.
        _petScript.instance._expBarPanel.fillAmount = ExpBar / ExpReq;

        // One level per call; the self-call below handles the rest.
        if (ExpBar >= ExpReq && _petScript.instance._currentLevel + 1 < LvData.Length)                                                  // jak wiekszy od wymaganego exp
        {
            // kolejny level
            _petScript.instance._currentLevel++;



            // popup info
            if (!_gameStart)                   // nie dzialaj na initcie
            {
                // The sound plays only when the flag allows it and the pet object is active.
                if (_needLvlUpPet && Player.instance._pet.activeSelf)
                {
                    _clickSounds.instance._playLvUp();
                }
                // general update
                Player.instance._pet.GetComponent<AI>()._currentUnitHealth = Player.instance._pet.GetComponent<AI>()._maxHp;

                // HpUPdate
                _petScript.instance._hpSlider.value = 1;
                // All four health displays are set to full before the recalculated values
                // overwrite two of them.
                _petScript.instance._hpBarPanel.fillAmount = 1;
                _petScript.instance._fillHp.fillAmount = 1;
                _petScript.instance._lerpLayer.fillAmount = 1;

                // lv up partikle playing
                if (_needLvlUpPet && !Player.instance._pet.GetComponent<AI>()._summon)                          // restart animacji lvlUP if not summoned!
                {
                    // The first child named "_lvlUp" is switched off and on so that it runs its
                    // activation again; this only happens when the flag allows it and the AI
                    // component's _summon is false.
                    foreach (Transform _child in Player.instance._pet.transform)                                        //po wszystkich childach
                    {
                        if (_child.name == "_lvlUp")                                                                    // po nazwie
                        {
                            _child.gameObject.SetActive(false);                                                         // zatrzymaj play
                            _child.gameObject.SetActive(true);                                                          // przelacz animacje 
                            break;
                        }

                    }
                }
                // updatejanie AI skrypta adekwatnie na podstawie expa
                Player.instance._pet.GetComponent<AI>()._lv = _petScript.instance._currentLevel;
                // The level is written to the AI component before _calculateStats, and the panel
                // texts below read the health that results.
                Player.instance._pet.GetComponent<AI>()._calculateStats();

                // UI TO PANEL
                _petScript.instance._currentHp = Player.instance._pet.GetComponent<AI>()._currentUnitHealth;
                // Both HP labels show rounded current and maximum health from the AI component.
                _petScript.instance._panelHp.text = "HP " + Player.instance._pet.GetComponent<AI>()._currentUnitHealth.ToString("0") + " / " + Player.instance._pet.GetComponent<AI>()._maxHp.ToString("0");
                _petScript.instance._healthText.text = "HP " + Player.instance._pet.GetComponent<AI>()._currentUnitHealth.ToString("0") + " / " + Player.instance._pet.GetComponent<AI>()._maxHp.ToString("0");

                /// update bar
                _equipmentScript.Instance._equipmentSlots[14].GetComponent<_uniqueItem>()._currentHp = (int)Player.instance._pet.GetComponent<AI>()._currentUnitHealth;
                // The stored experience in slot 14 is what _refreshExpPet later replays.
                _equipmentScript.Instance._equipmentSlots[14].GetComponent<_uniqueItem>()._exp = _petScript.instance._currentExp;

                // Health fraction for the slider and the panel bar.
                _petScript.instance._hpSlider.value = Player.instance._pet.GetComponent<AI>()._currentUnitHealth / Player.instance._pet.GetComponent<AI>()._maxHp;
                _petScript.instance._hpBarPanel.fillAmount = Player.instance._pet.GetComponent<AI>()._currentUnitHealth / Player.instance._pet.GetComponent<AI>()._maxHp;


                // przelacz rozmiar modelu wg tieru
                Player.instance._pet.GetComponent<AI>()._refreshTierSize();

                // Runs after the tier size refresh.
                _petScript.instance._refreshStatus();

            }



            // Recompute the bounds and both bars for the new level.
            EndExp = LvData[_petScript.instance._currentLevel];                 // sprawdz level exp energy np. od 100 do 200 w gore
            StartExp = LvData[_petScript.instance._currentLevel - 1];
            ExpReq = EndExp - StartExp;
            ExpBar = _petScript.instance._currentExp - StartExp;
            _petScript.instance._expBar.fillAmount = ExpBar / ExpReq;   // slider na nowo
            _petScript.instance._expBarPanel.fillAmount = ExpBar / ExpReq;

        }
        else                                                  // reset we just add xp
        {
            // Cleared only when no level was gained.
            Experience = 0;
        }



        // Running total over the next threshold, shown on the pet panel.
        _petScript.instance._currentStateExp.text = "exp : " + _petScript.instance._currentExp.ToString("0") + "  /  " + EndExp.ToString("0");
        _petScript.instance._level.text = "Lv. " + _petScript.instance._currentLevel;
        _petScript.instance._panelLv.text = "Lv. " + _petScript.instance._currentLevel;

        // Calls itself while the total still reaches the threshold, below the last level.
        if (_petScript.instance._currentExp >= EndExp && _petScript.instance._currentLevel + 1 < LvData.Length)
        {
            AddExperiencePet();
        }





        // Writes the experience to slot 14 and saves on every call, so each nested call saves too.
        _equipmentScript.Instance._equipmentSlots[14].GetComponent<_uniqueItem>()._exp = _petScript.instance._currentExp;
        _equipmentScript.Instance.SaveInventory();


    }

    /// <summary>
    /// Rebuilds pet progress from the experience stored in slot 14: it zeroes _currentExp and
    /// replays the whole amount. _currentLevel is left as it is, so the replay starts from whatever
    /// level the pet holds.
    /// </summary>
    public void _refreshExpPet()
    {
        // Started by name, so renaming the coroutine breaks this without a compile error. Its code
        // up to the first yield runs now, so the flag is false before the replay.
        StartCoroutine("_waitForExpAddPet");

        // Keeps the replayed level-ups from playing sounds or restarting the particle.
        _needLvlUpPet = false;
        Experience = _equipmentScript.Instance._equipmentSlots[14].GetComponent<_uniqueItem>()._exp;
        _petScript.instance._currentExp = 0;
        AddExperiencePet();

    }

    /// <summary>
    /// Object shown and hidden by _openTest.
    /// </summary>
    public GameObject _test;

    /// <summary>
    /// Toggles _test between active and inactive.
    /// </summary>
    public void _openTest()
    {
        if (_test.activeSelf)
        {
            _test.SetActive(false);
        }
        else
        {
            _test.SetActive(true);
        }
    }

    /// <summary>
    /// Keeps _needLvlUpPet false for one second of scaled time and then sets it true. Overlapping
    /// calls can turn it back on as soon as the earliest one ends.
    /// </summary>
    public IEnumerator _waitForExpAddPet() // coz we are adding exp after the slot has changed
    {
        _needLvlUpPet = false;
        // wait to avoid double lvlup panle
        yield return new WaitForSeconds(1);
        _needLvlUpPet = true;

    }



    /// <summary>
    /// Also set in Start; the Add methods read it to hold back feedback and sends.
    /// </summary>
    public bool _gameStart = true;
}
