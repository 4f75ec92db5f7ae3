/*
 * Builds the room's building panels, crafting stations, construction menu and skill windows in
 * code, and fills every inspector field of their scripts with newly made objects and fixed values.
 * BuildStations is the entry point. It builds one panel per building index 0-9, then pairs each
 * panel with an interaction button and a construction button in Gui._buipanel. It then adds the
 * placement controls and the skill windows. The station builders share StBar, StTemplate and the
 * St* item-name tables. BuildStations reads PlayerObject, ConstructionPanel, StoragePanel,
 * Buildings and Gui as objects that already exist.
 */
using UnityEngine;
using UnityEngine.UI;
using static Build;

// The room's building panels and crafting stations, the construction menu and the skill windows,
// with every object and inspector value their scripts look up. Item names are those of src/Resources/ItemDatabase.xml.
public static partial class RoomScene
{
    /// <summary>
    /// Read by the fireplace, shelter, hut and house builders; each entry gets " Wood" appended, so
    /// the wood lists look up "Oak Wood" and "Walnut Wood".
    /// </summary>
    static readonly string[] StWoods = { "Oak", "Walnut" };                 // items "<kind> Wood"
    /// <summary>
    /// Read by the shelter and tanning builders, which append " Rawhide" to build the item name
    /// each hide button counts.
    /// </summary>
    static readonly string[] StHides = { "Boar", "Wolf" };                  // items "<animal> Rawhide"
    /// <summary>
    /// Only the animal name is stored; the inventory's raw-meat count builds "Raw &lt;x&gt; Meat"
    /// from it, so "Boar" counts "Raw Boar Meat".
    /// </summary>
    static readonly string[] StMeats = { "Boar", "Wolf" };                  // "Raw <x> Meat" -> "Cooked <x> Meat"
    /// <summary>
    /// As with meats, the count prepends "Raw ", so "Trout" counts "Raw Trout".
    /// </summary>
    static readonly string[] StFish = { "Trout" };                          // "Raw <x>" -> "Cooked <x>"
    /// <summary>
    /// The inventory counts the two grain entries as "&lt;name&gt; Dough" and the potato under its
    /// own name, so "Barley" counts "Barley Dough" and "Wild Potato" counts "Wild Potato".
    /// </summary>
    static readonly string[] StOtherFoods = { "Wild Potato", "Einkorn Wheat", "Barley" };
    /// <summary>
    /// Each entry becomes a button, named and labelled with the product, in the Flint group of the
    /// Oldowan menu; there are twelve in all.
    /// </summary>
    static readonly string[] StKnappProducts =
    {
        "Flint Chopper", "Flint Handaxe", "Flint Scraper", "Flint Burin", "Flint Blade",
        "Flint Spear Head I.", "Flint Club Head I.", "Flint Knife Head I.", "Flint Mallet Head I.",
        "Flint Axe Head I.", "Flint Pick Head I.", "Flint Adze Head I.",
    };

    // What buildings 1-9 cost (_consMaterial on their construction buttons).
    static readonly (string[] material, int[] amount)[] StCosts =
    {
        (new[] { "Sandstone", "Oak Wood" }, new[] { 4, 2 }),      // fireplace
        (new[] { "Oak Wood", "Fiber" }, new[] { 6, 4 }),          // shelter
        (new[] { "Oak Wood", "Fiber" }, new[] { 4, 2 }),          // storage
        (new[] { "Flint", "Limestone" }, new[] { 2, 2 }),         // knapping place
        (new[] { "Oak Wood", "String" }, new[] { 4, 2 }),         // tanning rack
        (new[] { "Oak Wood", "Fiber" }, new[] { 10, 6 }),         // hut
        (new[] { "Oak Wood", "Sandstone" }, new[] { 15, 10 }),    // house
        (new[] { "Oak Wood", "Fiber" }, new[] { 3, 3 }),          // farm
        (new[] { "Sandstone", "String" }, new[] { 8, 2 }),        // well
    };

