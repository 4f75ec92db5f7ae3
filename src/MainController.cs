/*
 * Placement state on the home terrain: whether the object being placed overlaps another
 * (isOverlap) and whether it is held (isSelected). CollisionCheck sets both.
 */
using UnityEngine;

public class MainController : MonoBehaviour {

	public static MainController instance;

	public bool isOverlap;
	public bool isSelected;

	void Awake(){

		instance = this;
	}
}
