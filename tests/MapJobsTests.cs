using System;
using System.Collections.Generic;
using System.IO;
using GameSparks.Core;
using GameSparks.StandIn;
using UnityEngine;
using Xunit;
using static World;

// Section A of JOBS.md: the map scene, server state, profile, leaderboard, profanity filter.
public class MapJobsTests
{
    // The map marker button of a location (its parent is named by room code).
    static void PickDestination(string code)
    {
        // Transform.Find returns null for an unknown code, so a wrong code fails with a null
        // reference rather than with an assertion.
        _chopper.instance.transform.Find(code + "/Marker").gameObject.GetComponent<_mapMarker>()._setupLocation();
    }

    [Fact]
    public void A01_KeepServerStateAcrossScenes()
    {
        // an error reply: no time, the connection message
        World.Map(null, () => StandInBackend.SetEventError("SRVTIME", "timeout"));
        // A failed SRVTIME reply leaves server time at its zero default and raises the error panel
        // instead of throwing.
        Assert.Equal(0L, Gsm._serverTime);
        Assert.True(_errorScript.instance._errorMessage.activeSelf);
        Assert.StartsWith("Poor connection", _errorScript.instance._errorText.text);

        // A second load with a good reply; the manager kept next is compared by reference once the
        // room has loaded.
        World.Map(null, () => StandInBackend.SetEventReply("SRVTIME", Data("ServerTime", 1700000000000L)));
        GameSparksManager first = Gsm;
        Assert.Equal(1700000000000L, first._serverTime);

        GUIManager.instance.EnterRoom();
        // Three frames let the scene switch finish before anything is checked.
        StandInHost.RunFrames(3);

        Assert.Equal(Scenes.Room, StandInHost.CurrentScene);
        // Exactly one manager after the switch: the room scene did not add a second one beside the
        // one carried over from the map.
        Assert.Single(UnityEngine.Object.FindObjectsOfType<GameSparksManager>());
        Assert.Same(first, Gsm);
        Assert.Equal(1700000000000L, Gsm._serverTime);
    }

    [Fact]
    public void A02_LoadTheSaveOnTheMap()
    {
        const long now = 1700000000000L;
        Dictionary<string, object> save = ServerData.NewPlayerSave();
        save["Inventory"] = "Flint,3;Oak Wood,2";
        save["Storage"] = "Oak Wood,5";
        save["Equipment"] = ";Flint Blade,1";
        // Skill exp by save key lands in category slots, _CRA in slot 4 and _INV in slot 20, as
        // checked below.
        save["_CRA"] = 4500;
        save["_INV"] = 120;
        save["THELL"] = 75.5f;
        save["HUT"] = "2/1,0,2/0/0/0";
        save["WELL"] = "2/3,0,4/0/0/0";
        save["_FARMSET"] = now - 1000;
        save["_FIRESET"] = now - 2000;
        // Death stamped 400 s before the server time given at load; the lapse is worked out from
        // that server time.
        save["_DEATH"] = now - 400000;
        save["_roomSet"] = 1;
        // Map objects arrive as a list of GSData records; the position is a comma-separated string
        // that the room parses into a vector.
        save["objects"] = new List<GSData> { Data("_objNumber", 7, "_objName", "Oak", "_objType", "", "_objHealth", 50,
            "_objPos", "1.00,0.00,2.00", "_objRot", 90, "_objState", 0) };

        // The reply is set inside the load, so the map's first SRVTIME request already gets now.
        World.Map(save, () => StandInBackend.SetEventReply("SRVTIME", Data("ServerTime", now)));

        Assert.Equal("Flint,3;Oak Wood,2", Gsm._inventoryItems);
        Assert.Equal("Oak Wood,5", Gsm._storageItems);
        Assert.Equal(";Flint Blade,1", Gsm._equipmentItems);
        Assert.Equal(4500, Gsm._ctgdata[4]._skillExp);
        Assert.Equal(120, Gsm._ctgdata[20]._skillExp);
        Assert.Equal(75.5f, Gsm._thellCoins);
        Assert.Equal("2/1,0,2/0/0/0", Gsm._buildlist[6]._buildString);
        Assert.Equal("2/3,0,4/0/0/0", Gsm._buildlist[9]._buildString);
        Assert.Equal(now - 1000, Gsm._farmSet);
        Assert.Equal(now - 2000, Gsm._fireSet);
        // Assert.Single both checks the count and returns the one object.
        GameSparksManager._mapObjects oak = Assert.Single(Gsm._mapobjects);
        Assert.Equal("Oak", oak._objName);
        Assert.Equal("1.00,0.00,2.00", oak._objPos);
        // dead 400 s ago, more than the 300 s wait: status 1, and the room is entered
        Assert.Equal(400, Gsm._deathLapse);
        Assert.Equal(1, Gsm._deathStatus);
        Assert.Equal(Scenes.Room, StandInHost.CurrentScene);
        // The room names each object by its _objNumber, so "7" finds it at the position parsed
        // from "1.00,0.00,2.00".
        Assert.Equal(new Vector3(1, 0, 2), GameObject.Find("7").transform.position);
    }

