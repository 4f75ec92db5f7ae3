using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

public class Inventory : MonoBehaviour
{
    /// <summary>
    /// Shared by every Inventory instance, and each instance's Start looks up the object tagged
    /// Player again. Both floor-drop paths spawn pickups around its position.
    /// </summary>
    protected static GameObject playerRef;
    public bool isInList;
    public float startTime;
    /// <summary>
    /// Seconds a slot must stay pressed before HoldSlot opens the split dialog, measured against
    /// Time.time. With 5, a press at 10.0 s fires on the first frame at or after 15.0 s.
    /// </summary>
    public float holdTime = 5;

    bool isOpen;
    public bool ja, ne, se;
    public float mouseDownStart;
    /// <summary>
    /// PointerDown clears it and HoldSlot sets it when the split dialog opens, so it records
    /// whether the last press reached holdTime on a filled slot.
    /// </summary>
    public bool hasFired;
    /// <summary>
    /// While true, FixedUpdate moves the hover icon to the mouse; each path here that hides the
    /// icon also clears it.
    /// </summary>
    public Boolean _usingHover;
    /// <summary>
    /// countWood, countStone and countEmpty fill these in that order. Each call resets its field to
    /// 0 before summing, so they hold the last tally, not a live value.
    /// </summary>
    public int w, s, k;
    //availability bools for some crafting

    protected List<GameObject> allSlots;

    /// <summary>
    /// Gates PlaceEmpty, PlaceEmptyUnique, _placeCard and the empty-slot fallback of AddItem: at 0
    /// they return false without scanning, even if some slot is empty. Within this class it is only
    /// read; it changes through the EmptySlots property.
    /// </summary>
    [SerializeField] int emptySlots;

    /// <summary>
    /// Added to the mouse's y in canvas-local units before the point is turned back into world
    /// space, so the hover icon sits that far above or below the cursor.
    /// </summary>
    public float hoverYOffset;

    /// <summary>
    /// Its alpha serves as the visibility test: Open toggles on alpha &gt; 0, and PointerEnter
    /// ignores a fully hidden panel. blocksRaycasts is switched with it so a hidden panel does not
    /// catch clicks.
    /// </summary>
    public CanvasGroup canvasGroup;
    /// <summary>
    /// Guard flags for the fades. A second fade in the same direction exits at once, and each fade
    /// clears the other flag and stops the other coroutine by name, so only one direction runs.
    /// </summary>
    bool fadingIn;
    bool fadingOut;
    /// <summary>
    /// Length in seconds of every fade, whatever the starting alpha. With 0.5 the rate is 2 per
    /// second, so a fade from alpha 0.4 down to 0 still takes 0.5 s.
    /// </summary>
    public float fadeTime;

    public bool MeantToUse;
    public bool StopFor;

    /// <summary>
    /// Static, so every Inventory panel shares this one flag. MoveItem and Inspector read false as
    /// a release outside all panels, which leads to a floor drop.
    /// </summary>
    public static Boolean mouseInside;

    #region Getter&Setter
    public bool IsOpen
    {
        get
        {
            return isOpen;
        }

        set
        {
            isOpen = value;
        }
    }

    public int EmptySlots
    {
        get
        {
            return emptySlots;
        }

        set
        {
            emptySlots = value;
        }
    }
    #endregion
    /// <summary>
    /// CreateLayout runs here before any slot click can touch allSlots. The MovingSlot lookup needs
    /// an active object named _movingSlot with a Slot in the scene; GameObject.Find returns null
    /// otherwise, and the GetComponent call then throws. Every Inventory's Start assigns that same
    /// shared slot.
    /// </summary>
    void Start()
    {
        StopFor = false;
        MeantToUse = true;
        // The panel starts closed and lets clicks through; Open switches raycasts on when it fades
        // in.
        canvasGroup.blocksRaycasts = false;
        ja = false; ne = false; se = false;
        w = 0; s = 0; k = 0;
        isOpen = false;
        playerRef = GameObject.FindGameObjectWithTag("Player");
        CreateLayout();
        InventoryManager.Instance.MovingSlot = GameObject.Find("_movingSlot").GetComponent<Slot>();
    }
    //hopefully slow down the move speed of the icon a little on the standing inventory.
    void FixedUpdate()
    {
        // Uses the same conversion as CreateHoverIcon. The mouse's screen point is mapped into the
        // canvas rectangle's local space with the canvas camera, shifted by hoverYOffset, then
        // turned back into a world position for the icon. It runs at the physics rate, not once
        // per rendered frame.
        if (_usingHover)
        {
            Vector2 position;

            RectTransformUtility.ScreenPointToLocalPointInRectangle((RectTransform)InventoryManager.Instance.canvas.transform, Input.mousePosition, InventoryManager.Instance.canvas.worldCamera, out position);

            position.Set(position.x, position.y + hoverYOffset);

            _hoverObject.instance._hoverPrefab.transform.position = InventoryManager.Instance.canvas.transform.TransformPoint(position);
        }



    }

