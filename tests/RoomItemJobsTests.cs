/*
 * Plays the room, movement, gathering and item handling end to end and checks the resulting scene
 * objects, slot contents, saves and sent events. Most tests seed Random with InitState before
 * building a room, so object placement and loot rolls repeat from run to run. They then act
 * through the same calls the UI makes: Enter and Exit for triggers, MoveItem for slot clicks, and
 * joystick pointer events for walking. Slots are compared as "name,count" strings through Content
 * and Dump, and saves through Saved, whose strings separate slots with ';'. Time passes only
 * through StandInHost, so fades, cooldowns and frame-based moves finish before the checks.
 */
using System.Collections.Generic;
using GameSparks.Core;
using GameSparks.StandIn;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static World;

// Sections B and C of JOBS.md: the room, moving, gathering, items and bags, played in the example's room.
public class RoomItemJobsTests
{
    /// <summary>
    /// The fields after the count are those Dump writes for a card: card name, game name, exp,
    /// seven stats and current HP, 50 here.
    /// </summary>
    const string Card = "Boar Card,1,Boar Card,Tusk,120,4,3,8,4,3,3,2,50";  // a pet card with its data, as saved

    /// <summary>
    /// Only the position is set. The joystick tests read it as the touch point.
    /// </summary>
    static PointerEventData At(float x, float y) => new PointerEventData { position = new Vector2(x, y) };
    /// <summary>
    /// Attributes hold boxed numbers of varying types. Convert.ToInt64 makes them comparable with
    /// the int literals in the assertions.
    /// </summary>
    static long Attr(SentRequest r, string key) => System.Convert.ToInt64(r.Attributes[key]);
    static Slot BagSlot(int i) => Inventory_Script.Instance.inventorySlots[i];
    static Slot EquipSlot(int i) => _equipmentScript.Instance._equipmentSlots[i];
    /// <summary>
    /// Indices follow the order in which GetComponentsInChildren finds the storage panel's slots.
    /// </summary>
    static Slot StorageSlot(int i) => RoomScene.StoragePanel.GetComponentsInChildren<Slot>()[i];
    /// <summary>
    /// An empty slot gives an empty string, so Dump writes nothing between its bars for it.
    /// </summary>
    static string Content(Slot slot) => slot.IsEmpty ? "" : slot.CurrentItem.Item.ItemName + "," + slot.Items.Count;

    // A room object by the number the spawner gave it.
    static GameObject RoomObject(int number) =>
        System.Array.Find(Object.FindObjectsOfType<ObjectScript>(), o => o.gameObject.name == number.ToString())?.gameObject;

    // A save whose equipment slots hold the given items ("slot:name").
    static Dictionary<string, object> SaveWith(string bag, params string[] equipment)
    {
        // There are fifteen equipment slots, and unfilled ones stay null. string.Join writes null
        // as empty, giving 14 separators, so appending text to the result, as C08 and C09 do,
        // fills slot 14.
        string[] slots = new string[15];
        // Each entry is split on ':' into the slot index and the item name, and the item is stored
        // with a count of 1. A repeated index keeps the last entry.
        foreach (string e in equipment) slots[int.Parse(e.Split(':')[0])] = e.Split(':')[1] + ",1";
        return Save(("Inventory", bag), ("Equipment", string.Join(";", slots)));
    }

    /// <summary>
    /// Builds one saved map object in the shape the room restore reads: number, name, type, health,
    /// position text, y rotation and state.
    /// </summary>
    static GSData MapObject(int number, string name, string type, int health, string pos, int rot, int state) =>
        Data("_objNumber", number, "_objName", name, "_objType", type, "_objHealth", health, "_objPos", pos, "_objRot", rot, "_objState", state);

    // Opens a bag panel (its button) and lets it fade in.
    static T Open<T>(T panel) where T : Inventory
    {
        // 0.3 s covers the fade-in. Returning the panel lets a test open it and keep it in one
        // line.
        panel.Open();
        StandInHost.RunSeconds(0.3f);
        return panel;
    }

    // Clicks a slot, then another (each slot's button calls its own panel's MoveItem).
    static void Move(Slot from, Slot to)
    {
        // Each click goes to the panel that owns its slot, so a move between bag and equipment
        // uses both panels' MoveItem as the UI would.
        from.GetComponentInParent<Inventory>().MoveItem(from.gameObject);
        to.GetComponentInParent<Inventory>().MoveItem(to.gameObject);
    }

    // Takes a slot's stack, leaves the panel with the pointer and lets go: the stack falls beside the player.
    static void Drop(Inventory bag, Slot slot)
    {
        // The stack is lifted, the pointer leaves the panel, and Inspector releases it; C04 finds
        // each item of a dropped stack as its own pickup.
        bag.MoveItem(slot.gameObject);
        bag.PointerExit();
        bag.Inspector(slot.gameObject);
    }

    // Every slot of a panel with its card data, written out by the test.
    static string Dump(Component panel)
    {
        string d = "";
        foreach (Slot slot in panel.GetComponentsInChildren<Slot>())
        {
            // Card data is read only from filled slots, so an emptied slot whose old _uniqueItem
            // remains adds nothing.
            _uniqueItem u = slot.IsEmpty ? null : slot.GetComponent<_uniqueItem>();
            // The leading "" makes Join start with a comma after the count, followed by the card's
            // eleven fields. Every slot ends in a bar, so slot positions stay countable in the
            // dump.
            d += Content(slot) + (u == null ? "" : string.Join(",", "", u._cardName, u._gameName, u._exp, u._strength, u._quickness,
                u._vitality, u._toughness, u._reflexes, u._rage, u._expertise, u._currentHp)) + "|";
        }
        return d;
    }