    [Fact]
    public void A03_EnterTheRoom()
    {
        // With no save, a fresh player is loaded and the scene stays on the map until EnterRoom.
        World.Map();
        Assert.Equal(Scenes.Map, StandInHost.CurrentScene);

        GUIManager.instance.EnterRoom();
        StandInHost.RunFrames(2);

        Assert.Equal(Scenes.Room, StandInHost.CurrentScene);
        // Entering the room marks the player active on the persistent manager.
        Assert.True(Gsm._playerActive);
    }

    [Fact]
    public void A04_PickADestination()
    {
        World.Map();

        PickDestination("_12");

        Assert.True(_chopper.instance._roomPanel.activeSelf);
        Assert.Equal("Birch Forest", _chopper.instance._roomName.text);
        Assert.Equal("5", _chopper.instance._roomLvReq.text);
        // home (0,0) to (6,8): 10 units at the last booking's speed 50 (0.5 a second), plus 1 s
        Assert.Equal("21", _chopper.instance._roomDistance.text);
        // The chosen code is kept for the booking request.
        Assert.Equal("_12", _chopper.instance._destinationTarget);

        // the map laid out away from the origin: room positions stay in the map's own space
        World.Map(null, () => StandInHost.RegisterScene(Scenes.Map, () => { MapScene.Build(); GameObject.Find("Map").transform.position = new Vector3(100, 40, 0); }));
        PickDestination("_12");
        Assert.Equal(Vector3.zero, _tyrell.instance._departureObject.transform.position);
        Assert.Equal(new Vector3(6, 0, 8), _tyrell.instance._arrivalObject.transform.position);
    }

    [Fact]
    public void A05_BookATrip()
    {
        World.Map();
        PickDestination("_12");
        // Cleared so that only the requests the booking sends are compared, in order.
        StandInBackend.Sent.Clear();

        _chopper.instance._sendBooking();
        StandInHost.RunFrames(5);

        // The room is cleared before the booking is sent, and in that order.
        Assert.Equal(new[] { "_clearRoom", "_sendBooking" }, StandInBackend.Sent.ConvertAll(r => r.EventKey).ToArray());
        SentRequest booking = World.LastSent("_sendBooking");
        // Attributes are sent as strings; the departure _11 is home, where a fresh player starts.
        Assert.Equal("50", booking.Attributes["_travelSpeed"]);
        Assert.Equal("_11", booking.Attributes["_depLocation"]);
        Assert.Equal("_12", booking.Attributes["_desLocation"]);
        _tyrell t = _tyrell.instance;
        Assert.True(t._isMoving);
        Assert.False(_chopper.instance._roomPanel.activeSelf);
        Assert.True(t._timerBG.activeSelf);
        Assert.False(t._enterGO.activeSelf);
        // The timer shows hours, minutes and seconds without zero padding.
        Assert.Equal("0:0:20", t._NEWTIMERTEXT.text);
        Assert.Equal("Birch Forest", t._locationName.text);
        // Five frames after booking the chopper has moved only a little along x.
        Assert.InRange(t.transform.position.x, 0.001f, 0.1f);
    }

    [Fact]
    public void A06_TravelArriveResume()
    {
        // a trip home -> Small Clearing (straight south, so x matches all the way: 4 units at 0.5 a second) booked 4 s ago: resumes half way
        const long now = 1700000000000L;
        // Stores a trip booked 4 s before now, from _11 to _00 at speed "50", with now as the
        // server time given at load.
        World.Map(null, () => Booking(now - 4000, "_11", "_00", now, "50"));
        _tyrell t = _tyrell.instance;

        Assert.True(t._isMoving);
        // 4 units at 0.5 a second take 8 s; 4 s have passed, so z is about -2 of the -4 to go.
        Assert.InRange(t.transform.position.z, -2.1f, -1.9f);
        Assert.Equal("_11", Gsm._currentPosition);
        Assert.False(t._enterGO.activeSelf);

        // 7.5 of the 8 s have passed: still moving, and the current position stays the departure
        // until arrival.
        StandInHost.RunSeconds(3.5f);
        Assert.True(t._isMoving);
        Assert.Equal("_11", Gsm._currentPosition);

        // The last half second passes the 8 s: the trip ends, the position becomes _00 and the
        // enter button replaces the timer.
        StandInHost.RunSeconds(1f);
        Assert.False(t._isMoving);
        Assert.Equal("_00", Gsm._currentPosition);
        Assert.Equal(new Vector3(0, 290.7f, -4), t.transform.position);
        Assert.True(t._enterGO.activeSelf);
        Assert.False(t._timerBG.activeSelf);
    }

