/*
 * Fills a pet tooltip from its experience and current hp. _setTooltip derives the level from the
 * PlayerStats.LvData thresholds. It then builds the status text, plus the level-scaled stats and
 * max hp from the matching animal in _spawningScript. Last, it calls _addProperExp, which redraws
 * the exp bar, exp text and level label against the current level's band. The other methods read
 * _cardNameStg, _curhp and _currentLevel, so _setTooltip must set these first.
 */
using UnityEngine;
using UnityEngine.UI;

public class _calculatePet : MonoBehaviour {

    public GameObject _spawningGO;
    public int _maxHp;
    public Text _status;
    public Text _cardName;
    public Text _lv;
    public Text _hp;
    public int _nextExpGoal;
    public Text _exp;
    public Image _expFill;
    public Text _gameName;

    public Image _hpFill;
    public int _curhp;

    public Text _hpText;
    public Text _statText;
    public int _currentLevel;
    public string _cardNameStg;

    int EndExp;
    int StartExp;
    int ExpReq;
    float ExpBar;

    public int _currentExp;

    public void _setTooltip(int _expNmb, string cardName, string _gameName1, int _curHp, int str, int qui, int vit, int tou, int refl, int rag, int exp)
    {
        _currentExp = _expNmb;
        _curhp = _curHp;
        // _getLv also sets _nextExpGoal, so it has to run before the exp text below is built.
        int _lv = _getLv(_expNmb);
        _currentLevel = _lv;
        _status.text = _checkStatus(_lv, cardName).ToString();
        _exp.text = "Exp : " + _expNmb + "/" + _nextExpGoal.ToString();
        // The this. prefix is needed because the local int _lv hides the Text field of the same
        // name.
        this._lv.text = "lv " + _lv.ToString();
        _cardName.text = cardName.ToString();
        _cardNameStg = cardName;

        _getStats(_lv);
        _expFill.fillAmount = ((float) _expNmb / (float) _nextExpGoal);
        _gameName.text = _gameName1;
        _addProperExp(_expNmb);
    }
    /// <summary>
    /// Reads LvData at _currentLevel - 1, _currentLevel and, below the last level, _currentLevel + 1,
    /// so _currentLevel must be at least 1. Example with LvData {0, 100, 250, 450}, level 1 and
    /// 120 exp: the band is 0–100, and 120 is below 250, so all of it counts. The bar value 120
    /// reaches the 100 needed, so the level rises to 2, the band becomes 100–250 and the fill is 20
    /// / 150. At the last level all the exp counts and the level stays.
    /// </summary>
    public void _addProperExp( int _experience)
    {
        _currentExp = 0;
        EndExp = (int) PlayerStats.instance.LvData[_currentLevel];
        StartExp = (int)PlayerStats.instance.LvData[_currentLevel - 1];

        float exp;
        float LvUpExp = _currentLevel + 1 < PlayerStats.instance.LvData.Length ? PlayerStats.instance.LvData[_currentLevel + 1] : _experience;
        if (_experience >= LvUpExp)
        {
         exp = LvUpExp;
         _experience = _experience - (int) LvUpExp;
        }
        else
        {
         exp = _experience;
         _experience = _experience - (int) exp;
        }

         _currentExp = _currentExp + (int)exp;   
         ExpBar = _currentExp - StartExp;
         ExpReq = EndExp - StartExp;
         _expFill.fillAmount = ExpBar / ExpReq;

         if (ExpBar >= ExpReq && _currentLevel + 1 < PlayerStats.instance.LvData.Length)
         {
         _currentLevel++;
         EndExp = (int)PlayerStats.instance.LvData[_currentLevel];
         StartExp = (int)PlayerStats.instance.LvData[_currentLevel - 1];
         ExpReq = EndExp - StartExp;
         ExpBar = _currentExp - StartExp;
         _expFill.fillAmount = ExpBar / ExpReq;
         }
        else
        {
        _experience = 0;
        }

        _exp.text = "exp : " + _currentExp.ToString("0") + "  /  " + EndExp.ToString("0");
        _lv.text = "Lv. " + _currentLevel;


        // Recurses with the leftover experience while the exp still reaches the band's top, below
        // the last level. The leftover is nonzero only when the exp reached the earlier
        // LvData[_currentLevel + 1] and a level was gained.
        if (_currentExp >= EndExp && _currentLevel + 1 < PlayerStats.instance.LvData.Length)
        {
        _addProperExp(_experience);
        }
    }

