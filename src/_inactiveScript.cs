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
            string _finaltime = string.Format("{0}:{1}:{2}", (int)time.TotalHours, time.Minutes, time.Seconds);
            _timeText.text = _finaltime.ToString();
            if (_deathTime == 0)
            {
                _usingDeath = false;
                GUI_MANAGER.instance._loadDeathTabActive();
                this.gameObject.SetActive(false);
            }
        }
    }
}
