using System.Collections.Generic;
using GameSparks.Core;
using GameSparks.StandIn;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Shared setup: the example's own scenes, loaded as the start loads them.
public static class World
{
    // save: the LOADINV data to start from (ServerData.NewPlayerSave() with changes); null = a new player.
    // replies: sets further server replies (StandInBackend) before the map loads.
    public static void Map(Dictionary<string, object> save = null, System.Action replies = null)
    {
        StandInHost.Reset();
        StandInBackend.Reset();
        Scenes.Register();
        ServerData.SetStartReplies();
        if (save != null) StandInBackend.SetEventReply("LOADINV", new GSData(save));
        if (replies != null) replies();
        StandInHost.LoadScene(Scenes.Map);
        StandInHost.RunFrames(2);
    }

    public static void Room(Dictionary<string, object> save = null, System.Action replies = null)
    {
        Map(save, replies);
        GUIManager.instance.EnterRoom();
        StandInHost.RunFrames(3);
    }

    // The prototype scene: the stick's movers and the display helpers.
    public static void Prototype()
    {
        StandInHost.Reset();
        Scenes.Register();
        StandInHost.LoadScene(Scenes.Prototype);
        StandInHost.RunFrames(2);
    }

    public static SentRequest LastSent(string eventKey)
    {
        return StandInBackend.Sent.FindLast(r => r.EventKey == eventKey);
    }

    // How many requests were sent with this event key.
    public static int Sent(string eventKey) => StandInBackend.Sent.FindAll(r => r.EventKey == eventKey).Count;

    // The last saved string of SAVEINV, SAVEEQUIP or SAVESTO.
    public static string Saved(string key) => LastSent(key).Attributes[key].ToString();

    public static GSData Data(params object[] kv)
    {
        Dictionary<string, object> d = new Dictionary<string, object>();
        for (int i = 0; i < kv.Length; i += 2) d[(string)kv[i]] = kv[i + 1];
        return new GSData(d);
    }

    // A new player's save with these keys changed.
    public static Dictionary<string, object> Save(params (string key, object value)[] values)
    {
        Dictionary<string, object> save = ServerData.NewPlayerSave();
        foreach (var v in values) save[v.key] = v.value;
        return save;
    }

    // The server's reply of a stored trip: departure time, places, server time, speed.
    public static void Booking(long depTime, string dep, string des, long serverTime, string speed)
    {
        StandInBackend.SetEventReply("_retrieveBooking", Data("_depTime", depTime, "_depLocation", dep, "_desLocation", des,
            "ServerTime", serverTime, "_travelSpeed", speed));
    }

    // Runs as on a device of this culture (e.g. "de-DE", a comma before the decimals), then puts the culture back.
    public static void InCulture(string name, System.Action run)
    {
        System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo(name);
        try { run(); } finally { System.Globalization.CultureInfo.CurrentCulture = culture; }
    }

    public static GameSparksManager Gsm => GameSparksManager.instance;

    public static int Bag(string item) => Inventory_Script.Instance.countResource(item);

    // The player walks into / out of an object's trigger.
    public static void Enter(GameObject g) => Player.instance.SendMessage("OnTriggerEnter", g.GetComponent<Collider>());
    public static void Exit(GameObject g) => Player.instance.SendMessage("OnTriggerExit", g.GetComponent<Collider>());

    // The quick-use button of an item.
    public static _actionButton QuickButton(string item) =>
        System.Array.Find(_actionsScript.instance.GetComponentsInChildren<_actionButton>(), b => b._itemName == item);
}
