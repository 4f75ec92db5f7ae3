/*
 * Drives the game's progress, market and small-script behaviour through whole scenes and checks
 * the results through the components' public fields. Each test builds a scene with World.Room,
 * World.Map or World.Prototype, most of them from a save made with Save, then calls game methods
 * directly and advances time with StandInHost.RunSeconds or RunFrames so that fades, pop-ups and
 * animations finish before the checks. Outgoing events are read back from StandInBackend.Sent.
 * Some tests clear that log first so that only the requests of the step under test remain. Canned
 * replies and errors are set before the call that sends them. The static helpers turn pooled
 * objects, market tiles and sheet texts into plain values so the assertions compare strings and
 * numbers.
 */
using System.Collections.Generic;
using System.Linq;
using GameSparks.StandIn;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static World;

// Sections G (progress), H (market) and I (windows, sound, camera, small scripts), each run in the example's scenes.
public class ProgressMarketMiscJobsTests
{
    /// <summary>
    /// Evaluated on every access, so it returns whatever PlayerStats.instance holds at that moment;
    /// this matters in tests that rebuild the room partway through and must read the new scene's
    /// stats.
    /// </summary>
    static PlayerStats Stats => PlayerStats.instance;

    /// <summary>
    /// A skill button counts as unlocked only when its Button is enabled and the Image at index 1
    /// is pure white. GetComponentsInChildren lists the object's own Image first when it has one,
    /// so index 1 is the first child tint; failing either check means locked.
    /// </summary>
    static bool Unlocked(GameObject button) => button.GetComponent<Button>().enabled && button.GetComponentsInChildren<Image>()[1].color == Color.white;

    [Fact]
    public void G01_LevelsAtLoad()
    {
        // The save keys feed the stat indices checked below: the 1200 lands in slot 20, the 350
        // knapping exp in slot 6, and the coins go straight to the coin text.
        World.Room(Save(("_INV", 1200), ("_KNA", 350), ("THELL", 75.5f)));

        // 1200 exp sits inside level 5, whose upper threshold is 1500. The bar's 0.4 is not 1200 /
        // 1500, so the fill is not exp over the next threshold.
        Assert.Equal(5, Stats.CurrentLevelsI[20]);
        Assert.Equal("Lv. 5", Stats.CurrentLevelsT[20].text);
        Assert.Equal("1200  /  1500", Stats.States[20].text);
        Assert.Equal(0.4f, Stats.ExpBars[20].fillAmount, 3);
        Assert.Equal(3, Stats.CurrentLevelsI[6]);
        // The coin text keeps the fraction: 75.5 is shown as is.
        Assert.Equal("75.5", Stats._thellCoinsText.text);
        // Knapping at level 3 unlocks its button, while fishing and crafting, which have no exp in
        // the save, stay locked under both of Unlocked's checks.
        Assert.True(Unlocked(RoomScene.Gui._knappingBtn));
        Assert.False(Unlocked(RoomScene.Gui._fishingBtn));
        Assert.False(Unlocked(RoomScene.Gui._craftingBtn));

        // Knapping exp past the level table's last threshold loads as the last level, with all its exp.
        World.Room(Save(("_KNA", 500000)));
        // The state text then shows exp larger than its cap, 500000 over 485100, rather than a
        // clamped or wrapped number.
        Assert.Equal(98, Stats.CurrentLevelsI[6]);
        Assert.Equal("500000  /  485100", Stats.States[6].text);
    }

    // The shown (active) children of an object, e.g. pooled copies under their controller.
    static GameObject[] Active(Component parent) => parent.transform.Cast<Transform>().Select(t => t.gameObject).Where(g => g.activeSelf).ToArray();

    /// <summary>
    /// Takes the first Enemy-tagged object that carries a _rex. First throws if the room holds
    /// none, so the tests that use it need a room with animals.
    /// </summary>
    static GameObject Boar() => GameObject.FindGameObjectsWithTag("Enemy").First(e => e.GetComponent<_rex>() != null);

    // The texts of the shown pooled objects under a controller.
    static string[] Shown(Component controller) => controller.GetComponentsInChildren<Text>().Select(t => t.text).ToArray();

    // The requests sent with this event key, as "attribute:attribute".
    static string[] Sent(string key, string a, string b) => StandInBackend.Sent.Where(r => r.EventKey == key).Select(r => r.Attributes[a] + ":" + r.Attributes[b]).ToArray();