    /// <summary>
    /// Index i means the same building everywhere: panels[i], GameData.BuildingNames[i],
    /// Buildings[i] for the station's world objects, and StCosts[i - 1] for its cost. All panels
    /// must exist before the loop, because each loop pass reads panels[i].
    /// </summary>
    static void BuildStations(GameObject canvas)
    {
        // One shared player inventory goes to every station that reads or spends materials; the
        // fireplace builder takes none.
        Inventory bag = PlayerObject.GetComponent<Player>().DeluxeInventory;

        // Ten slots, one per building index 0-9, which the loop below walks through in step with
        // GameData.BuildingNames.
        GameObject[] panels = new GameObject[10];
        // Index 0 gets only a bare hidden placeholder; the loop also hides its construction button
        // and gives it no cost.
        panels[0] = Make("BuildingPanel0", canvas, false);
        panels[1] = StFireplace(canvas);
        panels[2] = StShelter(canvas, bag);
        // The storage panel is reused as it already exists, not built here.
        panels[3] = StoragePanel;
        panels[4] = StKnapping(canvas, bag);
        panels[5] = StTanning(canvas, bag);
        panels[6] = StHut(canvas, bag);
        panels[7] = StHouse(canvas, bag);
        panels[8] = StFarm(canvas, bag);
        panels[9] = StWell(canvas, bag);

        // Construction menu: era locks and one button per building.
        _consPanel cons = Add<_consPanel>(ConstructionPanel);
        cons._mesolithicButton = Btn("MesolithicButton", ConstructionPanel, "Mesolithic").gameObject;
        cons._neolithicButton = Btn("NeolithicButton", ConstructionPanel, "Neolithic").gameObject;

        // Cleared first, so that running BuildStations again replaces the ten entries instead of
        // appending ten more.
        Gui._buipanel.Clear();
        for (int i = 0; i < 10; i++)
        {
            // Every interaction button starts hidden.
            GameObject intBtn = Btn("IntBtn" + i, canvas, GameData.BuildingNames[i]).gameObject;
            intBtn.SetActive(false);
            GameObject consBtn = Btn("ConsBtn" + i, ConstructionPanel, GameData.BuildingNames[i]).gameObject;
            // Building 0 cannot be built from the menu, so it has no cost component; this is also
            // why StCosts starts at building 1.
            if (i == 0) consBtn.SetActive(false);
            else
            {
                // Example: for i = 1 (fireplace) the button gets StCosts[0], so 4 Sandstone and 2
                // Oak Wood. The material and amount arrays are parallel and are read by the same
                // index.
                _consMaterial cost = Add<_consMaterial>(consBtn);
                cost.material = StCosts[i - 1].material;
                cost.materialAmount = StCosts[i - 1].amount;
            }
            // Ties the building's name to its panel and to both of its buttons.
            Gui._buipanel.Add(new GUI_MANAGER._buiPanel(GameData.BuildingNames[i], panels[i], intBtn, consBtn));
        }

        // Placing a building on the home terrain: the place and cancel buttons.
        MainController placing = Make<MainController>("MainController");
        placing._placePanel = Make("PlacePanel", canvas, false);
        Btn("PlaceButton", placing._placePanel, "Place");
        Btn("CancelButton", placing._placePanel, "Cancel");

        // Built last, after the building panels and the placement controls.
        StSkillWindows(canvas);
    }

    // A progress bar: hidden object with a fill Image and a percentage Text.
    static GameObject StBar(string name, GameObject parent, out Image fill, out Text percentage)
    {
        // The out parameters let callers write the fill and the text straight into their own
        // script fields, as every station builder does.
        GameObject bar = Make(name, parent, false);
        fill = Img("Fill", bar);
        // Starts empty, so a fresh bar shows no progress until its script sets the fill.
        fill.fillAmount = 0;
        percentage = Txt("Percentage", bar);
        return bar;
    }

    // A pooled list button (Image, Button and a child Text), copied by its panel.
    static GameObject StTemplate(string name)
    {
        // The template is never shown itself. It sits under no panel and serves only as the object
        // a panel copies for each list row.
        GameObject template = Prefab(name);
        Add<Image>(template).sprite = Blank(name);
        Add<Button>(template);
        Txt("Text", template);
        return template;
    }

