/*
 * Hides itself half a second after each enable; disabling it earlier cancels that pending hide.
 */
using UnityEngine;

public class _dmgParticleScript : MonoBehaviour {

	void OnEnable () {
        Invoke("Destroy", 0.5f);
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