    [Fact]
    public void G02_GainExpAndLevelUp()
    {
        World.Room();
        // Clearing after the room is built drops the requests sent while loading, so the Sent
        // checks below see only what AddExperience sends.
        StandInBackend.Sent.Clear();

        // Experience holds the pending amount. AddExperience(6) books it to category 6 and a
        // quarter of it to category 20, as the 62.5 below shows (250 / 4).
        Stats.Experience = 250;
        Stats.AddExperience(6);

        // 250 exp passes the first threshold, so knapping goes from 1 to 2. The bar's 0.75 equals
        // (250 - 100) / (300 - 100), using the 100 and 300 thresholds named further down.
        Assert.Equal(2, Stats.CurrentLevelsI[6]);
        Assert.Equal("250  /  300", Stats.States[6].text);
        Assert.Equal(0.75f, Stats.ExpBars[6].fillAmount, 3);
        // The pop-up shows the category-20 share of 62.5 as +62, without its fraction.
        Assert.Contains("+250", Shown(_expPopUpController.instance));
        Assert.Contains("+62", Shown(_expPopUpController.instance));
        Assert.Contains("You have reached level 2 Knapping", Shown(_lvlUpScript.instance));
        // Click sound 4 is the one heard on a level-up. lastPlayed records the last clip handed to
        // that AudioSource.
        Assert.Same(_clickSounds.instance._sounds[4], _clickSounds.instance.GetComponent<AudioSource>().lastPlayed);
        Assert.True(Player.instance._levelUp.activeSelf);
        // The stored share keeps its fraction even though the pop-up and the request carry 62.
        Assert.Equal(62.5f, Stats.CurrentExperiences[20]);
        // Two _addBasicExp requests, each written as category:amount. The share for category 20
        // comes first and the knapping exp second, and this assertion depends on that order.
        Assert.Equal(new[] { "20:62", "6:250" }, Sent("_addBasicExp", "_ctgNmb", "_ctgExp"));
        // The manager's per-category cache is updated as well, so later reads of _skillExp agree
        // with PlayerStats.
        Assert.Equal(250, GameSparksManager.instance._ctgdata[6]._skillExp);

        // 700 knapping exp climb three levels through the self-calls; category 20 still gets 700 / 4.
        World.Room();
        // Starting from level 1, 700 exp ends at knapping level 4. Category 20 gets one share of
        // 700 / 4 = 175, not one share for each level gained.
        Stats.Experience = 700;
        Stats.AddExperience(6);
        Assert.Equal(4, Stats.CurrentLevelsI[6]);
        Assert.Equal(175f, Stats.CurrentExperiences[20]);

        // At knapping level 17, 1600 exp give a share of 400, which passes 100 and 300 in category 20.
        World.Room(Save(("_KNA", 13600)));
        // 13600 exp loads knapping at level 17. The share is 1600 / 4 = 400, and adding it in one
        // go still lifts category 20 from level 1 to level 3.
        Stats.Experience = 1600;
        Stats.AddExperience(6);
        Assert.Equal(400f, Stats.CurrentExperiences[20]);
        Assert.Equal(3, Stats.CurrentLevelsI[20]);
    }

    /// <summary>
    /// Finds a sheet text by its GameObject name. First throws if no stat text has that name.
    /// </summary>
    static string Sheet(string stat) => _equipmentScript.Instance._statTexts.First(t => t.name == stat).text;

    [Fact]
    public void G03_PlayerStats()
    {
        // Combat level 5 (Human base: vitality 10, toughness 5) and a chest piece with defence 3.
        World.Room(Save(("_COM", 1200), ("Equipment", ";;Boar Chest Piece I.,1")));
        Player p = Player.instance;

        // The same 1200 exp gives level 5 here as it does in category 20 in G01.
        Assert.Equal(5, p._lv);
        Assert.Equal(175, p._maxHp);   // 10 * (10 + 5) + 5 * 5
        Assert.Equal(10, p._def);      // (int)(0.5 * (5 + 5) + 0.5 * 5) + 3
        Assert.Equal("175", Sheet("MaxHp"));
        Assert.Equal("10", Sheet("Defense"));
        // The sheet's vitality is the 10 base plus the level 5, the sum used inside the max-HP
        // formula above.
        Assert.Equal("15", Sheet("Vitality"));
        // The health text shows current over max, so a freshly loaded player starts at full
        // health.
        Assert.Equal("HP 175 / 175", p._unitHealthText.text);
    }

