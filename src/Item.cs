/*
 * Base of every item kind: the seven values an item is made of, an empty Use and the tooltip head
 * (name coloured by quality, then the description) that the subclasses add their lines to. Items
 * are read from the item database by XmlSerializer, so the subclasses it holds are declared here.
 */
using System.Xml.Serialization;
using UnityEngine;

[XmlInclude(typeof(Equipment))]
[XmlInclude(typeof(Tool))]
[XmlInclude(typeof(GeneralTool))]
[XmlInclude(typeof(ToolParts))]
[XmlInclude(typeof(GeneralToolParts))]
[XmlInclude(typeof(Pet))]
[XmlInclude(typeof(Resource))]
[XmlInclude(typeof(Other))]
public class Item {

	public Item() {}

	public Item(string itemName, string description, ItemType itemType, Quality quality, string spriteNeutral, string spriteHighlighted, int maxSize) {
		ItemName = itemName;
		Description = description;
		ItemType = itemType;
		Quality = quality;
		SpriteNeutral = spriteNeutral;
		SpriteHighlighted = spriteHighlighted;
		MaxSize = maxSize;
	}

	public string ItemName { get; set; }
	public string Description { get; set; }
	public ItemType ItemType { get; set; }
	public Quality Quality { get; set; }
	// Resources paths of the item's sprites, e.g. "Items/Flint".
	public string SpriteNeutral { get; set; }
	public string SpriteHighlighted { get; set; }
	// How many of the item one slot holds.
	public int MaxSize { get; set; }

	public virtual void Use(Slot slot, ItemScript item) {
	}

	/// <summary>
	/// The name in the quality's colour and a larger size, then the description in italics, e.g.
	/// "<color=white><size=60>Flint</size></color>\n<i>A hard stone for knapping.</i>".
	/// </summary>
	public virtual string GetTooltip() {
		string color = string.Empty;

		switch (Quality) {
		case Quality.COMMON:
			color = "white";
			break;
		case Quality.UNCOMMON:
			color = "lime";
			break;
		case Quality.RARE:
			color = "orange";
			break;
		}

		return string.Format("<color={0}><size=60>{1}</size></color>\n<i>{2}</i>", color, ItemName, Description);
	}
}