    /// <summary>
    /// The base versions do nothing. MoveItem and Inspector call SaveInventory after floor drops,
    /// so an override that saves sees those changes.
    /// </summary>
    public virtual void SaveInventory()
    {
    }
    public virtual void LoadInventory()
    {

    }
    public void PointerExit()
    {
        // Leaving any panel clears the shared flag for all of them.
        mouseInside = false;
    }
    public void PointerEnter()
    {
        // A panel at alpha 0 never marks the mouse as inside, so hovering where an invisible panel
        // sits still counts as outside. A panel mid-fade with any alpha above 0 does count.
        if (canvasGroup.alpha > 0f)
        {
            mouseInside = true;
        }
    }
    //a slot's pointer down and up: a filled slot held for holdTime opens the split dialog for it
    public void PointerDown(GameObject slot)
    {
        // Records the press time that HoldSlot compares against each frame. The coroutine is
        // started by name because StopCoroutine with a string stops only coroutines started that
        // way, and PointerUp relies on this.
        mouseDownStart = Time.time;
        hasFired = false;
        StartCoroutine("HoldSlot", slot);
    }
    public void PointerUp()
    {
        // Releasing before holdTime ends the wait, so no dialog opens. Once the dialog has fired
        // there is nothing left to stop.
        StopCoroutine("HoldSlot");
    }
    IEnumerator HoldSlot(GameObject slot)
    {
        // Polls once per frame instead of waiting a fixed time, because PointerDown resets
        // mouseDownStart on every new press.
        while (Time.time - mouseDownStart < holdTime)
        {
            yield return null;
        }
        // A held empty slot does nothing. For a filled one, the dialog is reset to 0 and Clicked
        // is recorded, so SplitStack and PutItemBack know which slot the split part comes from.
        if (slot.GetComponent<Slot>().IsEmpty == false)
        {
            hasFired = true;
            InventoryManager.Instance.Clicked = slot;
            InventoryManager.Instance.SplitAmount = 0;
            InventoryManager.Instance.stackText.text = "0";
            InventoryManager.Instance.selectStackSize.SetActive(true);
        }
    }
    public virtual void Open()
    {
        // Any alpha above 0, including a panel still fading in, counts as open and fades out.
        // StartCoroutine runs FadeOut up to its first yield at once, so FadeOut's own PutItemBack
        // runs first, and the call on the next line finds nothing left to return.
        if (canvasGroup.alpha > 0f)
        {
            StartCoroutine("FadeOut");
            PutItemBack();
            HideToolTip();
            isOpen = false;
            canvasGroup.blocksRaycasts = false;

        }
        else
        {
            // Fading in leaves the drag state alone; only hiding returns items in hand.
            StartCoroutine("FadeIn");
            isOpen = true;
            canvasGroup.blocksRaycasts = true;

        }
    }
    public virtual void Close()
    {
        // Unlike Open and _closePanel, this does not hide tooltips. Items in hand still go back
        // through the PutItemBack call at the start of FadeOut.
        StartCoroutine("FadeOut");
        isOpen = false;
        canvasGroup.blocksRaycasts = false;

    }
    public virtual void _closePanel()
    {
        // Same steps as the hiding branch of Open but without the alpha test, so it also runs
        // FadeOut on a panel that is already hidden.
        StartCoroutine("FadeOut");
        PutItemBack();
        HideToolTip();
        isOpen = false;

        canvasGroup.blocksRaycasts = false;

    }

    public virtual void CreateLayout()
    {
        // Destroys every slot object from a previous layout before starting a fresh list. The base
        // version builds no slots, so AddItem and the allSlots counters find nothing until an
        // override fills the list.
        if (allSlots != null)
        {
            foreach (GameObject GO in allSlots)
            {
                Destroy(GO);
            }
        }
        allSlots = new List<GameObject>();
    }
    public virtual bool AddItem(ItemScript item)
    {
        // Items with MaxSize 1 never stack and go straight to an empty slot. Other items first
        // join the first same-named slot that reports IsAvailable and otherwise fall back to an
        // empty slot. False means neither was found.
        if (item.Item.MaxSize == 1)
        {
            return PlaceEmpty(item);
        }
        else
        {
            foreach (GameObject SLOT in allSlots)
            {
                Slot temp = SLOT.GetComponent<Slot>();
                if (!temp.IsEmpty)
                {
                    if (temp.CurrentItem.Item.ItemName == item.Item.ItemName && temp.IsAvailable)
                    {
                        // While a split part is in hand, the slot it came from (Clicked) is
                        // skipped, so the new item goes to another same-named stack or to an empty
                        // slot.
                        if (InventoryManager.Instance.MovingSlot.IsEmpty == false && InventoryManager.Instance.Clicked.GetComponent<Slot>() == temp.GetComponent<Slot>())
                        {
                            continue;
                        }
                        // One item is added per call; whether the stack has room is left to the
                        // slot's IsAvailable check above.
                        temp.AddItem(item);
                        return true;
                    }
                }
            }
            if (emptySlots > 0)
            {
                return PlaceEmpty(item);
            }
        }
        return false;
    }


    //chests and others don't support uniques
    public virtual bool AddItemUnique(ItemScript item, _uniqueItem _unique)
    {
        // Only the MaxSize 1 path keeps the unique data, by passing it to PlaceEmptyUnique.
        // Stackable items take the same route as AddItem, and _unique is not used on that route.
        if (item.Item.MaxSize == 1)
        {
            return PlaceEmptyUnique(item, _unique);
        }
        else
        {
            foreach (GameObject SLOT in allSlots)
            {
                Slot temp = SLOT.GetComponent<Slot>();
                if (!temp.IsEmpty)
                {
                    if (temp.CurrentItem.Item.ItemName == item.Item.ItemName && temp.IsAvailable)
                    {
                        if (InventoryManager.Instance.MovingSlot.IsEmpty == false && InventoryManager.Instance.Clicked.GetComponent<Slot>() == temp.GetComponent<Slot>())
                        {
                            continue;
                        }
                        temp.AddItem(item);
                        return true;
                    }
                }
            }
            if (emptySlots > 0)
            {
                return PlaceEmpty(item);
            }
        }
        return false;
    }
    // all tooltip writing for inspection
    public virtual void ShowToolTip(GameObject slot)
    {
        //unity play tooltip
        _clickSounds.instance._playTooltip();

        Slot temp = slot.GetComponent<Slot>();

        // A slot carrying a _uniqueItem gets the pet tooltip with the eleven values read here; any
        // other slot gets the text tooltip. Both need the slot's parent panel open, the slot
        // filled and no HoverObject, and the text tooltip also needs the split dialog closed. The
        // sound above plays before any of these checks.
        if (slot.GetComponent<_uniqueItem>())
        {
            String cardName = slot.GetComponent<_uniqueItem>()._cardName;
            String petName = slot.GetComponent<_uniqueItem>()._gameName;
            int exp = slot.GetComponent<_uniqueItem>()._exp;
            int str = slot.GetComponent<_uniqueItem>()._strength;
            int quick = slot.GetComponent<_uniqueItem>()._quickness;
            int vit = slot.GetComponent<_uniqueItem>()._vitality;
            int tough = slot.GetComponent<_uniqueItem>()._toughness;
            int reflex = slot.GetComponent<_uniqueItem>()._reflexes;
            int rage = slot.GetComponent<_uniqueItem>()._rage;
            int expert = slot.GetComponent<_uniqueItem>()._expertise;
            int currHp = slot.GetComponent<_uniqueItem>()._currentHp;


            if (slot.GetComponentInParent<Inventory>().IsOpen == true && temp.IsEmpty == false && InventoryManager.Instance.HoverObject == null)
            {
                InventoryManager.Instance._petToolTip.GetComponent<_calculatePet>()._setTooltip(exp, cardName, petName, currHp, str, quick, vit, tough, reflex, rage, expert);
                InventoryManager.Instance._petToolTip.SetActive(true);
                // Both tooltips are placed at the slot's world position, not at the mouse.
                InventoryManager.Instance._petToolTip.transform.position = slot.transform.position;
            }
        }
        else if (slot.GetComponentInParent<Inventory>().isOpen == true && temp.IsEmpty == false && InventoryManager.Instance.HoverObject == null && !InventoryManager.Instance.selectStackSize.activeSelf)
        {
            InventoryManager.Instance.visualTextObject.text = temp.CurrentItem.GetTooltip();
            // sizeTextObject receives exactly the same string as the visible tooltip text.
            InventoryManager.Instance.sizeTextObject.text = InventoryManager.Instance.visualTextObject.text;

            float xPos = slot.transform.position.x;
            float yPos = slot.transform.position.y;

            InventoryManager.Instance.tooltipObject.transform.position = new Vector2(xPos, yPos);
            InventoryManager.Instance.tooltipObject.SetActive(true);
        }
    }
    //hide tooltips
    public void HideToolTip()
    {

        // Hides both kinds because ShowToolTip may have shown either one.
        InventoryManager.Instance.tooltipObject.SetActive(false);
        InventoryManager.Instance._petToolTip.SetActive(false);

    }

