/*
 * Holds a skill button's full cooldown and the seconds still left on it.
 */
using UnityEngine;

public class _skillInfo : MonoBehaviour {

    #region Public Variables
    public int _skillCD;
    public int _currentCD;
    #endregion
}