    [Fact]
    public void B01_BuildANewRoom()
    {
        // Seed 1 fixes where the spawner puts things, so the object indices used below, such as
        // the fish at 5 and the wolf at 11, are stable.
        Random.InitState(1);
        // The HUT value's second field is the hut's position: here (1, 0, 2), and in the de-DE run
        // below (1.5, 0, 2).
        World.Room(Save(("HUT", "2/1,0,2/0/0/0")));

        List<GameSparksManager._mapObjects> objects = Gsm._mapobjects;
        List<SentRequest> sent = StandInBackend.Sent.FindAll(r => r.EventKey == "_roomCreation");
        // With seed 1, thirteen objects are spawned and each one is sent as a _roomCreation
        // request.
        Assert.Equal(13, objects.Count);  // 3 oaks, 2 each of rocks, fish, bushes, boars, 1 wolf, 1 harpoon spot
        for (int i = 0; i < objects.Count; i++)
        {
            Vector3 at = RoomObject(i).transform.position;
            // For each object, the request with the same index carries the same name and position
            // as the kept list. The scene object stands at that position written with two
            // decimals.
            Assert.Equal(objects[i]._objName, sent[i].Attributes["_objName"]);
            Assert.Equal(objects[i]._objPos, sent[i].Attributes["_objPos"]);
            Assert.Equal(objects[i]._objPos, at.x.ToString("F2") + ",0.00," + at.z.ToString("F2"));
            // Every pair of objects stands at least 5 apart.
            for (int j = 0; j < i; j++) Assert.True(Vector3.Distance(at, RoomObject(j).transform.position) >= 5f);
        }
        Assert.True(RoomObject(5).transform.position.x >= 19);  // fish in the river strip
        Assert.Matches(@"^\d-2-\d$", objects[11]._objType);  // the wolf: level-status-level
        // _roomSet 2 marks a built room. B02 saves it to get a restore instead of a new build.
        Assert.Equal(2, Gsm._roomSet);
        Assert.Equal("Home Valley", GUI_MANAGER.instance._locationName.text);
        Assert.True(RoomScene.Buildings[6].activeSelf);
        Assert.Equal(new Vector3(1, 0, 2), RoomScene.Buildings[6].transform.position);
        Vector3 p = RoomScene.PlayerObject.transform.position;
        // The player starts on an edge of the room: x at ±30, or z at 28 or -31.
        Assert.True(Mathf.Abs(p.x) == 30 || p.z == 28 || p.z == -31);
        Assert.Equal("Ambience_11", GameObject.Find("AmbienceSounds").GetComponent<AudioSource>().clip.name);  // and the songs:
        Assert.Equal("Song01_11", _spawningScript.instance.GetComponent<_songScript>()._clip01.name);

        // a device whose decimal separator is a comma: positions are still saved and read with a point
        InCulture("de-DE", () => World.Room(Save(("HUT", "2/1.50,0.00,2.00/0/0/0"))));
        // Under de-DE, the regex checks that every saved position still has three numbers with
        // points and two decimals.
        Assert.All(Gsm._mapobjects, o => Assert.Matches(@"^-?\d+\.\d\d,-?\d+\.\d\d,-?\d+\.\d\d$", o._objPos));
        Assert.Equal(new Vector3(1.5f, 0, 2), RoomScene.Buildings[6].transform.position);
    }

    [Fact]
    public void B02_RestoreAVisitedRoom()
    {
        // A visited room: _roomSet and an objects list of four saved objects, restored instead of
        // built.
        World.Room(Save(("_roomSet", 2), ("objects", new List<GSData>
        {
            MapObject(0, "Oak", "", 3, "2.00,0.00,3.00", 90, 0),
            MapObject(1, "Flint_Rock", "", 0, "6.00,0.00,3.00", 0, 0),
            MapObject(2, "Boar", "4-1-4", 2, "-6.00,0.00,5.00", 45, 0),
            MapObject(3, "Wolf", "3-2-3", 1, "-9.00,0.00,-5.00", 0, 2),
        })));

        // No creation requests are sent, because the room is rebuilt from the objects list.
        Assert.Equal(0, Sent("_roomCreation"));
        GameObject oak = RoomObject(0);
        Assert.Equal(new Vector3(2, 0, 3), oak.transform.position);
        Assert.Equal(90f, oak.transform.eulerAngles.y, 3);
        Assert.Equal(3, oak.GetComponent<ObjectScript>()._objectHealth);
        // Health 0 marks a gathered object, so number 1 is skipped and RoomObject returns null.
        Assert.Null(RoomObject(1));  // gathered up: not rebuilt
        _rex boar = RoomObject(2).GetComponent<_rex>();
        // Type "4-1-4" gives status 1 and level 4, and the saved health of 2 is restored.
        Assert.Equal((1, 4, 2, false), (boar._status, boar._lv, boar.GetComponent<ObjectScript>()._objectHealth, boar._inactive));
        _rex wolf = RoomObject(3).GetComponent<_rex>();
        // The wolf's state of 2 leaves it inactive and playing its death animation.
        Assert.True(wolf._inactive);
        Assert.True(wolf.GetComponent<Animator>().GetBool("Death"));

        InCulture("de-DE", () => World.Room(Save(("_roomSet", 2), ("objects", new List<GSData> { MapObject(0, "Oak", "", 3, "2.50,0.00,3.00", 90, 0) }))));
        // With a comma as the device's separator, the point in "2.50" is still read as 2.5.
        Assert.Equal(new Vector3(2.5f, 0, 3), RoomObject(0).transform.position);
    }

