/*
 * How good an item is; Item.GetTooltip colours the name by it.
 */
public enum Quality {
	COMMON,
	UNCOMMON,
	RARE
}