    /// <summary>
    /// Takes no inventory; the inventory script fills the fireplace's wood and food counts through
    /// _fireplaceScript.instance.
    /// </summary>
    static GameObject StFireplace(GameObject canvas)
    {
        // The script receives this CanvasGroup as its _canvasGroup, alongside the panel object.
        CanvasGroup group = Hidden(Make("FireplacePanel", canvas));
        GameObject p = group.gameObject;
        _fireplaceScript f = Add<_fireplaceScript>(p);
        f._canvasGroup = group;
        f._cookButton = Btn("CookButton", p, "Cook").gameObject;

        // Fire tab: wood, form, set-up, technique, ignition, burning.
        f._fireplacePanel = Make("FirePanel", p);
        f._baseFirePanel = Make("BaseFirePanel", f._fireplacePanel);
        f._woodSelPanel = Make("WoodSelPanel", f._fireplacePanel, false);
        // Each wood button is named after the kind, labelled "0", and stored with the item name
        // and a count of 0 until the wood count refreshes it.
        foreach (string wood in StWoods)
            f._woodamount.Add(new _fireplaceScript._woodAmount(wood + " Wood", 0, Btn(wood, f._woodSelPanel, "0").gameObject));

        GameObject b = f._baseFirePanel;
        f._selWoodImage = Img("SelWoodImage", b);
        f._selWoodImage.enabled = false;
        f._selWoodTypeAvailText = Txt("SelWoodAvail", b, "0");
        f._fireTypeSlider = Make<Slider>("FireTypeSlider", b);
        f._woodAmountNeededText = Txt("WoodAmountNeeded", b, "0X");
        f._fireTypeColor = new Color(1f, 0f, 0f, 1f);
        f._selTypeColor = new Color(1f, 0.8f, 0.2f, 1f);

        // Buildings[1] is the fireplace's world object. The fire forms, the fire and the ash are
        // made under it, all hidden.
        GameObject site = Buildings[1];
        GameObject forms = Make("FireForms", b);
        f._firetype.Add(new _fireplaceScript._fireType("Teepee", 2, Btn("Teepee", forms, "Teepee").gameObject, 1, 20, 3, Make("Teepee", site, false), 1));
        f._firetype.Add(new _fireplaceScript._fireType("Log Cabin", 4, Btn("Log Cabin", forms, "Log Cabin").gameObject, 5, 40, 5, Make("Log Cabin", site, false), 2));
        // The first form, Teepee, starts as the selected form.
        f._selectedForm = f._firetype[0]._typeGOVisual;
        f._fireGO = Make("Fire", site, false);
        f._ashGO = Make("Ash", site, false);

        f._setUpGO = Btn("SetUpButton", b, "Set up").gameObject;
        f._setUpGO.SetActive(false);
        // StBar returns the bar object; its fill and percentage text go into _setUpSlider and
        // _setUpPercentage.
        f._setUpSliderGO = StBar("SetUpSlider", b, out f._setUpSlider, out f._setUpPercentage);
        f._fireWoodMask = Make("FireWoodMask", b, false);
        f._fireTypeMask = Make("FireTypeMask", b);
        f._fireTechMask = Make("FireTechMask", b);

        f._fireTechPanel = Make("FireTechPanel", b, false);
        string[] techs = { "Iron Pyrite", "Fire Plow", "Hand Drill", "Bow Drill" };   // the order of Player._checkfor*
        // The numbers step with the index. Iron Pyrite (i = 0) gets 1, 30, 0, 3, and Bow Drill (i
        // = 3) gets 16, 60, 0, 6.
        for (int i = 0; i < techs.Length; i++)
            f._firetech.Add(new _fireplaceScript._fireTech(techs[i], Btn(techs[i], f._fireTechPanel, techs[i]).gameObject, 1 + 5 * i, 30 + 10 * i, 0, 3 + i));
        f._firetechReturnBtn = Btn("FireTechReturn", b, "Return").gameObject;
        f._firetechReturnBtn.SetActive(false);
        f._selTechText = Txt("SelTechText", b);
        f._igniteGO = Btn("IgniteButton", b, "Ignite").gameObject;
        f._igniteGO.SetActive(false);
        f._clearLand = Btn("ClearLandButton", b, "Clear").gameObject;
        f._clearLand.SetActive(false);
        f._finalFirePanel = Make("FinalFirePanel", b, false);
        f._fireDurTime = Txt("FireDurTime", f._finalFirePanel);
        f._fireTextMessage = Txt("FireTextMessage", f._finalFirePanel);
        f._addFireText = Txt("AddFireText", f._finalFirePanel);
        f._addWoodBtn = Btn("AddWoodButton", f._finalFirePanel, "Add wood").gameObject;
        f._addWoodBtn.SetActive(false);
        f._ignitionVariable = 0;
        f._selWoodStg = "";            // strings the inspector leaves empty, compared with "" before they are set

        // Cooking tab: food lists, then the cooking panel with the amount slider.
        f._cookMainPanel = Make("CookMainPanel", p, false);
        f._typeSelectionPanel = Make("TypeSelectionPanel", f._cookMainPanel);
        f._meatSelection = Make("MeatSelection", f._cookMainPanel, false);
        f._fishSelection = Make("FishSelection", f._cookMainPanel, false);
        f._otherSelection = Make("OtherSelection", f._cookMainPanel, false);
        // Entries are stored under the bare animal name, which the raw-meat count expands to the
        // item name.
        foreach (string food in StMeats)
            f._rawmeatamount.Add(new _fireplaceScript._rawMeatAmount(food, 0, Btn(food, f._meatSelection, "0").gameObject));
        foreach (string food in StFish)
            f._rawfishamount.Add(new _fireplaceScript._rawFishAmount(food, 0, Btn(food, f._fishSelection, "0").gameObject));
        foreach (string food in StOtherFoods)
            f._otherfoodamount.Add(new _fireplaceScript._otherFoodAmount(food, 0, Btn(food, f._otherSelection, "0").gameObject));
        // The meat list is the cooking type selected at the start.
        f._selectedType = f._meatSelection;

        f._cookingPanel = Make("CookingPanel", f._cookMainPanel, false);
        GameObject c = f._cookingPanel;
        f._selFoodResImage = Img("SelFoodResImage", c);
        f._selFoodImage = Img("SelFoodImage", c);
        f._selFoodTypeResText = Txt("SelFoodTypeRes", c);
        f._selFoodTypeNameText = Txt("SelFoodTypeName", c);
        // The amount text starts at "1".
        f._amountToCookText = Txt("AmountToCook", c, "1");
        f._amountToCookSlider = Make<Slider>("AmountToCookSlider", c);
        f._cookCyclesFactor = 5;
        f._cookCycleCoeff = 1;

        f._landPanel = Make("LandPanel", p, false);
        return p;
    }

