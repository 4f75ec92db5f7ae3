using System;
using GameSparks.StandIn;
using UnityEngine;
using UnityEngine.EventSystems;

public static class Scenes
{
    public const int Map = 1, Room = 2, Prototype = 3;

    public static void Register()
    {
        StandInHost.RegisterScene(Map, MapScene.Build);
        StandInHost.RegisterScene(Room, RoomScene.Build);
        StandInHost.RegisterScene(Prototype, PrototypeScene.Build);
    }
}

public static class Program
{
    // No argument: the map, then the room. "prototype": the prototype scene.
    public static int Main(string[] args)
    {
        StandInHost.Reset();
        StandInBackend.Reset();
        Scenes.Register();
        if (args.Length > 0 && args[0] == "prototype") return Prototype();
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

    // The stick is held straight up for two seconds, then let go.
    static int Prototype()
    {
        StandInHost.LoadScene(Scenes.Prototype);
        StandInHost.RunFrames(1);
        VirtualJoystick stick = UnityEngine.Object.FindObjectOfType<VirtualJoystick>();
        stick.OnPointerDown(new PointerEventData { position = (Vector2)stick.transform.position + new Vector2(0, 100) });
        StandInHost.RunSeconds(2f);
        stick.OnPointerUp(new PointerEventData());
        StandInHost.RunFrames(1);

        Console.WriteLine("Done: scene " + StandInHost.CurrentScene + ", _player at " + _player.instance.transform.position
            + ", trevor at " + UnityEngine.Object.FindObjectOfType<trevor>().transform.position + ", " + GUI.lastLabel + ".");
        return 0;
    }
}