    [Fact]
    public void B03_LeaveTheRoomAndRespawn()
    {
        World.Room();
        _sceneManager scene = Player.instance._sceneManager.GetComponent<_sceneManager>();
        Enter(GameObject.Find("Border_11/Edge1"));

        // Entering the edge trigger shows the loading panel with the map image at 100%, and the
        // map scene follows a frame later.
        Assert.True(scene._loadingPanel.activeSelf);
        Assert.Equal("MapImage", scene._mapImage.sprite.name);
        Assert.Equal("100%", scene._percentageText.text);
        StandInHost.RunFrames(1);
        Assert.Equal(Scenes.Map, StandInHost.CurrentScene);

        // in another room: the return button sends _respawn and builds a new home room
        long now = ServerData.Now();
        // The booking puts the player in another room, Birch Forest, instead of the home room.
        World.Room(null, () => Booking(now - 60000, "_11", "_12", now, "50"));
        Assert.Equal("Birch Forest", GUI_MANAGER.instance._locationName.text);
        // The number of creation requests is taken before the respawn, to count only the new ones
        // afterwards.
        int created = Sent("_roomCreation");
        GUI_MANAGER.instance._respawn();

        Assert.Equal(1, Sent("_respawn"));
        StandInHost.RunFrames(2);
        Assert.Equal("_11", Gsm._currentPosition);
        Assert.Equal("Home Valley", GUI_MANAGER.instance._locationName.text);
        Assert.True(Sent("_roomCreation") > created);
        // The kept object list matches the new requests exactly, so none of the other room's
        // objects remain in it.
        Assert.Equal(Sent("_roomCreation") - created, Gsm._mapobjects.Count);   // the new home only, not the old room too
    }

    [Fact]
    public void B04_MoveWithTheJoystick()
    {
        World.Room();
        Player p = Player.instance;
        Transform camera = p._cameraGO.transform;
        // Player and camera start at known points, and one frame passes so the camera follow
        // starts from there.
        p.transform.position = new Vector3(0, 0.13f, 0);
        camera.position = Vector3.zero;
        StandInHost.RunFrames(1);

        // A press at (250, 150) is full right on the stick.
        p.joystick.OnPointerDown(At(250, 150));  // full right
        Assert.True(p.UsingJoystick);
        StandInHost.RunSeconds(1);
        // After a second the player faces 90 degrees and has moved more than half of moveSpeed
        // along x.
        Assert.Equal(90f, p.transform.eulerAngles.y, 2);
        Assert.True(p.transform.position.x > 0.5f * p.moveSpeed);
        Assert.True(Mathf.Abs(p.transform.position.z) < 0.1f);  // one frame forward before the first turn
        Assert.True(p.animator.GetBool("_run"));
        Assert.Equal(p.transform.position.x, camera.position.x, 3);  // the camera follows

        // Dragging to (150, 100), half down on the stick, turns the facing to 180.
        p.joystick.OnDrag(At(150, 100));  // half down
        StandInHost.RunSeconds(0.5f);
        Assert.Equal(180f, p.transform.eulerAngles.y, 2);
        p.joystick.OnPointerUp(At(150, 100));
        StandInHost.RunFrames(1);
        // The position is taken one frame after release. Half a second later it has not changed,
        // and the downward walk has reached a z below -0.2 times moveSpeed.
        Vector3 stopped = p.transform.position;
        StandInHost.RunSeconds(0.5f);
        Assert.False(p.UsingJoystick);
        Assert.False(p.animator.GetBool("_run"));
        Assert.Equal(stopped, p.transform.position);
        Assert.True(stopped.z < -0.2f * p.moveSpeed);
    }

    [Fact]
    public void B05_WalkIntoThings()
    {
        Random.InitState(1);
        // Seed 1 fixes which RoomObject numbers are the oak and the boar. The STOR save builds the
        // building at index 3, which offers its button below.
        World.Room(Save(("STOR", "2/0,0,0/0/0/0")));
        Player p = Player.instance;
        GameObject button = p.InteractiveBtn_1.gameObject;

        // Entering an oak shows the interact button, targets the oak, sets category 5 and loads
        // its item list with Oak Wood first.
        Enter(RoomObject(0));  // an oak
        Assert.True(button.activeSelf);
        Assert.Same(RoomObject(0), p._targetObject);
        Assert.Equal(5, p._categoryType);
        Assert.Equal("Oak Wood", p._object[0]._ItemName);
        Exit(RoomObject(0));
        Assert.False(button.activeSelf);
        // Exit hides the button and empties the item list.
        Assert.Empty(p._object);

        // A live animal targets the player and attacks when entered, and no interact button
        // appears for it.
        _rex boar = RoomObject(9).GetComponent<_rex>();  // a live animal turns on the player
        Enter(boar.gameObject);
        Assert.Same(p.gameObject, boar._rexTarget);
        Assert.True(boar._attackFree);
        Assert.False(button.activeSelf);

        Enter(GameObject.Find("HomeTerrain/Water"));
        // The water area switches _onLand off while inside it, and the bazaar area shows its
        // button only while inside it.
        Assert.False(p._onLand);
        Exit(GameObject.Find("HomeTerrain/Water"));
        Assert.True(p._onLand);
        Enter(GameObject.Find("HomeTerrain/Bazaar"));
        Assert.True(GUI_MANAGER.instance._bazaarBtn.activeSelf);
        Exit(GameObject.Find("HomeTerrain/Bazaar"));
        Assert.False(GUI_MANAGER.instance._bazaarBtn.activeSelf);

        Enter(RoomScene.Buildings[5]);  // not built
        // An unbuilt building offers no button, while the built one at index 3 shows its button
        // until left.
        Assert.False(GUI_MANAGER.instance._buipanel[5]._intBtn.activeSelf);
        Enter(RoomScene.Buildings[3]);
        Assert.True(GUI_MANAGER.instance._buipanel[3]._intBtn.activeSelf);
        Exit(RoomScene.Buildings[3]);
        Assert.False(GUI_MANAGER.instance._buipanel[3]._intBtn.activeSelf);
    }