    [Fact]
    public void G04_TestGrants()
    {
        World.Room();
        Player p = Player.instance;
        GameObject tree = GameObject.FindGameObjectsWithTag("Tree")[0];
        // Entering the tree makes it the player's target. The _addExp request below then carries
        // the tree's name as its object number.
        Enter(tree);

        // The test grants use the normal exp paths. 150 forestry exp lifts category 5 to level 2
        // and is sent as _addExp; 50 crafting exp goes to category 4 and is sent as _addBasicExp.
        Stats._testAddforestryexp(150);
        Stats._testAddcraftingexp(50);
        p._getWoodTest("Oak Wood");
        // _getConsumable reads the item name from the input field, so the text must be set before
        // the call.
        p._inputField.text = "Herbs";
        p._getConsumable();
        p._getCard("Boar Card");

        Assert.Equal(2, Stats.CurrentLevelsI[5]);
        Assert.Equal(50f, Stats.CurrentExperiences[4]);
        Assert.Equal(new[] { "5:150" }, Sent("_addExp", "_categoryType", "_categoryExp"));
        Assert.Equal(tree.name, World.LastSent("_addExp").Attributes["_objectNmb"].ToString());
        Assert.Contains("4:50", Sent("_addBasicExp", "_ctgNmb", "_ctgExp"));
        Assert.Equal(1, Bag("Oak Wood"));
        Assert.Equal(1, Bag("Herbs"));
        // A new card is saved with its data after the count: the card name again, a game name,
        // 2450 exp and the rest of its fields.
        Assert.Contains("Boar Card,1,Boar Card,Bonnie,2450,", Saved("SAVEINV"));
    }

    static _marketTest Market => _marketTest.instance;

    // Opens the bag and the market (the bazaar button) with this listing, and lets both fade in.
    static void OpenMarket(params (string item, int qty)[] listing)
    {
        // The market list reply is built from the listing pairs. An empty listing gives an empty
        // market, which the sell tests use to open the window without tiles.
        StandInBackend.SetEventReply("_retrieveMarketList",
            Data("_market", listing.Select(l => Data("_itemName", l.item, "_itemQty", l.qty)).ToList()));
        // Every price check answers min 10, max 30 and a quantity of 500; the price comments in
        // H02 and H03 are worked from these three numbers.
        StandInBackend.SetEventReply("_itemPriceCheck", Data("_minValue", 10, "_maxValue", 30, "_itemQty", 500));
        Inventory_Script.Instance.Open();
        Market.GetComponent<_marketInv>().Open();
        // The bag is opened before the market, and one second of run time lets both fade-ins
        // finish; H01 checks the market's alpha at 1.
        StandInHost.RunSeconds(1);
    }

    static GameObject[] Tiles() => Active(Market._panelTab.transform);

    static float Coins => GameSparksManager.instance._thellCoins;

    // Picks up the first bag slot and releases it over the open market.
    static void DragToMarket()
    {
        // The calls follow a real drag. The first bag slot is clicked to lift its stack, the
        // pointer leaves the bag, and it enters both of the market's pointer zones. The stack is
        // then released with Inspector over the market.
        Inventory_Script bag = Inventory_Script.Instance;
        _marketInv market = Market.GetComponent<_marketInv>();
        GameObject slot = bag.inventorySlots[0].gameObject;
        bag.PointerEnter();
        bag.MoveItem(slot);
        bag.PointerExit();
        market.PointerEnter();
        market.PointerEnter1();
        bag.Inspector(slot);
    }

    [Fact]
    public void H01_Listing()
    {
        World.Room();
        // Three listings give three tiles, named and ordered as listed.
        OpenMarket(("Flint", 1500), ("Oak Wood", 12), ("Herbs", 6));

        GameObject[] tiles = Tiles();
        Assert.Equal(new[] { "Flint", "Oak Wood", "Herbs" }, tiles.Select(t => t.name));
        // Quantities from 1000 up are shortened, so 1500 shows as 1.5K, while 12 and 6 show in
        // full.
        Assert.Equal(new[] { "1.5K", "12", "6" }, tiles.Select(t => t.GetComponentInChildren<Text>().text));
        Assert.Equal("Flint", tiles[0].GetComponent<Image>().sprite.name);
        Assert.Equal("Herbs", tiles[2].GetComponent<Image>().sprite.name);
        // Each tile's sprite is looked up by item name, and the market has fully faded in after
        // OpenMarket's second.
        Assert.Equal(1f, Market._canvasGroup.alpha);
    }

