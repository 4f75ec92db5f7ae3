/*
 * Loads a newline-separated word list and checks an InputField's text against it, logging whether
 * that text is allowed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using GameSparks.Core;
using GameSparks.Api.Requests;

public class _profanityFilter : MonoBehaviour
{
    private List<string> badWords;

    [SerializeField]
    private TextAsset badWordsFile;

    public InputField _inputField;

    void Awake()
    {
        badWords = new List<string>();
        // Trim removes carriage returns and spaces, and blank lines are dropped, so an empty entry
        // can never match every input.
        string[] tempWords = badWordsFile.text.Split('\n');
        foreach (string word in tempWords)
        {
            string trimmed = word.Trim();
            if (trimmed.Length > 0)
                badWords.Add(trimmed);
        }
    }

    public void _checkSpelling()
    {
        // Lowercases the text and maps common digit substitutions to letters, so "h3ll0" becomes
        // "hello" before matching.
        string _inpStg = _inputField.text.ToLower();

        _inpStg = _inpStg.Replace("1", "i");
        _inpStg = _inpStg.Replace("3", "e");
        _inpStg = _inpStg.Replace("4", "a");
        _inpStg = _inpStg.Replace("5", "s");
        _inpStg = _inpStg.Replace("7", "t");
        _inpStg = _inpStg.Replace("0", "o");
        _inpStg = _inpStg.Replace("9", "g");

        // Any list entry found as a substring anywhere in the text counts, so a listed word inside
        // a longer word is also rejected.
        bool _inputFound = badWords.Any(_inpStg.Contains);

        if (_inputFound)
        {
            Debug.Log("NotAllowed");
        }
        else
        {
            Debug.Log("Allowed");
        }
    }
}