    [Fact]
    public void C01_GatherFromAResource()
    {
        Random.InitState(2);
        World.Room(SaveWith("", "6:Flint Chopper"));
        Player p = Player.instance;
        GameObject oak = RoomObject(0);
        ObjectScript tree = oak.GetComponent<ObjectScript>();

        // At _reqLv 5 the player, with no forestry exp, is refused with a message and no work
        // animation starts.
        tree._reqLv = 5;  // a tree above the player's forestry level: nothing happens
        Enter(oak);
        p.RotatePlayer();
        Assert.Equal("Requires Level 5 Forestry", _errorScript.instance._errorText.text);
        Assert.False(p.animator.GetBool("_working"));   // no work animation: nothing gathered
        Exit(oak);

        tree._reqLv = 1;
        Enter(oak);
        p.RotatePlayer();
        // At level 1 the chopping animation starts. Each _getItem, the animation's event, gathers
        // items.
        Assert.True(p.animator.GetBool("_working") && p.animator.GetBool("_chopping"));
        for (int i = 0; i < 3; i++) p.SendMessage("_getItem");

        int wood = Bag("Oak Wood"), fiber = Bag("Fiber");
        Assert.True(wood > 0 && fiber > 0);
        // Each item gathered takes one health from the oak, which starts at 5.
        Assert.Equal(5 - wood - fiber, tree._objectHealth);
        List<string> popUps = new List<string>();
        foreach (Transform t in _itemsPopUpController.instance.transform)
            if (t.gameObject.activeSelf) popUps.Add(t.GetComponentInChildren<Text>().text);
        Assert.Contains("+1       Oak Wood", popUps);
        Assert.Contains("+1       Fiber", popUps);
        // The saved bag holds wood then fiber in the first two of its 20 slots.
        Assert.Equal("Oak Wood," + wood + ";Fiber," + fiber + ";;;;;;;;;;;;;;;;;;", Saved("SAVEINV"));
        SentRequest exp = World.LastSent("_addExp");
        Assert.Equal(5, Attr(exp, "_categoryType"));
        // Exp is 10 per item. The request also carries the oak's number 0 and its remaining
        // health.
        Assert.Equal(10 * (wood + fiber), Attr(exp, "_categoryExp"));
        Assert.Equal(0, Attr(exp, "_objectNmb"));
        Assert.Equal(tree._objectHealth, Attr(exp, "_objectHealth"));

        Random.InitState(1);  // the last swing, at 1 hp, rolls both wood and fiber
        // The loop stops when the oak turns inactive or after 20 swings.
        for (int swings = 0; oak.activeSelf && swings < 20; swings++) p.SendMessage("_getItem");  // until it falls
        Assert.False(oak.activeSelf);
        Assert.Single(Object.FindObjectsOfType<TreeFallScript>());  // put away once
        Assert.False(p.animator.GetBool("_working") || p.animator.GetBool("_chopping"));  // the work stops with it
        Assert.False(p.InteractiveBtn_1.gameObject.activeSelf);
    }

    [Fact]
    public void C01_FishingNeedsItsTool()
    {
        World.Room(SaveWith("Oak Harpoon,1"));
        Player p = Player.instance;
        // The fishing spot is the object whose _fishingType is 3.
        GameObject spot = System.Array.Find(Object.FindObjectsOfType<ObjectScript>(), o => o._fishingType == 3).gameObject;

        Enter(spot);
        p.RotatePlayer();
        // A harpoon in the bag does not count: fishing is refused with a message.
        Assert.Equal("Requires a fishing harpoon", _errorScript.instance._errorText.text);
        Assert.False(p.animator.GetBool("_fishing"));

        Open(Inventory_Script.Instance);
        Open(_equipmentScript.Instance);
        Move(BagSlot(0), EquipSlot(0));  // the harpoon into the fishing gear slot
        // With the harpoon in equipment slot 0, the same RotatePlayer starts fishing and shows the
        // harpoon model.
        p.RotatePlayer();
        Assert.True(p.animator.GetBool("_fishing"));
        Assert.True(p._harpoon.activeSelf);
    }

