/*
 * Holds material names and their required amounts in parallel arrays, paired by index.
 */
using UnityEngine;

public class _consMaterial : MonoBehaviour {

    public string[] material;
    public int[] materialAmount;
}
