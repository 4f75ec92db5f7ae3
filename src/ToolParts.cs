/*
 * Equipment subtype built like GeneralToolParts: it forwards construction unchanged and keeps
 * Equipment's empty Use.
 */
using UnityEngine;

public class ToolParts : Equipment {
	public ToolParts () {
		
	}
	
	public ToolParts(string itemName, string description, ItemType itemType, Quality quality, string spriteNeutral, string spriteHighlighted, int maxSize,
	                   float range, int strength, int quickness, int vitality, int toughness, int reflexes, int rage, int expertise, int attack, int defense, int attackspeed,
	                   int hitpoints, int evasion, int accuracy, int critrate, int critdmg, int movement, int forestry, int fishing, int mining, int skinning, int forestryspeed,
	                   int fishingspeed, int miningspeed, int skinningspeed) : base(itemName, description, itemType, quality, spriteNeutral, spriteHighlighted, maxSize,
	                 range, strength, quickness, vitality, toughness, reflexes, rage, expertise, attack, defense, attackspeed,
	                 hitpoints, evasion, accuracy, critrate, critdmg, movement, forestry, fishing, mining, skinning, forestryspeed,
	                 fishingspeed, miningspeed, skinningspeed) {
		
	}
	
	/// <summary>
	/// Appends only a newline because the extra text is empty, so the result is the Equipment
	/// tooltip plus a trailing line break.
	/// </summary>
	public override string GetTooltip() {
		string statStg = base.GetTooltip();
		string toolTipStg = string.Empty;
		return string.Format("{0}{1}{2}", statStg, "\n", toolTipStg);
	}
}
