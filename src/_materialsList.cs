/*
 * Holds the Inspector-filled tables of resources, equipment, hides, rocks, woods, foods and
 * knapped products, and answers stat and tooltip queries about an item from its display name
 * alone. Every lookup tests the item name with Contains against each table's name field and takes
 * the first entry that matches, so list order decides ties. Tool queries find a knapping product
 * in the name first, then add the matching rock entry and, for names with "Axe" or "Pick", the
 * matching wood entry. Tooltip methods return rich-text strings using Unity color tags. Awake
 * publishes the component through a static field, so callers should only use it after that has
 * run.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Random = UnityEngine.Random; 
using UnityEngine.UI;

public class _materialsList : MonoBehaviour {
	/// <summary>
	/// Set in Awake. If several copies exist, the last one to wake replaces the others, and reads
	/// made before any Awake see null.
	/// </summary>
	public static _materialsList instance;
	void Awake()
	{
		instance = this;
	}
	
	/// <summary>
	/// Multiplies a food's nutrition value for any food whose name lacks "Raw" in
	/// _getRescourceData.
	/// </summary>
	public float _cookedBonusCoef;
	public float _rocksCoefficient;
	public float _woodCoefficient;
	public float _rockFormsCoefficient;
	public float _overallCoefficient;
	public float _knappExpCOEFF;
	/// <summary>
	/// Scales only the rock-derived part of damage in _getAttack, _getToolTipData and
	/// _getWeaponTipData.
	/// </summary>
	public float _rockdmgCoefficient;

	/// <summary>
	/// Serializable so Unity shows these entries in the Inspector and saves them with the
	/// component. The same holds for each nested data class below.
	/// </summary>
	[System.Serializable]
	public class _resourcesData
	{
		public string _resName;
		public string _resDes;

		public _resourcesData(string _resname, string _resdes)
		{
			_resName = _resname;
			_resDes = _resdes;
		}
	}
	
	public List<_resourcesData> _resourcesdata = new List<_resourcesData>();

	[System.Serializable]
	public class _equipmentData
	{
		public string _equipmentName;
		public string _equipmentDes;
		/// <summary>
		/// Multiplied by the matching hide's _defenseModifier in _getDefense and
		/// _getEquipmentTipData.
		/// </summary>
		public float _defenseNumber;

		public _equipmentData(string _equipmentname, string _equipmentdes, float _defensenumber)
		{
			_equipmentName = _equipmentname;
			_equipmentDes = _equipmentdes;
			_defenseNumber = _defensenumber;
		}
	}

	public List<_equipmentData> _equipmentdata = new List<_equipmentData>();

	[System.Serializable]
	public class _hideData
	{
		public string _hideName;
		public string _hideDes;
		public float _defenseModifier;
		
		public _hideData(string _hidename, string _hidedes, float _defensemodifier)
		{
			_hideName = _hidename;
			_hideDes = _hidedes;
			_defenseModifier = _defensemodifier;
		}
	}
	
	public List<_hideData> _hidedata = new List<_hideData>();

	[System.Serializable]
	public class _rockData
	{
		public string _rockName;
		public float _rockForestryBonus;
		public float _rockMiningBonus;
		public float _rockSkinningBonus;
		public float _rockForestrySpeedBonus;
		public float _rockMiningSpeedBonus;
		public float _rockSkinningSpeedBonus;
		public float _rockKnappChance;
		public float _rockKnappExpGain;
		public float _rockBoningBonus;
		public float _rockBoningSpeedBonus;
		public float _rockDmgFactor;
		public string _rockDes;
		/// <summary>
		/// Together with _rockDmgFactor this scales the product's damage into the rock damage part,
		/// for example 10 × 0.5 × 2 = 10 before _rockdmgCoefficient is applied.
		/// </summary>
		public float Coefficient;
		/// <summary>
		/// Returned unchanged by _getRescourceData when this rock's name appears in the queried
		/// name.
		/// </summary>
		public string _rockRes;
		public int _rockKnappLv;
		public int _knappCycles;

		public _rockData(string _rockname, float _rockforestrybonus, float _rockminingbonus, float _rockskinningbonus, float _rockforestryspeedbonus, float _rockminingspeedbonus, float _rockskinningspeedbonus, float _rockknappchance, float _rockknappexpgain, float _rockboningbonus, float _rockboningspeedbonus, float _rockdmgfactor, string _rockdes, float coefficient, string _rockres, int _rockknapplv, int _knappcycles)
		{
			_rockName = _rockname;
			_rockForestryBonus = _rockforestrybonus;
			_rockMiningBonus = _rockminingbonus;
			_rockSkinningBonus = _rockskinningbonus;
			_rockForestrySpeedBonus = _rockforestryspeedbonus;
			_rockMiningSpeedBonus = _rockminingspeedbonus;
			_rockSkinningSpeedBonus = _rockskinningspeedbonus;
			_rockKnappChance = _rockknappchance;
			_rockKnappExpGain = _rockknappexpgain;
			_rockBoningBonus = _rockboningbonus;
			_rockBoningSpeedBonus = _rockboningspeedbonus;
			_rockDmgFactor = _rockdmgfactor;
			_rockDes = _rockdes;
			Coefficient = coefficient;
			_rockRes = _rockres;
			_rockKnappLv = _rockknapplv;
			_knappCycles = _knappcycles;
		}
	}
	
	public List<_rockData> _rockdata = new List<_rockData>();

	[System.Serializable]
	public class _woodData
	{
		public string _woodName;
		public float _woodForestryBonus;
		public float _woodMiningBonus;
		public float _woodSkinningBonus;
		public float _woodBoneworkingBonus;
		public float _woodForestrySpeedBonus;
		public float _woodMiningSpeedBonus;
		public float _woodSkinningSpeedBonus;
		public float _woodBoneworkingSpeedBonus;
		public float _woodKnappChance;
		public float _woodFishingBonus;
		public float _woodFishingBonusSpeed;
		public float _woodDmg;
		public string _woodDes;
		public int _woodFireRate;
		public int _woodFireExp;
		public int _woodCookRate;
		public int _woodFireDuration;
		public int _woodFireLvReq;

		public _woodData(string _woodname, float _woodforestrybonus, float _woodminingbonus, float _woodskinningbonus, float _woodboneworkingbonus, float _woodforestryspeedbonus, float _woodminingspeedbonus, float _woodskinningspeedbonus, float _woodboneworkingspeedbonus, float _woodknappchance, float _woodfishingbonus, float _woodfishingbonusspeed, float _wooddmg, string _wooddes, int _woodfirerate, int _woodfireexp, int _woodcookrate, int _woodfireduration, int _woodfirelvreq)
		{
			_woodName = _woodname;
			_woodForestryBonus = _woodforestrybonus;
			_woodMiningBonus = _woodminingbonus;
			_woodSkinningBonus = _woodskinningbonus;
			_woodBoneworkingBonus = _woodboneworkingbonus;
			_woodForestrySpeedBonus = _woodforestryspeedbonus;
			_woodMiningSpeedBonus = _woodminingspeedbonus;
			_woodSkinningSpeedBonus = _woodskinningspeedbonus;
			_woodBoneworkingSpeedBonus = _woodboneworkingspeedbonus;
			_woodKnappChance = _woodknappchance;
			_woodFishingBonus = _woodfishingbonus;
			_woodFishingBonusSpeed = _woodfishingbonusspeed;
			_woodDmg = _wooddmg;
			_woodDes = _wooddes;
			_woodFireRate = _woodfirerate;
			_woodFireExp = _woodfireexp;
			_woodCookRate = _woodcookrate;
			_woodFireDuration = _woodfireduration;
			_woodFireLvReq = _woodfirelvreq;
		}
	}

	public List<_woodData> _wooddata = new List<_woodData>();

	[System.Serializable]
	public class _foodData
	{
		public string _foodName;
		public string _foodType;
		public float _nutritionValue;
		public string _cookedDescription;
		public string _rawDescription;
		public float _cookingChance;
		public int _reqLvCook;
		public int _cookExp;
		public int _cookCycles;

		public _foodData(string _foodname, string _foodtype, float _nutritionvalue, string _cookeddescription, string _rawdescription, float _cookingchance, int _reqlvcook, int _cookexp, int _cookcycles)
		{
			_foodName = _foodname;
			_foodType = _foodtype;
			_nutritionValue = _nutritionvalue;
			_cookedDescription = _cookeddescription;
			_rawDescription = _rawdescription;
			_cookingChance = _cookingchance;
			_reqLvCook = _reqlvcook;
			_cookExp = _cookexp;
			_cookCycles = _cookcycles;
		}
	}

	public List<_foodData> _fooddata = new List<_foodData>();
	
	[System.Serializable]
	public class _knappingProduct
	{
		public string _productName;
		public float _rockForestryBonus;
		public float _rockMiningBonus;
		public float _rockSkinningBonus;
		public float _rockBoneworkingBonus;
		public float _rockForestrySpeedBonus;
		public float _rockMiningSpeedBonus;
		public float _rockSkinningSpeedBonus;
		public float _rockBoneworkingSpeedBonus;
		public float _KnappChance;
		public float _knappExpGain;
		public float _productDamage;
		public float _attackRange;
		public float _attackSpeed;
		/// <summary>
		/// May hold literal backslash-n pairs, which the tooltip builders turn into real newlines.
		/// </summary>
		public string _knappDes;
		public string _searchPath;
		public int _reqLvKnapp;
		
		public _knappingProduct(string _productname, float _rockforestrybonus, float _rockminingbonus, float _rockskinningbonus, float _rockboneworkingbonus, float _rockforestryspeedbonus, float _rockminingspeedbonus, float _rockskinningspeedbonus, float _rockboneworkingspeedbonus, float _knappchance, float _knappexpgain, float _productdamage, float _attackrange, float _attackspeed, string _knappdes, string _searchpath, int _reqlvknapp)
		{
			_productName = _productname;
			_rockForestryBonus = _rockforestrybonus;
			_rockMiningBonus = _rockminingbonus;
			_rockSkinningBonus = _rockskinningbonus;
			_rockBoneworkingBonus = _rockboneworkingbonus;
			_rockForestrySpeedBonus = _rockforestryspeedbonus;
			_rockMiningSpeedBonus = _rockminingspeedbonus;
			_rockSkinningSpeedBonus = _rockskinningspeedbonus;
			_rockBoneworkingSpeedBonus = _rockboneworkingspeedbonus;
			_KnappChance = _knappchance;
			_knappExpGain = _knappexpgain;
			_productDamage = _productdamage;
			_attackRange = _attackrange;
			_attackSpeed = _attackspeed;
			_knappDes = _knappdes;
			_searchPath = _searchpath;
			_reqLvKnapp = _reqlvknapp;
		}
		
	}
	
	public List<_knappingProduct> _knappingproduct = new List<_knappingProduct>();

	/// <summary>
	/// Adds the forestry bonus of the first matching product, the first matching rock and, only
	/// when the name contains "Axe", the first matching wood. For example, values of 2, 1 and 0.5
	/// give 3.5, or 3 without "Axe". Returns 0 when no product name matches, even if a rock or wood
	/// does. A null Name throws.
	/// </summary>
	public float _getForestryBonus(string Name)
	{
		float rockbonus = 0f;
		float woodbonus = 0f;
		float totalbonus = 0f;
		float equipmentbonus = 0f;
		for (int x = 0; x < _knappingproduct.Count; x++)
		{
			// The first product whose name is a substring wins, so a shorter product name listed
			// earlier shadows any longer one that contains it.
			if (Name.Contains(_knappingproduct[x]._productName))
			{
				rockbonus = _knappingproduct[x]._rockForestryBonus;
				for (int i = 0; i < _rockdata.Count; i++)
				{
					if (Name.Contains(_rockdata[i]._rockName))
					{
						// woodbonus receives the rock's forestry bonus here, and equipmentbonus
						// receives the wood's.
						woodbonus = _rockdata[i]._rockForestryBonus;
						break;
					}
				}
				if (Name.Contains("Axe"))
				{
					for (int j = 0; j < _wooddata.Count; j++)
					{
						if (Name.Contains(_wooddata[j]._woodName))
						{
							equipmentbonus = _wooddata[j]._woodForestryBonus;
							break;
						}
					}
				}
				totalbonus = rockbonus + woodbonus + equipmentbonus;
				return totalbonus;
			}
		}
		return 0;
	}
	
	/// <summary>
	/// Reads only the wood table, so no product needs to match. Returns the first matching wood's
	/// forestry speed, or 0.
	/// </summary>
	public float _getForestrySpeedBonus(string Name)
	{
		float frb = 0f;
		for (int x = 0; x < _wooddata.Count; x++)
		{
			if (Name.Contains(_wooddata[x]._woodName))
			{
				frb = _wooddata[x]._woodForestrySpeedBonus;
				break;
			}
		}
		return frb;
	}
	
	/// <summary>
	/// Same lookup as _getForestrySpeedBonus, but it returns the wood's mining speed value.
	/// </summary>
	public float _getMiningSpeedBonus(string Name)
	{
		float mrb = 0f;
		for (int x = 0; x < _wooddata.Count; x++)
		{
			if (Name.Contains(_wooddata[x]._woodName))
			{
				mrb = _wooddata[x]._woodMiningSpeedBonus;
				break;
			}
		}
		return mrb;
	}

	/// <summary>
	/// Same structure as _getForestryBonus, using the mining fields, with the wood bonus gated on
	/// "Pick" rather than "Axe".
	/// </summary>
	public float _getMiningBonus(string Name)
	{
		float rockbonus = 0f;
		float woodbonus = 0f;
		float totalbonus = 0f;
		float equipmentbonus = 0f;
		for (int x = 0; x < _knappingproduct.Count; x++)
		{
			if (Name.Contains(_knappingproduct[x]._productName))
			{
				rockbonus = _knappingproduct[x]._rockMiningBonus;
				for (int i = 0; i < _rockdata.Count; i++)
				{
					if (Name.Contains(_rockdata[i]._rockName))
					{
						woodbonus = _rockdata[i]._rockMiningBonus;
						break;
					}
				}
				if (Name.Contains("Pick"))
				{
					for (int j = 0; j < _wooddata.Count; j++)
					{
						if (Name.Contains(_wooddata[j]._woodName))
						{
							equipmentbonus = _wooddata[j]._woodMiningBonus;
							break;
						}
					}
				}
				totalbonus = rockbonus + woodbonus + equipmentbonus;
				return totalbonus;
			}
		}
		return 0;
	}

	/// <summary>
	/// Adds only the product and rock skinning bonuses. No wood entry is consulted.
	/// </summary>
	public float _getSkinningBonus(string Name)
	{
		float rockbonus = 0f;
		float woodbonus = 0f;
		float totalbonus = 0f;
		float equipmentbonus = 0f;
		for (int x = 0; x < _knappingproduct.Count; x++)
		{
			if (Name.Contains(_knappingproduct[x]._productName))
			{
				rockbonus = _knappingproduct[x]._rockSkinningBonus;
				for (int i = 0; i < _rockdata.Count; i++)
				{
					if (Name.Contains(_rockdata[i]._rockName))
					{
						woodbonus = _rockdata[i]._rockSkinningBonus;
						break;
					}
				}
				totalbonus = rockbonus + woodbonus;
				return totalbonus;
			}
		}
		return 0;
	}

	/// <summary>
	/// Adds the product's _rockBoneworkingBonus to the rock's _rockBoningBonus. It returns 0 when
	/// no product matches.
	/// </summary>
	public float _getBoneworkingBonus(string Name)
	{
		float rockbonus = 0f;
		float woodbonus = 0f;
		float totalbonus = 0f;
		float equipmentbonus = 0f;
		for (int x = 0; x < _knappingproduct.Count; x++)
		{
			if (Name.Contains(_knappingproduct[x]._productName))
			{
				rockbonus = _knappingproduct[x]._rockBoneworkingBonus;
				for (int i = 0; i < _rockdata.Count; i++)
				{
					if (Name.Contains(_rockdata[i]._rockName))
					{
						woodbonus = _rockdata[i]._rockBoningBonus;
						break;
					}
				}
				totalbonus = rockbonus + woodbonus;
				return totalbonus;
			}
		}
		return 0;
	}

	/// <summary>
	/// Returns the first matching wood's fishing bonus, or 0 when no wood name appears in Name.
	/// </summary>
	public float _getFishingBonus(string Name)
	{
		float wd = 0f;
		for (int x = 0; x < _wooddata.Count; x++)
		{
			if (Name.Contains(_wooddata[x]._woodName))
			{
				wd = _wooddata[x]._woodFishingBonus;
				return wd;
			}
		}
		return 0;
	}

	/// <summary>
	/// Returns the _woodDmg value of the first matching wood, or 0 when none matches.
	/// </summary>
	public float _getWoodAtkSpeedBonus(string Name)
	{
		float wd = 0f;
		for (int x = 0; x < _wooddata.Count; x++)
		{
			if (Name.Contains(_wooddata[x]._woodName))
			{
				wd = _wooddata[x]._woodDmg;
				return wd;
			}
		}
		return 0;
	}

	/// <summary>
	/// Damage is the product's base damage plus a rock part, which is productDamage ×
	/// _rockDmgFactor × Coefficient, scaled by _rockdmgCoefficient. If no rock matches, the result
	/// is the base damage alone. It returns 0 when no product matches.
	/// </summary>
	public float _getAttack(string Name)
	{
		float _prout = 0f;
		float woodbonus = 0f;
		float totalbonus = 0f;
		float equipmentbonus = 0f;
		for (int x = 0; x < _knappingproduct.Count; x++)
		{
			if (Name.Contains(_knappingproduct[x]._productName))
			{
				_prout = _knappingproduct[x]._productDamage;
				for (int i = 0; i < _rockdata.Count; i++)
				{
					if (Name.Contains(_rockdata[i]._rockName))
					{
						woodbonus = _knappingproduct[x]._productDamage * _rockdata[i]._rockDmgFactor * _rockdata[i].Coefficient;
						break;
					}
				}
				if (Name.Contains("Axe"))
				{
					for (int j = 0; j < _wooddata.Count; j++)
					{
						if (Name.Contains(_wooddata[j]._woodName))
						{
							break;
						}
					}
				}
				// Multiplication binds first, so only the rock part is scaled. For example, 10 +
				// 10 × 0.1 gives 11. equipmentbonus is never assigned and stays 0.
				totalbonus = _prout + woodbonus * _rockdmgCoefficient + equipmentbonus;
				return totalbonus;
			}
		}
		return 0;
	}

	/// <summary>
	/// Defense is the first matching hide's modifier times the first matching equipment's defense
	/// number, for example 1.5 × 4 = 6. A hide with no matching equipment gives 0, and so does no
	/// hide match.
	/// </summary>
	public float _getDefense(string Name)
	{
		float _prout = 0f;
		float woodbonus = 0f;
		float totalbonus = 0f;
		for (int i = 0; i < _hidedata.Count; i++)
		{
			if (Name.Contains(_hidedata[i]._hideName))
			{
				_prout = _hidedata[i]._defenseModifier;
				float he = 0f;
				for (int x = 0; x < _equipmentdata.Count; x++)
				{
					if (Name.Contains(_equipmentdata[x]._equipmentName))
					{
						he = _equipmentdata[x]._defenseNumber;
						break;
					}
				}
				woodbonus = he * _prout;
				return woodbonus;
			}
		}
		return 0;
	}

	/// <summary>
	/// Rocks are checked first and return their _rockRes text. Names containing "Rawhide" skip the
	/// food table and end in null. Foods whose name contains "Raw" show their raw nutrition and raw
	/// description. Other foods show nutrition × _cookedBonusCoef and the cooked description, for
	/// example 10 × 1.5 gives "Nutrition: 15".
	/// </summary>
	public string _getRescourceData(string Name)
	{
		string desToSend = string.Empty;
		for (int i = 0; i < _rockdata.Count; i++)
		{
			if (Name.Contains(_rockdata[i]._rockName))
			{
				return _rockdata[i]._rockRes;
			}
		}
		// This check must run before the food loop's "Raw" test, because "Rawhide" also contains
		// "Raw".
		if (Name.Contains("Rawhide"))
		{
			
		}
		else
		{
			for (int i = 0; i < _fooddata.Count; i++) 
			{
				if (Name.Contains(_fooddata[i]._foodName)) 
				{
					if (Name.Contains("Raw"))
					{
						desToSend += "Nutrition: " + _fooddata[i]._nutritionValue + "\n";
						desToSend += _fooddata[i]._rawDescription;
						return desToSend;
					}
					else
					{
						float value = _fooddata[i]._nutritionValue * _cookedBonusCoef;
						desToSend += "Nutrition: " + value + "\n";
						desToSend += _fooddata[i]._cookedDescription;
						// For these ingredient names the text built above is discarded, and an
						// empty string is returned in place of null.
						if (Name.Contains("Seeds") || Name.Contains("Flour") || Name.Contains("Dough"))
						{
							desToSend = string.Empty;
						}
						// Exact equality, unlike the substring tests used everywhere else, so any
						// longer name containing these words keeps its description.
						if (Name == "Wild Potato" || Name == "Wild Corn" || Name == "Wild Pumpkin")
						{
							desToSend = string.Empty;
						}
						if (Name == "Einkorn Wheat" || Name == "Barley")
						{
							desToSend = string.Empty;
						}
						return desToSend;
					}
				}
			}
		}
		// Reached when nothing matched or the name contained "Rawhide". Callers can tell this null
		// apart from the empty string given to suppressed foods.
		return null;
	}

	/// <summary>
	/// Builds a tool tooltip from the first matching product's description, the matching rock's
	/// description and, for "Axe" names, the matching wood's description. It then adds a damage
	/// line computed as in _getAttack, followed by forestry and mining lines that appear only when
	/// positive. Returns null when no product matches.
	/// </summary>
	public string _getToolTipData(string Name)
	{
		float dg = 0f;
		float rb = 0f;
		float mb = 0f;
		float sb = 0f;
		float frb = 0f;
		float mrb = 0f;
		float srb = 0f;
		float atr = 0f;
		float ats = 0f;
		float wfrb = 0f;
		float wmrb = 0f;
		
		string final = string.Empty;
		for (int i = 0; i < _knappingproduct.Count; i++)
		{
			if (Name.Contains(_knappingproduct[i]._productName))
			{
				// Turns the two-character sequence backslash-n stored in the data into a real line
				// break.
				string prod = _knappingproduct[i]._knappDes.Replace("\\n", "\n");
				final += prod;
				dg += _knappingproduct[i]._productDamage;
				rb += _knappingproduct[i]._rockForestryBonus;
				mb += _knappingproduct[i]._rockMiningBonus;
				atr += _knappingproduct[i]._attackRange;
				ats += _knappingproduct[i]._attackSpeed;
				
				for (int l = 0; l < _rockdata.Count; l++)
				{
					if (Name.Contains(_rockdata[l]._rockName))
					{
						// sb holds the unscaled rock damage part here. It is scaled by
						// _rockdmgCoefficient when the total is formed below.
						sb += _knappingproduct[i]._productDamage * _rockdata[l]._rockDmgFactor * _rockdata[l].Coefficient;
						rb += _rockdata[l]._rockForestryBonus;
						mb += _rockdata[l]._rockMiningBonus;
						final += "\n" + _rockdata[l]._rockDes;
						break;
					}
				}
				
				if (Name.Contains("Axe"))
				{
					for (int j = 0; j < _wooddata.Count; j++)
					{
						if (Name.Contains(_wooddata[j]._woodName))
						{
							srb = _wooddata[j]._woodForestrySpeedBonus;
							wmrb = _wooddata[j]._woodMiningSpeedBonus;
							final += "\n" + _wooddata[j]._woodDes;
							// Once an Axe's wood matches, mining and mining speed are zeroed, so
							// only forestry lines appear. srb carries the wood's forestry speed.
							mb = 0f;
							wmrb = 0f;
							break;
						}
					}
				}
				
				final += "\n<color=silver>--------------------------------</color>";
				// wfrb is never assigned and stays 0, so this matches _getAttack's result for the
				// same name.
				float totdmg = dg + sb * _rockdmgCoefficient + wfrb;
				final += "\n+" + totdmg.ToString() + " Damage";
				final += "\n<color=silver>--------------------------------</color>";

				// Zero or negative bonuses are left out of the tooltip, not shown as +0.
				if (rb > 0f)
				{
					final += "\n+" + rb.ToString() + " <color=olive>Forestry</color>";
				}
				
				if (srb > 0f)
				{
					final += "\n+" + srb.ToString() + " <color=olive>Forestry Speed</color>";
				}
				
				if (mb > 0f)
				{
					final += "\n+" + mb.ToString() + " <color=orange>Mining</color>";
				}
				
				if (wmrb > 0f)
				{
					final += "\n+" + wmrb.ToString() + " <color=orange>Mining Speed</color>";
				}

				final += "\n<color=silver>____________________</color>";
				return final;
			}
		}
		return null;
	}

	/// <summary>
	/// Builds a tooltip for non-weapon tools with no damage line. Mining and skinning come from the
	/// product plus the rock, and boneworking from the product's boneworking plus the rock's boning
	/// bonus. Name keywords then decide which lines survive. rb and frb are never assigned here, so
	/// the forestry lines stay hidden.
	/// </summary>
	public string _getGenToolTipData(string Name)
	{
		float dg = 0f;
		float rb = 0f;
		float mb = 0f;
		float sb = 0f;
		float frb = 0f;
		float srb = 0f;
		float kb = 0f;
		float brb = 0f;
		float mrb = 0f;
		float atr = 0f;
		float ats = 0f;
		float wfrb = 0f;
		float wmrb = 0f;
		float wkb = 0f;
		float wbrb = 0f;
		
		string final = string.Empty;
		for (int i = 0; i < _knappingproduct.Count; i++)
		{
			if (Name.Contains(_knappingproduct[i]._productName))
			{
				string prod = _knappingproduct[i]._knappDes.Replace("\\n", "\n");
				final += prod;
				mb = _knappingproduct[i]._rockMiningBonus;
				sb = _knappingproduct[i]._rockSkinningBonus;
				wbrb = _knappingproduct[i]._rockBoneworkingBonus;
				
				for (int l = 0; l < _rockdata.Count; l++)
				{
					if (Name.Contains(_rockdata[l]._rockName))
					{
						mb += _rockdata[l]._rockMiningBonus;
						sb += _rockdata[l]._rockSkinningBonus;
						final += "\n" + _rockdata[l]._rockDes;
						// wmrb holds the rock's boning bonus, which is used only in the Burin
						// branch below.
						wmrb = _rockdata[l]._rockBoningBonus;
						break;
					}
				}

				// A matching wood on a "Pick" name supplies mining speed and zeroes skinning.
				if (Name.Contains("Pick"))
				{
					for (int j = 0; j < _wooddata.Count; j++)
					{
						if (Name.Contains(_wooddata[j]._woodName))
						{
							mrb = _wooddata[j]._woodMiningSpeedBonus;
							final += "\n" + _wooddata[j]._woodDes;
							sb = 0f;
							srb = 0f;
							break;
						}
					}
				}
				
				if (Name.Contains("Scraper"))
				{
					mb = 0f;
				}
				
				// Reset unconditionally, so the Boneworking line can appear only for Burin names.
				// For example, product 2 plus rock 1 shows "+3 Boneworking" with mining and
				// skinning hidden.
				srb = 0f;
				if (Name.Contains("Burin"))
				{
					mb = 0f;
					sb = 0f;
					srb = wbrb + wmrb;
				}

				final += "\n<color=silver>--------------------------------</color>";

				if (rb > 0f)
				{
					final += "\n+" + rb.ToString() + " <color=olive>Forestry</color>";
				}
				
				if (frb > 0f)
				{
					final += "\n+" + frb.ToString() + " <color=olive>Forestry Speed</color>";
				}
				
				if (mb > 0f)
				{
					final += "\n+" + mb.ToString() + " <color=orange>Mining</color>";
				}
				
				if (mrb > 0f)
				{
					final += "\n+" + mrb.ToString() + " <color=orange>Mining Speed</color>";
				}

				if (sb > 0f)
				{
					final += "\n+" + sb.ToString() + " <color=brown>Skinning</color>";
				}
				
				if (srb > 0f)
				{
					final += "\n+" + srb.ToString() + " <color=silver>Boneworking</color>";
				}
				
				final += "\n<color=silver>____________________</color>";
				return final;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Shows the product description, the matching rock description and the first matching wood
	/// description with no "Axe" gate, plus one damage line using _getAttack's formula. No bonus
	/// lines are added.
	/// </summary>
	public string _getWeaponTipData(string Name)
	{
		float dg = 0f;
		float rb = 0f;
		float mb = 0f;
		float sb = 0f;
		float frb = 0f;
		float mrb = 0f;
		float atr = 0f;
		float ats = 0f;
		float wfrb = 0f;
		float wmrb = 0f;
		
		string final = string.Empty;
		for (int i = 0; i < _knappingproduct.Count; i++)
		{
			if (Name.Contains(_knappingproduct[i]._productName))
			{
				string prod = _knappingproduct[i]._knappDes.Replace("\\n", "\n");
				final += prod;
				dg = _knappingproduct[i]._productDamage;
				atr = _knappingproduct[i]._attackRange;
				ats = _knappingproduct[i]._attackSpeed;
				
				for (int l = 0; l < _rockdata.Count; l++)
				{
					if (Name.Contains(_rockdata[l]._rockName))
					{
						sb = _knappingproduct[i]._productDamage * _rockdata[l]._rockDmgFactor * _rockdata[l].Coefficient;
						final += "\n" + _rockdata[l]._rockDes;
						break;
					}
				}
				
				for (int j = 0; j < _wooddata.Count; j++)
				{
					if (Name.Contains(_wooddata[j]._woodName))
					{	
						final += "\n" + _wooddata[j]._woodDes;
						break;
					}
				}
				
				final += "\n<color=silver>--------------------------------</color>";
				float totdmg = dg + sb * _rockdmgCoefficient + wfrb;
				final += "\n+" + totdmg.ToString() + " Damage";
				final += "\n<color=silver>--------------------------------</color>";
				
				final += "\n<color=silver>____________________</color>";
				return final;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Shows the first matching hide's description and a defense line equal to hide modifier ×
	/// equipment defense number, as in _getDefense. Missing equipment shows "+0 Defense". Returns
	/// null when no hide matches.
	/// </summary>
	public string _getEquipmentTipData(string Name)
	{
		float _p = 0f;
		float he = 0f;
		float wb = 0f;
		string final = string.Empty;
		for (int i = 0; i < _hidedata.Count; i++)
		{
			if (Name.Contains(_hidedata[i]._hideName))
			{
				string prod = _hidedata[i]._hideDes.Replace("\\n", "\n");
				final += prod;
				_p = _hidedata[i]._defenseModifier;
				for (int j = 0; j < _equipmentdata.Count; j++)
				{
					if (Name.Contains(_equipmentdata[j]._equipmentName))
					{
						he = _equipmentdata[j]._defenseNumber;
						break;
					}
				}
				wb = he * _p;
				final += "\n<color=silver>--------------------------------</color>";
				final += "\n+" + wb.ToString() + " Defense";
				final += "\n<color=silver>--------------------------------</color>";
				final += "\n<color=silver>____________________</color>";
				return final;
			}
		}
		return null;
	}
}