    [Fact]
    public void H02_Sell()
    {
        // Five herbs and 10 coins. The empty listing only serves to open the market.
        World.Room(Save(("Inventory", "Herbs,5"), ("THELL", 10f)));
        OpenMarket();
        DragToMarket();

        // The drag takes the whole stack out of the bag before any sale is confirmed.
        Assert.Equal(0, Bag("Herbs"));
        Assert.True(Market._popUpSell.activeSelf);
        Assert.Equal("6", Market._itemPrice.text);   // 30 % of 30 - (30 - 10) * 500 / 1000
        // The profit is the unit price times the slider amount, which starts at the whole stack: 6
        // * 5 = 30.
        Assert.Equal("30", Market._profit.text);
        Market._sliderGO.value = 3;
        // _updateQuantity recomputes the profit for the new slider value: 6 * 3 = 18.
        Market._updateQuantity();
        Assert.Equal("18", Market._profit.text);
        StandInBackend.Sent.Clear();
        // Confirming sells only the slider amount. Three herbs go to the store, the other 2 come
        // back to the bag, and coins rise from 10 to 28.
        Market._sellItemEnd();

        Assert.Equal(new[] { "Herbs:3" }, Sent("_putItemInStore", "_itemName", "_itemQty"));
        Assert.Equal(2, Bag("Herbs"));
        Assert.Equal(28f, Coins);
        Assert.Equal("28", Stats._thellCoinsText.text);
        // The new total is also sent as UPDCOINS and the bag is saved, so the request, the save
        // and the shown 28 agree.
        Assert.Equal("28", World.LastSent("UPDCOINS").Attributes["THELLS"].ToString());
        Assert.StartsWith("Herbs,2;", Saved("SAVEINV"));
        Assert.False(Market._popUpSell.activeSelf);
    }

    [Fact]
    public void H02_FailedSaleGivesNoCoinsAndBackOnlyTheItems()
    {
        World.Room(Save(("Inventory", "Herbs,5"), ("THELL", 10f)));
        OpenMarket();
        DragToMarket();
        // The error is set before confirming, so the _putItemInStore request made by _sellItemEnd
        // fails with it.
        StandInBackend.SetEventError("_putItemInStore", "timeout");
        Market._sliderGO.value = 3;

        Market._sellItemEnd();

        // After the failure all 5 herbs are back, including the 3 meant for sale. Coins stay at 10
        // and the save holds the full stack.
        Assert.Equal(5, Bag("Herbs"));
        Assert.Equal(10f, Coins);
        Assert.StartsWith("Herbs,5;", Saved("SAVEINV"));
    }

    [Fact]
    public void H02_ReturnItemGivesItBack()
    {
        World.Room(Save(("Inventory", "Herbs,5")));
        OpenMarket();
        DragToMarket();
        Assert.Equal(0, Bag("Herbs"));

        // _returnItem cancels before any request: the stack comes back whole and no
        // _putItemInStore is sent.
        Market._returnItem();

        Assert.Equal(5, Bag("Herbs"));
        Assert.Null(World.LastSent("_putItemInStore"));
    }

    [Fact]
    public void H03_Buy()
    {
        World.Room(Save(("THELL", 100f)));
        OpenMarket(("Flint", 500));
        // A _status of 1 in the reply is what the buy path receives here. With it, the items and
        // coins below are applied.
        StandInBackend.SetEventReply("_buyItem", Data("_status", 1));

        Market._priceCheck(Tiles()[0]);
        Assert.True(Market._popUpBuy.activeSelf);
        // Buying uses the full price of 20, without the 30 % taken on selling.
        Assert.Equal("20", Market._itemPriceBuy.text);   // 30 - (30 - 10) * 500 / 1000
        Market._sliderBuyGO.value = 3;
        Market._updateBuySlider();
        Assert.Equal("60", Market._priceBuy.text);
        StandInBackend.Sent.Clear();
        // Three at 20 cost 60, so coins fall from 100 to 40 and the bag gains 3 flint. The new
        // total is sent as UPDCOINS and the bag is saved.
        Market._buyItem();

        Assert.Equal(new[] { "Flint:3" }, Sent("_buyItem", "_itemName", "_itemQty"));
        Assert.Equal(3, Bag("Flint"));
        Assert.Equal(40f, Coins);
        Assert.Equal("40", World.LastSent("UPDCOINS").Attributes["THELLS"].ToString());
        Assert.StartsWith("Flint,3;", Saved("SAVEINV"));
        Assert.False(Market._popUpBuy.activeSelf);
    }

