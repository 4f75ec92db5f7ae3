/*
 * Holds an item's names, experience, combat stats and current hit points as public fields.
 */
using UnityEngine;

public class _uniqueItem : MonoBehaviour {
	public string _gameName;
	public string _cardName;
	public int _exp;
	public int _strength;
	public int _quickness;
	public int _vitality;
	public int _toughness;
	public int _reflexes;
	public int _rage;
	public int _expertise;
	public int _currentHp;
}
