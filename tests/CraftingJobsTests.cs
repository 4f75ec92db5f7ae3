using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static World;

// Section D: the crafting stations, each run in the room from its panel's buttons, as a player works them.
public class CraftingJobsTests
{
    // The save of a player who carries `bag` ("item,count;..." one slot each), with skill levels by save key.
    static Dictionary<string, object> Save(string bag, params (string key, int level)[] levels)
    {
        Dictionary<string, object> save = ServerData.NewPlayerSave();
        save["Inventory"] = bag;
        foreach (var l in levels) save[l.key] = 50 * (l.level - 1) * l.level + 1;
        return save;
    }

    // Loads the room from `save`, with `building` built at home (if the save has not), and walks into it: its button shows.
    static void Enter(int building, Dictionary<string, object> save)
    {
        string key = GameData.BuildingKeys[building];
        if ((string)save[key] == GameData.NotBuilt) save[key] = "2/0,0,0/0/0/0";
        World.Room(save);
        World.Enter(RoomScene.Buildings[building]);
        Assert.True(RoomScene.Gui._buipanel[building]._intBtn.activeSelf);
    }

    // Enters the fireplace of `save` with a fire of 180 s lit `secondsAgo` before now.
    static void EnterByFire(Dictionary<string, object> save, int secondsAgo)
    {
        save["FIRE"] = "2/0,0,0/0/1-0-180/2";
        save["_FIRESET"] = ServerData.Now() - secondsAgo * 1000;
        Enter(1, save);
    }

    static void Start(int building, string bag, params (string key, int level)[] levels) { Enter(building, Save(bag, levels)); }

    static GameObject Child(GameObject parent, string path) { return parent.transform.Find(path).gameObject; }

    // An animation event on the player, n times.
    static void Event(string name, int n) { for (int i = 0; i < n; i++) RoomScene.PlayerObject.SendMessage(name); }

    static int SkillExp(int category) { return GameSparksManager.instance._ctgdata[category]._skillExp; }

    // Opens the knapping place on the flint chopper, `amount` of them.
    static _knapping KnappChoppers(int amount)
    {
        RoomScene.Gui._openPanel(4);
        _knapping k = _knapping.instance;
        k._openStoneSel();
        k._openTabSelection(k._resourcesamount[0]._resGO);
        k._openTypeSelection();
        k._openKnappTab(Child(k._oldowan, "Flint/Flint Chopper"));
        k._knappAmountSlider.value = amount;
        k._updateText();
        return k;
    }

    [Fact]
    public void D01_Knapping()
    {
        Start(4, "Flint,5", ("_KNA", 1));
        Random.InitState(3);
        _knapping k = KnappChoppers(2);
        Assert.Equal("5", k._resourcesamount[0]._resGO.GetComponentInChildren<Text>().text);
        Assert.False(Child(k._oldowan, "Flint/Flint Handaxe").GetComponent<Button>().enabled);   // level 3
        Assert.Equal(1, k._reqLv);
        k._startKnapping();
        Event("_knappItem", 8);   // three strokes and a finish per stone

        Assert.Equal(3, Bag("Flint"));
        Assert.Equal(2, Bag("Flint Chopper"));
        Assert.Equal(1 + 2 * 10, SkillExp(6));
        Assert.Contains("Flint Chopper,", Saved("SAVEINV"));
        Assert.False(k._actionTimeGO.activeSelf);   // done: the player stepped out

        k._startKnapping();                          // one more, stopped after a stroke: no stone taken
        Event("_knappItem", 1);
        k._stopKnapping();
        Assert.True(k._knappAmountSlider.enabled && !k._actionTimeGO.activeSelf);
        Assert.Equal(3, Bag("Flint"));

        // level 7, five above the chopper's 2: a stroke less for every stone (two and a finish), not fewer and fewer
        Start(4, "Flint,2", ("_KNA", 7));
        KnappChoppers(2)._startKnapping();
        Event("_knappItem", 5);
        Assert.Equal(1, Bag("Flint"));
        Event("_knappItem", 1);
        Assert.Equal(0, Bag("Flint"));

        // Knapping level 2 (101 exp) adds a level's bonus to the chance, not 100: of eight flint choppers some fail.
        Start(4, "Flint,8", ("_KNA", 2));
        Random.InitState(3);
        KnappChoppers(8);
        Event("_knapp", 16);   // two strokes per stone
        Assert.Equal(0, Bag("Flint"));
        Assert.InRange(Bag("Flint Chopper"), 1, 7);
    }

