/*
 * Holds a shared list of effect definitions and exposes this component through a static instance
 * that is set in Awake. Each _Effects entry only stores data: display name, color and sprite,
 * priority, sort order, duration, amount, timing and cost values, and a long set of integer
 * modifiers and switches. Because the nested class is marked serializable and the list is a public
 * field, Unity can show and store its entries in the inspector. Nothing here reads or applies the
 * values; this class only holds them.
 */
using System.Collections.Generic;
using UnityEngine;

public class _harperScript : MonoBehaviour
{
    /// <summary>
    /// Stays null until Awake runs; if several of these components exist, the last one to run Awake
    /// replaces the others.
    /// </summary>
    public static _harperScript instance;

    //Effect name, color, priority, duration, amount, class and effect type, priority for sort the debuffs
    #region Effects Declaration

    public List<_Effects> _effects = new List<_Effects>();

    /// <summary>
    /// Without this attribute Unity would not show or save the nested class's fields inside the
    /// list.
    /// </summary>
    [System.Serializable]
    public class _Effects
    {
        public string _effectName;
        public Color _effectColor;
        public int _effectPriority;
        public float _effectDuration;
        public float _effectAmount;
        public int _effectType;
        public int _effectSort;
        public int _effectCoolTime;
        public int _effectPreperationTime;
        public int _effectCostType;
        public int _effectCost;

        /// <summary>
        /// Handle of a running coroutine, kept so the caller that started it can stop it later with
        /// StopCoroutine.
        /// </summary>
        public Coroutine _effectCoroutine;
        public Sprite _effectSprite;

        /// <summary>
        /// Plain ints with no range checks, so any value is accepted, and each defaults to zero
        /// when it is not set.
        /// </summary>
        public int _attMP;
        public int _defMP;
        public int _mhpMP;
        public int _aspdMP;
        public int _evaMP;
        public int _criraMP;
        public int _cridmMP;
        public int _accMP;
        public int _mspdMP;

        public int _genMP;
        public int _stoMP;
        public int _speMP;
        public int _bowMP;
        public int _kniMP;
        public int _axeMP;
        public int _cluMP;
        public int _malMP;

        public int _touM;
        public int _strM;
        public int _quiM;
        public int _vitM;
        public int _ragM;
        public int _expM;
        public int _refM;

        public int _genM;
        public int _stoM;
        public int _speM;
        public int _bowM;
        public int _kniM;
        public int _axeM;
        public int _cluM;
        public int _malM;

        /// <summary>
        /// Stored as int rather than bool, so nothing in this class limits them to zero or one.
        /// </summary>
        public int _fixHit;
        public int _fixMiss;
        public int _trueDmg;
        public int _cantCrit;
        public int _fixCrit;
        public int _cantAttack;
        public int _cantMove;
        public int _cantUseSkills;
        public int _selfDamage;
        public int _appBleed;
        public int _appPoison;

        /// <summary>
        /// Copies each argument into the field of the same name, in declaration order. The
        /// arguments are positional and most are int, so swapping two of them still compiles and
        /// silently stores values in the wrong fields.
        /// </summary>
        public _Effects(string _effectname, Color _effectcolor, int _effectpriority, float _effectduration, float _effectamount, int _effecttype, int _effectsort, int _effectcooltime, int _effectpreperationtime, int _effectcosttype, int _effectcost,  Coroutine _effectcoroutine, Sprite _effectsprite, int _attmp, int _defmp, int _mhpmp, int _aspdmp, int _evamp, int _criramp, int _cridmmp, int _accmp, int _mspdmp, int _genmp, int _stomp, int _spemp, int _bowmp, int _knimp, int _axemp, int _clump, int _malmp, int _toum, int _strm, int _quim, int _vitm, int _ragm, int _expm, int _refm, int _genm, int _stom, int _spem, int _bowm, int _knim, int _axem, int _clum, int _malm  ,int _fixhit, int _fixmiss, int _truedmg, int _cantcrit, int _fixcrit, int _cantattack, int _cantmove, int _cantuseskills, int _selfdamage, int _appbleed, int _apppoison)
        {
            _effectName = _effectname;
            _effectColor = _effectcolor;
            _effectPriority = _effectpriority;
            _effectDuration = _effectduration;
            _effectAmount = _effectamount;

            _effectType = _effecttype;
            _effectSort = _effectsort;

            _effectCoolTime = _effectcooltime;
            _effectPreperationTime = _effectpreperationtime;
            _effectCostType = _effectcosttype;
            _effectCost = _effectcost;

            _effectCoroutine = _effectcoroutine;
            _effectSprite = _effectsprite;
            
            _attMP = _attmp;
            _defMP = _defmp;
            _mhpMP = _mhpmp;
            _aspdMP = _aspdmp;
            _evaMP = _evamp;
            _criraMP = _criramp;
            _cridmMP = _cridmmp;
            _accMP = _accmp;
            _mspdMP = _mspdmp;

            _genMP = _genmp;
            _stoMP = _stomp;
            _speMP = _spemp;
            _bowMP = _bowmp;
            _kniMP = _knimp;
            _axeMP = _axemp;
            _cluMP = _clump;
            _malMP = _malmp;

            _touM = _toum;
            _strM = _strm;
            _quiM = _quim;
            _vitM = _vitm;
            _ragM = _ragm;
            _expM = _expm;
            _refM = _refm;

            _genM = _genm;
            _stoM = _stom;
            _speM = _spem;
            _bowM = _bowm;
            _kniM = _knim;
            _axeM = _axem;
            _cluM = _clum;
            _malM = _malm;

            _fixHit = _fixhit;
            _fixMiss = _fixmiss;
            _trueDmg = _truedmg;
            _cantCrit = _cantcrit;
            _fixCrit = _fixcrit;
            _cantAttack = _cantattack;
            _cantMove = _cantmove;
            _cantUseSkills = _cantuseskills;
            _selfDamage = _selfdamage;
            _appBleed = _appbleed;
            _appPoison = _apppoison;
        }
    }
    #endregion
    #region Scripting

    /// <summary>
    /// Awake runs before any Start, so scripts that read instance from their own Start find it
    /// already set.
    /// </summary>
    void Awake()
    {
        instance = this;
    }

    #endregion
}
