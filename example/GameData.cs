// Plain data shared by the map and room builders, and by ServerData.
public static class GameData
{
    // 99 cumulative exp thresholds (PlayerStats.LvData and _lvData.LvData): level n spans LevelTable[n-1]..LevelTable[n].
    public static float[] LevelTable
    {
        get
        {
            float[] t = new float[99];
            for (int i = 0; i < t.Length; i++) t[i] = 50 * i * (i + 1);
            return t;
        }
    }

    // The 21 skill categories in LOADINV order (GameSparksManager._ctgdata[0..20]).
    public class Skill
    {
        public string Key, Name, LeaderboardCode;
        public Skill(string key, string name) { Key = key; Name = name; LeaderboardCode = "LB" + key; }
    }

    public static readonly Skill[] Skills =
    {
        new Skill("_FIS", "Fishing"),
        new Skill("_COO", "Cooking"),
        new Skill("_FIR", "Firemaking"),
        new Skill("_MIN", "Mining"),
        new Skill("_CRA", "Crafting"),
        new Skill("_FOR", "Forestry"),
        new Skill("_KNA", "Knapping"),
        new Skill("_FAR", "Farming"),
        new Skill("_TAM", "Taming"),
        new Skill("_SKI", "Skinning"),
        new Skill("_RAW", "Unarmed"),
        new Skill("_CHO", "Chopper"),
        new Skill("_KNI", "Knife"),
        new Skill("_AXE", "Axe"),
        new Skill("_SPE", "Spear"),
        new Skill("_CLU", "Club"),
        new Skill("_MAL", "Mallet"),
        new Skill("_BOW", "Bow"),
        new Skill("_CLO", "Clothing"),
        new Skill("_COM", "Combat"),
        new Skill("_INV", "Invention"),
    };

    // Buildings by number (GameSparksManager._buildlist[1..9]); entry 0 is the unused slot with an empty name.
    public static readonly string[] BuildingKeys = { "", "FIRE", "SHEL", "STOR", "KNAP", "TANN", "HUT", "HOUS", "FARM", "WELL" };
    public static readonly string[] BuildingNames = { "", "Fireplace", "Shelter", "Storage", "Knapping", "Tanning", "Hut", "House", "Farm", "Well" };
    // "status/x,y,z/f2/f3/f4", status 0: not built.
    public const string NotBuilt = "0/0,0,0/0/0/0";

    // Rooms, one per map location. Code is the room's name on the map, the server and in the room scene.
    public class Room
    {
        public string Code, Name;
        public int LevelReq, MinLv, MaxLv;
        public float MapX, MapZ;     // position on the world map (travel at speed 50 covers 0.5 units a second)
        public Room(string code, string name, int levelReq, int minLv, int maxLv, float mapX, float mapZ)
        {
            Code = code; Name = name; LevelReq = levelReq; MinLv = minLv; MaxLv = maxLv; MapX = mapX; MapZ = mapZ;
        }
    }

    public const string Home = "_11";

    public static readonly Room[] Rooms =
    {
        new Room("_11", "Home Valley", 1, 1, 5, 0, 0),
        new Room("_12", "Birch Forest", 5, 3, 10, 6, 8),
        new Room("_13", "Flint Hills", 10, 8, 15, -12, 5),
        new Room("_00", "Small Clearing", 1, 1, 3, 0, -4),   // due south of home
    };
}