    /// <summary>
    /// Builds the shelter panel, its era panels and tool sub-panels, the head, wood and hide
    /// pickers, and its crafting bar.
    /// </summary>
    static GameObject StShelter(GameObject canvas, Inventory bag)
    {
        CanvasGroup group = Hidden(Make("ShelterPanel", canvas));
        GameObject p = group.gameObject;
        _shelterScript s = Add<_shelterScript>(p);
        s._canvasGroup = group;
        s.DeluxeInventory = bag;
        s._mesolithicButton = Btn("MesolithicButton", p, "Mesolithic").gameObject;
        s._neolithicButton = Btn("NeolithicButton", p, "Neolithic").gameObject;

        // Only the Paleolithic equipment panel starts visible; the other two eras and every tool
        // sub-panel start hidden.
        s._equipmentPaleoPanel = Make("PaleolithicPanel", p);
        s._equipmentMesoPanel = Make("MesolithicPanel", p, false);
        s._equipmentNeoPanel = Make("NeolithicPanel", p, false);
        s._stringPanel = Make("StringPanel", p, false);
        s._netPanel = Make("NetPanel", p, false);
        s._needlePanel = Make("NeedlePanel", p, false);
        s._hookPanel = Make("HookPanel", p, false);
        s._fishingrodhook = Make("FishingRodHookPanel", p, false);

        s._headSelection = Make("HeadSelection", p, false);
        s._targetPanel = Make("HeadList", s._headSelection);
        // Head-list rows are copied from this template into _targetPanel, the list under the head
        // picker.
        s._pooledObject = StTemplate("ShelterHeadButton");
        s._woodSelection = Make("WoodSelection", p, false);
        foreach (string wood in StWoods)
            s._woodamount.Add(new _shelterScript._woodAmount(wood + " Wood", 0, Btn(wood, s._woodSelection, "0").gameObject));
        s._hideSelection = Make("HideSelection", p, false);
        // The hide buttons and counts here are refreshed by the same inventory method as the
        // tanning panel's, which picks whichever panel is open.
        foreach (string hide in StHides)
            s._hideamount.Add(new _shelterScript._hideAmount(hide + " Rawhide", 0, Btn(hide, s._hideSelection, "0").gameObject));

        // The crafting time fields below are plain numbers given to the script as they stand.
        s._craftingBar = StBar("CraftingBar", p, out s._craftingImage, out s._craftingPercentageText);
        s._stringCraftTime = 2;
        s._stichingTime = 3;
        s._boningTime = 3;
        s._compositingTime = 3;
        s._selectedHide = "";
        return p;
    }

