/*
 * Plain Item that is used up on use, with a tooltip built from resource data looked up by item
 * name.
 */
using UnityEngine;

public class Resource : Item {

    public Resource(string itemName, string description, ItemType itemType, Quality quality, string spriteNeutral, string spriteHighlight, int maxSize)
        : base(itemName, description, itemType, quality, spriteNeutral, spriteHighlight, maxSize) {
	}

	public Resource()
    {
    }

    public override void Use(Slot slot, ItemScript item)
    {
		// Removes the item from its slot through Slot.RemoveItem.
		slot.RemoveItem();
    }

	public override string GetTooltip() {
		string toolTipStg = string.Empty;

		string statStg = base.GetTooltip();
		// Base text, then a newline, then the looked-up resource text.
		toolTipStg = _materialsList.instance._getRescourceData(ItemName);
		return string.Format("{0}{1}{2}", statStg, "\n", toolTipStg);
	}
}