    [Fact]
    public void C02_SkinADeadAnimal()
    {
        Dictionary<string, object> save = SaveWith("", "10:Flint Scraper");
        save["_roomSet"] = 2;
        // A boar saved with state 2 is dead and can be skinned. Its health of 3 is the number of
        // items it yields.
        save["objects"] = new List<GSData> { MapObject(4, "Boar", "2-2-2", 3, "-6.00,0.00,5.00", 0, 2) };
        Random.InitState(4);
        World.Room(save);
        Player p = Player.instance;
        GameObject boar = RoomObject(4);

        Enter(boar);
        p.RotatePlayer();
        Assert.True(p.animator.GetBool("_skinning"));
        for (int swings = 0; boar.activeSelf && swings < 20; swings++) p.SendMessage("_skinItem");

        Assert.False(boar.activeSelf);
        // With seed 4 the three swings yield three items in total across the three kinds of drop.
        Assert.Equal(3, Bag("Boar Rawhide") + Bag("Raw Boar Meat") + Bag("Bones"));
        Assert.False(p.InteractiveBtn_1.gameObject.activeSelf);
        Assert.False(p.animator.GetBool("_skinning"));
        SentRequest exp = World.LastSent("_addExp");
        Assert.Equal(9, Attr(exp, "_categoryType"));
        // Skinning exp is 30 in category 9, 10 per item. The request carries the boar's number 4
        // and health 0.
        Assert.Equal(30, Attr(exp, "_categoryExp"));
        Assert.Equal(4, Attr(exp, "_objectNmb"));
        Assert.Equal(0, Attr(exp, "_objectHealth"));
        // The bag is saved once per item taken.
        Assert.Equal(3, Sent("SAVEINV"));
    }

    [Fact]
    public void C03_PickUpADroppedItem()
    {
        World.Room(SaveWith("Flint,2;" + Card));
        Inventory_Script bag = Open(Inventory_Script.Instance);
        Drop(bag, BagSlot(0));
        Drop(bag, BagSlot(1));
        StandInHost.RunFrames(1);
        GameObject[] pickups = GameObject.FindGameObjectsWithTag("dropItem");
        // Two flint and one card make three pickups, one per item.
        Assert.Equal(3, pickups.Length);

        // Each pickup's collision is sent by hand, so no physics step is needed.
        foreach (GameObject pickup in pickups) Player.instance.SendMessage("OnCollisionEnter", new Collision(pickup));
        StandInHost.RunFrames(1);

        Assert.Empty(GameObject.FindGameObjectsWithTag("dropItem"));
        Assert.Equal(2, Bag("Flint"));
        // The picked-up card keeps all its fields, in the bag and in its save.
        Assert.Contains(Card + "|", Dump(bag));  // the card keeps its data
        Assert.Contains(Card, Saved("SAVEINV"));
        Assert.Contains("Flint,2", Saved("SAVEINV"));
    }

    [Fact]
    public void C04_MoveSwapMergeAndDropItems()
    {
        World.Room(SaveWith("Oak Wood,12;Flint,3;;Oak Wood,15"));
        Inventory_Script bag = Open(Inventory_Script.Instance);

        // After this move slot 0 is empty, and Oak Wood 12 sits in slot 2.
        Move(BagSlot(0), BagSlot(2));  // into an empty slot
        Assert.StartsWith("|Flint,3|Oak Wood,12|Oak Wood,15||", Dump(bag));
        Move(BagSlot(1), BagSlot(2));  // swap
        Assert.Equal(";Oak Wood,12;Flint,3;Oak Wood,15;;;;;;;;;;;;;;;;", Saved("SAVEINV"));
        // Merging 15 onto 12 fills slot 1 to the stack size of 20 and leaves 7 behind in slot 3.
        Move(BagSlot(3), BagSlot(1));  // merge up to the stack size 20
        Assert.Equal("Oak Wood,20", Content(BagSlot(1)));
        Assert.Equal("Oak Wood,7", Content(BagSlot(3)));

        Random.InitState(5);
        // Seed 5 fixes where the three flint of slot 2 fall. Each lands 1 m from the player at a
        // height of 0.31.
        Drop(bag, BagSlot(2));
        Assert.True(BagSlot(2).IsEmpty);
        Vector3 player = Player.instance.transform.position;
        GameObject[] pickups = GameObject.FindGameObjectsWithTag("dropItem");
        Assert.Equal(3, pickups.Length);
        foreach (GameObject pickup in pickups)   // 1 m from the player, on the ground
        {
            Assert.Equal("Flint", pickup.GetComponent<ItemScript>().Item.ItemName);
            Assert.Equal(1f, Vector3.Distance(new Vector3(player.x, 0.31f, player.z), pickup.transform.position), 3);
        }
        Assert.Equal(";Oak Wood,20;;Oak Wood,7;;;;;;;;;;;;;;;;", Saved("SAVEINV"));
        bag.countEmpty();
        // Twenty bag slots with two filled leave 18 empty.
        Assert.Equal(18, bag.k);
    }