    private Boolean PlaceEmpty(ItemScript item)
    {
        // Puts one item into the first empty slot in allSlots order.
        if (emptySlots > 0)
        {
            foreach (GameObject SLOT in allSlots)
            {
                Slot temp = SLOT.GetComponent<Slot>();
                if (temp.IsEmpty)
                {
                    temp.AddItem(item);
                    return true;
                }
            }
        }
        return false;
    }
    //our unique item should be in the slot after properly placing a card "instances"
    private Boolean PlaceEmptyUnique(ItemScript item, _uniqueItem _unique)
    {
        // The scan runs over Inventory_Script's inventorySlots array, while the emptySlots gate is
        // this panel's. A new _uniqueItem is added to the chosen slot's own object and given the
        // same eleven values ShowToolTip reads, so the card data stays with the slot rather than
        // with the ItemScript.
        if (emptySlots > 0)
        {
            for (int i = 0; i < Inventory_Script.Instance.inventorySlots.Length; i++)
            {
                Slot temp = Inventory_Script.Instance.inventorySlots[i].GetComponent<Slot>();
                if (temp.IsEmpty)
                {

                    temp.AddItem(item);
                    temp.gameObject.AddComponent<_uniqueItem>();
                    temp.GetComponent<_uniqueItem>()._cardName = _unique._cardName;
                    temp.GetComponent<_uniqueItem>()._gameName = _unique._gameName;
                    temp.GetComponent<_uniqueItem>()._exp = _unique._exp;
                    temp.GetComponent<_uniqueItem>()._strength = _unique._strength;
                    temp.GetComponent<_uniqueItem>()._quickness = _unique._quickness;
                    temp.GetComponent<_uniqueItem>()._vitality = _unique._vitality;
                    temp.GetComponent<_uniqueItem>()._toughness = _unique._toughness;
                    temp.GetComponent<_uniqueItem>()._reflexes = _unique._reflexes;
                    temp.GetComponent<_uniqueItem>()._rage = _unique._rage;
                    temp.GetComponent<_uniqueItem>()._expertise = _unique._expertise;
                    temp.GetComponent<_uniqueItem>()._currentHp = _unique._currentHp;

                    return true;
                }
            }
        }
        return false;
    }
    //place card 
    public virtual Boolean _placeCard(ItemScript item, _uniqueItem Card)
    {
        // Works like PlaceEmptyUnique but over this panel's allSlots. GetComponentInParent
        // searches the slot's own object before its parents.
        if (emptySlots > 0)
        {
            foreach (GameObject SLOT in allSlots)
            {
                Slot temp = SLOT.GetComponent<Slot>();
                if (temp.IsEmpty)
                {
                    temp.AddItem(item);
                    temp.gameObject.AddComponent<_uniqueItem>();
                    temp.GetComponentInParent<_uniqueItem>()._cardName = Card._cardName;
                    temp.GetComponentInParent<_uniqueItem>()._gameName = Card._gameName;

                    temp.GetComponentInParent<_uniqueItem>()._exp = Card._exp;

                    temp.GetComponentInParent<_uniqueItem>()._strength = Card._strength;
                    temp.GetComponentInParent<_uniqueItem>()._quickness = Card._quickness;
                    temp.GetComponentInParent<_uniqueItem>()._vitality = Card._vitality;
                    temp.GetComponentInParent<_uniqueItem>()._toughness = Card._toughness;
                    temp.GetComponentInParent<_uniqueItem>()._reflexes = Card._reflexes;
                    temp.GetComponentInParent<_uniqueItem>()._rage = Card._rage;
                    temp.GetComponentInParent<_uniqueItem>()._expertise = Card._expertise;
                    temp.GetComponentInParent<_uniqueItem>()._currentHp = Card._currentHp;

                    return true;
                }
            }
        }
        return false;
    }
    public virtual void MoveItem(GameObject clicked)
    {
        // The equip or release sound plays before the early returns below, so it sounds even when
        // the click ends up doing nothing.
        if (clicked.transform.parent.GetComponent<_equipmentScript>() != null)
        {
            _clickSounds.instance._playEquip();
        }
        else { _clickSounds.instance._playRelease(); }

        //the split dialog is open: its buttons act, not the slots (the release of the held slot clicks it too)
        if (InventoryManager.Instance.selectStackSize.activeSelf)
        {
            return;
        }
        // While the market panel is visible and the mouse is over it, MoveItem does nothing; the
        // selling path is in Inspector.
        if (_marketTest.instance.GetComponent<_marketInv>()._mouseMarketTest == true && _marketTest.instance.GetComponent<_marketInv>().canvasGroup.alpha != 0)
        {
            return;
        }
        else if (isOpen)
        {
            //a split part in hand keeps the slot it came from, to go back there
            if (InventoryManager.Instance.MovingSlot.IsEmpty)
            {
                InventoryManager.Instance.Clicked = clicked;
            }
            // Placing a split part. An empty target takes the whole part and the hover icon goes
            // away, and a same-named available stack takes as much as fits, leaving any rest in
            // hand. Any other target leaves the part in hand.
            if (InventoryManager.Instance.MovingSlot.IsEmpty == false)
            {
                Slot temp = clicked.GetComponent<Slot>();
                if (temp.IsEmpty == true)
                {
                    temp.AddItems(InventoryManager.Instance.MovingSlot.Items);
                    InventoryManager.Instance.MovingSlot.Items.Clear();
                    _hoverObject.instance._hoverPrefab.SetActive(false);
                    _usingHover = false;
                }
                else if (temp.IsEmpty == false && InventoryManager.Instance.MovingSlot.CurrentItem.Item.ItemName == temp.CurrentItem.Item.ItemName && temp.IsAvailable)
                {
                    MergeStacks(InventoryManager.Instance.MovingSlot, temp);
                }

            }
            else if (InventoryManager.Instance.From == null && clicked.transform.parent.GetComponent<Inventory>().isOpen == true)
            {
                // First click of a whole-stack move. The slot is tinted gray and becomes From, and
                // mouseInside is forced true so the next release is not read as a drop outside.
                // The items stay in From until the second click.
                if (clicked.GetComponent<Slot>().IsEmpty == false)
                {
                    // A destroyed Unity object converts to false, so a move starts only while the
                    // hover object still exists.
                    if (_hoverObject.instance.gameObject)
                    {
                        InventoryManager.Instance.From = clicked.GetComponent<Slot>();
                        InventoryManager.Instance.From.GetComponent<Image>().color = Color.gray;

                        if (clicked.GetComponent<_uniqueItem>() != null)
                        {
                            // _petScript receives the clicked slot's own object when it carries
                            // card data.
                            InventoryManager.Instance._petScript = clicked.GetComponent<_uniqueItem>().gameObject;
                        }

                        CreateHoverIcon();
                        mouseInside = true;

                        return;
                    }
                }
            }
            else if (InventoryManager.Instance.To == null)
            {
                // Reached when a move is already under way or the clicked slot's panel is closed.
                // The clicked slot becomes To whether it is empty or not.
                InventoryManager.Instance.To = clicked.GetComponent<Slot>();
                _hoverObject.instance._hoverPrefab.SetActive(false);
                _usingHover = false;
            }
            // With both ends known, same-named stacks merge when To is available, and the two
            // slots swap otherwise. Merging 5 onto 7 with MaxSize 10 moves 3 and leaves 2 in From.
            // From is then untinted and both ends are cleared, which ends the move.
            if (InventoryManager.Instance.To != null && InventoryManager.Instance.From != null)
            {

                if (InventoryManager.Instance.To.IsEmpty == false && InventoryManager.Instance.From.CurrentItem.Item.ItemName == InventoryManager.Instance.To.CurrentItem.Item.ItemName && InventoryManager.Instance.To.IsAvailable)
                {
                    MergeStacks(InventoryManager.Instance.From, InventoryManager.Instance.To);
                }
                else
                {
                    Slot.SwapItems(InventoryManager.Instance.From, InventoryManager.Instance.To);
                }
                InventoryManager.Instance.From.GetComponent<Image>().color = Color.white;
                InventoryManager.Instance.To = null;
                InventoryManager.Instance.From = null;
                _hoverObject.instance._hoverPrefab.SetActive(false);
                _usingHover = false;
                return;
            }
        }


        //dump items on the mouse over floor
        if (mouseInside == false && clicked.GetComponent<Slot>().IsEmpty == false && InventoryManager.Instance.From != null)
        {
            // Reached only when the branches above did not return: the mouse is outside every
            // panel, a move is under way, and one pickup is spawned per item in From.
            InventoryManager.Instance.From.GetComponent<Image>().color = Color.white;

            for (int j = 0; j < InventoryManager.Instance.From.Items.Count; j++)
            {

                // Each pickup lands on a random point of a radius-1 circle around the player in
                // the XZ plane, at the player's height. For phi = 0 the offset is (0,0,1), so the
                // pickup sits one unit toward -Z.
                float phi = UnityEngine.Random.Range(0f, 2 * Mathf.PI);
                Vector3 pos = new Vector3(Mathf.Sin(phi), 0, Mathf.Cos(phi));
                Vector3 posFinal = pos * 1f;

                GameObject spawnedPickup = GameObject.Instantiate(InventoryManager.Instance.dropItem, playerRef.transform.position - posFinal, Quaternion.identity); //no # off y axis for floor test

                spawnedPickup.AddComponent<ItemScript>();
                spawnedPickup.GetComponent<ItemScript>().Item = InventoryManager.Instance.From.Items.ToArray()[j].Item;

                // Destroy on a component takes effect at the end of the frame, so later passes of
                // this loop still find the _uniqueItem on From.
                if (InventoryManager.Instance.From.GetComponent<_uniqueItem>() != null)
                {
                    spawnedPickup.AddComponent<_uniqueItem>();
                    spawnedPickup.GetComponent<_uniqueItem>()._cardName = InventoryManager.Instance.From.GetComponent<_uniqueItem>()._cardName;
                    spawnedPickup.GetComponent<_uniqueItem>()._gameName = InventoryManager.Instance.From.GetComponent<_uniqueItem>()._gameName;
                    spawnedPickup.GetComponent<_uniqueItem>()._strength = InventoryManager.Instance.From.GetComponent<_uniqueItem>()._strength;
                    spawnedPickup.GetComponent<_uniqueItem>()._quickness = InventoryManager.Instance.From.GetComponent<_uniqueItem>()._quickness;
                    spawnedPickup.GetComponent<_uniqueItem>()._vitality = InventoryManager.Instance.From.GetComponent<_uniqueItem>()._vitality;
                    spawnedPickup.GetComponent<_uniqueItem>()._toughness = InventoryManager.Instance.From.GetComponent<_uniqueItem>()._toughness;
                    spawnedPickup.GetComponent<_uniqueItem>()._reflexes = InventoryManager.Instance.From.GetComponent<_uniqueItem>()._reflexes;
                    spawnedPickup.GetComponent<_uniqueItem>()._rage = InventoryManager.Instance.From.GetComponent<_uniqueItem>()._rage;
                    spawnedPickup.GetComponent<_uniqueItem>()._expertise = InventoryManager.Instance.From.GetComponent<_uniqueItem>()._expertise;
                    spawnedPickup.GetComponent<_uniqueItem>()._currentHp = InventoryManager.Instance.From.GetComponent<_uniqueItem>()._currentHp;


                    //need to call the pet destroy so it will not replicate and try to get a replacement.
                    Destroy(InventoryManager.Instance.From.GetComponent<_uniqueItem>());
                }

                // SaveInventory runs once per spawned pickup, before the slot is cleared.
                SaveInventory();
            }
            // Clearing waits until after the loop because the loop reads From.Items by index.
            InventoryManager.Instance.From.ClearSlot();
            _hoverObject.instance._hoverPrefab.SetActive(false);
            _usingHover = false;
            InventoryManager.Instance.To = null;
            InventoryManager.Instance.From = null;
        }
        else
        {
            //if a item is moved within the panel and the user tries to move it to mouse outside, but it fails, 
            //don't take the items from the inventory, just put it back on the original slot.

            if (_hoverObject.instance._hoverPrefab.activeInHierarchy == true)
            {
                // PutItemBack acts only when From or MovingSlot holds something.
                PutItemBack();
            }

        }
    }
    private void CreateHoverIcon()
    {
        // Clicked must already be set, because the icon copies Clicked's sprite. The count shows
        // From's stack for a whole move or MovingSlot's for a split part; lifting 4 of 10 through
        // the dialog shows 4.
        Vector2 position;

        RectTransformUtility.ScreenPointToLocalPointInRectangle((RectTransform)InventoryManager.Instance.canvas.transform, Input.mousePosition, InventoryManager.Instance.canvas.worldCamera, out position);

        position.Set(position.x, position.y + hoverYOffset);

        _hoverObject.instance._hoverPrefab.transform.position = InventoryManager.Instance.canvas.transform.TransformPoint(position);

        _hoverObject.instance._hoverPrefab.GetComponent<Image>().sprite = InventoryManager.Instance.Clicked.GetComponent<Image>().sprite;
        _hoverObject.instance._hoverPrefab.transform.GetChild(0).GetComponent<Text>().text = (InventoryManager.Instance.From != null ? InventoryManager.Instance.From : InventoryManager.Instance.MovingSlot).Items.Count.ToString();

        _hoverObject.instance._hoverPrefab.SetActive(true);
        _usingHover = true;
    }
    //Put item back in its slot if it can't exit the inventory and is a empty slot otherwise put the item back to the same slot.
    public void PutItemBack()
    {
        // In a whole-stack move nothing has left From, so undoing it only hides the icon, clears
        // the gray tint and forgets From. A split part is added back item by item to Clicked, its
        // source slot, and then MovingSlot is emptied.
        if (InventoryManager.Instance.From != null)
        {
            _hoverObject.instance._hoverPrefab.SetActive(false);
            _usingHover = false;
            InventoryManager.Instance.From.GetComponent<Image>().color = Color.white;
            InventoryManager.Instance.From = null;
        }
        else if (InventoryManager.Instance.MovingSlot.IsEmpty == false)
        {
            _hoverObject.instance._hoverPrefab.SetActive(false);
            _usingHover = false;
            foreach (ItemScript ITEM in InventoryManager.Instance.MovingSlot.Items)
            {
                InventoryManager.Instance.Clicked.GetComponent<Slot>().AddItem(ITEM);
            }
            InventoryManager.Instance.MovingSlot.ClearSlot();
        }
    }
    //if half off a stack
    public void SplitStack()
    {
        // The dialog is hidden first because MoveItem returns at once while it is active. Choosing
        // the full MaxStackCount becomes an ordinary whole-stack pickup, a smaller positive amount
        // is removed from Clicked into MovingSlot and shown on the hover icon, and 0 only closes
        // the dialog.
        InventoryManager.Instance.selectStackSize.SetActive(false);
        if (InventoryManager.Instance.SplitAmount == InventoryManager.Instance.MaxStackCount)
        {
            MoveItem(InventoryManager.Instance.Clicked);
        }
        else if (InventoryManager.Instance.SplitAmount > 0)
        {
            InventoryManager.Instance.MovingSlot.Items = InventoryManager.Instance.Clicked.GetComponent<Slot>().RemoveItems(InventoryManager.Instance.SplitAmount);
            CreateHoverIcon();
        }
    }
    //chnage text of stack counter
    public void ChangeStackText(int i)
    {
        // Clamps the running amount to 0..MaxStackCount. From 3, a step of -5 gives -2, shown as
        // 0; from 9 with a maximum of 10, a step of +5 gives 14, shown as 10.
        InventoryManager.Instance.SplitAmount += i;
        if (InventoryManager.Instance.SplitAmount < 0)
        {
            InventoryManager.Instance.SplitAmount = 0;
        }
        if (InventoryManager.Instance.SplitAmount > InventoryManager.Instance.MaxStackCount)
        {
            InventoryManager.Instance.SplitAmount = InventoryManager.Instance.MaxStackCount;
        }
        InventoryManager.Instance.stackText.text = InventoryManager.Instance.SplitAmount.ToString();
    }

