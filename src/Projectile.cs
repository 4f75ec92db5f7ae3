/*
 * Equipment subtype with no behaviour of its own: it keeps Equipment's tooltip, which lists only
 * positive stats in small text plus material data, and Equipment's empty Use.
 */
using UnityEngine;

public class Projectile : Equipment {

	public Projectile() {
		
	}
	
	/// <summary>
	/// Arguments reach Equipment in the same order. That order must be kept, because most
	/// parameters are ints and a mix-up would still compile.
	/// </summary>
	public Projectile(string itemName, string description, ItemType itemType, Quality quality, string spriteNeutral, string spriteHighlighted, int maxSize,
	                    float range, int strength, int quickness, int vitality, int toughness, int reflexes, int rage, int expertise, int attack, int defense, int attackspeed,
	                    int hitpoints, int evasion, int accuracy, int critrate, int critdmg, int movement, int forestry, int fishing, int mining, int skinning, int forestryspeed,
	                    int fishingspeed, int miningspeed, int skinningspeed) : base(itemName, description, itemType, quality, spriteNeutral, spriteHighlighted, maxSize,
	                                                                                 range, strength, quickness, vitality, toughness, reflexes, rage, expertise, attack, defense, attackspeed,
	                                                                                 hitpoints, evasion, accuracy, critrate, critdmg, movement, forestry, fishing, mining, skinning, forestryspeed,
	                                                                                 fishingspeed, miningspeed, skinningspeed) {
		
	}
}
