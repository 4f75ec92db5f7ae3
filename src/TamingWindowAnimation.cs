/*
 * Plays the TamClose animation, waits half a second of scaled time, then deactivates the target
 * object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TamingWindowAnimation : MonoBehaviour
{
    public Animation Animation;
    public GameObject GameObject;

    public void StartCo()
    {
        // The coroutine is started by its name, so renaming IE breaks this call.
        StartCoroutine("IE");
    }

    IEnumerator IE()
    {
        Animation.Play("TamClose");
        yield return new WaitForSeconds(0.5f);
        GameObject.SetActive(false);
    }
}