    [Fact]
    public void C05_ItemTooltip()
    {
        World.Room(SaveWith("Wolf Chest Piece I.,1;Flint,2;" + Card + ";Boar Card,1,Boar Card,Old,500000,4,3,8,4,3,3,2,50"));
        Inventory_Script bag = Open(Inventory_Script.Instance);
        InventoryManager im = InventoryManager.Instance;

        bag.ShowToolTip(BagSlot(0).gameObject);
        Assert.True(im.tooltipObject.activeSelf);
        string text = im.visualTextObject.text;
        Assert.StartsWith("<color=white><size=60>Wolf Chest Piece I.</size></color>\n<i>Clothing sewn from wolf hide.</i>", text);
        // The item's own defence of 3 is listed first.
        Assert.Contains("\n+3 Defense", text);  // the item's own stat
        Assert.Contains("Warm wolf hide.", text);  // material lines: 6 (chest) x 1.5 (wolf)
        // The material line gives +9, from 6 for a chest piece times 1.5 for wolf hide.
        Assert.Contains("\n+9 Defense", text);
        bag.HideToolTip();
        Assert.False(im.tooltipObject.activeSelf);

        bag.ShowToolTip(BagSlot(1).gameObject);
        Assert.True(im.tooltipObject.activeSelf);
        // A plain item's tooltip ends with its description line.
        Assert.EndsWith("\nA hard stone that splits into sharp flakes.", im.visualTextObject.text);
        bag.HideToolTip();

        bag.ShowToolTip(BagSlot(2).gameObject);  // a pet card
        Assert.True(im._petToolTip.activeSelf);
        _calculatePet pet = im._petToolTip.GetComponent<_calculatePet>();
        Assert.Equal("Tusk", pet._gameName.text);
        Assert.StartsWith("exp : 120  /", pet._exp.text);
        Assert.Equal("Lv. 2", pet._lv.text);   // 120 exp is level 2, and the stats are those of level 2
        // Each of the seven shown stats is 2 above the card's base values 4,3,8,4,3,3,2.
        Assert.Equal("6\n5\n10\n6\n5\n5\n4", pet._statText.text);
        bag.HideToolTip();
        Assert.False(im._petToolTip.activeSelf);

        bag.ShowToolTip(BagSlot(3).gameObject);  // 500000 exp, past the last threshold: the top level
        Assert.True(im._petToolTip.activeSelf);
        Assert.Equal("Lv. 98", pet._lv.text);
        // The status line names the pet's kind at that level.
        Assert.Equal("Wild Boar Adult Pet", pet._status.text);
    }

    [Fact]
    public void C06_SplitAStack()
    {
        World.Room(SaveWith("Flint,8;;;;Oak Wood,2"));
        Inventory_Script bag = Open(Inventory_Script.Instance);
        InventoryManager im = InventoryManager.Instance;
        GameObject icon = _hoverObject.instance._hoverPrefab;

        bag.PointerEnter();
        bag.PointerDown(BagSlot(0).gameObject);  // the slot held: the split dialog opens
        // Holding the slot for holdTime opens the split dialog at 0.
        StandInHost.RunSeconds(bag.holdTime);
        bag.PointerUp();
        // While the dialog is open, the click that comes with the release lifts nothing.
        bag.MoveItem(BagSlot(0).gameObject);  // the release's click picks nothing up while it is open
        Assert.True(im.selectStackSize.activeSelf);
        Assert.Equal("0", im.stackText.text);
        for (int i = 0; i < 3; i++) bag.ChangeStackText(1);  // + + +
        Assert.Equal("3", im.stackText.text);
        // The amount is capped at the stack, so adding 20 to 3 shows 8. The following -5 brings it
        // back to 3.
        bag.ChangeStackText(20);  // no more than the stack
        Assert.Equal("8", im.stackText.text);
        bag.ChangeStackText(-5);
        bag.SplitStack();  // OK

        Assert.False(im.selectStackSize.activeSelf);
        Assert.Equal("Flint,5", Content(BagSlot(0)));
        // OK leaves 5 in the slot and puts the 3 on the hover icon, showing their count.
        Assert.Equal((true, "3"), (icon.activeSelf, icon.GetComponentInChildren<Text>().text));
        bag.MoveItem(BagSlot(3).gameObject);  // put the part down
        Assert.Equal("Flint,3", Content(BagSlot(3)));
        Assert.Equal("3", BagSlot(3).stackTxt.text);
        Assert.False(icon.activeSelf);
        // Putting the part into empty slot 3 hides the icon and clears From.
        Assert.Null(im.From);

        bag.PointerDown(BagSlot(3).gameObject);  // a part put onto another item goes back where it came from
        StandInHost.RunSeconds(bag.holdTime + 0.1f);
        bag.PointerUp();
        bag.ChangeStackText(1);
        bag.SplitStack();
        bag.MoveItem(BagSlot(4).gameObject);
        // A part of 1 placed onto Oak Wood goes back to slot 3, so both slots keep their contents.
        Assert.Equal(("Flint,3", "Oak Wood,2"), (Content(BagSlot(3)), Content(BagSlot(4))));

        bag.PointerDown(BagSlot(0).gameObject);  // held again, then the bag closed with its button
        StandInHost.RunSeconds(bag.holdTime + 0.1f);
        bag.PointerUp();
        bag.Open();
        bag.PointerExit();
        bag.ChangeStackText(20);
        // The bag was closed and the pointer left it before OK. Nothing was lifted, so slot 0
        // keeps its 5 and nothing is dropped.
        bag.SplitStack();  // OK with the whole stack: nothing was picked up, so nothing falls
        Assert.Equal("Flint,5", Content(BagSlot(0)));
        Assert.Empty(GameObject.FindGameObjectsWithTag("dropItem"));
    }