    // Lays a fire of this wood and form (set-up time: a teepee 3 s, a log cabin 5 s).
    static void Lay(_fireplaceScript f, int wood, int form)
    {
        f._openWoodSelection();
        f._selectWoodType(wood);
        f._selectWoodForm(form);
        f._setUpLayout();
        StandInHost.RunSeconds(5.5f);
    }

    [Fact]
    public void D02_LayAndLightFire()
    {
        Start(1, "Oak Wood,3;Walnut Wood,5;Fire Plow,1", ("_FIR", 6));
        int exp = SkillExp(2);
        _fireplaceScript f = _fireplaceScript.instance;
        f._openWindow();
        f._openWoodSelection();
        Assert.Equal("3", f._woodamount[0]._woodGO.GetComponentInChildren<Text>().text);
        f._selectWoodType(0);
        f._selectWoodForm(1);                       // a log cabin takes 4: not enough oak
        Assert.False(f._setUpGO.GetComponent<Button>().enabled);
        Lay(f, 1, 1);                               // 4 walnut
        Assert.Equal(1, Bag("Walnut Wood"));
        Assert.Equal("2/0,0,0/0/2-1-0/0", World.LastSent("UPDBUI").Attributes["_data"]);
        Assert.Equal("Oak Wood,3;Walnut Wood,1;Fire Plow,1", Saved("SAVEINV").TrimEnd(';'));

        f._openFireTechnique();
        Assert.True(f._firetech[1]._techGO.activeSelf);   // the fire plow is in the bag
        Assert.False(f._firetech[0]._techGO.activeSelf);  // no iron pyrite
        f._selFireTech(1);
        f._igniteFire();
        StandInHost.RunSeconds(4.5f);               // ignition time 4 s
        Assert.True(f._usingFire && f._fireGO.activeSelf);
        Assert.Equal(600, f._fireDuration);          // a log cabin: 5 minutes of oak, walnut burns twice as long
        Assert.Equal("2/0,0,0/0/2-1-600/2", World.LastSent("_igniteFire").Attributes["_fireStg"]);
        Assert.Equal(exp + 40 + 40, SkillExp(2));    // the log cabin's exp and the fire plow's
        Assert.True(f._cookButton.GetComponent<Button>().enabled);
    }

    // A fire lit 170 s ago for 180 s: restored burning, fed, burnt out and cleared; a new one laid is there after a reload.
    [Fact]
    public void D03_KeepFeedClearFire()
    {
        Dictionary<string, object> save = Save("Oak Wood,5;Fire Plow,1", ("_FIR", 6));
        EnterByFire(save, 170);
        int exp = SkillExp(2);
        _fireplaceScript f = _fireplaceScript.instance;
        Assert.True(f._usingFire && f._fireGO.activeSelf && f._firetype[0]._typeGOVisual.activeSelf);
        Assert.InRange(f._fireTime, 5, 10);

        f._openWindow();
        f._openWoodSelection();
        f._selectWoodType(0);
        f._addWood();
        Assert.Equal(4, Bag("Oak Wood"));
        Assert.Equal("Oak Wood,4;Fire Plow,1", Saved("SAVEINV").TrimEnd(';'));
        Assert.InRange(f._fireTime, 65, 70);
        Assert.Equal("2/0,0,0/0/1-0-240/2", World.LastSent("UPDBUI").Attributes["_data"]);
        Assert.Equal(exp + 20, SkillExp(2));

        StandInHost.RunSeconds(71);
        Assert.False(f._usingFire || f._fireGO.activeSelf);
        Assert.True(f._ashGO.activeSelf && f._clearLand.activeSelf);
        Assert.False(f._cookButton.GetComponent<Button>().enabled);

        f._clearLayoutLand();
        Assert.False(f._ashGO.activeSelf);
        Assert.Equal("2/0,0,0/0/1-0-240/0", World.LastSent("UPDBUI").Attributes["_data"]);

        Lay(f, 0, 0);                               // a technique picked, then cleared and laid again
        f._openFireTechnique();
        f._selFireTech(1);
        f._clearLayoutLand();
        Lay(f, 0, 0);
        save["FIRE"] = World.LastSent("UPDBUI").Attributes["_data"];
        Enter(1, save);
        Assert.True(_fireplaceScript.instance._firetype[0]._typeGOVisual.activeSelf);
    }

