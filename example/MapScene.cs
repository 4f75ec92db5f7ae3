using UnityEngine;
using UnityEngine.UI;
using static Build;

// Scene 1, the world map: the objects, components and inspector values that the map's scripts look up.
public static class MapScene
{
    public const int FlagCount = 12;

    public static void Build()
    {
        GameObject canvas = Make("Canvas");
        Add<Canvas>(canvas);

        ErrorMessage(canvas);
        ServerManager();

        // Main camera over the map: one finger pans it, two fingers pinch-zoom it (Example_1).
        Add<Example_1>(MainCamera(new Vector3(0, 0, -50)));

        // Map manager with the level table.
        GUIManager gui = Make<GUIManager>("GUIManager");
        Add<_lvData>(gui.gameObject).LvData = GameData.LevelTable;

        // Map locations (tag "Location", named by room code), each with a marker button; the map sits at the origin,
        // a location at (x, z, 0) becomes room position (x, 0, z).
        GameObject map = Make("Map");
        _chopper chopper = Add<_chopper>(map);
        foreach (GameData.Room r in GameData.Rooms)
        {
            GameObject loc = Make(r.Code, map);
            loc.tag = "Location";
            loc.transform.position = new Vector3(r.MapX, r.MapZ, 0);
            Add<_mapMarker>(Btn("Marker", loc).gameObject);
            chopper._rooms.Add(new _chopper._Rooms(r.Code, r.Name, Color.white, Blank("Room" + r.Code), r.LevelReq, 0, 0, 0, Vector3.zero));
        }
        // Destination panel.
        chopper._mask = Img("Mask", canvas).gameObject;
        chopper._mask.SetActive(false);
        chopper._roomPanel = Make("RoomPanel", canvas, false);
        chopper._roomName = Txt("RoomName", chopper._roomPanel);
        chopper._roomLvReq = Txt("RoomLvReq", chopper._roomPanel);
        chopper._roomImage = Img("RoomImage", chopper._roomPanel);
        chopper._roomDistance = Txt("RoomDistance", chopper._roomPanel);
        chopper._travelButton = Btn("TravelButton", chopper._roomPanel, "Travel").gameObject;

        // The player's marker on the map: moves along the travel path, drawn by its line renderer.
        GameObject marker = Make("Tyrell");
        marker.transform.position = new Vector3(0, 290.7f, 0);
        Add<LineRenderer>(marker);
        Add<Rigidbody>(marker).useGravity = false;
        _tyrell tyrell = Add<_tyrell>(marker);
        tyrell._lineRendererImg = Blank("TravelLine");
        tyrell.myShader = Shader.Find("Sprites/Default");
        tyrell._departureObject = Make("Departure");
        tyrell._arrivalObject = Make("Arrival");
        tyrell._speed = 50f;
        tyrell._speedUpSpeed = 700f;
        tyrell._energyCoefficient = 2f;
        tyrell._energyPoints = 100;
        tyrell._timerBG = Img("TimerBG", canvas).gameObject;
        tyrell._NEWTIMERTEXT = Txt("Timer", tyrell._timerBG);
        tyrell._timerBG.SetActive(false);
        tyrell._travelGO = Make("Travelling", canvas, false);
        tyrell._time = Txt("TravelTime", tyrell._travelGO);
        tyrell._locationName = Txt("LocationName", canvas);
        tyrell._enterGO = Btn("EnterButton", canvas, "Enter").gameObject;   // onClick: GUIManager.EnterRoom
        tyrell._currency = Txt("Currency", canvas);
        tyrell._spendEnergyGO = Make("SpendEnergy", canvas, false);
        tyrell._energyRequiredGO = Txt("EnergyRequired", tyrell._spendEnergyGO);
        GameObject loading = Make("LoadingPanel", canvas, false);
        tyrell._loadingPanelImage = Img("LoadingImage", loading);

        // Leaderboard window: opened by its button (_openLeaderboard activates it).
        _leaderboardScript board = Make<_leaderboardScript>("Leaderboard", canvas, false);
        board._panel = Make("Panel", board.gameObject, false);
        board._ctgName = Txt("CategoryName", board._panel);
        board._unitParent = Make("Rows", board._panel);
        board._oddNumbers = new Color(0.9f, 0.9f, 0.9f, 1f);
        board._evenNumbers = new Color(0.8f, 0.8f, 0.8f, 1f);
        GameObject row = Prefab("LeaderboardRow");
        Add<Image>(row);
        LeaderboardEntry entry = Add<LeaderboardEntry>(row);
        entry._rank = Txt("Rank", row);
        entry._username = Txt("Name", row);
        entry._exp = Txt("Exp", row);
        entry._lvl = Txt("Level", row);
        entry._profilePic = Img("Picture", row);
        entry._flagPic = Img("Flag", row);
        entry.ProPics = Pictures();
        board._unitPrefab = row;
        board._playerUnit = Make("PlayerRow", board._panel);
        board._playerExperience = Txt("Exp", board._playerUnit);
        board._playerLevel = Txt("Level", board._playerUnit);

        // Profile: name, id, dates, picture and flag from the account; first-time name panel; flag buttons.
        TestDisplayName profile = Profile(canvas);
        GameObject flags = Make("Flags", profile.gameObject);
        for (int k = 1; k <= FlagCount; k++)
            Add<FlagButton>(Btn(k.ToString(), flags).gameObject);

        // Profanity check of a typed name; the bad-word list is a plain text file.
        _profanityFilter filter = Make<_profanityFilter>("ProfanityFilter", canvas);
        Set(filter, "badWordsFile", Resources.Load<TextAsset>("BadWords"));
        filter._inputField = Field("Input", filter.gameObject);
    }

    // Profile pictures 1..10 (blank).
    static Sprite[] Pictures()
    {
        Sprite[] p = new Sprite[10];
        for (int i = 0; i < p.Length; i++) p[i] = Blank("ProPic" + (i + 1));
        return p;
    }
}
