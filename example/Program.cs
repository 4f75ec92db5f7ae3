using System;
using GameSparks.StandIn;
using UnityEngine;

public static class Scenes
{
    public const int Map = 1, Room = 2;

    public static void Register()
    {
        StandInHost.RegisterScene(Map, MapScene.Build);
        StandInHost.RegisterScene(Room, RoomScene.Build);
    }
}

public static class Program
{
    public static int Main()
    {
        StandInHost.Reset();
        StandInBackend.Reset();
        Scenes.Register();
        ServerData.SetStartReplies();

        StandInHost.LoadScene(Scenes.Map);
        StandInHost.RunSeconds(6f);
        GUIManager.instance.EnterRoom();
        StandInHost.RunSeconds(5f);

        Console.WriteLine("Done: scene " + StandInHost.CurrentScene + ", room " + GameSparksManager.instance._currentPosition
            + ", player " + (Player.instance != null ? "in place" : "missing") + ", " + GameSparksManager.instance._mapobjects.Count
            + " room objects, " + StandInBackend.Sent.Count + " requests sent.");
        return 0;
    }
}