    [Fact]
    public void D04_Cook()
    {
        EnterByFire(Save("Raw Boar Meat,3;Raw Wolf Meat,1", ("_COO", 1)), 10);
        Random.InitState(1);
        _fireplaceScript f = _fireplaceScript.instance;
        f._openWindow();
        Assert.True(f._cookButton.GetComponent<Button>().enabled);   // the fire burns
        f._openCookPanel();
        f._openMeatSelection();
        Assert.Equal("3", f._rawmeatamount[0]._foodGO.GetComponentInChildren<Text>().text);
        Assert.False(f._rawmeatamount[1]._foodGO.GetComponent<Button>().enabled);   // wolf: cooking level 3
        f._openCookingPanel(f._rawmeatamount[0]._foodGO);
        f._amountToCookSlider.value = 2;
        f._updateAmountToCook();
        f._startCooking();
        Event("_cookFood", 4);   // a turn and a finish per piece

        Assert.Equal(1, Bag("Raw Boar Meat"));
        Assert.Equal(2, Bag("Cooked Boar Meat"));
        Assert.Equal(1, Bag("Raw Wolf Meat"));
        Assert.Equal(1 + 2 * 15, SkillExp(1));
        Assert.Contains("Cooked Boar Meat,2", Saved("SAVEINV"));
        Assert.True(f._amountToCookSlider.enabled);   // done: the player stepped out

        // cooking level 6, five above the trout's 1: a turn less for every trout (two and a finish), not fewer and fewer
        EnterByFire(Save("Raw Trout,2", ("_COO", 6)), 10);
        f = _fireplaceScript.instance;
        f._openWindow();
        f._openCookPanel();
        f._openFishSelection();
        f._openCookingPanel(f._rawfishamount[0]._foodGO);
        f._amountToCookSlider.value = 2;
        f._updateAmountToCook();
        f._startCooking();
        Event("_cookFood", 5);
        Assert.Equal(1, Bag("Raw Trout"));
        Event("_cookFood", 1);
        Assert.Equal(0, Bag("Raw Trout"));
    }

