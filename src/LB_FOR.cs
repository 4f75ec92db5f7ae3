/*
 * Holds the player's chosen flag and profile picture numbers.
 */
using UnityEngine;

public class LB_FOR : MonoBehaviour {

	public int FlagN;
	public int ProfileNumber;
}
