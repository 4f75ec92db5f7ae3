/*
 * The kind of an item. Slot.canContain uses the same values to say what a slot takes: GENERIC
 * takes anything, the rest only items of that type (SwapItems narrows TOOL and GENERALTOOL to the
 * forestry, mining and skinning slots by name). RESOURCE, CONSUMABLE and PART items go only into
 * GENERIC slots.
 */
public enum ItemType {
	GENERIC,
	MAINHAND,
	TOOL,
	GENERALTOOL,
	FORESTRYTOOL,
	MININGTOOL,
	SKINNINGTOOL,
	CHEST,
	LEGS,
	SHOES,
	PET,
	RESOURCE,
	CONSUMABLE,
	PART,
	OTHER
}