    // Every shelter recipe in turn, each with its bar run out (the longest takes 3 s).
    [Fact]
    public void D05_Shelter()
    {
        Start(2, "Fiber,3;String,18;Oak Wood,19;Bones,3;Boar Rawhide,5;Flint Axe Head I.,1;Flint Burin,1", ("_CRA", 65));
        int exp = SkillExp(4);
        _shelterScript s = _shelterScript.instance;
        s._openWindow();
        Bars(() => s._crafting, 3.1f, s._prepareFishingRodBoneHook);   // the burin is seen with no wood list opened
        GameObject oak = s._woodamount[0]._woodGO;
        s._prepareHarpoonPanel();
        s._selectWoodType(oak);                     // no harpoon hook yet
        Assert.Equal("Requires a Harpoon Hook to make a harpoon", _errorScript.instance._errorText.text);
        Assert.False(s._crafting);
        Assert.Equal(19, Bag("Oak Wood"));

        s._checkInventory();                        // the heads in the bag
        s._selectHead(s._targetPanel.transform.GetChild(0).gameObject);
        s._selectWoodType(oak);
        Assert.Equal(1, Bag("Flint Oak Axe I."));
        System.Action clothing = () => { s._setTechnology("II."); s._setArmourType("Chest"); s._selectHideType(s._hideamount[0]._hideGO); };
        clothing();                                 // no needle yet: refused, and the string made next is made alone
        Assert.Equal("Requires a needle to stich clothing", _errorScript.instance._errorText.text);
        (System.Action prepare, bool wood)[] recipes =
        {
            (s._prepareString, false), (s._prepareHarpoonHook, false),
            (s._prepareBoneNeedle, false), (s._prepareFishingNet, false), (s._prepareHarpoonPanel, true),
            (s._prepareBasketPanel, true), (s._prepareFirePlowPanel, true), (s._prepareHandDrillPanel, true),
            (s._prepareBowDrillPanel, true), (s._prepareFishingRodPanel, true),
            (clothing, false),
        };
        foreach (var r in recipes)
        {
            r.prepare();
            if (r.wood) s._selectWoodType(oak);
            Assert.True(s._crafting);
            StandInHost.RunSeconds(3.1f);
            Assert.False(s._crafting);
        }

        foreach (string made in new[] { "Fishing Net", "Bone Needle", "Oak Harpoon", "Oak Basket", "Fire Plow", "Hand Drill",
            "Bow Drill", "Oak Fishing Rod", "Boar Chest Piece II.", "Flint Oak Axe I." })
            Assert.Equal(1, Bag(made));
        foreach (string used in new[] { "Fiber", "String", "Oak Wood", "Bones", "Boar Rawhide", "Flint Axe Head I.",
            "Harpoon Bone Hook", "Fishing Rod Bone Hook" })
            Assert.Equal(0, Bag(used));
        Assert.Equal(exp + 125 + 35 + 185 + 205 + 75 + 60 + 195 + 145 + 155 + 215 + 255 + 210 + 165, SkillExp(4));
        Assert.Contains("Boar Chest Piece II.,1", Saved("SAVEINV"));
    }

    // Works `recipes` in turn, each through its bar: start it (and pick the wood where it takes wood).
    static void Bars(System.Func<bool> crafting, float seconds, params System.Action[] recipes)
    {
        foreach (System.Action start in recipes)
        {
            start();
            Assert.True(crafting());
            StandInHost.RunSeconds(seconds);
            Assert.False(crafting());
        }
    }

    [Fact]
    public void D06_Hut()
    {
        Start(6, "Walnut Wood,2;Bones,1", ("_CRA", 45));
        _hutPanel h = _hutPanel.instance;
        h._openWindow();
        h._prepareBasketPanel();
        h._selectWoodType(h._woodamount[1]._woodGO);   // 2 walnut: not enough
        Assert.Equal("Requires 3x wood to craft a fishing basket", _errorScript.instance._errorText.text);
        h._prepareHarpoonHook();
        Assert.Equal("Requires a burin to craft a Harpoon Bone Hook", _errorScript.instance._errorText.text);
        Assert.False(h._crafting);
        Assert.Equal(2, Bag("Walnut Wood"));

        Start(6, "Oak Wood,10;String,6;Bones,1;Flint Spear Head I.,1;Flint Burin,1", ("_CRA", 45));
        int exp = SkillExp(4);
        h = _hutPanel.instance;
        h._openWindow();
        Bars(() => h._crafting, 3.1f, h._prepareHarpoonHook);   // the burin is seen with no wood list opened
        GameObject oak = h._woodamount[0]._woodGO;
        h._checkInventory();
        h._selectHead(h._targetPanel.transform.GetChild(0).gameObject);
        h._selectWoodType(oak);
        Bars(() => h._crafting, 3.1f, () => { h._prepareHarpoonPanel(); h._selectWoodType(oak); },
            () => { h._prepareBasketPanel(); h._selectWoodType(oak); },
            () => { h._prepareHandDrillPanel(); h._selectWoodType(oak); });

        foreach (string made in new[] { "Flint Oak Spear I.", "Oak Harpoon", "Oak Basket", "Hand Drill" })
            Assert.Equal(1, Bag(made));
        foreach (string used in new[] { "Oak Wood", "String", "Bones", "Flint Spear Head I.", "Harpoon Bone Hook" })
            Assert.Equal(0, Bag(used));
        Assert.Equal(exp + 125 + 185 + 195 + 145 + 215, SkillExp(4));
        Assert.Contains("Hand Drill,1", Saved("SAVEINV"));
    }

