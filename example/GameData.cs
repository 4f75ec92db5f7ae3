using UnityEngine;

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
        public Color Color;
        public Skill(string key, string name, Color color) { Key = key; Name = name; Color = color; LeaderboardCode = "LB" + key; }
    }

    public static readonly Skill[] Skills =
    {
        new Skill("_FIS", "Fishing", new Color(0.2f, 0.5f, 0.9f, 1f)),
        new Skill("_COO", "Cooking", new Color(0.9f, 0.5f, 0.2f, 1f)),
        new Skill("_FIR", "Firemaking", new Color(0.9f, 0.2f, 0.1f, 1f)),
        new Skill("_MIN", "Mining", new Color(0.5f, 0.5f, 0.5f, 1f)),
        new Skill("_CRA", "Crafting", new Color(0.7f, 0.6f, 0.4f, 1f)),
        new Skill("_FOR", "Forestry", new Color(0.2f, 0.6f, 0.2f, 1f)),
        new Skill("_KNA", "Knapping", new Color(0.4f, 0.4f, 0.6f, 1f)),
        new Skill("_FAR", "Farming", new Color(0.6f, 0.8f, 0.2f, 1f)),
        new Skill("_TAM", "Taming", new Color(0.8f, 0.6f, 0.8f, 1f)),
        new Skill("_SKI", "Skinning", new Color(0.7f, 0.3f, 0.3f, 1f)),
        new Skill("_RAW", "Unarmed", new Color(0.9f, 0.8f, 0.6f, 1f)),
        new Skill("_CHO", "Chopper", new Color(0.6f, 0.6f, 0.5f, 1f)),
        new Skill("_KNI", "Knife", new Color(0.7f, 0.7f, 0.7f, 1f)),
        new Skill("_AXE", "Axe", new Color(0.5f, 0.4f, 0.3f, 1f)),
        new Skill("_SPE", "Spear", new Color(0.6f, 0.5f, 0.3f, 1f)),
        new Skill("_CLU", "Club", new Color(0.4f, 0.3f, 0.2f, 1f)),
        new Skill("_MAL", "Mallet", new Color(0.5f, 0.3f, 0.2f, 1f)),
        new Skill("_BOW", "Bow", new Color(0.3f, 0.5f, 0.3f, 1f)),
        new Skill("_CLO", "Clothing", new Color(0.8f, 0.7f, 0.5f, 1f)),
        new Skill("_COM", "Combat", new Color(0.8f, 0.1f, 0.1f, 1f)),
        new Skill("_INV", "Invention", new Color(0.9f, 0.9f, 0.3f, 1f)),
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
        public int LevelReq, Type, MinLv, MaxLv;
        public float MapX, MapZ;     // position on the world map (travel at speed 50 covers 0.5 units a second)
        public Room(string code, string name, int levelReq, int type, int minLv, int maxLv, float mapX, float mapZ)
        {
            Code = code; Name = name; LevelReq = levelReq; Type = type; MinLv = minLv; MaxLv = maxLv; MapX = mapX; MapZ = mapZ;
        }
    }

    public const string Home = "_11";

    public static readonly Room[] Rooms =
    {
        new Room("_11", "Home Valley", 1, 0, 1, 5, 0, 0),
        new Room("_12", "Birch Forest", 5, 1, 3, 10, 6, 8),
        new Room("_13", "Flint Hills", 10, 1, 8, 15, -12, 5),
        new Room("_00", "Small Clearing", 1, 2, 1, 3, 0, -4),   // due south of home
    };
}
