using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// Small helpers for the scene builders: make objects, add components, set what the inspector would set;
// and the pieces both scenes hold (error message, server manager, profile).
// Inside MapScene/RoomScene the method Build() hides this class's name: write `using static Build;` and call Make(...), Txt(...) directly.
public static class Build
{
    static GameObject prefabs;

    // A prefab: an object under the inactive root "Prefabs" of the current scene, so it never wakes itself;
    // Instantiate(prefab, parent) gives an active copy.
    public static GameObject Prefab(string name)
    {
        if (prefabs == null) prefabs = Make("Prefabs", null, false);
        return Make(name, prefabs);
    }

    // A new GameObject under parent (or a root when parent is null), active unless told otherwise.
    public static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        if (!active) go.SetActive(false);
        return go;
    }

    public static T Add<T>(GameObject go) where T : Component
    {
        return go.AddComponent<T>();
    }

    // A new GameObject with one component of type T.
    public static T Make<T>(string name, GameObject parent = null, bool active = true) where T : Component
    {
        return Make(name, parent, active).AddComponent<T>();
    }

    public static Text Txt(string name, GameObject parent, string text = "")
    {
        Text t = Make<Text>(name, parent);
        t.text = text;
        return t;
    }

    // An Image with a blank sprite named after the object.
    public static Image Img(string name, GameObject parent)
    {
        Image i = Make<Image>(name, parent);
        i.sprite = Blank(name);
        return i;
    }

    // A button object: Image + Button, and a child Text "Text" with the label.
    public static Button Btn(string name, GameObject parent, string label = "")
    {
        Image i = Img(name, parent);
        Button b = i.gameObject.AddComponent<Button>();
        Txt("Text", i.gameObject, label);
        return b;
    }

    // An input field object: Image + InputField, and a child Text "Text".
    public static InputField Field(string name, GameObject parent)
    {
        Image i = Img(name, parent);
        InputField f = i.gameObject.AddComponent<InputField>();
        Txt("Text", i.gameObject);
        return f;
    }

    // Blank art, loaded as the game would load it.
    public static Sprite Blank(string name) { return Resources.Load<Sprite>(name); }
    public static AudioClip Clip(string name) { return Resources.Load<AudioClip>(name); }

    public static AnimationClip AnimClip(string name, float length)
    {
        return new AnimationClip { name = name, length = length };
    }

    // An object that hides itself (_destroyMessage) when its animation of the given length has run.
    public static GameObject SelfHiding(GameObject go, float length)
    {
        Add<Animation>(go).clip = AnimClip(go.name, length);
        Add<_destroyMessage>(go);
        return go;
    }

    // A private [SerializeField] field, set as the inspector would.
    public static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    // The main camera (tag "MainCamera") at a place.
    public static GameObject MainCamera(Vector3 position)
    {
        GameObject cam = Make("Main Camera");
        cam.tag = "MainCamera";
        Add<Camera>(cam);
        cam.transform.position = position;
        return cam;
    }

    // Error message on the canvas: shown by _errorScript, hides itself.
    // Made first in both scenes: the server manager's first reply may already need it.
    public static void ErrorMessage(GameObject canvas)
    {
        _errorScript error = Add<_errorScript>(canvas);
        error._errorMessage = SelfHiding(Make("ErrorMessage", canvas, false), 2f);
        error._errorText = Txt("ErrorText", error._errorMessage);
    }

    // Server state (GameSparksManager, tag "Gamesparks"): the map's copy keeps itself across scenes (Awake),
    // the room's copy destroys itself when the map's lives on.
    public static void ServerManager()
    {
        GameSparksManager gsm = Make<GameSparksManager>("GameSparksManager");
        gsm.gameObject.tag = "Gamesparks";
        gsm._currentPosition = GameData.Home;
        foreach (GameData.Skill s in GameData.Skills)
            gsm._ctgdata.Add(new GameSparksManager._ctgData(s.Name, 0, Color.white, s.LeaderboardCode));
        for (int i = 0; i < GameData.BuildingNames.Length; i++)
            gsm._buildlist.Add(new GameSparksManager._buildList(GameData.BuildingNames[i], GameData.NotBuilt));
    }

    // Profile (TestDisplayName), as both scenes hold it: name, id, dates, picture and flag texts and images,
    // pictures 1..10 (blank), the first-time name panel and its empty-name pop-up.
    public static TestDisplayName Profile(GameObject canvas)
    {
        TestDisplayName profile = Make<TestDisplayName>("Profile", canvas);
        profile.LB_FOR = Make("LB_FOR", profile.gameObject);
        Add<LB_FOR>(profile.LB_FOR);
        profile.DisplayNameText = Txt("DisplayName", profile.gameObject);
        profile.DisplayName1 = Txt("DisplayNameHud", canvas);
        profile.PlayerID = Txt("PlayerID", profile.gameObject);
        profile.CreationDate = Txt("CreationDate", profile.gameObject);
        profile.TimeText = Txt("ServerTime", profile.gameObject);
        profile.ProfilePic = Img("ProfilePic", profile.gameObject);
        profile.ProfilePic1 = Img("ProfilePicHud", canvas);
        profile.FlagPic = Img("FlagPic", profile.gameObject);
        profile.ProPic1 = Blank("ProPic1"); profile.ProPic2 = Blank("ProPic2"); profile.ProPic3 = Blank("ProPic3");
        profile.ProPic4 = Blank("ProPic4"); profile.ProPic5 = Blank("ProPic5"); profile.ProPic6 = Blank("ProPic6");
        profile.ProPic7 = Blank("ProPic7"); profile.ProPic8 = Blank("ProPic8"); profile.ProPic9 = Blank("ProPic9");
        profile.ProPic10 = Blank("ProPic10");
        profile.SetDisplayName = Make("SetDisplayName", canvas, false);
        profile.DisplayName2 = Field("NameInput", profile.SetDisplayName);
        profile.PopUpEmpty = Make("PopUpEmpty", canvas, false);
        return profile;
    }
}