    public void MergeStacks(Slot source, Slot destination)
    {
        // Moves only what fits. With MaxSize 10, 7 in destination and 5 in source, max = 3 and
        // amount = 3, so 2 stay in source. Each pass moves one item through RemoveItem. The hover
        // count is refreshed from MovingSlot, and the icon is hidden only when source ends up
        // empty.
        int max = destination.CurrentItem.Item.MaxSize - destination.Items.Count;
        int amount = source.Items.Count < max ? source.Items.Count : max;

        for (int i = 0; i < amount; i++)
        {
            destination.AddItem(source.RemoveItem());
            _hoverObject.instance._hoverPrefab.transform.GetChild(0).GetComponent<Text>().text = InventoryManager.Instance.MovingSlot.Items.Count.ToString();
        }
        if (source.Items.Count == 0)
        {
            _hoverObject.instance._hoverPrefab.SetActive(false);
            _usingHover = false;
        }

    }

    IEnumerator FadeOut()
    {
        // Runs before the guard, so items in hand go back even when a fade out is already running.
        PutItemBack();
        if (!fadingOut)
        {
            fadingOut = true;
            fadingIn = false;
            StopCoroutine("FadeIn");

            float startAlpha = canvasGroup.alpha;

            float rate = 1.0f / fadeTime;

            float progress = 0.0f;

            // progress grows by deltaTime / fadeTime each frame; with fadeTime 0.5 at 60 fps that
            // is about 0.033, so the fade takes roughly 30 frames. Alpha is set to exactly 0
            // afterwards because the last lerp happens at progress below 1.
            while (progress < 1.0)
            {
                canvasGroup.alpha = Mathf.Lerp(startAlpha, 0, progress);

                progress += rate * Time.deltaTime;

                yield return null;
            }

            canvasGroup.alpha = 0;
            fadingOut = false;
        }
    }
    IEnumerator FadeIn()
    {
        // Same as FadeOut but toward alpha 1, and it returns no items.
        if (!fadingIn)
        {
            fadingOut = false;
            fadingIn = true;
            StopCoroutine("FadeOut");

            float startAlpha = canvasGroup.alpha;

            float rate = 1.0f / fadeTime;

            float progress = 0.0f;

            while (progress < 1.0)
            {
                canvasGroup.alpha = Mathf.Lerp(startAlpha, 1, progress);

                progress += rate * Time.deltaTime;

                yield return null;
            }

            canvasGroup.alpha = 1;
            fadingIn = false;
        }

    }
    //resource header counting.
    public void countWood()
    {
        // Sums item counts over this panel's allSlots into w, skipping empty slots before reading
        // CurrentItem. Names compare as whole strings, so "Oak Wood" and "Palm Wood" do not count
        // as "Wood".
        w = 0;
        foreach (GameObject SLOT in allSlots)
        {

            Slot temp = SLOT.GetComponent<Slot>();

            if (temp.IsEmpty)
            {
                continue;
            }
            if (temp.CurrentItem.Item.ItemName == "Wood")
            {
                w = w + temp.Items.Count;
            }
        }

    }
    public void countStone()
    {
        // Same as countWood but for "Stone" into s; "Sandstone" is not included.
        s = 0;
        foreach (GameObject SLOT in allSlots)
        {

            Slot temp = SLOT.GetComponent<Slot>();

            if (temp.IsEmpty)
            {
                continue;
            }
            if (temp.CurrentItem.Item.ItemName == "Stone")
            {
                s = s + temp.Items.Count;
            }
        }

    }
    public int countLimestone()
    {
        // This counter and the named counters after it scan Inventory_Script's inventorySlots
        // array, not allSlots, and return the sum instead of storing it. IsEmpty is tested first,
        // so CurrentItem is read only on filled slots.
        int count = 0;
        for (int i = 0; i < Inventory_Script.Instance.inventorySlots.Length; i++)
        {
            if (Inventory_Script.Instance.inventorySlots[i].IsEmpty == false && Inventory_Script.Instance.inventorySlots[i].CurrentItem.Item.ItemName == "Limestone")
            {
                int temp = Inventory_Script.Instance.inventorySlots[i].Items.Count;
                count += temp;
            }
        }
        return count;
    }
    public int countEinkornWheat()
    {
        int count = 0;
        for (int i = 0; i < Inventory_Script.Instance.inventorySlots.Length; i++)
        {
            if (Inventory_Script.Instance.inventorySlots[i].IsEmpty == false && Inventory_Script.Instance.inventorySlots[i].CurrentItem.Item.ItemName == "Einkorn Wheat")
            {
                int temp = Inventory_Script.Instance.inventorySlots[i].Items.Count;
                count += temp;
            }
        }
        return count;
    }
    public int countEinkornWheatFlour()
    {
        // Names match as whole strings, so grain and flour are counted apart: 3 "Einkorn Wheat"
        // and 2 "Einkorn Wheat Flour" give 2 here.
        int count = 0;
        for (int i = 0; i < Inventory_Script.Instance.inventorySlots.Length; i++)
        {
            if (Inventory_Script.Instance.inventorySlots[i].IsEmpty == false && Inventory_Script.Instance.inventorySlots[i].CurrentItem.Item.ItemName == "Einkorn Wheat Flour")
            {
                int temp = Inventory_Script.Instance.inventorySlots[i].Items.Count;
                count += temp;
            }
        }
        return count;
    }
    public int countBarley()
    {
        int count = 0;
        for (int i = 0; i < Inventory_Script.Instance.inventorySlots.Length; i++)
        {
            if (Inventory_Script.Instance.inventorySlots[i].IsEmpty == false && Inventory_Script.Instance.inventorySlots[i].CurrentItem.Item.ItemName == "Barley")
            {
                int temp = Inventory_Script.Instance.inventorySlots[i].Items.Count;
                count += temp;
            }
        }
        return count;
    }
    public int countBarleyFlour()
    {
        int count = 0;
        for (int i = 0; i < Inventory_Script.Instance.inventorySlots.Length; i++)
        {
            if (Inventory_Script.Instance.inventorySlots[i].IsEmpty == false && Inventory_Script.Instance.inventorySlots[i].CurrentItem.Item.ItemName == "Barley Flour")
            {
                int temp = Inventory_Script.Instance.inventorySlots[i].Items.Count;
                count += temp;
            }
        }
        return count;
    }
    //grinding stone true or false detect
    public Boolean _grindringStone()
    {
        // Returns true on the first filled slot named "Grinding Stone Set", whatever its stack
        // size.
        for (int i = 0; i < Inventory_Script.Instance.inventorySlots.Length; i++)
        {
            if (Inventory_Script.Instance.inventorySlots[i].IsEmpty == false && Inventory_Script.Instance.inventorySlots[i].CurrentItem.Item.ItemName == "Grinding Stone Set")
            {
                return true;
            }
        }
        return false;
    }
    public int countSandstone()
    {
        int count = 0;
        for (int i = 0; i < Inventory_Script.Instance.inventorySlots.Length; i++)
        {
            if (Inventory_Script.Instance.inventorySlots[i].IsEmpty == false && Inventory_Script.Instance.inventorySlots[i].CurrentItem.Item.ItemName == "Sandstone")
            {
                int temp = Inventory_Script.Instance.inventorySlots[i].Items.Count;
                count += temp;
            }
        }
        return count;
    }
    public int countBasalt()
    {
        int count = 0;
        for (int i = 0; i < Inventory_Script.Instance.inventorySlots.Length; i++)
        {
            if (Inventory_Script.Instance.inventorySlots[i].IsEmpty == false && Inventory_Script.Instance.inventorySlots[i].CurrentItem.Item.ItemName == "Basalt")
            {
                int temp = Inventory_Script.Instance.inventorySlots[i].Items.Count;
                count += temp;
            }
        }
        return count;
    }
    //voodoo text header stuff
    public int countFiber()
    {
        int count = 0;
        for (int i = 0; i < Inventory_Script.Instance.inventorySlots.Length; i++)
        {
            if (Inventory_Script.Instance.inventorySlots[i].IsEmpty == false && Inventory_Script.Instance.inventorySlots[i].CurrentItem.Item.ItemName == "Fiber")
            {
                int temp = Inventory_Script.Instance.inventorySlots[i].Items.Count;
                count += temp;
            }
        }
        return count;
    }
    public int countString()
    {
        int count = 0;
        for (int i = 0; i < Inventory_Script.Instance.inventorySlots.Length; i++)
        {
            if (Inventory_Script.Instance.inventorySlots[i].IsEmpty == false && Inventory_Script.Instance.inventorySlots[i].CurrentItem.Item.ItemName == "String")
            {
                int temp = Inventory_Script.Instance.inventorySlots[i].Items.Count;
                count += temp;
            }
        }
        return count;
    }
    public int countBones()
    {
        int count = 0;
        for (int i = 0; i < Inventory_Script.Instance.inventorySlots.Length; i++)
        {
            if (Inventory_Script.Instance.inventorySlots[i].IsEmpty == false && Inventory_Script.Instance.inventorySlots[i].CurrentItem.Item.ItemName == "Bones")
            {
                int temp = Inventory_Script.Instance.inventorySlots[i].Items.Count;
                count += temp;
            }
        }
        return count;
    }
    public int countPalmWood()
    {
        int count = 0;
        for (int i = 0; i < Inventory_Script.Instance.inventorySlots.Length; i++)
        {
            if (Inventory_Script.Instance.inventorySlots[i].IsEmpty == false && Inventory_Script.Instance.inventorySlots[i].CurrentItem.Item.ItemName == "Palm Wood")
            {
                int temp = Inventory_Script.Instance.inventorySlots[i].Items.Count;
                count += temp;
            }
        }
        return count;
    }
    public int countWalnutWood()
    {
        int count = 0;
        for (int i = 0; i < Inventory_Script.Instance.inventorySlots.Length; i++)
        {
            if (Inventory_Script.Instance.inventorySlots[i].IsEmpty == false && Inventory_Script.Instance.inventorySlots[i].CurrentItem.Item.ItemName == "Walnut Wood")
            {
                int temp = Inventory_Script.Instance.inventorySlots[i].Items.Count;
                count += temp;
            }
        }
        return count;
    }
    public int countResource(String _resource)
    {
        // Same loop as the named counters with the name passed in; a name held by no slot gives 0.
        int count = 0;
        for (int i = 0; i < Inventory_Script.Instance.inventorySlots.Length; i++)
        {
            if (Inventory_Script.Instance.inventorySlots[i].IsEmpty == false && Inventory_Script.Instance.inventorySlots[i].CurrentItem.Item.ItemName == _resource)
            {
                int temp = Inventory_Script.Instance.inventorySlots[i].Items.Count;
                count += temp;
            }
        }
        return count;
    }
    public int countOakWood()
    {
        int count = 0;
        for (int i = 0; i < Inventory_Script.Instance.inventorySlots.Length; i++)
        {
            if (Inventory_Script.Instance.inventorySlots[i].IsEmpty == false && Inventory_Script.Instance.inventorySlots[i].CurrentItem.Item.ItemName == "Oak Wood")
            {
                int temp = Inventory_Script.Instance.inventorySlots[i].Items.Count;
                count += temp;
            }
        }
        return count;
    }
    public void _removeItem(String _item)
    {
        // Removes a single item from the first matching slot in inventorySlots and stops; a name
        // that is not found removes nothing.
        foreach (Slot temp in Inventory_Script.Instance.inventorySlots)
        {
            if (!temp.IsEmpty && temp.CurrentItem.Item.ItemName == _item) { temp.RemoveItem(); break; }
        }
    }
    public void countEmpty()
    {

        // Recounts empty slots in allSlots into k from the slots themselves rather than reading
        // the emptySlots counter.
        k = 0;

        foreach (GameObject SLOT in allSlots)
        {

            Slot temp = SLOT.GetComponent<Slot>();


            if (temp.IsEmpty)
            {
                k = k + 1;
            }
        }

    }
    //hard checks for what to remove one item at a time for crafing (not used yet)
    public void RemoveWood()
    {
        // Takes one item from the first slot in allSlots named exactly "Wood" and stops; with no
        // such slot, nothing changes.
        foreach (GameObject SLOT in allSlots)
        {

            Slot temp = SLOT.GetComponent<Slot>();

            if (temp.IsEmpty)
            {
                continue;
            }
            if (temp.CurrentItem.Item.ItemName == "Wood")
            {
                temp.RemoveItem();
                break;

            }

        }


    }
    public void RemoveStone()
    {
        // Same as RemoveWood for "Stone".
        foreach (GameObject SLOT in allSlots)
        {

            Slot temp = SLOT.GetComponent<Slot>();

            if (temp.IsEmpty)
            {
                continue;
            }
            if (temp.CurrentItem.Item.ItemName == "Stone")
            {
                temp.RemoveItem();
                break;
            }

        }
    }

