/*
 * Hides itself once its Animation clip length has passed after enabling; disabling it cancels the
 * pending hide.
 */
using UnityEngine;
using UnityEngine.UI;

public class _dmgText : MonoBehaviour {

	void OnEnable ()
    {
        Invoke("Destroy", GetComponent<Animation>().clip.length);  
	}

    void Destroy()
    {
        gameObject.SetActive(false);
    }

    void OnDisable()
    {
        CancelInvoke();
    }
}
