/*
 * Equipment subtype that only reshapes the tooltip; both constructors forward every argument
 * unchanged, and Equipment's empty Use applies because there is no override.
 */
using UnityEngine;

public class GeneralToolParts : Equipment {
	public GeneralToolParts () {

	}

	public GeneralToolParts(string itemName, string description, ItemType itemType, Quality quality, string spriteNeutral, string spriteHighlighted, int maxSize,
	                        float range, int strength, int quickness, int vitality, int toughness, int reflexes, int rage, int expertise, int attack, int defense, int attackspeed,
	                        int hitpoints, int evasion, int accuracy, int critrate, int critdmg, int movement, int forestry, int fishing, int mining, int skinning, int forestryspeed,
	                        int fishingspeed, int miningspeed, int skinningspeed) : base(itemName, description, itemType, quality, spriteNeutral, spriteHighlighted, maxSize,
	                                                                                     range, strength, quickness, vitality, toughness, reflexes, rage, expertise, attack, defense, attackspeed,
	                                                                                     hitpoints, evasion, accuracy, critrate, critdmg, movement, forestry, fishing, mining, skinning, forestryspeed,
	                                                                                     fishingspeed, miningspeed, skinningspeed) {

	}

	/// <summary>
	/// The appended text is always empty, so this adds only a newline after the Equipment tooltip.
	/// </summary>
	public override string GetTooltip() {
		string statStg = base.GetTooltip();
		string toolTipStg = string.Empty;
		// The result always ends with a line break placed after the closing size tag.
		return string.Format("{0}{1}{2}", statStg, "\n", toolTipStg);
	}
}