    [Fact]
    public void C07_UseAnItemFromASlot()
    {
        World.Room(SaveWith("Flint,2;Herbs,1;Flint Blade,1"));

        for (int i = 0; i < 3; i++) BagSlot(i).UseItem();

        // Using a slot takes one of flint and the only herb, leaving slot 1 empty with the
        // empty-slot sprite. The blade is not used up.
        Assert.Equal("Flint,1", Content(BagSlot(0)));
        Assert.True(BagSlot(1).IsEmpty);
        Assert.Equal("SlotEmpty", BagSlot(1).GetComponent<Image>().sprite.name);
        Assert.Equal("Flint Blade,1", Content(BagSlot(2)));
    }

    [Fact]
    public void C08_Equip()
    {
        Dictionary<string, object> save = SaveWith("Flint Blade,1;Wolf Chest Piece I.,1;Flint Chopper,1");
        // The equipment string already ends after 14 separators, so the card lands in slot 14.
        save["Equipment"] += Card;  // slot 14: the pet is out, with the card's HP 50
        World.Room(save);
        Open(Inventory_Script.Instance);
        Open(_equipmentScript.Instance);
        Player p = Player.instance;
        int def = p._def;

        // Slot 2 rejects the blade, and both slots stay as they were.
        Move(BagSlot(0), EquipSlot(2));  // a blade is no chest piece
        Assert.Equal("Flint Blade,1", Content(BagSlot(0)));
        Assert.True(EquipSlot(2).IsEmpty);
        Move(BagSlot(0), EquipSlot(1));
        Move(BagSlot(1), EquipSlot(2));
        Move(BagSlot(2), EquipSlot(6));  // a chopper fits the forestry tool slot
        StandInHost.RunSeconds(1);

        // One second after the moves, the save shows each item in its slot and the card unchanged,
        // still with HP 50.
        Assert.Equal(";Flint Blade,1;Wolf Chest Piece I.,1;;;;Flint Chopper,1;;;;;;;;" + Card, Saved("SAVEEQUIP"));  // the pet's HP kept
        Assert.NotNull(GameObject.Find("Player/Hand/Blade"));  // the weapon model
        Assert.NotNull(GameObject.Find("Player/Body/Wolf Chest"));  // the armour model
        // The blade sets combat type 12 and the chest piece adds its defence of 3. The sheet's
        // stat text 22 shows the new defence.
        Assert.Equal(12, p._cmbType);  // knife fighting
        Assert.Equal(def + 3, p._def);
        Assert.Equal(p._def.ToString(), _equipmentScript.Instance._statTexts[22].text);
        Move(EquipSlot(1), BagSlot(0));  // the blade off: unarmed
        Assert.Null(GameObject.Find("Player/Hand/Blade"));
        // Taking the blade off removes its model and returns to weapon state 0 and combat type 10.
        Assert.Equal((0, 10), (p._weaponState, p._cmbType));   // unarmed, as the player starts

        Move(EquipSlot(14), BagSlot(5));  // the pet is recalled when the card leaves
        // Moving the card out recalls the pet and disables its attack button. The card's data
        // moves with it into bag slot 5.
        Assert.Null(p._pet);
        Assert.StartsWith("Flint Blade,1|||||" + Card + "|", Dump(Inventory_Script.Instance));  // hp: the pet's own
        Assert.False(_petScript.instance._attackBtn.GetComponent<Button>().enabled);
        StandInHost.RunFrames(1);
        Move(BagSlot(5), EquipSlot(14));  // and comes out when the card is put back
        // Putting the card back brings the pet out again, and the slot keeps the card's data.
        Assert.NotNull(p._pet);
        Assert.Equal("Tusk", EquipSlot(14).GetComponent<_uniqueItem>()._gameName);
    }

    [Fact]
    public void C09_SaveAndLoadTheBags()
    {
        Dictionary<string, object> save = SaveWith("Flint,4;;" + Card + ";Herbs,3", "1:Flint Blade");
        save["Equipment"] += "Wolf Card,1,Wolf Card,Grey,300,6,6,7,3,5,5,3,70";  // slot 14
        save["Storage"] = "Oak Wood,9";
        save["STOR"] = "2/0,0,0/0/0/0";
        World.Room(save);
        Open(Inventory_Script.Instance);
        Open(_storageScript.Instance);
        // The bag, storage and equipment are dumped after two moves, so the reload below must
        // restore each slot and card field exactly.
        Move(BagSlot(0), StorageSlot(2));  // each move saves the bags it touches
        Move(BagSlot(2), BagSlot(1));
        string bag = Dump(Inventory_Script.Instance), equipment = Dump(_equipmentScript.Instance), storage = Dump(_storageScript.Instance);
        Assert.Contains(Card + "|", bag);
        Assert.Contains("Wolf Card,1,Wolf Card,Grey,300,6,6,7,3,5,5,3,70|", equipment);

        // The saves written by the moves become the next save, and the rebuilt room must match the
        // dumps.
        save["Inventory"] = Saved("SAVEINV");
        save["Equipment"] = Saved("SAVEEQUIP");
        save["Storage"] = Saved("SAVESTO");
        World.Room(save);

        Assert.Equal(bag, Dump(Inventory_Script.Instance));
        Assert.Equal(equipment, Dump(_equipmentScript.Instance));
        Assert.Equal(storage, Dump(_storageScript.Instance));

        save["Inventory"] = "Herbs,3;Flint,2";  // the bag fetched again: a plain stack where the card lay
        // LOADINV answers with a bag that has a plain stack where the card was.
        StandInBackend.SetEventReply("LOADINV", new GSData(save));
        Object.FindObjectOfType<TestDisplayName>().LoadInventory();
        StandInHost.RunFrames(1);
        // The reload clears the old card data from that slot, so it dumps as a plain "Flint,2".
        Assert.StartsWith("Herbs,3|Flint,2|||", Dump(Inventory_Script.Instance));  // no card data left on the slot
    }