    [Fact]
    public void H03_NotEnoughCoinsShowsErrorAndSendsNothing()
    {
        // 50 coins cannot pay for 3 * 20 = 60.
        World.Room(Save(("THELL", 50f)));
        OpenMarket(("Flint", 500));
        Market._priceCheck(Tiles()[0]);
        Market._sliderBuyGO.value = 3;
        StandInBackend.Sent.Clear();

        // The coin check comes before any send. The log cleared just before stays empty, and
        // neither coins nor bag change.
        Market._buyItem();

        Assert.Equal("not enough thell coins", _errorScript.instance._errorText.text);
        Assert.True(_errorScript.instance._errorMessage.activeSelf);
        Assert.Empty(StandInBackend.Sent);
        Assert.Equal(50f, Coins);
        Assert.Equal(0, Bag("Flint"));
    }

    // The tint of a library row (its second Image) under the window of a category.
    static Color Tint(_openingSkillCategory opening, int cat, string row) => opening._categoriesskills[cat]._categoryWindow.transform.Find("Library/" + row).GetComponentsInChildren<Image>()[1].color;

    [Fact]
    public void I01_SkillWindows()
    {
        // Library rows up to the player's level are tinted white and higher ones black. At
        // forestry 20, the level 10 row is open and the level 30 row is closed.
        World.Room(Save(("_KNA", 350), ("_FOR", 20000)));   // knapping level 3, forestry level 20
        _openingSkillCategory opening = Object.FindObjectOfType<_openingSkillCategory>();

        // Three windows are opened in turn. The checks on window 5 after 6 and 10 show that
        // opening later windows leaves earlier ones and their tints in place.
        opening._openWindow(5);
        opening._openWindow(6);
        opening._openWindow(10);

        Assert.True(opening._mainPanel.GetComponent<Image>().enabled);
        Assert.True(opening._categoriesskills[5]._categoryWindow.activeSelf);
        Assert.Equal(Color.white, Tint(opening, 5, "Content/Rows/Level10"));
        Assert.Equal(Color.black, Tint(opening, 5, "Content/Rows/Level30"));
        // Knapping's library shows Panel0. At knapping level 3, its level 1 entry is white and its
        // level 10 entry is black.
        Assert.True(opening._categoriesskills[6]._categoryWindow.transform.Find("Library/KnappingLibrary/Panel0").gameObject.activeSelf);
        Assert.Equal(Color.white, Tint(opening, 6, "KnappingLibrary/Panel0/Entries/Level1"));
        Assert.Equal(Color.black, Tint(opening, 6, "KnappingLibrary/Panel0/Entries/Level10"));
        // Hunting, which has no exp in the save, shows Panel1 with the same split at level 1.
        Assert.True(opening._categoriesskills[10]._categoryWindow.transform.Find("Library/HuntingLibrary/Panel1").gameObject.activeSelf);
        Assert.Equal(Color.white, Tint(opening, 10, "HuntingLibrary/Panel1/Entries/Level1"));
        Assert.Equal(Color.black, Tint(opening, 10, "HuntingLibrary/Panel1/Entries/Level10"));
    }

    [Fact]
    public void I02_ErrorMessages()
    {
        World.Room();
        _errorScript error = _errorScript.instance;

        error._sendError("cannot eat while running");
        Assert.True(error._errorMessage.activeSelf);
        Assert.Equal("cannot eat while running", error._errorText.text);

        // Running just past the message's animation length hides the message again without any
        // further call.
        StandInHost.RunSeconds(2.1f);   // the message's animation length
        Assert.False(error._errorMessage.activeSelf);
    }

    /// <summary>
    /// The clip last played on the component's own AudioSource.
    /// </summary>
    static AudioClip Heard(Component c) => c.GetComponent<AudioSource>().lastPlayed;