    [Fact]
    public void A07_SpeedUpWithEnergy()
    {
        World.Map();
        PickDestination("_12");
        _chopper.instance._sendBooking();
        StandInHost.RunFrames(2);
        _tyrell t = _tyrell.instance;
        // Looking at another marker after booking must not change the energy cost of the trip
        // under way.
        PickDestination("_13");   // only looked at: the cost stays the trip's

        t._spendEnergy();
        Assert.True(t._spendEnergyGO.activeSelf);
        // 21 s of travel, 2 s a point
        Assert.Equal("10", t._energyRequiredGO.text);

        t._speedUp();
        // The 10 points are taken off, leaving 90.
        Assert.Equal(90, t._energyPoints);
        SentRequest booking = World.LastSent("_sendBooking");
        // Speeding up re-sends the booking at speed 700 with the same endpoints.
        Assert.Equal("700", booking.Attributes["_travelSpeed"]);
        Assert.Equal("_11", booking.Attributes["_depLocation"]);
        Assert.Equal("_12", booking.Attributes["_desLocation"]);

        // At speed 700 the rest of the trip ends within 2 s.
        StandInHost.RunSeconds(2f);
        Assert.Equal("_12", Gsm._currentPosition);
        Assert.True(t._enterGO.activeSelf);

        // a stored trip _12 -> _00 left 2 min ago at speed 10, resumed: re-booked from its own departure
        const long now = 1700000000000L;
        World.Map(null, () => Booking(now - 120000, "_12", "_00", now, "10"));
        _tyrell.instance._spendEnergy();
        _tyrell.instance._speedUp();
        // The re-booking departs from the stored trip's origin, not from home.
        Assert.Equal("_12", World.LastSent("_sendBooking").Attributes["_depLocation"]);
    }

    [Fact]
    public void A08_ShowAccountCurrency()
    {
        World.Map();

        _tyrell.instance._getCurrency();

        // Both balances are joined into one labelled line.
        Assert.Equal("_cashAvailable = 120 _goldCoinsAvailable = 15", _tyrell.instance._currency.text);
    }

    [Fact]
    public void A09_KeepTheServerClock()
    {
        World.Map();
        // Baseline count of time requests, so only those sent during the wait are counted.
        int before = Sent("SRVTIME");
        StandInBackend.SetEventReply("SRVTIME", Data("ServerTime", 1800000000000L));

        StandInHost.RunSeconds(10f);
        // Two more requests in 10 s, and the clock takes the latest reply.
        Assert.Equal(before + 2, Sent("SRVTIME"));
        Assert.Equal(1800000000000L, Gsm._serverTime);

        // in the room the fireplace keeps it
        GUIManager.instance.EnterRoom();
        StandInHost.RunFrames(1);
        StandInBackend.SetEventReply("SRVTIME", Data("ServerTime", 1900000000000L));
        before = Sent("SRVTIME");
        // A tenth of a second more than on the map so that the room's timer reaches its second
        // request.
        StandInHost.RunSeconds(10.1f);
        Assert.Equal(before + 2, Sent("SRVTIME"));
        Assert.Equal(1900000000000L, Gsm._serverTime);
    }

    [Fact]
    public void A10_Leaderboard()
    {
        // A player with 301 Cooking exp and nothing in Fishing.
        World.Map(Save(("_COO", 301)));
        _leaderboardScript board = GameObject.Find("Canvas").transform.Find("Leaderboard").GetComponent<_leaderboardScript>();

        board._openLeaderboard();
        StandInHost.RunFrames(1);

        Assert.True(board._panel.activeInHierarchy);
        Assert.Equal("Fishing", board._ctgName.text);
        // The board opens on Fishing and asks for that board's short code.
        Assert.Equal("LB_FIS", StandInBackend.Sent.FindLast(r => r.Type == "LeaderboardDataRequest").Attributes["leaderboardShortCode"]);
        Assert.Equal(3, board.entries.Count);
        LeaderboardEntry top = board.entries[0].GetComponent<LeaderboardEntry>();
        Assert.Equal("1", top._rank.text);
        Assert.Equal("Tarok", top._username.text);
        Assert.Equal("5400 Exp", top._exp.text);
        Assert.Equal("Lv 10", top._lvl.text);
        Assert.Equal("ProPic4", top._profilePic.sprite.name);
        Assert.Equal("12", top._flagPic.sprite.name);
        Assert.False(board._playerUnit.activeSelf);   // no own exp in Fishing

        board._retrieveScore(1);
        StandInHost.RunFrames(1);
        Assert.Equal("Cooking", board._ctgName.text);
        Assert.Equal(3, board.entries.Count);
        // The player's own row shows raw exp and the level it maps to: 301 exp is level 3.
        Assert.Equal("301", board._playerExperience.text);
        Assert.Equal("3", board._playerLevel.text);
        Assert.True(board._playerUnit.activeSelf);

        board._closeLeaderboard();
        Assert.False(board.gameObject.activeSelf);

        // Cooking exp past the last threshold of the level table is the top level, 99.
        World.Map(Save(("_COO", 500000)));
        board = GameObject.Find("Canvas").transform.Find("Leaderboard").GetComponent<_leaderboardScript>();
        board._openLeaderboard();
        board._retrieveScore(1);
        StandInHost.RunFrames(1);
        // Exp beyond the table is capped at the top level, not beyond it.
        Assert.Equal("99", board._playerLevel.text);
    }

