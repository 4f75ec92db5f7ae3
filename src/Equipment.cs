/*
 * Describes an equippable item by a fixed set of combat and gathering numbers and turns them into
 * tooltip text. Tool, GeneralTool, Projectile and the part classes build on it by passing the same
 * long argument list straight through. Most of them call this GetTooltip before adding their own
 * lines.
 */
using UnityEngine;

public class Equipment : Item {

	public Equipment() {}

	/// <summary>
	/// Parameters map one to one onto properties in the same order. With so many ints in a row,
	/// swapping two arguments still compiles and puts a value into the wrong stat.
	/// </summary>
	public Equipment(string itemName, string description, ItemType itemType, Quality quality, string spriteNeutral, string spriteHighlighted, int maxSize,
	                 float range, int strength, int quickness, int vitality, int toughness, int reflexes, int rage, int expertise, int attack, int defense, int attackspeed,
	                 int hitpoints, int evasion, int accuracy, int critRate, int critDmg, int movement, int forestry, int fishing, int mining, int skinning, int forestryspeed,
	                 int fishingspeed, int miningspeed, int skinningspeed) : base(itemName, description, itemType, quality, spriteNeutral, spriteHighlighted, maxSize) {
		Range = range;
		Strength = strength;
		Quickness = quickness;
		Vitality = vitality;
		Toughness = toughness;
		Reflexes = reflexes;
		Rage = rage;
		Expertise = expertise;
		Attack = attack;
		Defense = defense;
		AttackSpeed = attackspeed;
		HitPoints = hitpoints;
		Evasion = evasion;
		Accuracy = accuracy;
		CritRate = critRate;
		CritDmg = critDmg;
		Movement = movement;
		Forestry = forestry;
		Fishing = fishing;
		Mining = mining;
		Skinning = skinning;
		ForestrySpeed = forestryspeed;
		FishingSpeed = fishingspeed;
		MiningSpeed = miningspeed;
		SkinningSpeed = skinningspeed;
	}

	/// <summary>
	/// Forestry through SkinningSpeed are stored but never shown by GetTooltip.
	/// </summary>
	public float Range {get;set;}
	public int Strength { get; set; }
	public int Quickness { get; set; }
	public int Vitality { get; set; }
	public int Toughness { get; set; }
	public int Reflexes { get; set; }
	public int Rage { get; set; }
	public int Expertise { get; set; }
	public int Attack { get; set; }
	public int Defense { get; set; }
	public int AttackSpeed { get; set; }
	public int HitPoints { get; set; }
	public int Evasion { get; set; }
	public int Accuracy { get; set; }
	public int CritRate { get; set; }
	public int CritDmg { get; set; }
	public int Movement { get; set; }
	public int Forestry {get;set;}
	public int Fishing {get;set;}
	public int Mining {get;set;}
	public int Skinning {get;set;}
	public int ForestrySpeed {get;set;}
	public int FishingSpeed {get;set;}
	public int MiningSpeed {get;set;}
	public int SkinningSpeed {get;set;}

	/// <summary>
	/// Using equipment from a slot does nothing and leaves the item in place, unlike Resource and
	/// Other.
	/// </summary>
	public override void Use(Slot slot, ItemScript item) {
	}

	public override string GetTooltip() {
		string stats = string.Empty;
		// Only stats above zero get a line, so zero or negative values are hidden. Range alone has
		// no plus sign and can show a fraction, e.g. 1.5 gives "1.5 Range".
		if (Range > 0) {
			stats += "\n" + Range.ToString() + " Range";
		}
		if (Strength > 0) {
			stats += "\n+" + Strength.ToString() + " Strength";
		}
		if (Quickness > 0) {
			stats += "\n+" + Quickness.ToString() + " Quickness";
		}
		if (Vitality > 0) {
			stats += "\n+" + Vitality.ToString() + " Vitality";
		}
		if (Toughness > 0) {
			stats += "\n+" + Toughness.ToString() + " Toughness";
		}
		if (Reflexes > 0) {
			stats += "\n+" + Reflexes.ToString() + " Reflexes";
		}
		if (Rage > 0) {
			stats += "\n+" + Rage.ToString() + " Rage";
		}
		if (Expertise > 0) {
			stats += "\n+" + Expertise.ToString() + " Expertise";
		}
		if (Attack > 0) {
			stats += "\n+" + Attack.ToString() + " Attack";
		}
		if (Defense > 0) {
			stats += "\n+" + Defense.ToString() + " Defense";
		}
		if (AttackSpeed > 0) {
			stats += "\n+" + AttackSpeed.ToString() + " AttackSpeed";
		}
		if (HitPoints > 0) {
			stats += "\n+" + HitPoints.ToString() + " HitPoints";
		}
		if (Evasion > 0) {
			stats += "\n+" + Evasion.ToString() + " Evasion";
		}
		if (Accuracy > 0) {
			stats += "\n+" + Accuracy.ToString() + " Accuracy";
		}
		if (CritRate > 0) {
			stats += "\n+" + CritRate.ToString() + " CritRate";
		}
		if (CritDmg > 0) {
			stats += "\n+" + CritDmg.ToString() + " CritDmg";
		}
		if (Movement > 0) {
			stats += "\n+" + Movement.ToString() + " Movement";
		}

		// Material text is looked up by item name and always added after a newline, even when it
		// is empty.
		string toolTipStg = _materialsList.instance._getEquipmentTipData(ItemName);
		stats += "\n" + toolTipStg;

		string statStg = base.GetTooltip();
		// Base tooltip first, then every stat line inside a size-50 rich-text tag, e.g. Strength 3
		// and Attack 5 give "<size=50>\n+3 Strength\n+5 Attack\n…</size>".
		return string.Format("{0}<size=50>{1}</size>", statStg, stats);
	}
}