    [Fact]
    public void D07_House()
    {
        Start(7, "Oak Wood,7;String,3;Bones,1;Flint Pick Head I.,1;Limestone,2;Einkorn Wheat,2;Barley,2;Flint Burin,1", ("_CRA", 65));
        int exp = SkillExp(4);
        _housePanel h = _housePanel.instance;
        h._openWindow();
        Bars(() => h._crafting, 3.1f, h._prepareFishingRodBoneHook);   // the burin is seen with no wood list opened
        GameObject oak = h._woodamount[0]._woodGO;
        h._prepareBarleyFlour();                     // no grinding stones yet
        Assert.Equal("Requires grinding stone set", _errorScript.instance._errorText.text);
        Assert.False(h._crafting);

        h._checkInventory();
        h._selectHead(h._targetPanel.transform.GetChild(0).gameObject);
        h._selectWoodType(oak);
        Bars(() => h._crafting, 3.1f, () => { h._prepareFishingRodPanel(); h._selectWoodType(oak); },
            () => { h._prepareBowDrillPanel(); h._selectWoodType(oak); });
        Bars(() => h._crafting, 10.1f, h._prepareGrindingStone, h._prepareEinkornWheatFlour, h._prepareEinkornWheatFlour,
            h._prepareBarleyFlour, h._prepareBarleyFlour);

        foreach (string made in new[] { "Flint Oak Pick I.", "Oak Fishing Rod", "Bow Drill", "Grinding Stone Set" })
            Assert.Equal(1, Bag(made));
        Assert.Equal(2, Bag("Einkorn Wheat Flour"));
        Assert.Equal(2, Bag("Barley Flour"));
        foreach (string used in new[] { "Oak Wood", "String", "Bones", "Flint Pick Head I.", "Fishing Rod Bone Hook", "Limestone",
            "Einkorn Wheat", "Barley" })
            Assert.Equal(0, Bag(used));
        Assert.Equal(exp + 125 + 205 + 210 + 255 + 100 + 4 * 105, SkillExp(4));
        Assert.Contains("Barley Flour,2", Saved("SAVEINV"));
    }

    // A piece of each tier: each earns its own tier's exp.
    [Fact]
    public void D08_Tanning()
    {
        Start(5, "Boar Rawhide,15;Wolf Rawhide,4;String,15;Bone Needle,1", ("_CRA", 50));
        int exp = SkillExp(4);
        _tanningScript t = _tanningScript.instance;
        t._openWindow();
        t._setTechnology("I.");
        t._setArmourType("Legs");
        t._selectHideType(t._hideamount[1]._hideGO);   // 4 wolf hides
        Assert.Equal("Requires 5x hide", _errorScript.instance._errorText.text);
        Assert.False(t._crafting);

        GameObject boar = t._hideamount[0]._hideGO;
        Bars(() => t._crafting, 3.1f,
            () => { t._setTechnology("I."); t._setArmourType("Legs"); t._selectHideType(boar); },
            () => { t._setTechnology("II."); t._setArmourType("Chest"); t._selectHideType(boar); },
            () => { t._setTechnology("III."); t._setArmourType("Shoes"); t._selectHideType(boar); });

        foreach (string made in new[] { "Boar Legs Piece I.", "Boar Chest Piece II.", "Boar Shoes Piece III." })
            Assert.Equal(1, Bag(made));
        Assert.Equal(0, Bag("Boar Rawhide"));
        Assert.Equal(0, Bag("String"));
        Assert.Equal(4, Bag("Wolf Rawhide"));
        Assert.Equal(exp + 105 + 165 + 225, SkillExp(4));
        Assert.Contains("Boar Shoes Piece III.,1", Saved("SAVEINV"));
    }

