using UnityEngine;

/*
 * This script is used to store 'Locked' stats that Researcher or you can change only once the game set
 * HP/Attack/Defence/Atk.Speed/Accuracy/Evasion/Crt.Rate/Mov.Speed formulas and multipliers are stored here 
 * Change them accordingly
*/
public class _statFormula : MonoBehaviour
{
    public static _statFormula instance;

    #region Food Variables
    public float _animalExpBonus; //Multiplies exp bonus with this value
    public float _nutritionValueHp; //Multiplies hp restored from healing item used with this
    #endregion

    public float _animalBonus; //Multiplies animal stats you have with this

    #region Attack Variables
    public float _atkSpeedMod; //Attack speed multiplier
    #endregion

    #region Attribute Variables

    #region Attribute Additional Values
    public float _maxHpAtt; //Multiplies max hp attribute stat with this. For example if 1, then max hp stays as it is
    public float _atkAtt; //Multiplies attack attribute stat with this. For example if 1, then attack stays as it is
    public float _defAtt; //Multiplies defence attribute stat with this. For example if 1, then defence stays as it is
    public float _atkSpdAtt; //Multiplies attack speed attribute stat with this. For example if 1, then attack speed stays as it is
    public float _critRateAtt; //Multiplies critical rate attribute stat with this. For example if 1, then critical rate stays as it is
    public float _critDmgAtt; //Multiplies critical damage attribute stat with this. For example if 1, then critical damage stays as it is
    public float _evsAtt; //Multiplies evasion attribute stat with this. For example if 1, then evasion stays as it is
    public float _accAtt; //Multiplies accuracy attribute stat with this. For example if 1, then accuracy stays as it is
    public float _movSpdAtt; //Multiplies movement speed attribute stat with this. For example if 1, then movement speed stays as it is
    #endregion

    #region Attribute Flat Values
    public float _maxHpLv; //How much flat hp increase per one max hp attribute point
    public float _atkLv; //How much flat attack increase per one attack attribute point
    public float _defLv; //How much flat defence increase per one defence attribute point
    public float _atkSpdLv; //How much flat attack speed increase per one attack speed attribute point
    public float _critRateLv; //How much flat critical rate increase per one critical rate attribute point
    public float _critDmgLv; //How much flat critical damage increase per one critical damage attribute point
    public float _evsLv; //How much flat evasion increase per one evasion attribute point
    public float _accLv; //How much flat accuracy increase per one accuracy attribute point
    public float _movSpdLv; //How much flat movement speed increase per one movement speed attribute point
    #endregion

    #endregion

    public int _dmgVar; //+- Player & Golem Damage
    void Awake()
    {
        instance = this;
    }
}
