/*
 * The knapping library: the same panels as the hunting library, each tinted by the level of its
 * category (knapping, 6, in the scene).
 */
public class OpenKnappingScript : _openHuntingScript
{
}