    [Fact]
    public void D09_Well()
    {
        Start(9, "Einkorn Wheat Flour,2;Barley Flour,1");
        RoomScene.Gui._openPanel(9);
        _wellScript w = RoomScene.Gui._buipanel[9]._buiGO.GetComponent<_wellScript>();
        Assert.True(w._einkornFlourBtn.activeSelf && w._barleyFlourBtn.activeSelf);
        w._craftEinkornDough();
        w._craftEinkornDough();
        w._craftBarleyDough();
        Assert.False(w._einkornFlourBtn.activeSelf || w._barleyFlourBtn.activeSelf);   // no flour left
        string saved = Saved("SAVEINV");
        w._craftBarleyDough();
        Assert.Equal("No barley flour in the inventory", _errorScript.instance._errorText.text);

        Assert.Equal(2, Bag("Einkorn Wheat Dough"));
        Assert.Equal(1, Bag("Barley Dough"));
        Assert.Equal(0, Bag("Einkorn Wheat Flour") + Bag("Barley Flour"));
        Assert.Contains("Einkorn Wheat Dough,2", saved);
        Assert.Contains("Barley Dough,1", saved);
    }

    // A plot planted 20 s before the load (30 s to grow): restored half grown, ripens, is harvested and planted again.
    [Fact]
    public void D10_Farm()
    {
        Dictionary<string, object> save = Save("Einkorn Wheat Seeds,2;Barley Seeds,1");
        save["FARM"] = "2/0,0,0/0/0-0-30/2";
        save["_FARMSET"] = ServerData.Now() - 20000;
        Enter(8, save);
        int exp = SkillExp(7);
        FarmingScript f = FarmingScript.instance;
        FarmingScript._seedsAmount einkorn = f._seedsamount[0];
        Assert.True(f._growingPlants && einkorn.plantLV2.activeSelf && !einkorn.plantLV1.activeSelf);
        Assert.False(f._harvestBtn.GetComponent<Button>().enabled);

        StandInHost.RunSeconds(10.5f);
        Assert.True(einkorn.plantLV3.activeSelf && f._harvestBtn.GetComponent<Button>().enabled);
        f._openWindow();
        Assert.True(f._growingPanel.activeSelf);
        f._harvestFarm();
        StandInHost.RunSeconds(2.1f);
        Assert.Equal(10, Bag("Einkorn Wheat"));
        Assert.False(einkorn.plantLV3.activeSelf);
        Assert.Equal("2/0,0,0/0/0-0-30/0", World.LastSent("UPDBUI").Attributes["_data"]);
        Assert.Contains("Einkorn Wheat,10", Saved("SAVEINV"));
        Assert.Equal(exp + 40, SkillExp(7));

        Assert.True(f._seedSelection.activeSelf);    // the seed list again
        Assert.False(f._seedsamount[1]._seedsGO.GetComponent<Button>().enabled);   // barley: level 5
        f._selectSeedsType(einkorn._seedsGO);
        StandInHost.RunSeconds(2.1f);
        Assert.Equal(1, Bag("Einkorn Wheat Seeds"));
        Assert.Contains("Einkorn Wheat Seeds,1", Saved("SAVEINV"));
        Assert.True(f._growingPlants);
        Assert.Equal("2/0,0,0/0/0-0-30/2", World.LastSent("_plantFarm").Attributes["_farmStg"]);
        Assert.Equal(exp + 40 + 20, SkillExp(7));
    }

