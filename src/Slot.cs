/*
 * Holds a stack of items in one UI slot and moves stacks between the inventory, storage and
 * equipment containers. AddItem, RemoveItem, UseItem and ClearSlot keep the parent container's
 * EmptySlots count in step as the slot fills or empties, and they refresh the count text and
 * sprite. SwapItems checks the target's allowed type and exchanges the two stacks. It carries any
 * _uniqueItem pet data along, then saves each container involved and refreshes equipment stats and
 * visuals. Awake must create the stack before any other member is used.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This class stores items
/// 
/// </summary>
public class Slot : MonoBehaviour
{

    /// <summary>
    /// The type of items a slot can contain
    /// </summary>
    public ItemType canContain;

    /// <summary>
    /// The different items in a slot
    /// </summary>
    private Stack<ItemScript> items;

    /// <summary>
    /// Assigning replaces the stack directly and leaves the count text, sprite and the parent's
    /// EmptySlots unchanged. AddItems is the path that also refreshes the display.
    /// </summary>
    public Stack<ItemScript> Items
    {
        get
        {
            return items;
        }

        set
        {
            items = value;
        }
    }

    /// <summary>
    /// Is the slot empty
    /// </summary>
    public bool IsEmpty
    {
        get
        {
            return items.Count <= 0;
        }
    }



    private void Awake()
    {
        // The stack is created in Awake, which Unity runs before any Start, so other components
        // that add items during their Start find a stack ready.
        items = new Stack<ItemScript>();
    }

    /// <summary>
    /// Checks if the slot is clickable or not
    /// </summary>
    private bool clickAble = true;

    public bool ClickAble
    {
        get
        {
            return clickAble;
        }

        set
        {
            clickAble = value;
        }
    }

    public Text stackTxt;
    public Sprite slotEmpty;

    /// <summary>
    /// Checks if the slot has space for an extra item
    /// </summary>
    public bool IsAvailable
    {
        get
        {
            // This reads the top item, so the slot must not be empty. With MaxSize 5, four items
            // give true and five give false.
            return CurrentItem.Item.MaxSize > items.Count;
        }
    }

    public ItemScript CurrentItem {

        get
        {
            // Stack.Peek throws InvalidOperationException on an empty stack, so check IsEmpty
            // before reading this.
            return items.Peek();
        }
    }

    /// <summary>
    /// Get a reference to the canvasGroup on startup
    /// </summary>

    private CanvasGroup canvasGroup;
    private void Start()
    {
        if (transform.parent != null)
        {
            Transform root = transform.parent;

            // Walks up the parent chain and keeps the first CanvasGroup found, stopping at the top
            // of the hierarchy.
            while (canvasGroup == null && root != null)
            {
                canvasGroup = root.GetComponent<CanvasGroup>();
                root = root.parent;
            }
        }      
    }
    /// <summary>
    /// Add item to slot
    /// </summary>
    public void AddItem(ItemScript item)
    {
        // Only the first item into an empty slot takes a slot from the parent's free count. The
        // parent is either the storage container or an object carrying an Inventory.
        if (IsEmpty)
        {

            if (transform.parent == _storageScript.Instance.transform)
            {
                transform.parent.GetComponent<_storageScript>().EmptySlots--;
            }
            else
            {
                transform.parent.GetComponent<Inventory>().EmptySlots--;
            }
            
        }
            
        items.Push(item);

        // The count text shows only for stacks of two or more; pushing a third item onto two shows
        // 3.
        if (items.Count > 1)
        {
            stackTxt.text = items.Count.ToString();
        }

        ChangeSprite(item.spriteNeutral);
    }
    public void AddItems(Stack<ItemScript> items)
    {
        // Copies the given stack, so later pops on the argument do not touch this slot. EmptySlots
        // is not changed here; SwapItems adjusts it itself.
        this.items = new Stack<ItemScript>(items);
        this.stackTxt.text = items.Count > 1 ? items.Count.ToString() : string.Empty;
        ChangeSprite(CurrentItem.spriteNeutral);
    }

    private void ChangeSprite(Sprite neutral)
    {
        // The Image shows the sprite. A fresh SpriteState sets the pressed sprite to the same one
        // and leaves the button's other state sprites unset.
        GetComponent<Image>().sprite = neutral;

        SpriteState st = new SpriteState();
        st.pressedSprite = neutral;
        GetComponent<Button>().spriteState = st;

    }

    public void UseItem()
    {
                
        // Nothing happens on an empty or non-clickable slot.
        if (!IsEmpty && clickAble)
        {
            

           items.Peek().Use(this);
		   
		    // The count text is refreshed after Use. If the stack then holds no items, the slot
		    // shows the empty sprite and returns a free slot to its Inventory.
		    stackTxt.text = items.Count > 1 ? items.Count.ToString() : string.Empty;




if (IsEmpty)
            {

                ChangeSprite(slotEmpty);
                transform.parent.GetComponent<Inventory>().EmptySlots++;

            }
        }
    }

    public void ClearSlot()
    {

        // Any _uniqueItem (pet card data) on this slot is destroyed before the stack is emptied.
        if(GetComponent<_uniqueItem>() != null)
        {
            Destroy(GetComponent<_uniqueItem>());

        }


       

        items.Clear();
        ChangeSprite(slotEmpty);

        if (stackTxt != null)
        {

            stackTxt.text = string.Empty;
        }

        // Equipment slots are not counted. Every other parent here is expected to carry an
        // Inventory component.
        if (transform.parent != null && transform.parent != _equipmentScript.Instance.transform)
        {
            transform.parent.GetComponent<Inventory>().EmptySlots++;
        }

    }

    /// <summary>
    /// Remove a specific amount of items
    /// </summary>
    public Stack<ItemScript> RemoveItems(int amount)
    {
        Stack<ItemScript> tmp = new Stack<ItemScript>();

        // Pops from the top, so amount must not exceed the item count or Pop throws. The returned
        // stack holds the removed items in reverse order.
        for (int i = 0; i < amount; i++)
        {
                tmp.Push(items.Pop());
        }

        stackTxt.text = items.Count > 1 ? items.Count.ToString() : string.Empty;

        return tmp;
    }

    /// <summary>
    /// Remove item from slot
    /// </summary>
    public ItemScript RemoveItem()
    {
        if (!this.IsEmpty)
        {
            ItemScript tmp = items.Pop();
            stackTxt.text = items.Count > 1 ? items.Count.ToString() : string.Empty;

            // Removing the last item goes through ClearSlot, which resets the sprite, the text and
            // the free count.
            if (IsEmpty)
            {
                this.ClearSlot();
            }

            return tmp;
        }

        // An empty slot yields null rather than throwing.
        return null;
    }

    /// <summary>
    /// Static function to swap items
    /// </summary>
    public static void SwapItems(Slot from, Slot to)
    {
        bool armour = false;
        bool weapon = false;
        // newType starts as the item's own type. Below, it may be narrowed to the target slot's
        // tool type, depending on the source item's name.
        ItemType newType = from.CurrentItem.Item.ItemType;


        if (to != null && from != null)
        {

            bool equipment = from.transform.parent == _equipmentScript.Instance.transform || to.transform.parent == _equipmentScript.Instance.transform;
            bool storage = from.transform.parent == _storageScript.Instance.transform || to.transform.parent == _storageScript.Instance.transform;
			bool _inv		   = from.transform.parent == Inventory_Script.Instance.transform || to.transform.parent == Inventory_Script.Instance.transform;


			// A TOOL dropped on a MAINHAND slot is always treated as MAINHAND.
			if(newType == ItemType.TOOL && to.canContain == ItemType.MAINHAND)
			{

			newType = ItemType.MAINHAND;

			
			}
			
			if(newType == ItemType.TOOL && to.canContain == ItemType.FORESTRYTOOL)
			{
				
				// Name substrings decide the narrowing: a TOOL whose name contains Axe, Hand or
				// Chopper fits a FORESTRYTOOL slot. A TOOL named Shovel keeps the TOOL type and
				// fits only a GENERIC target.
				if(from.CurrentItem.Item.ItemName.Contains("Axe") || from.CurrentItem.Item.ItemName.Contains("Hand") || from.CurrentItem.Item.ItemName.Contains("Chopper"))
				{
					newType = ItemType.FORESTRYTOOL;
				}
				
				
			}

			if(newType == ItemType.GENERALTOOL && to.canContain == ItemType.SKINNINGTOOL)
			{

				if(from.CurrentItem.Item.ItemName.Contains("Scraper"))
				{
					newType = ItemType.SKINNINGTOOL;
				}
				
			}

			// A name containing Pick, Hand or Chopper lets either a GENERALTOOL or a TOOL fit a
			// MININGTOOL slot.
			if(newType == ItemType.GENERALTOOL && to.canContain == ItemType.MININGTOOL)
			{
				
				if(from.CurrentItem.Item.ItemName.Contains("Pick") || from.CurrentItem.Item.ItemName.Contains("Hand") || from.CurrentItem.Item.ItemName.Contains("Chopper"))
				{
					newType = ItemType.MININGTOOL;
				}
				
			}


			if(newType == ItemType.TOOL && to.canContain == ItemType.MININGTOOL)
			{
				
				if(from.CurrentItem.Item.ItemName.Contains("Pick") || from.CurrentItem.Item.ItemName.Contains("Hand") || from.CurrentItem.Item.ItemName.Contains("Chopper"))
				{
					newType = ItemType.MININGTOOL;
				}
				
			}

            // The weapon and armour flags are set only when either slot sits in the equipment
            // container. They trigger the visual refresh after saving.
            if (to.transform.parent == _equipmentScript.Instance.transform || from.transform.parent == _equipmentScript.Instance.transform)
            {

                if (newType == ItemType.MAINHAND || newType == ItemType.TOOL)
                {
                    weapon = true;
                }

            }
            if (to.transform.parent == _equipmentScript.Instance.transform || from.transform.parent == _equipmentScript.Instance.transform)
            {

                if (newType == ItemType.CHEST || newType == ItemType.LEGS || newType == ItemType.SHOES)
                {

                    armour = true;

                }

            }

            // Items leave equipment only into an empty slot. Dropping onto an occupied slot
            // returns at once, with no save.
            if (from.transform.parent == _equipmentScript.Instance.transform && !to.IsEmpty)
            {

                return;

            }

			// The move is accepted when the target takes anything or when the possibly narrowed
			// type equals the target's allowed type.
			if (to.canContain == ItemType.GENERIC || newType == to.canContain)
            {



                // The target's items are copied before the target is overwritten, so the two
                // stacks can be exchanged.
                Stack<ItemScript> tmpFrom = new Stack<ItemScript>(to.Items);

                // Pet data is carried only when InventoryManager holds a pet object.
                if (InventoryManager.Instance._petScript != null)
                {
                    GameObject petTemp = InventoryManager.Instance._petScript;


                    if (from.transform.parent == _equipmentScript.Instance.transform && !to.IsEmpty)
                    {

                            return;
                        

                    }


                    // A _uniqueItem on a slot marks pet data. Two such slots are never exchanged;
                    // the method returns with nothing moved or saved.
                    if (to.GetComponent<_uniqueItem>() != null && from.GetComponent<_uniqueItem>() != null)
                    {
                        //Do nothing, we are trying to move uniqueitem to uniqueItem

                        return;

                    }
                    else if (to.GetComponent<_uniqueItem>() != null)
                    {

                        		
                            
                      

                        // Only the target holds pet data, and its stack goes back to the source.
                        // The fields are copied onto a new component on the source, and the
                        // target's component is destroyed.
                        from.gameObject.AddComponent<_uniqueItem>();

                        from.GetComponent<_uniqueItem>()._cardName = to.GetComponent<_uniqueItem>()._cardName;
                        from.GetComponent<_uniqueItem>()._gameName = to.GetComponent<_uniqueItem>()._gameName;
                        from.GetComponent<_uniqueItem>()._exp = to.GetComponent<_uniqueItem>()._exp;
                        from.GetComponent<_uniqueItem>()._strength = to.GetComponent<_uniqueItem>()._strength;
                        from.GetComponent<_uniqueItem>()._quickness = to.GetComponent<_uniqueItem>()._quickness;
                        from.GetComponent<_uniqueItem>()._vitality = to.GetComponent<_uniqueItem>()._vitality;
                        from.GetComponent<_uniqueItem>()._toughness = to.GetComponent<_uniqueItem>()._toughness;
                        from.GetComponent<_uniqueItem>()._reflexes = to.GetComponent<_uniqueItem>()._reflexes;
                        from.GetComponent<_uniqueItem>()._rage = to.GetComponent<_uniqueItem>()._rage;
                        from.GetComponent<_uniqueItem>()._expertise = to.GetComponent<_uniqueItem>()._expertise;
                        from.GetComponent<_uniqueItem>()._currentHp = to.GetComponent<_uniqueItem>()._currentHp;
                        Destroy(to.gameObject.GetComponent<_uniqueItem>());



					

                    }
                    else if (from.GetComponent<_uniqueItem>() != null)
                    {
                        		
                    

                        // Only the source holds pet data. A component is added on the target and
                        // filled from the InventoryManager pet object's _uniqueItem, then the
                        // source's component is removed.
                        to.gameObject.AddComponent<_uniqueItem>();

                        			



                        to.GetComponent<_uniqueItem>()._cardName = petTemp.GetComponent<_uniqueItem>()._cardName;
                        to.GetComponent<_uniqueItem>()._gameName = petTemp.GetComponent<_uniqueItem>()._gameName;
                        to.GetComponent<_uniqueItem>()._exp = petTemp.GetComponent<_uniqueItem>()._exp;
                        to.GetComponent<_uniqueItem>()._strength = petTemp.GetComponent<_uniqueItem>()._strength;
                        to.GetComponent<_uniqueItem>()._quickness = petTemp.GetComponent<_uniqueItem>()._quickness;
                        to.GetComponent<_uniqueItem>()._vitality = petTemp.GetComponent<_uniqueItem>()._vitality;
                        to.GetComponent<_uniqueItem>()._toughness = petTemp.GetComponent<_uniqueItem>()._toughness;
                        to.GetComponent<_uniqueItem>()._reflexes = petTemp.GetComponent<_uniqueItem>()._reflexes;
                        to.GetComponent<_uniqueItem>()._rage = petTemp.GetComponent<_uniqueItem>()._rage;
                        to.GetComponent<_uniqueItem>()._expertise = petTemp.GetComponent<_uniqueItem>()._expertise;
                        to.GetComponent<_uniqueItem>()._currentHp = petTemp.GetComponent<_uniqueItem>()._currentHp;

                       



                        Destroy(from.gameObject.GetComponent<_uniqueItem>());



					

                    }



                }

                to.AddItems(from.Items);




                // If the target was empty, its parent loses a free slot and ClearSlot returns one
                // to the source's parent, so the total stays the same. Otherwise the source
                // receives the target's former items, which completes the exchange.
                if (tmpFrom.Count == 0)
                {
                    to.transform.parent.GetComponent<Inventory>().EmptySlots -= 1;
                    from.ClearSlot();
                }
                else
                {
                    from.AddItems(tmpFrom);
                }

            }
		// This runs when the card has left a PET source slot. The player's pet is recalled and
		// its reference cleared.
		if (from.canContain == ItemType.PET && from.IsEmpty)
		{

			Player.instance._recallPet();
			Player.instance._pet = null;
			

		}


		// Each container touched by either slot is saved, and equipment also recomputes its stats
		// before the weapon and armour visuals are refreshed.
		if(_inv)
		{

			Inventory_Script.Instance.SaveInventory();

			
		}

		
            if (storage)
            {

                _storageScript.Instance.SaveInventory();


            }

            if (equipment)
            {
                _equipmentScript.Instance.SaveInventory();
                _equipmentScript.Instance.CalcStats();
            }

            if (weapon)
            {
                _equipmentScript.Instance._setCorrectWeapon();

            }
            if (armour)
            {
                _equipmentScript.Instance._setCorrectArmour();

            }
			
			// Equipment and inventory are saved again on every path that reaches this point.
			_equipmentScript.Instance.SaveInventory();
			Inventory_Script.Instance.SaveInventory();
        }

    }

}