    /// <summary>
    /// Decides what happens to the stack in From. Over the visible market it is sold, elsewhere
    /// inside a panel it goes back, and outside every panel it is dropped on the floor.
    /// </summary>
    public virtual void Inspector(GameObject clicked) //moved slots if inspecting and missing it clicks on market to sell
    {
        if (_hoverObject.instance.gameObject)
        {
            if (mouseInside == true)
            {
                //if mouse is inside but market tabs open, sell the item only if its meant to be sold and not equipment
                if (mouseInside == true && _marketTest.instance.GetComponent<_marketInv>().canvasGroup.alpha != 0 && _marketTest.instance.GetComponent<_marketInv>()._mouseMarketTest == true)
                {
                    // Selling needs a From slot that has an Image.
                    if (InventoryManager.Instance.From == null) { return; }
                    if (InventoryManager.Instance.From.GetComponent<Image>() == null) { return; }

                    InventoryManager.Instance.From.GetComponent<Image>().color = Color.white;
                    int count = InventoryManager.Instance.From.Items.Count;
                    String _sellName = InventoryManager.Instance.From.CurrentItem.Item.ItemName;
                    Sprite _sellImage = InventoryManager.Instance.From.CurrentItem.spriteNeutral;

                    // Names containing any of these substrings are never sold and go back to their
                    // slot. The test is a case-sensitive substring match, so "Stone" sells while
                    // "Firewood" would be refused for containing "Fire".
                    if (_sellName.Contains("Card") || _sellName.Contains("Chopper") || _sellName.Contains("I.") ||
                        _sellName.Contains("Blade") || _sellName.Contains("Drill") || _sellName.Contains("Fire") ||
                        _sellName.Contains("IV.")) //card came in as unique item so the name.contains was never activated
                    {
                        PutItemBack();
                    }
                    else
                    {
                        //selling items
                        _marketTest.instance._setSellItem(_sellName, count, _sellImage);
                        InventoryManager.Instance.From.ClearSlot();
                        _hoverObject.instance._hoverPrefab.SetActive(false);
                        _usingHover = false;
                        InventoryManager.Instance.To = null;
                        InventoryManager.Instance.From = null;
                    }
                }
                else { PutItemBack(); }




            }
            else
            {
                //we dont want to drop the item to the floor if its not in it, but also if its not moving from one inv to another
                if (InventoryManager.Instance.To == null && InventoryManager.Instance.From == null)
                {
                    return;
                }
                else if (InventoryManager.Instance.To == null && mouseInside == false)
                {
                    // Floor drop as in MoveItem, but the pickups spawn at a fixed height of 0.31
                    // on the player's XZ position, _exp is copied as well, and SaveInventory runs
                    // once, after the slot is cleared.
                    InventoryManager.Instance.From.GetComponent<Image>().color = Color.white;

                    for (int j = 0; j < InventoryManager.Instance.From.Items.Count; j++)
                    {

                        float phi = UnityEngine.Random.Range(0f, 2 * Mathf.PI);
                        Vector3 pos = new Vector3(Mathf.Sin(phi), 0, Mathf.Cos(phi));
                        Vector3 posFinal = pos * 1f;
                        Vector3 playerPos = new Vector3(playerRef.transform.position.x, 0.31f, playerRef.transform.position.z);
                        GameObject spawnedPickup = GameObject.Instantiate(InventoryManager.Instance.dropItem, playerPos - posFinal, Quaternion.identity);

                        spawnedPickup.AddComponent<ItemScript>();
                        spawnedPickup.GetComponent<ItemScript>().Item = InventoryManager.Instance.From.Items.ToArray()[j].Item;

                        if (InventoryManager.Instance.From.GetComponent<_uniqueItem>() != null)
                        {
                            spawnedPickup.AddComponent<_uniqueItem>();
                            spawnedPickup.GetComponent<_uniqueItem>()._cardName = InventoryManager.Instance.From.GetComponent<_uniqueItem>()._cardName;
                            spawnedPickup.GetComponent<_uniqueItem>()._gameName = InventoryManager.Instance.From.GetComponent<_uniqueItem>()._gameName;
                            spawnedPickup.GetComponent<_uniqueItem>()._exp = InventoryManager.Instance.From.GetComponent<_uniqueItem>()._exp;
                            spawnedPickup.GetComponent<_uniqueItem>()._strength = InventoryManager.Instance.From.GetComponent<_uniqueItem>()._strength;
                            spawnedPickup.GetComponent<_uniqueItem>()._quickness = InventoryManager.Instance.From.GetComponent<_uniqueItem>()._quickness;
                            spawnedPickup.GetComponent<_uniqueItem>()._vitality = InventoryManager.Instance.From.GetComponent<_uniqueItem>()._vitality;
                            spawnedPickup.GetComponent<_uniqueItem>()._toughness = InventoryManager.Instance.From.GetComponent<_uniqueItem>()._toughness;
                            spawnedPickup.GetComponent<_uniqueItem>()._reflexes = InventoryManager.Instance.From.GetComponent<_uniqueItem>()._reflexes;
                            spawnedPickup.GetComponent<_uniqueItem>()._rage = InventoryManager.Instance.From.GetComponent<_uniqueItem>()._rage;
                            spawnedPickup.GetComponent<_uniqueItem>()._expertise = InventoryManager.Instance.From.GetComponent<_uniqueItem>()._expertise;
                            spawnedPickup.GetComponent<_uniqueItem>()._currentHp = InventoryManager.Instance.From.GetComponent<_uniqueItem>()._currentHp;


                            //need to call the pet destroy so it will not replicate and try to get a replacement.
                            Destroy(InventoryManager.Instance.From.GetComponent<_uniqueItem>());
                        }

                    }
                    InventoryManager.Instance.From.ClearSlot();
                    SaveInventory();
                    _hoverObject.instance._hoverPrefab.SetActive(false);
                    _usingHover = false;
                    InventoryManager.Instance.To = null;
                    InventoryManager.Instance.From = null;
                }
                else
                {
                    // When To is already set, the From slot is emptied and the drag state reset
                    // without spawning any pickups.
                    InventoryManager.Instance.From.ClearSlot();
                    _hoverObject.instance._hoverPrefab.SetActive(false);
                    _usingHover = false;
                    InventoryManager.Instance.To = null;
                    InventoryManager.Instance.From = null;
                }
            }
        }

    }
}