    /// <summary>
    /// Builds the hut panel on the same pattern as the shelter: a head list from a template, a wood
    /// picker, a hook panel and a crafting bar.
    /// </summary>
    static GameObject StHut(GameObject canvas, Inventory bag)
    {
        CanvasGroup group = Hidden(Make("HutPanel", canvas));
        GameObject p = group.gameObject;
        _hutPanel h = Add<_hutPanel>(p);
        h._canvasGroup = group;
        h.DeluxeInventory = bag;
        h._headSelection = Make("HeadSelection", p, false);
        h._targetPanel = Make("HeadList", h._headSelection);
        h._pooledObject = StTemplate("HutHeadButton");
        h._woodSelection = Make("WoodSelection", p, false);
        foreach (string wood in StWoods)
            h._woodamount.Add(new _hutPanel._woodAmount(wood + " Wood", 0, Btn(wood, h._woodSelection, "0").gameObject));
        h._hookPanel = Make("HookPanel", p, false);
        h._craftingBar = StBar("CraftingBar", p, out h._craftingImage, out h._craftingPercentageText);
        h._boningTime = 3;
        h._compositingTime = 3;
        return p;
    }

    /// <summary>
    /// Builds the house panel the same way as the hut, with a fishing-rod hook panel in place of
    /// the hook panel.
    /// </summary>
    static GameObject StHouse(GameObject canvas, Inventory bag)
    {
        CanvasGroup group = Hidden(Make("HousePanel", canvas));
        GameObject p = group.gameObject;
        _housePanel h = Add<_housePanel>(p);
        h._canvasGroup = group;
        h.DeluxeInventory = bag;
        h._headSelection = Make("HeadSelection", p, false);
        h._targetPanel = Make("HeadList", h._headSelection);
        h._pooledObject = StTemplate("HouseHeadButton");
        h._woodSelection = Make("WoodSelection", p, false);
        foreach (string wood in StWoods)
            h._woodamount.Add(new _housePanel._woodAmount(wood + " Wood", 0, Btn(wood, h._woodSelection, "0").gameObject));
        h._fishingrodhook = Make("FishingRodHookPanel", p, false);
        h._craftingBar = StBar("CraftingBar", p, out h._craftingImage, out h._craftingPercentageText);
        h._boningTime = 3;
        h._compositingTime = 3;
        return p;
    }

    /// <summary>
    /// Builds the tanning panel: era buttons and panels like the shelter's, a hide picker and a
    /// crafting bar.
    /// </summary>
    static GameObject StTanning(GameObject canvas, Inventory bag)
    {
        // The inventory's hide count checks this group's alpha: while it is above 0, the tanning
        // panel's hide list is filled instead of the shelter's.
        CanvasGroup group = Hidden(Make("TanningPanel", canvas));
        GameObject p = group.gameObject;
        _tanningScript t = Add<_tanningScript>(p);
        t._canvasGroup = group;
        t.DeluxeInventory = bag;
        t._mesolithicButton = Btn("MesolithicButton", p, "Mesolithic").gameObject;
        t._neolithicButton = Btn("NeolithicButton", p, "Neolithic").gameObject;
        t._equipmentPaleoPanel = Make("PaleolithicPanel", p);
        t._equipmentMesoPanel = Make("MesolithicPanel", p, false);
        t._equipmentNeoPanel = Make("NeolithicPanel", p, false);
        t._hideSelection = Make("HideSelection", p, false);
        foreach (string hide in StHides)
            t._hideamount.Add(new _tanningScript._hideAmount(hide + " Rawhide", 0, Btn(hide, t._hideSelection, "0").gameObject));
        t._craftingBar = StBar("CraftingBar", p, out t._craftingImage, out t._craftingPercentageText);
        t._stichingTime = 3;
        t._selectedHide = "";
        return p;
    }