    // A shelter and a knapping site built; invention level 30 opens the Mesolithic era of the construction menu.
    [Fact]
    public void D11_ConstructionAndBuildings()
    {
        Dictionary<string, object> save = Save("", ("_INV", 30));
        save["KNAP"] = "2/0,0,0/0/0/0";
        Enter(2, save);
        GUI_MANAGER gui = RoomScene.Gui;
        gui._openConsPanel();
        Assert.True(RoomScene.ConstructionPanel.activeSelf);
        Assert.False(gui._buipanel[2]._consBtn.GetComponent<Button>().enabled);   // built: greyed
        Assert.True(gui._buipanel[1]._consBtn.GetComponent<Button>().enabled);
        _consPanel eras = RoomScene.ConstructionPanel.GetComponent<_consPanel>();
        Assert.True(eras._mesolithicButton.GetComponent<Button>().enabled);
        Assert.False(eras._neolithicButton.GetComponent<Button>().enabled);
        gui._closeConsPanel();
        Assert.False(RoomScene.ConstructionPanel.activeSelf);

        // The knapping site: its button, its panel, and walking away closes both.
        World.Enter(RoomScene.Buildings[4]);
        Assert.True(gui._buipanel[4]._intBtn.activeSelf);
        gui._openPanel(4);
        Assert.True(gui._buipanel[4]._buiGO.activeSelf);
        World.Exit(RoomScene.Buildings[4]);
        Assert.False(gui._buipanel[4]._intBtn.activeSelf || gui._buipanel[4]._buiGO.activeSelf);

        gui._clearBuilding(2);
        Assert.Equal("2", World.LastSent("UPDBUI").Attributes["_type"].ToString());
        Assert.Equal(GameData.NotBuilt, World.LastSent("UPDBUI").Attributes["_data"]);
        Assert.False(RoomScene.Buildings[2].activeSelf || gui._buipanel[2]._intBtn.activeSelf);
        gui._openConsPanel();
        Assert.True(gui._buipanel[2]._consBtn.GetComponent<Button>().enabled);   // can be built again
    }

    // A new player builds a fireplace from the menu: a well (8 sandstone) is refused, the fireplace is dragged,
    // refused while it touches the player, then placed.
    [Fact]
    public void D12_PlaceBuilding()
    {
        World.Room(Save("Sandstone,5;Oak Wood,2"));
        GUI_MANAGER gui = RoomScene.Gui;
        MainController m = MainController.instance;
        GameObject fire = RoomScene.Buildings[1];
        gui._openConsPanel();
        m._selectBuilding(9);
        Assert.Equal("Requires 8x Sandstone", _errorScript.instance._errorText.text);
        Assert.True(RoomScene.ConstructionPanel.activeSelf);
        Assert.False(RoomScene.Buildings[9].activeSelf || m._placePanel.activeSelf);

        m._selectBuilding(1);
        Assert.False(RoomScene.ConstructionPanel.activeSelf);
        Assert.True(fire.activeSelf && m._placePanel.activeSelf);
        fire.GetComponent<CollisionCheck>().OnPointerDown(new UnityEngine.EventSystems.PointerEventData());
        StandInHost.MousePosition = new Vector3(5, 0, 3);
        StandInHost.RunFrames(1);
        fire.GetComponent<CollisionCheck>().OnPointerUp(new UnityEngine.EventSystems.PointerEventData());
        Assert.Equal(new Vector3(5, 0, 3), fire.transform.position);

        fire.SendMessage("OnCollisionEnter", new Collision(RoomScene.PlayerObject));
        m._placeBuilding();
        Assert.Equal("Not enough space to build here", _errorScript.instance._errorText.text);
        Assert.Equal(0, Sent("UPDBUI"));
        Assert.Equal(5, Bag("Sandstone"));

        fire.SendMessage("OnCollisionExit", new Collision(RoomScene.PlayerObject));
        InCulture("de-DE", m._placeBuilding);       // a comma-decimal device still writes the position with points
        Assert.Equal("1", World.LastSent("UPDBUI").Attributes["_type"].ToString());
        Assert.Equal("2/5.00,0.00,3.00/0/0-0-0/0", World.LastSent("UPDBUI").Attributes["_data"]);
        Assert.Equal((1, 0), (Bag("Sandstone"), Bag("Oak Wood")));
        Assert.Equal("Sandstone,1", Saved("SAVEINV").TrimEnd(';'));
        Assert.True(fire.activeSelf && !m._placePanel.activeSelf);
        World.Enter(fire);
        Assert.True(gui._buipanel[1]._intBtn.activeSelf);
        gui._openConsPanel();
        Assert.False(gui._buipanel[1]._consBtn.GetComponent<Button>().enabled);
    }
}
