/*
 * Holds avatar panel references; only the Paleolithic panel is ever shown, by activating it.
 */
using UnityEngine;

public class SelectAvatar : MonoBehaviour
{
    public GameObject Paleolithic, Mesolithic, Neolithic, Premium, Exclusive;

    public void HideAll()
    {

    }

    public void _openPaleolithic()
    {
        Paleolithic.SetActive(true);
    }
}