    [Fact]
    public void A11_Profile()
    {
        World.Map();
        TestDisplayName p = TestDisplayName.instance;

        Assert.Equal(ServerData.DisplayName, p.DisplayNameText.text);
        Assert.Equal(ServerData.DisplayName, p.DisplayName1.text);
        Assert.Equal("#" + ServerData.UserId, p.PlayerID.text);
        // The creation date is shown in UTC, three days back, as day/month/year.
        Assert.Equal(DateTime.UtcNow.AddDays(-3).ToString("dd/MM/yyyy"), p.CreationDate.text);
        Assert.Equal("3", p.FlagPic.sprite.name);
        Assert.Equal("ProPic2", p.ProfilePic.sprite.name);
        Assert.Equal(3, p.LB_FOR.GetComponent<LB_FOR>().FlagN);
        Assert.Equal(2, p.LB_FOR.GetComponent<LB_FOR>().ProfileNumber);

        p.DisplayName2.text = "Zora";
        // Saving the name sends a ChangeUserDetailsRequest, updates the shown name and closes the
        // naming panel.
        p.SetDisplayName1();
        SentRequest named = StandInBackend.Sent.FindLast(r => r.Type == "ChangeUserDetailsRequest");
        Assert.Equal("Zora", named.Attributes["displayName"]);
        Assert.Equal("Zora", p.DisplayNameText.text);
        Assert.False(p.SetDisplayName.activeSelf);

        // A picture change sends the current flag as well, so the flag already saved is sent again
        // with the new picture.
        p.ChangePic5();
        GSData pic = (GSData)StandInBackend.Sent.FindLast(r => r.Type == "ChangeUserDetailsRequest").Attributes["scriptData"];
        Assert.Equal(5, pic.GetInt("myKey"));
        Assert.Equal(3, pic.GetInt("Flag"));

        // flag button 7
        GameObject.Find("Flags/7").GetComponent<FlagButton>().Clicked();
        GSData flag = (GSData)StandInBackend.Sent.FindLast(r => r.Type == "ChangeUserDetailsRequest").Attributes["scriptData"];
        // A flag change carries the picture chosen just before, 5.
        Assert.Equal(7, flag.GetInt("Flag"));
        Assert.Equal(5, flag.GetInt("myKey"));
        Assert.Equal("7", p.FlagPic.sprite.name);
        Assert.Equal(7, p.LB_FOR.GetComponent<LB_FOR>().FlagN);

        // A fresh profile: changing only the flag keeps the saved picture.
        World.Map();
        GameObject.Find("Flags/4").GetComponent<FlagButton>().Clicked();
        flag = (GSData)StandInBackend.Sent.FindLast(r => r.Type == "ChangeUserDetailsRequest").Attributes["scriptData"];
        // A fresh profile's saved picture, 2, goes with the new flag.
        Assert.Equal(2, flag.GetInt("myKey"));
    }

    [Fact]
    public void A11_EmptyNameShowsPopUpAndSendsNothing()
    {
        World.Map();
        TestDisplayName p = TestDisplayName.instance;
        // Baseline count: an empty name must add no request at all.
        int sent = StandInBackend.Sent.Count;

        p.DisplayName2.text = "";
        p.SetDisplayName1();

        Assert.True(p.PopUpEmpty.activeSelf);
        Assert.Equal(sent, StandInBackend.Sent.Count);
    }

    [Fact]
    public void A12_ProfanityCheck()
    {
        World.Map();
        _profanityFilter filter = UnityEngine.Object.FindObjectOfType<_profanityFilter>();
        // Console output is captured because the filter reports its verdict there; restoring it in
        // finally keeps later tests writing to the real console even if a check throws.
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            filter._inputField.text = "You 1D10T";
            filter._checkSpelling();
            filter._inputField.text = "Hello Ayla";
            filter._checkSpelling();
        }
        finally { Console.SetOut(console); }

        // Splitting on both \n and \r and dropping empties gives one entry per verdict whatever
        // the line ending.
        Assert.Equal(new[] { "NotAllowed", "Allowed" }, log.ToString().Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries));
    }
}
