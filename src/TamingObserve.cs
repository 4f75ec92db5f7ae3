/*
 * Holds references to a canvas, button and sprite, plus a level value, with no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class TamingObserve : MonoBehaviour {

	
	public GameObject myCanvas;
	public int currentLevelMining;
	public UnityEngine.UI.Button currentButton;
	public Sprite newSprite;
	private Image myImageComponent;


}
