/*
 * Consumable item kind carrying Health and Mana numbers, with a tooltip built from the same
 * resource lookup Resource uses.
 */
using UnityEngine;

public class Other : Item {

	public Other() {
	}

	public Other(string itemName, string description, ItemType itemType, Quality quality, string spriteNeutral, string spriteHighlighted, int maxSize, int health,
	             int mana) : base(itemName, description, itemType, quality, spriteNeutral, spriteHighlighted, maxSize) {
		Health = health;
		Mana = mana;
	}
	
	public int Health { get; set; }
	public int Mana { get; set; }
	
	public override void Use(Slot slot, ItemScript item) {
		// Use only removes the item from its slot; Health and Mana are neither applied nor shown.
		slot.RemoveItem();
	}
	public override string GetTooltip() {
		string toolTipStg = string.Empty;

		string stats = base.GetTooltip();
		toolTipStg = _materialsList.instance._getRescourceData(ItemName);
		// Base text, a newline, then resource data for the item name.
		return string.Format("{0}\n{1}", stats, toolTipStg);
	}
}
