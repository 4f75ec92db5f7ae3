using System;
using System.Collections.Generic;
using GameSparks.Api.Requests;
using GameSparks.Core;
using GameSparks.StandIn;

// The back end's answers that the game reads on its way in, from the example's own data.
public static class ServerData
{
    public const string DisplayName = "Ayla";
    public const string UserId = "5a1b2c3d4e5f";
    public const int Flag = 3, Picture = 2;

    // Server clock: Unix time in milliseconds.
    public static long Now() { return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(); }

    // LOADINV for a new player: empty bags, no exp, no coins, nothing built, no timers, a new room, no objects.
    public static Dictionary<string, object> NewPlayerSave()
    {
        Dictionary<string, object> d = new Dictionary<string, object>
        {
            { "Inventory", "" }, { "Storage", "" }, { "Equipment", "" },
            { "_roomSet", 0 }, { "THELL", 0f },
            { "_FARMSET", 0L }, { "_FIRESET", 0L }, { "_DEATH", 0L },
            { "objects", new List<GSData>() },
        };
        foreach (GameData.Skill s in GameData.Skills) d[s.Key] = 0;
        for (int i = 1; i < GameData.BuildingKeys.Length; i++) d[GameData.BuildingKeys[i]] = GameData.NotBuilt;
        return d;
    }

    public static void SetStartReplies()
    {
        long now = Now();
        StandInBackend.SetEventReply("SRVTIME", new GSData(new Dictionary<string, object> { { "ServerTime", now } }));
        StandInBackend.SetEventReply("LOADINV", new GSData(NewPlayerSave()));
        // No trip under way: the last booking is a finished stay at home.
        StandInBackend.SetEventReply("_retrieveBooking", new GSData(new Dictionary<string, object>
        {
            { "_depTime", now - 60000 }, { "_depLocation", GameData.Home }, { "_desLocation", GameData.Home },
            { "ServerTime", now }, { "_travelSpeed", "50" },
        }));
        StandInBackend.SetReply<AccountDetailsRequest>(new GSData(new Dictionary<string, object>
        {
            { "displayName", DisplayName }, { "userId", UserId }, { "currency1", 120L },
            { "virtualGoods", new GSData(new Dictionary<string, object> { { "GOLD_COIN", 15L } }) },
            { "scriptData", new GSData(new Dictionary<string, object>
                { { "creationDate", now - 3L * 24 * 3600 * 1000 }, { "ServerTime", now }, { "Flag", Flag }, { "myKey", Picture } }) },
        }));
        StandInBackend.SetReply<LeaderboardDataRequest>(new GSData(new Dictionary<string, object>
        {
            { "data", new List<GSData> { Entry(1, "Tarok", 5400, 4, 12), Entry(2, "Mira", 2100, 7, 3), Entry(3, DisplayName, 300, Picture, Flag) } },
        }));
    }

    static GSData Entry(int rank, string name, int exp, int picture, int flag)
    {
        return new GSData(new Dictionary<string, object>
        {
            { "rank", rank }, { "userName", name }, { "externalIds", new GSData() },
            { "_exp", exp }, { "_pro", picture }, { "_fla", flag },
        });
    }
}