    /// <summary>
    /// Builds the well panel: a plain hidden object with no CanvasGroup, holding two dough buttons.
    /// </summary>
    static GameObject StWell(GameObject canvas, Inventory bag)
    {
        GameObject p = Make("WellPanel", canvas, false);
        _wellScript w = Add<_wellScript>(p);
        w.DeluxeInventory = bag;
        w._einkornFlourBtn = Btn("EinkornFlourButton", p, "Einkorn Wheat Dough").gameObject;
        w._barleyFlourBtn = Btn("BarleyFlourButton", p, "Barley Dough").gameObject;
        return p;
    }

    /// <summary>
    /// Builds the farm panel: a planting bar, a seed picker and a growing panel with a harvest
    /// button. Each seed's growth stages are made on the farm plot.
    /// </summary>
    static GameObject StFarm(GameObject canvas, Inventory bag)
    {
        CanvasGroup group = Hidden(Make("FarmPanel", canvas));
        GameObject p = group.gameObject;
        FarmingScript f = Add<FarmingScript>(p);
        f._canvasGroup = group;
        f.DeluxeInventory = bag;
        f._plantingBar = StBar("PlantingBar", p, out f._plantingImage, out f._plantingPercentageText);
        f._plantingTime = 2;
        f._seedSelection = Make("SeedSelection", p, false);
        f._growingPanel = Make("GrowingPanel", p, false);
        f._growingTimeText = Txt("GrowingTime", f._growingPanel);
        f._infoText = Txt("Info", f._growingPanel);
        f._harvestBtn = Btn("HarvestButton", f._growingPanel, "Harvest").gameObject;

        // Seed -> crop, growing seconds, planting/harvest exp, level; the stages stand on the farm plot.
        GameObject plot = Buildings[8];
        // The seeds and growing arrays are parallel: entry i of one goes with entry i of the
        // other.
        string[] seeds = { "Einkorn Wheat", "Barley" };
        int[] growing = { 30, 60 };
        for (int i = 0; i < seeds.Length; i++)
        {
            // The button is named after the seed item ("Barley Seeds"), and the same name is what
            // the seed count looks up.
            GameObject button = Btn(seeds[i] + " Seeds", f._seedSelection, "0").gameObject;
            // Worked values: Einkorn Wheat (i = 0) gets 30 s, 20 and 40 exp and level 1. Barley (i
            // = 1) gets 60 s, 30 and 60 exp and level 5. Its three stage objects are made hidden
            // on the plot.
            f._seedsamount.Add(new FarmingScript._seedsAmount(seeds[i] + " Seeds", 0, button, growing[i],
                Make(seeds[i] + " LV1", plot, false), Make(seeds[i] + " LV2", plot, false), Make(seeds[i] + " LV3", plot, false),
                20 + 10 * i, 40 + 20 * i, seeds[i], 1 + 4 * i));
        }

        // The closing animation is added to the farm panel and acts on the seed picker.
        FarmingWindowAnimation close = Add<FarmingWindowAnimation>(p);
        close.Animation = Add<Animation>(p);
        close.GameObject = f._seedSelection;
        return p;
    }

