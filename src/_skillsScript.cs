/*
 * Fires a skill button's effect, puts the button on cooldown, and then counts down every child
 * button's cooldown once per second. Both methods share each child's _skillInfo, where a
 * _currentCD of zero means ready. Each child needs _skillInfo, Image and Button components and a
 * Text below it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class _skillsScript : MonoBehaviour
{
    #region Local Variables
    #endregion

    #region Public Functions

    /// <summary>
    /// To execute skill and activate cooldown
    /// </summary>
    /// <param name="_self"> GameObject of the skill that is activated </param>
    public void _applySkill(GameObject _self)
    {
        if (_self.GetComponent<_skillInfo>()._currentCD == 0)
        {
            // The effect ID is the button's name parsed as an integer, so a non-numeric name makes
            // Convert.ToInt32 throw.
            Player.instance._passEffect(Convert.ToInt32(_self.name));

            _self.GetComponent<_skillInfo>()._currentCD = _self.GetComponent<_skillInfo>()._skillCD;
            // Stopping before starting keeps only one countdown loop running; the new loop waits a
            // full second before its first decrement.
            StopCoroutine("_decreaseTime");
            StartCoroutine("_decreaseTime");
            _self.GetComponentInChildren<Text>().text = _self.GetComponent<_skillInfo>()._skillCD.ToString();
            _self.GetComponent<Image>().color = Color.gray;
            _self.GetComponent<Button>().enabled = false;
        }
    }

    public IEnumerator _decreaseTime()
    {
        bool _needed = false;
        yield return new WaitForSeconds(1f);

        int children = transform.childCount;
        for (int i = 0; i < children; i++)
        {
            if (transform.GetChild(i).GetComponent<_skillInfo>()._currentCD != 0)
            {
                transform.GetChild(i).GetComponent<_skillInfo>()._currentCD--;
                transform.GetChild(i).GetComponentInChildren<Text>().text = transform.GetChild(i).GetComponent<_skillInfo>()._currentCD.ToString();
                if (transform.GetChild(i).GetComponent<_skillInfo>()._currentCD == 0)
                {
                    transform.GetChild(i).GetComponent<Image>().color = Color.white;
                    transform.GetChild(i).GetComponent<Button>().enabled = true;
                    transform.GetChild(i).GetComponentInChildren<Text>().text = string.Empty;
                }
                else
                {
                    transform.GetChild(i).GetComponent<Image>().color = Color.gray;
                    transform.GetChild(i).GetComponent<Button>().enabled = false;
                }

                _needed = true;
            }
            
        }

        // The loop reschedules itself only while some child still had a nonzero cooldown, so it
        // ends once all of them reach zero.
        if (_needed)
        {
            StartCoroutine("_decreaseTime");
        }
    }
    #endregion
}
