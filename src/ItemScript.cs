/*
 * Component that carries one Item in slots and on dropped pickups. Setting Item also loads its
 * sprite at once, because the callers read spriteNeutral on the next line and then destroy the
 * holder object.
 */
using UnityEngine;

public class ItemScript : MonoBehaviour {

	public Sprite spriteNeutral;

	private Item item;

	public Item Item {
		get { return item; }
		set {
			item = value;
			spriteNeutral = Resources.Load<Sprite>(item.SpriteNeutral);
		}
	}

	public void Use(Slot slot) {
		item.Use(slot, this);
	}

	public string GetTooltip() {
		return item.GetTooltip();
	}
}