    /// <summary>
    /// Builds the knapping panel: tabs, a stone list, era menus of products, the knapping tab with
    /// its amount slider, and three audio sources.
    /// </summary>
    static GameObject StKnapping(GameObject canvas, Inventory bag)
    {
        GameObject p = Make("KnappingPanel", canvas, false);
        _knapping k = Add<_knapping>(p);
        // Unlike the other stations, the inventory goes into the field _playerInventory.
        k._playerInventory = bag;
        k._knappTabGO = Btn("KnappTabButton", p, "Knapping").gameObject;
        k._landTabGO = Btn("LandTabButton", p, "Land").gameObject;
        k._resourceGO = Make("Resource", p, false);
        k._productGO = Make("Product", p, false);
        k._stoneTick = Img("StoneTick", p).gameObject;
        k._typeTick = Img("TypeTick", p).gameObject;
        k._stoneSelMask = Make("StoneSelMask", p);
        k._typeSelMask = Make("TypeSelMask", p);
        k._selectedButton = Blank("SelectedButton");
        k._unselectedButton = Blank("UnselectedButton");

        // Stone list: one button per stone, named as the stone item.
        k._stoneSelTab = Make("StoneSelTab", p, false);
        k._stoneSelection = Make("StoneSelection", k._stoneSelTab);
        // Flint is the only stone. Its count starts at 0 until the stone count refreshes
        // _resourcesamount.
        GameObject flint = Btn("Flint", k._stoneSelection, "0").gameObject;
        k._resourcesamount.Add(new _knapping._resourcesAmount("Flint", 0, flint));
        // _usedSelf_03 starts as the flint button.
        k._usedSelf_03 = flint;

        // Products by era; the menus hold one group per stone, whose buttons are named as the items they make.
        k._typeSelTab = Make("TypeSelTab", p, false);
        // The Paleolithic tab is kept only inside _palselection; the Mesolithic and Neolithic tabs
        // also get their own fields.
        GameObject paleolithic = Btn("PaleolithicButton", k._typeSelTab, "Paleolithic").gameObject;
        k._mesolithicButton = Btn("MesolithicButton", k._typeSelTab, "Mesolithic").gameObject;
        k._neolithicButton = Btn("NeolithicButton", k._typeSelTab, "Neolithic").gameObject;
        foreach (GameObject tab in new[] { paleolithic, k._mesolithicButton, k._neolithicButton })
            k._palselection.Add(new _knapping._palSelection(tab));
        // Only the Paleolithic menus start visible, and within each era only the first menu
        // (Oldowan, Aurignacian, Neolithic) is shown.
        k._paleolithicSelection = Make("PaleolithicSelection", k._typeSelTab);
        k._mesolithicSelection = Make("MesolithicSelection", k._typeSelTab, false);
        k._neolithicSelection = Make("NeolithicSelection", k._typeSelTab, false);
        k._oldowan = Make("Oldowan", k._paleolithicSelection);
        k._acheulian = Make("Acheulian", k._paleolithicSelection, false);
        k._mousterian = Make("Mousterian", k._paleolithicSelection, false);
        k._aurignacian = Make("Aurignacian", k._mesolithicSelection);
        k._magdalenian = Make("Magdalenian", k._mesolithicSelection, false);
        k._neolithic = Make("Neolithic", k._neolithicSelection);
        // The six menus are registered in era order, Paleolithic first.
        foreach (GameObject menu in new[] { k._oldowan, k._acheulian, k._mousterian, k._aurignacian, k._magdalenian, k._neolithic })
            k._palselmenu.Add(new _knapping._palSelMenu(menu));
        // Only Oldowan holds a stone group, so every product button lives there.
        GameObject flintProducts = Make("Flint", k._oldowan);
        foreach (string product in StKnappProducts)
            Btn(product, flintProducts, product);

        // The knapping tab: product and amount slider.
        k._knappTab = Make("KnappTab", p, false);
        k._knappObjName = Txt("KnappObjName", k._knappTab);
        k._materialAmount = Txt("MaterialAmount", k._knappTab);
        k._knappObjImage = Img("KnappObjImage", k._knappTab);
        k._knappObjMaterial = Img("KnappObjMaterial", k._knappTab);
        k._guideText = Txt("GuideText", k._knappTab);
        k._knappAmountSlider = Make<Slider>("KnappAmountSlider", k._knappTab);
        k._knappAmountText = Txt("KnappAmount", k._knappTab);
        k._actionTimeGO = Make("ActionTime", p, false);
        k._knappCycleCoeff = 1;

        // Only the knapping loop repeats; the success and failure sources keep the AudioSource
        // default of not looping.
        k.knappingLoop = Make<AudioSource>("KnappingLoop", p);
        k.knappingLoop.clip = Clip("KnappingLoop");
        k.knappingLoop.loop = true;
        k.knappSuccess = Make<AudioSource>("KnappSuccess", p);
        k.knappSuccess.clip = Clip("KnappSuccess");
        k.knappFailure = Make<AudioSource>("KnappFailure", p);
        k.knappFailure.clip = Clip("KnappFailure");
        return p;
    }

