/*
 * Equipment subtype whose tooltip adds a general-tool text block after the stat lines, while
 * construction passes every argument unchanged to Equipment.
 */
using UnityEngine;

public class GeneralTool : Equipment {
	public GeneralTool() {

	}

	public GeneralTool(string itemName, string description, ItemType itemType, Quality quality, string spriteNeutral, string spriteHighlighted, int maxSize,
	                   float range, int strength, int quickness, int vitality, int toughness, int reflexes, int rage, int expertise, int attack, int defense, int attackspeed,
	                   int hitpoints, int evasion, int accuracy, int critrate, int critdmg, int movement, int forestry, int fishing, int mining, int skinning, int forestryspeed,
	                   int fishingspeed, int miningspeed, int skinningspeed) : base(itemName, description, itemType, quality, spriteNeutral, spriteHighlighted, maxSize,
	                                                                                range, strength, quickness, vitality, toughness, reflexes, rage, expertise, attack, defense, attackspeed,
	                                                                                hitpoints, evasion, accuracy, critrate, critdmg, movement, forestry, fishing, mining, skinning, forestryspeed,
	                                                                                fishingspeed, miningspeed, skinningspeed) {

	}

	/// <summary>
	/// Does nothing, as in Equipment, so using the item leaves it in its slot.
	/// </summary>
	public override void Use (Slot slot, ItemScript item) {
	}


	public override string GetTooltip() {
		string statStg = base.GetTooltip();
		string toolTipStg = _materialsList.instance._getGenToolTipData(ItemName);
		// The extra text follows the closing size tag, so it renders at normal size rather than
		// the smaller stat size; the lookup is by item name through _getGenToolTipData.
		return string.Format("{0}{1}{2}", statStg, "\n", toolTipStg);
	}

}
