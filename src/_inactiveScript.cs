/*
 * Counts a death timer down each physics step while _usingDeath is set, showing
 * hours:minutes:seconds unpadded (65 seconds as "0:1:5"), then loads the death tab and deactivates
 * itself.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class _inactiveScript : MonoBehaviour
{
    public bool _usingDeath;
    public float _deathTime;
    public Text _timeText;
    void FixedUpdate()
    {
         
        if (_usingDeath)
        {
            _deathTime = Mathf.Max(0, _deathTime - Time.deltaTime);
            TimeSpan time = TimeSpan.FromSeconds(_deathTime);
            _timeText.text = string.Format("{0}:{1}:{2}", (int)time.TotalHours, time.Minutes, time.Seconds);
            if (_deathTime == 0)
            {
                _usingDeath = false;
                GUI_MANAGER.instance._loadDeathTabActive();
                this.gameObject.SetActive(false);
            }
        }
    }
}
