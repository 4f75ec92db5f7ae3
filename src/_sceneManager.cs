/*
 * Handles scene changes behind a loading panel. Exiting a room loads build index 1, while
 * respawning first resets the room state held on GameSparksManager and then loads build index 2.
 * Both coroutines show the panel and, every frame until the load finishes, copy the load progress
 * onto a fill image and a whole-number percentage label.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GameSparks.Core;

public class _sceneManager : MonoBehaviour
{
    public Sprite _mapSprite;
    public Image _mapImage;
    public GameObject _loadingPanel;
    public Image _imageFill;
    float _progressFloat;
    public Text _percentageText;
    public bool _exiting;

    public void _exitRoom()
    {
        if (!_exiting)
        {
            StartCoroutine(LoadAsynchronously());
            // The flag turns later exit calls into no-ops, so only one load of scene 1 is ever
            // started.
            _exiting = true;
            _mapImage.sprite = _mapSprite;
        }
    }

    public void _respawn()
    {
        // The room index and map object list are reset before the home scene loads.
        GameSparksManager.instance._roomSet = 0;
        GameSparksManager.instance._mapobjects.Clear();
        StartCoroutine(LoadAsynchronouslyHome());
    }

    IEnumerator LoadAsynchronously()
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(1);

        _loadingPanel.SetActive(true);

        while (!operation.isDone)
        {
            // Unity's progress stops at 0.9 until the scene activates, so dividing by 0.9
            // stretches it to 0–1; for example, 0.45 becomes 0.5 and shows as "50%".
            float progress = Mathf.Clamp01(operation.progress / 0.9f);

            _imageFill.fillAmount = progress;
            _progressFloat = progress * 100;
            _percentageText.text = _progressFloat.ToString("F0") + "%";

            yield return null;
        }
    }

    IEnumerator LoadAsynchronouslyHome()
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(2);

        _loadingPanel.SetActive(true);

        while (!operation.isDone)
        {
            float progress = Mathf.Clamp01(operation.progress / 0.9f);

            _imageFill.fillAmount = progress;
            _progressFloat = progress * 100;
            _percentageText.text = _progressFloat.ToString("F0") + "%";

            yield return null;
        }
    }
}
