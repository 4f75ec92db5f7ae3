/*
 * Equipment subtype whose tooltip adds tool data below the stat block; construction forwards every
 * argument to Equipment unchanged.
 */
using UnityEngine;

public class Tool : Equipment {

	public Tool() {
		
	}
	
	public Tool(string itemName, string description, ItemType itemType, Quality quality, string spriteNeutral, string spriteHighlighted, int maxSize,
	                 float range, int strength, int quickness, int vitality, int toughness, int reflexes, int rage, int expertise, int attack, int defense, int attackspeed,
	                 int hitpoints, int evasion, int accuracy, int critrate, int critdmg, int movement, int forestry, int fishing, int mining, int skinning, int forestryspeed,
	                 int fishingspeed, int miningspeed, int skinningspeed) : base(itemName, description, itemType, quality, spriteNeutral, spriteHighlighted, maxSize,
	                 range, strength, quickness, vitality, toughness, reflexes, rage, expertise, attack, defense, attackspeed,
		         hitpoints, evasion, accuracy, critrate, critdmg, movement, forestry, fishing, mining, skinning, forestryspeed,
		         fishingspeed, miningspeed, skinningspeed) {
		
	}

	/// <summary>
	/// Empty, as in Equipment, so using a tool leaves it in its slot.
	/// </summary>
	public override void Use (Slot slot, ItemScript item) {
	}

	public override string GetTooltip() {
		string statStg = base.GetTooltip();
		// Text comes from _getToolTipData, the same lookup Pet uses. It follows the closing size
		// tag, so it is not shrunk with the stats.
		string toolTipStg = _materialsList.instance._getToolTipData(ItemName);
		return string.Format("{0}{1}{2}", statStg, "\n", toolTipStg);
	}

}