    [Fact]
    public void C10_StorageChest()
    {
        Dictionary<string, object> save = SaveWith("Oak Wood,9;Flint,2");
        save["STOR"] = "2/0,0,0/0/0/0";
        World.Room(save);
        // Entering building 3 shows its button. Opening the storage panel stands for pressing it.
        Enter(RoomScene.Buildings[3]);
        Assert.True(GUI_MANAGER.instance._buipanel[3]._intBtn.activeSelf);
        Open(Inventory_Script.Instance);
        _storageScript chest = Open(_storageScript.Instance);  // the chest's button

        Move(BagSlot(0), StorageSlot(0));  // put in
        // Putting Flint onto Oak Wood swaps the two stacks, and the storage save has 10 slots.
        Move(BagSlot(1), StorageSlot(0));  // onto a full slot: swapped
        Assert.Equal("Flint,2", Content(StorageSlot(0)));
        Assert.Equal("Oak Wood,9", Content(BagSlot(1)));
        Assert.Equal("Flint,2;;;;;;;;;", Saved("SAVESTO"));
        Move(StorageSlot(0), BagSlot(4));  // take out
        Assert.Equal(";;;;;;;;;", Saved("SAVESTO"));
        // Taking the flint out empties storage and puts it in bag slot 4.
        Assert.Equal(";Oak Wood,9;;;Flint,2;;;;;;;;;;;;;;;", Saved("SAVEINV"));

        Exit(RoomScene.Buildings[3]);  // walking away closes it
        StandInHost.RunSeconds(0.3f);
        // Leaving the building fades the chest out and closes it within 0.3 s, and its button is
        // hidden.
        Assert.Equal(0f, chest.canvasGroup.alpha);
        Assert.False(chest.IsOpen);
        Assert.False(GUI_MANAGER.instance._buipanel[3]._intBtn.activeSelf);
    }

    [Fact]
    public void C11_QuickUseBarAndEating()
    {
        World.Room(SaveWith("Raw Boar Meat,3;Flint,4;Herbs,2;Cooked Trout,1;Wild Berries,2"));
        Player p = Player.instance;
        _actionButton[] bar = _actionsScript.instance.GetComponentsInChildren<_actionButton>();
        // The bar lists only food, in bag order, and skips the flint.
        Assert.Equal(new[] { "Raw Boar Meat,3", "Herbs,2", "Cooked Trout,1", "Wild Berries,2" },
            System.Array.ConvertAll(bar, b => b._itemName + "," + b._itemSize));

        p.DecreaseHealth(50);
        float hurt = p._currentUnitHealth;
        // The player is selected before eating.
        GameObject.Find("PlayerClick").GetComponent<_selectionScript>().OnPointerClick(new PointerEventData());
        // Eating takes one meat, saves the bag and starts the eating animation, and the player
        // cannot move while it plays.
        QuickButton("Raw Boar Meat")._useItem();

        Assert.Equal(2, Bag("Raw Boar Meat"));
        Assert.StartsWith("Raw Boar Meat,2;", Saved("SAVEINV"));
        Assert.True(p.animator.GetBool("_eating"));
        Assert.False(p._freeToMove);
        Assert.Equal("2", QuickButton("Raw Boar Meat").GetComponentInChildren<Text>().text);
        foreach (_actionButton b in _actionsScript.instance.GetComponentsInChildren<_actionButton>())  // shared cooldown
            Assert.Equal((false, "3"), (b.GetComponent<Button>().enabled, b._cd.text));
        p.SendMessage("_eat");  // the eating animation's event: 20 nutrition
        // The animation's _eat event adds 20 health.
        Assert.Equal(hurt + 20, p._currentUnitHealth);

        StandInHost.RunSeconds(3.1f);
        Assert.True(p._freeToMove);
        // After 3.1 s the player can move again and every button is back on.
        Assert.Equal((true, ""), (QuickButton("Herbs").GetComponent<Button>().enabled, QuickButton("Herbs")._cd.text));

        QuickButton("Wild Berries")._useItem();  // a cooldown that ends while the bar is empty
        _actionsScript.instance._clearActions();
        StandInHost.RunSeconds(3.1f);
        Inventory_Script.Instance._actionsCheck();  // filled again after it
        // A cooldown that ends while the bar is cleared still leaves the refilled buttons on, with
        // no countdown and a white icon.
        Assert.Equal((true, "", Color.white), (QuickButton("Herbs").GetComponent<Button>().enabled, QuickButton("Herbs")._cd.text, QuickButton("Herbs")._food.color));

        p.joystick.OnPointerDown(At(250, 150));
        QuickButton("Cooked Trout")._useItem();
        // While the stick is pressed, eating is refused with a message and the trout stays in the
        // bag.
        Assert.Equal("cannot eat while running", _errorScript.instance._errorText.text);
        Assert.Equal(1, Bag("Cooked Trout"));
    }
}
