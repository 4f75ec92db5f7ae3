using GameSparks.StandIn;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Shared setup: the example's own scenes, loaded as the start loads them.
public static class World
{
    // save: the LOADINV data to start from (ServerData.NewPlayerSave() with changes); null = a new player.
    // replies: sets further server replies (StandInBackend) before the map loads.
    public static void Map(System.Collections.Generic.Dictionary<string, object> save = null, System.Action replies = null)
    {
        StandInHost.Reset();
        StandInBackend.Reset();
        Scenes.Register();
        ServerData.SetStartReplies();
        if (save != null) StandInBackend.SetEventReply("LOADINV", new GameSparks.Core.GSData(save));
        if (replies != null) replies();
        StandInHost.LoadScene(Scenes.Map);
        StandInHost.RunFrames(2);
    }

    public static void Room(System.Collections.Generic.Dictionary<string, object> save = null, System.Action replies = null)
    {
        Map(save, replies);
        GUIManager.instance.EnterRoom();
        StandInHost.RunFrames(3);
    }

    public static SentRequest LastSent(string eventKey)
    {
        return StandInBackend.Sent.FindLast(r => r.EventKey == eventKey);
    }
}