    /// <summary>
    /// The level is the index of the first threshold the exp falls below, raised to at least 1, as
    /// AddExperiencePet counts it. Example with LvData {0, 100, 250}: 120 exp stops at index 2,
    /// giving level 2 and next goal 250; 50 exp gives 1. Exp at or past the last threshold gives
    /// the last level, with that threshold as the goal.
    /// </summary>
    public int _getLv(int _expNmb)
    {
        int lvNmb = 0;
        for (int i = 0; i < PlayerStats.instance.LvData.Length; i++)
        {
            if (_expNmb < (int) PlayerStats.instance.LvData[i])
            {
                _nextExpGoal = (int) PlayerStats.instance.LvData[i];
                lvNmb = i;
                if (lvNmb == 0) { lvNmb = 1; }
                return lvNmb;
            }
        }
        _nextExpGoal = (int) PlayerStats.instance.LvData[PlayerStats.instance.LvData.Length - 1];
        return PlayerStats.instance.LvData.Length - 1;
    }

    public void _getStats(int lv)
    {
        int str = 5;
        int qui = 10;
        int vit = 7;
        int tou = 2;
        int refl = 30;
        int rag = 4;
        int exper = 5;

        // The first animal whose _Name appears in the card name supplies the base stats; with no
        // match, the defaults above stay. Every stat then gains the level, and max hp is _maxHpAtt
        // times vitality plus _maxHpLv times level.
        for (int i = 0; i < _spawningGO.GetComponent<_spawningScript>()._animals.Count; i++)
        {
            if (_cardNameStg.Contains(_spawningGO.GetComponent<_spawningScript>()._animals[i]._Name))
            {
                str = _spawningGO.GetComponent<_spawningScript>()._animals[i]._baseStr;
                qui = _spawningGO.GetComponent<_spawningScript>()._animals[i]._baseQui;
                vit = _spawningGO.GetComponent<_spawningScript>()._animals[i]._baseVit;
                tou = _spawningGO.GetComponent<_spawningScript>()._animals[i]._baseTou;
                refl = _spawningGO.GetComponent<_spawningScript>()._animals[i]._baseRefl;
                rag = _spawningGO.GetComponent<_spawningScript>()._animals[i]._baseRag;
                exper = _spawningGO.GetComponent<_spawningScript>()._animals[i]._baseExper;
                break;
            }
        }

        str = str + lv;
        qui = qui + lv;
        vit = vit + lv;
        tou = tou + lv;
        refl = refl + lv;
        rag = rag + lv;
        exper = exper + lv;
        _maxHp = (int)((_statFormula.instance._maxHpAtt * vit) + (_statFormula.instance._maxHpLv * lv));
        float _fcurHp = (float) _curhp / (float) _maxHp;
        _hpFill.fillAmount = _fcurHp;

        _hpText.text = "hp " + _curhp + "/" + _maxHp.ToString();
        _statText.text = str + "\n" + qui + "\n" + vit + "\n" + tou + "\n" + refl + "\n" + rag + "\n" + exper.ToString();
    }

    public string _checkStatus(int _lvInt, string _name)
    {
        string _status = string.Empty;
        for (int i = 0; i < _spawningGO.GetComponent<_spawningScript>()._animals.Count; i++)
        {
            if (_name.Contains(_spawningGO.GetComponent<_spawningScript>()._animals[i]._Name))
            {
                _status = _status + _spawningGO.GetComponent<_spawningScript>()._animals[i]._Status;
                break;
            }
        }

        // Bands: 70 and up is adult, 30 to 69 juvenile and 1 to 29 baby; a level below 1 gets only
        // the animal status. Example: level 45 gives the animal's _Status followed by Juvenile
        // Pet.
        if (_lvInt >= 70)
        {
            _status = _status + " Adult Pet"; return _status; 
        }
        else if (_lvInt >= 30) 
        {
            _status = _status + " Juvenile Pet"; return _status; 
        }
        else if (_lvInt >= 1) 
        {
            _status = _status + " Baby Pet"; return _status; 
        }
        else { return _status; }
    }
}