    [Fact]
    public void I03_Sounds()
    {
        World.Room(Save(("Inventory", "Flint,1"), ("Equipment", ";;;;;;Flint Chopper,1;;;;;;;;")));
        // Five seconds of run time lets the ambience and the song start before they are checked.
        StandInHost.RunSeconds(5);

        _walkingSounds walk = _walkingSounds.instance;
        // A step on land plays one of the first three walking sounds.
        RoomScene.PlayerObject.SendMessage("_step");
        Assert.Contains(walk.source.lastPlayed, walk._sounds.Take(3));
        Enter(GameObject.FindGameObjectWithTag("Water"));
        // After entering the Water-tagged area, steps play from the remaining sounds instead.
        RoomScene.PlayerObject.SendMessage("_step");
        Assert.Contains(walk.source.lastPlayed, walk._sounds.Skip(3));

        _combatSounds combat = _dmgParticlesController.instance.GetComponent<_combatSounds>();
        // A hit plays one of the first three combat sounds.
        _dmgParticlesController.instance.Hit(Vector3.zero);
        Assert.Contains(combat.source.lastPlayed, combat._sounds.Take(3));

        Inventory_Script.Instance.Open();
        // Lifting a bag slot plays click sound 0.
        Inventory_Script.Instance.MoveItem(Inventory_Script.Instance.inventorySlots[0].gameObject);
        Assert.Same(_clickSounds.instance._sounds[0], Heard(_clickSounds.instance));

        AudioSource ambience = Object.FindObjectOfType<_ambienceSounds>().GetComponent<AudioSource>();
        // The ambience clip loops, and both it and the song carry _11, the home position code that
        // B03 finds after a respawn.
        Assert.Equal("Ambience_11", ambience.clip.name);
        Assert.True(ambience.isPlaying && ambience.loop);

        _songScript song = _spawningScript.instance.GetComponent<_songScript>();
        Assert.Equal("Song01_11", song._source.clip.name);
        Assert.True(song._source.isPlaying);

        SoundScript button = Object.FindObjectOfType<SoundScript>();
        button.PlaySound();
        Assert.Same(button.sound, Heard(button));

        // The player fells a tree: its fall object comes out in its place and plays the fall sound.
        GameObject oak = GameObject.FindGameObjectsWithTag("Tree")[0];
        Enter(oak);
        Player.instance.RotatePlayer();
        // At most 50 swings are made, stopping as soon as the oak is inactive.
        for (int i = 0; i < 50 && oak.activeSelf; i++) RoomScene.PlayerObject.SendMessage("_getItem");
        // One frame then lets the fall object appear at the oak's position with its sound playing.
        StandInHost.RunFrames(1);
        TreeFallScript fall = Object.FindObjectOfType<TreeFallScript>();
        Assert.Equal(oak.transform.position, fall.transform.position);
        Assert.True(fall.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void I04_Camera()
    {
        // The map's camera: one finger pans it, two fingers spreading pinch-zoom it along its view.
        World.Map();
        Transform mapCam = Camera.main.transform;
        Vector3 start = mapCam.position;
        // One finger dragged 40 px to the right moves the camera 1 unit to the left, a pan of
        // 0.025 units per pixel against the finger's direction.
        StandInHost.Touches.Add(new Touch { phase = TouchPhase.Moved, position = new Vector2(500, 500), deltaPosition = new Vector2(40, 0) });
        StandInHost.RunFrames(1);
        Assert.Equal(start.x - 1, mapCam.position.x, 3);
        Vector3 before = mapCam.position;
        StandInHost.Touches.Clear();
        StandInHost.Touches.Add(new Touch { phase = TouchPhase.Stationary, position = new Vector2(100, 0) });
        // The stationary finger at 100 and the moving one, now at 320 after a 20 px move, widen
        // the gap from 200 to 220 px.
        StandInHost.Touches.Add(new Touch { phase = TouchPhase.Moved, position = new Vector2(320, 0), deltaPosition = new Vector2(20, 0) });
        StandInHost.RunFrames(1);
        Assert.Equal(1f, Vector3.Distance(before, mapCam.position), 3);   // 20 px wider * 0.05 along the view

        World.Room();
        Transform cam = Camera.main.transform, player = RoomScene.PlayerObject.transform;
        // The offset is taken before walking, and the camera must hold it exactly after the walk
        // and again after the shake.
        Vector3 offset = cam.position - player.position, walkStart = player.position;
        VirtualJoystick stick = Player.instance.joystick;

        // A press 100 px right of the stick's centre, held for a second, moves the player more
        // than 3 units along +x.
        stick.OnPointerDown(new PointerEventData { position = (Vector2)stick.transform.position + new Vector2(100, 0) });
        StandInHost.RunSeconds(1);
        stick.OnPointerUp(new PointerEventData());
        StandInHost.RunFrames(1);

        Assert.True(player.position.x > walkStart.x + 3);
        Assert.Equal(offset, cam.position - player.position);

        // On the next frame the shake has moved the camera off its offset. After 0.3 s the shake
        // is over and the offset is exact again.
        Player.instance._shakeCamera();
        StandInHost.RunFrames(1);
        Assert.NotEqual(offset, cam.position - player.position);
        StandInHost.RunSeconds(0.3f);
        Assert.Equal(offset, cam.position - player.position);

        // The player walks into the room's "Trigger Out" zone: the view widens.
        GameObject.FindGameObjectWithTag("Trigger Out").SendMessage("OnTriggerEnter", RoomScene.PlayerObject.GetComponent<Collider>());
        // The trigger message is sent by hand with the player's collider, so no physics step runs,
        // and the field of view is 64 at once, before any frame.
        Assert.Equal(64f, Camera.main.fieldOfView, 3);
    }

    [Fact]
    public void I05_PopUpsAndHitFeedback()
    {
        World.Room();
        GameObject boar = Boar();
        _itemsPopUpController items = _itemsPopUpController.instance;

        // Each call shows one pooled object. The checks read only active children, so hidden pool
        // copies are ignored.
        _lvlUpScript.instance._setPopUpLevel("You have reached level 2 Knapping");
        items.SetPopUpItemBasic("Flint", 0);
        items.SetPopUpItemWeapons("Flint Blade");
        _dmgTextController.instance._dmgToEnemyCrit(12, boar.transform);
        _dmgTextController.instance._missToEnemy(boar.transform);
        _dmgParticlesController.instance.Hit(new Vector3(2, 0, 3));

        Assert.Equal("You have reached level 2 Knapping", Active(_lvlUpScript.instance).Single().GetComponentInChildren<Text>().text);
        GameObject[] shown = Active(items);
        // Item pop-ups put "+1" and spaces before the name and use the item's sprite. Basic and
        // weapon pop-ups come out alike.
        Assert.Equal(new[] { "+1       Flint", "+1       Flint Blade" }, shown.Select(o => o.GetComponentInChildren<Text>().text));
        Assert.Equal(new[] { "Flint", "Flint Blade" }, shown.Select(o => o.GetComponentInChildren<Image>().sprite.name));
        Assert.Same(items._posItem, Heard(items));
        // The crit and the miss are both placed on the boar. OrderBy keeps the check independent
        // of pool order.
        Assert.Equal(new[] { "12", "Miss" }, Active(_dmgTextController.instance).Select(o => o.GetComponent<Text>().text).OrderBy(t => t));
        Assert.All(Active(_dmgTextController.instance), o => Assert.Equal(boar.transform.position, o.transform.position));
        // Particles sit at the given point lowered by 1.55: (2, 0, 3) becomes (2, -1.55, 3) in
        // local space.
        Assert.Equal(new Vector3(2, -1.55f, 3), Active(_dmgParticlesController.instance).Single().transform.localPosition);

        // After 3.1 s every pop-up, damage text and particle is inactive again.
        StandInHost.RunSeconds(3.1f);
        Assert.Empty(Active(_lvlUpScript.instance));
        Assert.Empty(Active(items));
        Assert.Empty(Active(_dmgTextController.instance));
        Assert.Empty(Active(_dmgParticlesController.instance));

        items.SetPopUpItemResource("Flint", 0);
        items.SetPopUpItemResource("Oak Wood", 1);
        // Resource pop-ups reuse the freed copies and show in call order.
        Assert.Equal(new[] { "Flint", "Oak Wood" }, Active(items).Select(o => o.GetComponentInChildren<Image>().sprite.name));
    }

    [Fact]
    public void I06_DisplayHelpers()
    {
        World.Room();

        // The rotation is compared as a string, so tiny float differences in the map icon's flat
        // 90-degree x turn do not fail it.
        Assert.Equal(Quaternion.Euler(90, 0, 0).ToString(), Boar().GetComponent<_rex>()._mapIcon.transform.rotation.ToString());

        FarmingWindowAnimation farmClose = Object.FindObjectOfType<FarmingWindowAnimation>();
        // The seed selection is opened first so that StartCo has a window to close. 0.6 s then
        // covers the closing.
        Object.FindObjectOfType<FarmingScript>()._openSeedsSelection();
        farmClose.StartCo();
        StandInHost.RunSeconds(0.6f);
        Assert.False(farmClose.GameObject.activeSelf);

        _openingSkillCategory opening = Object.FindObjectOfType<_openingSkillCategory>();
        // The taming window comes from the category list, so it must be opened through _openWindow
        // before its closing script is found.
        opening._openWindow(8);
        TamingWindowAnimation tamingClose = opening._categoriesskills[8]._categoryWindow.GetComponent<TamingWindowAnimation>();
        tamingClose.StartCo();
        StandInHost.RunSeconds(0.6f);
        Assert.False(tamingClose.GameObject.activeSelf);

        RoomScene.PlayerObject.GetComponent<_naomiScript>().DecreaseHealth(500);
        _lerpExample.instance._calculateDmg(500);
        StandInHost.RunFrames(1);
        // The bar is read one frame after _calculateDmg(500), the same 500 the player took.
        Assert.Equal(0.95f, _lerpExample.instance.GetComponent<Image>().fillAmount, 3);

        // GetPooledObject hands out an inactive copy.
        Assert.False(_skillBarsController.instance.GetPooledObject().activeSelf);

        // The prototype scene's helpers.
        System.IO.StringWriter log = new System.IO.StringWriter();
        System.IO.TextWriter console = System.Console.Out;
        System.Console.SetOut(log);
        // The console is redirected only while the prototype scene loads. The finally block
        // restores it even if loading throws, so later output is not captured.
        try { World.Prototype(); }
        finally { System.Console.SetOut(console); }
        StandInHost.RunFrames(100);

        // While loading, the prototype scene printed a position with two decimals, which the
        // captured log holds.
        Assert.Contains("(2.00, 0.00, 5.00)", log.ToString());
        // The frame-time label reads 20.0 ms and 1000 / 20 = 50 fps after 100 frames.
        Assert.Equal("20.0 ms (50 fps)", GUI.lastLabel);
        // The banner's quad as drawn: bottom corners black, top corners white.
        Color32[] drawn = Object.FindObjectOfType<Gradient>().GetComponent<Image>().canvasRenderer.GetMesh().colors32;
        // Only the red channel of the six vertices is compared, in drawn order, with 0 as black
        // and 255 as white.
        Assert.Equal(new byte[] { 0, 255, 255, 255, 0, 0 }, drawn.Select(c => c.r));

        StoneScript stone = Object.FindObjectOfType<StoneScript>();
        Material part = stone.parts[0].GetComponent<Renderer>().material;
        // The part's colour is read first, so the exit check can compare against what it was
        // before the hover.
        Color grey = part.GetColor("_Color");
        stone.SendMessage("OnMouseEnter");
        Assert.Equal(Color.white, part.GetColor("_Color"));
        stone.SendMessage("OnMouseExit");
        Assert.Equal(grey, part.GetColor("_Color"));

        // The random test object sits exactly on _player.
        Assert.Equal(_player.instance.transform.position, Object.FindObjectOfType<_randomTestScript>().transform.position);

        SelectAvatar avatars = Object.FindObjectOfType<SelectAvatar>();
        avatars._openPaleolithic();
        Assert.True(avatars.Paleolithic.activeSelf);

        detectHit hit = Object.FindObjectOfType<detectHit>();
        hit.animator.Play("Attack");
        hit.SendMessage("OnTriggerEnter", GameObject.FindGameObjectWithTag("enemy").GetComponent<Collider>());
        // The animator is put into Attack before the trigger, and afterwards the health bar reads
        // 80.
        Assert.Equal(80f, hit.healthbar.value);
    }

    [Fact]
    public void I07_PrototypeMovers()
    {
        World.Prototype();
        VirtualJoystick stick = Object.FindObjectOfType<VirtualJoystick>();
        _player mover = _player.instance;
        trevor runner = Object.FindObjectOfType<trevor>();
        float moverZ = mover.transform.position.z, runnerZ = runner.transform.position.z;
        PointerEventData up = new PointerEventData { position = (Vector2)stick.transform.position + new Vector2(0, 100) };

        stick.OnPointerDown(up);
        StandInHost.RunSeconds(1);

        Assert.Equal(5f, mover.transform.position.z - moverZ, 1);      // straight up on the stick: forward, 5 units a second
        Assert.True(mover.animator.GetBool("Running"));
        // In the same second, trevor moves 4 units along +z and sets both Moving and Running.
        Assert.Equal(4f, runner.transform.position.z - runnerZ, 1);
        Assert.True(runner.animator.GetBool("Moving") && runner.animator.GetBool("Running"));

        stick.OnPointerUp(up);
        StandInHost.RunFrames(1);
        // One frame after release, Running and Moving are cleared.
        Assert.False(mover.animator.GetBool("Running"));
        Assert.False(runner.animator.GetBool("Moving"));

        // _startCast sets Cast at once, and setbethune sets the bethune field, with no time
        // passing.
        mover._startCast();
        Assert.True(mover.animator.GetBool("Cast"));
        runner.setbethune();
        Assert.True(runner.bethune);
    }
}
