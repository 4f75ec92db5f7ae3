using UnityEngine;
using UnityEngine.UI;
using static Build;

// Scene 3, the prototype scene: the movers that the stick drives (_player, trevor) and the display helpers
// that no object of the game's two scenes holds. Started with `dotnet run --project example -- prototype`.
public static class PrototypeScene
{
    public static void Build()
    {
        GameObject canvas = Make("Canvas");
        VirtualJoystick joystick = Make<VirtualJoystick>("Joystick", canvas);
        joystick.transform.position = new Vector3(150, 150, 0);

        Add<FPSDisplay>(MainCamera(new Vector3(0, 10, -10)));

        // _player runs while the stick sets its UsingJoystick, trevor while the stick is held.
        _player mover = Make<_player>("_player");
        mover.transform.position = new Vector3(-2, 0, 0);
        mover.animator = Add<Animator>(mover.gameObject);
        mover.joystick = joystick;
        mover.moveSpeed = 5;
        trevor runner = Make<trevor>("trevor");
        runner.transform.position = new Vector3(2, 0, 0);
        runner.animator = Add<Animator>(runner.gameObject);
        runner.joystick = joystick;
        runner.moveSpeed = 4;

        // _player's weapon: a hit on the target (tag "enemy") in the "Attack" state lowers the target's health bar.
        GameObject target = Make("Target");
        target.tag = "enemy";
        target.transform.position = new Vector3(-2, 0, 2);
        Add<BoxCollider>(target);
        detectHit hit = Make<detectHit>("Weapon", mover.gameObject);
        Add<BoxCollider>(hit.gameObject).isTrigger = true;
        hit.animator = mover.animator;
        hit.healthbar = Make<Slider>("TargetHealth", canvas);
        hit.healthbar.maxValue = 100;
        hit.healthbar.value = 100;

        // A stone whose part turns white under the mouse.
        GameObject stone = Make("Stone");
        stone.transform.position = new Vector3(0, 0, 4);
        Add<BoxCollider>(stone);
        MeshRenderer part = Make<MeshRenderer>("Part", stone);
        part.material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, 1));
        Add<StoneScript>(stone).parts = new[] { part.gameObject };

        // A marker that follows _player on the screen, a banner coloured by Gradient, the avatar choice.
        Add<_randomTestScript>(Img("Marker", canvas).gameObject).worldObject = mover.transform;
        Add<Gradient>(Img("Banner", canvas).gameObject);
        SelectAvatar avatars = Make<SelectAvatar>("Avatars", canvas);
        avatars.Paleolithic = Make("Paleolithic", avatars.gameObject, false);

        // Logs its own position in its local space.
        Make<_testTransformToLocal>("TransformProbe").transform.position = new Vector3(2, 0, 5);
    }
}
