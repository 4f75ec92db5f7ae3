/*
 * Sorts items into twelve category lists, each a List<Item>, so any Item subclass fits in any list
 * and nothing here checks that the category matches.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemContainer {
	/// <summary>
	/// Every list starts empty rather than null, so callers can Add without a check unless a setter
	/// later assigns null.
	/// </summary>
	private List<Item> weapons = new List<Item>();
	private List<Item> pets = new List<Item>();
	private List<Item> tools = new List<Item>();
	private List<Item> generalTools = new List<Item>();
	private List<Item> equipment = new List<Item>();
	private List<Item> consumables = new List<Item>();
	private List<Item> resources = new List<Item>();
	private List<Item> weaponparts = new List<Item>();
	private List<Item> generaltoolparts = new List<Item>();
	private List<Item> toolparts = new List<Item>();
	private List<Item> projectiles = new List<Item>();
	private List<Item> others = new List<Item>();

	/// <summary>
	/// Getters hand out the live list, not a copy, so changes made through them change the
	/// container; setters replace the whole list with the one given.
	/// </summary>
	public List<Item> Weapons {
		set { weapons = value; }
		get { return weapons; }
	}
	
	public List<Item> Pets {
		set { pets = value; }
		get { return pets; }
	}
	
	public List<Item> Tools {
		set { tools = value; }
		get { return tools; }
	}
	
	public List<Item> GeneralTools {
		set { generalTools = value; }
		get { return generalTools; }
	}
	
	public List<Item> Equipment {
		set { equipment = value; }
		get { return equipment; }
	}
	
	public List<Item> Consumables {
		set { consumables = value; }
		get { return consumables; }
	}
	
	public List<Item> Resources {
		set { resources = value; }
		get { return resources; }
	}
	
	public List<Item> WeaponParts {
		set { weaponparts = value; }
		get { return weaponparts; }
	}
	
	public List<Item> GeneralToolParts {
		set { generaltoolparts = value; }
		get { return generaltoolparts; }
	}
	
	public List<Item> ToolParts {
		set { toolparts = value; }
		get { return toolparts; }
	}
	
	public List<Item> Projectiles {
		set { projectiles = value; }
		get { return projectiles; }
	}
	
	public List<Item> Others {
		set { others = value; }
		get { return others; }
	}
};
