/*
 * Hides this object once its Animation clip has run its full length after each enable.
 */
using UnityEngine;
using System.Collections;

public class _destroyMessage : MonoBehaviour {


	void OnEnable ()
    {
        StartCoroutine("_Destroy");
	}

    IEnumerator _Destroy()
    {
        yield return new WaitForSeconds(gameObject.GetComponent<Animation>().clip.length);
        gameObject.SetActive(false);
    }
}
