/*
 * Item kind with no use action, whose tooltip adds text from the same lookup Tool uses.
 */
using UnityEngine;

public class Pet : Item {

	public Pet() {}

	public Pet(string itemName, string description,
	           ItemType itemType, Quality quality, string spriteNeutral,
	           string spriteHighlighted, int maxSize, int hp, int exp, string name)
		: base(itemName, description, itemType, quality, spriteNeutral, spriteHighlighted, maxSize) {
	}

	public override void Use (Slot slot, ItemScript item) {
	}

	/// <summary>
	/// Tooltip is the base Item text, a newline, then _getToolTipData for the item name.
	/// </summary>
	public override string GetTooltip() {
		string statStg = base.GetTooltip();
		string toolTipStg = _materialsList.instance._getToolTipData(ItemName);
		return string.Format("{0}{1}{2}", statStg, "\n", toolTipStg);
	}

}