    // Skill windows: one per category; rows show the level at which an entry opens (a Text) and are tinted by the player's level.
    static void StSkillWindows(GameObject canvas)
    {
        // The root carries the category opener, whose main panel image starts disabled.
        GameObject root = Make("SkillWindows", canvas);
        _openingSkillCategory opening = Add<_openingSkillCategory>(root);
        opening._mainPanel = Img("SkillMainPanel", root).gameObject;
        opening._mainPanel.GetComponent<Image>().enabled = false;

        // Each category is registered by name and index with its own hidden window.
        for (int cat = 0; cat < GameData.Skills.Length; cat++)
        {
            GameObject window = Make("SkillWindow" + cat, canvas, false);
            opening._categoriesskills.Add(new _openingSkillCategory._categoriesSkills(GameData.Skills[cat].Name, cat, window));
            // Category 8 gets only a closing animation, which acts on its own window, and no
            // library.
            if (cat == 8)
            {
                TamingWindowAnimation closing = Add<TamingWindowAnimation>(window);
                closing.Animation = Add<Animation>(window);
                closing.GameObject = window;
                continue;
            }
            // Category 18 gets a window but nothing inside it.
            if (cat == 18) continue;

            // "Library": child 0 is the library script (knapping, hunting) or holds, at child 0, the rows themselves.
            GameObject library = Make("Library", window);
            // Knapping (6) and hunting (10) get library scripts, and every other category gets
            // plain rows. Hunting's two panels are tinted by categories 9 and 10; knapping's two
            // are both tinted by category 6.
            if (cat == 6)
            {
                // StLibrary accepts the OpenKnappingScript where an _openHuntingScript is
                // expected.
                StLibrary(Make<OpenKnappingScript>("KnappingLibrary", library), new[] { 6, 6 });
            }
            else if (cat == 10)
            {
                StLibrary(Make<_openHuntingScript>("HuntingLibrary", library), new[] { 9, 10 });
            }
            else
            {
                // Rows sit under Content under Library, so Library's child 0 holds the rows at its
                // own child 0. Category 9 gets two icons per row.
                GameObject rows = Make("Rows", Make("Content", library));
                StRows(rows, cat == 9 ? 2 : 1);
                // The time header is added after the level rows.
                Txt("TimeHeader", rows, "Time");
            }
        }
    }

    // A library (hunting, knapping): one panel of rows per entry, tinted by the level of its category.
    static void StLibrary(_openHuntingScript script, int[] levelCategories)
    {
        // One panel per levelCategories entry. Each panel gets a title, a slider and a scrollbar
        // under the script, plus the category whose level tints it.
        for (int i = 0; i < levelCategories.Length; i++)
        {
            GameObject panel = Make("Panel" + i, script.gameObject);
            StRows(Make("Entries", panel), 1);
            script._panellist.Add(new _openHuntingScript._panelList(panel, Txt("Title" + i, script.gameObject).gameObject,
                Make<Slider>("Slider" + i, script.gameObject).gameObject, Make("Scrollbar" + i, script.gameObject), levelCategories[i]));
        }
    }

    // Library rows: an Image, icon Images (tinted) and a Text with the level that opens the entry.
    static void StRows(GameObject parent, int icons)
    {
        // Always three rows, at levels 1, 10 and 30, named "Level1", "Level10" and "Level30". Each
        // row's Text shows its level, and icons gives the icon count, so 2 yields Icon0 and Icon1.
        foreach (int level in new[] { 1, 10, 30 })
        {
            GameObject row = Img("Level" + level, parent).gameObject;
            for (int i = 0; i < icons; i++) Img("Icon" + i, row);
            Txt("Level", row, level.ToString());
        }
    }
}
