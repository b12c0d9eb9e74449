// The scenes and assets, built as the engine would load them from their files: objects, their
// components and the values set on them, wired as the scripts' fields, GetChild and Find calls expect.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Register must run before the first Application.LoadLevel takes effect, because Engine.Load
/// builds a level only by running the builder stored under its name here. The names must match the
/// LoadLevel arguments exactly, "Main Menu" with its space included.
/// </summary>
public static class Scenes
{
    // Every object's name, for the view of what is shown.
    public static readonly List<string> names = new List<string>();

    public static void Register()
    {
        Engine.AddScene("Splash", Splash);
        Engine.AddScene("Main Menu", MainMenu);
        Engine.AddScene("Level1", Level1);
        // RetryCamera() and Make("Inhouse") build their objects at once, into whatever scene is
        // running. AddAsset then takes each of them back out of Engine's object list, so they
        // reach a level only through Resources.Load.
        Engine.AddAsset("Retry-Camera", RetryCamera());
        Engine.AddAsset("Inhouse", Make("Inhouse"));
    }

    /// <summary>
    /// Coordinates are local to the parent, so a child given none sits on its parent's origin, and
    /// a null parent leaves the object at the root. names keeps each name once and is never
    /// cleared, so the view also looks up names from scenes built earlier.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject g = new GameObject(name);
        if (!names.Contains(name)) names.Add(name);
        g.transform.parent = parent?.transform;
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    static GameObject Box(GameObject g, float width, float height, float depth, bool trigger = false)
    {
        Collider box = g.AddComponent<Collider>();
        box.size = new Vector3(width, height, depth);
        box.isTrigger = trigger;
        return g;
    }

    // A camera far from the world and the other cameras: rays through it meet only its own colliders.
    static Camera Camera2D(string name, float x) => Make(name, null, x).AddComponent<Camera>();

    // An object 5 units in front of the camera at that screen pixel, with a box of width x height units.
    static GameObject OnScreen(Camera cam, string name, float px, float py, float width = 0, float height = 0, GameObject parent = null)
    {
        GameObject g = Make(name, parent ?? cam.gameObject);
        // The world position is set after parenting, so only the pixel decides where the object
        // sits: 5 units along z from the point where the camera's ray through that pixel starts.
        g.transform.position = cam.ScreenPointToRay(new Vector2(px, py)).origin + new Vector3(0, 0, 5);
        // A width of 0 leaves the object without a collider, so rays from Tap and the other touch
        // scripts pass through it, and height is then ignored.
        return width > 0 ? Box(g, width, height, 1) : g;
    }

    static GameObject Button(Camera cam, string name, float px, float py, Action click, GameObject parent = null, float size = 3)
    {
        // Tap fires only when its own collider is the nearest box the ray meets, so another box
        // lying nearer along the same ray would take the touch.
        GameObject g = OnScreen(cam, name, px, py, size, 1, parent);
        g.AddComponent<SpriteRenderer>();
        Tap tap = g.AddComponent<Tap>();
        tap.cam = cam;
        tap.click = click;
        return g;
    }

    static void Splash()
    {
        GameObject splash = Make("Splash Screen");
        AnimationEnd end = splash.AddComponent<AnimationEnd>();
        end.length = 3;
        // load is bound to this LoadEvent instance. AnimationEnd calls it once, after 3 seconds of
        // scaled time, which is 150 frames of 0.02 s.
        end.call = splash.AddComponent<LoadEvent>().load;
    }

    static void MainMenu()
    {
        Camera cam = Camera2D("Menu Camera", 0);
        Main_Menu_Controller menu = Make("Main Menu Controller").AddComponent<Main_Menu_Controller>();
        menu.ads = OnScreen(cam, "Ads Panel", 400, 240);
        // The panel is made and then hidden, so the controller holds it from the start while
        // nothing shows. It has no collider, so it never takes the Play button's taps at the same
        // pixel.
        menu.ads.SetActive(false);
        Button(cam, "Play", 400, 240, menu.SelectLevel);
        Button(cam, "More Games", 400, 160, menu.MoreGames);
        OnScreen(cam, "Sprites", 760, 440, 1, 1).AddComponent<SpriteRenderer>().gameObject.AddComponent<Music>().sprites = new[] { new Sprite { name = "sound on" }, new Sprite { name = "sound off" } };
        GameObject background = Make("Background", cam.gameObject, 0, 0, 20);
        background.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "background", bounds = new Bounds { size = new Vector3(10.24f, 7.68f, 0) } };
        background.AddComponent<Resoluter>();
    }

    static void Level1()
    {
        // Water all round an island of terrain; two people in the water, each above a Water Zone.
        AudioClip crash = new AudioClip { name = "crash" };
        // Water and terrain are both trigger boxes sharing one crash clip. When a box such as the
        // helicopter's Body first overlaps one of them, Engine.Triggers sends OnTriggerEnter to
        // WaterCrash or TerrainCrash.
        GameObject water = Box(Make("Water", null, 0, -5, 0), 400, 10, 400, true);
        water.AddComponent<WaterCrash>().clip = crash;
        GameObject terrain = Box(Make("Terrain", null, 0, 1, 0), 30, 2, 30, true);
        terrain.AddComponent<TerrainCrash>().clip = crash;
        GameObject[] people = new GameObject[2];
        for (int i = 0; i < people.Length; i++)
        {
            // Zone i and person i share x = i * 30 and z = 40 + i * 20. That puts Person 1 at (0,
            // 1, 40) and Person 2 at (30, 1, 60), each 0.5 above its zone's position.
            Box(Make("Water Zone " + (i + 1), null, i * 30, 0.5f, 40 + i * 20), 6, 1, 6).tag = "Water Zone";
            people[i] = Make("Person " + (i + 1), null, i * 30, 1, 40 + i * 20);
        }
        GameObject targetZone = Make("Target Zone", null, 0, 2, -10);
        GameObject finishZone = Make("Finish Zone", null, 0, 2, -10);
        finishZone.SetActive(false);

        // The helicopter, 12 units above the island.
        GameObject heli = Make("ParentHingeJoint", null, 0, 14, 0);
        heli.AddComponent<Rigidbody>();
        Helicopter_Physics physics = heli.AddComponent<Helicopter_Physics>();
        GameObject body = Box(Make("Body", heli), 2, 1, 4);
        body.collider.center = new Vector3(0, 0.5f, 0);
        body.tag = "Player";
        // Layer 10 means a Raycast hits the body only when its layerMask has bit 10 (1024) set.
        // The one-ray Raycast overload passes -1, which has every bit set.
        body.layer = 10;
        GameObject engine = Make("Engine Sound", heli);
        engine.tag = "Heli";
        engine.AddComponent<AudioSource>().isPlaying = true;
        GameObject rescuer = Make("Rescuer", heli, 0, -0.5f, 0);
        rescuer.AddComponent<Animation>().playing = "wave";
        GameObject rope = Make("Rope", heli);
        rope.SetActive(false);
        Rescuer_Look look = Make("Pointer", heli, 0, 2, 0).AddComponent<Rescuer_Look>();
        Altitude_Calculator altimeter = Make("Altimeter", heli).AddComponent<Altitude_Calculator>();

        GameObject heck = Make("heck", null, 0, 40, -40);
        // Take both PlayerPrefs as unset and the helicopter as unturned. SmoothFollow then aims at
        // (0, 14, -10), ten units behind the helicopter, starting from (0, 40, -40), a gap of
        // about 39.7. Each 0.02 s frame closes 6% of what remains (3 × 0.02), so ready turns true
        // after about 71 frames.
        SmoothFollow follow = heck.AddComponent<Camera>().gameObject.AddComponent<SmoothFollow>();
        follow.target = heli.transform;

        // The altitude controller: "boundries" lies behind the buttons, so a finger dragged off a
        // button lands on it.
        Camera altitudeCam = Camera2D("Altitude Controller", 2000);
        Controls controls = altitudeCam.gameObject.AddComponent<Controls>();
        // The extra unit along the camera's local z puts boundries farther away than the up and
        // down boxes. Raycast keeps the nearest box, so a touch on a button hits the button first.
        OnScreen(altitudeCam, "boundries", 720, 240, 5, 7).transform.localPosition += new Vector3(0, 0, 1);
        controls.up = OnScreen(altitudeCam, "up", 740, 300, 1.5f, 1.5f).AddComponent<SpriteRenderer>().gameObject;
        controls.down = OnScreen(altitudeCam, "down", 740, 180, 1.5f, 1.5f).AddComponent<SpriteRenderer>().gameObject;
        controls.ParentHingeJoint = heli;

        // The HUD.
        Camera hud = Camera2D("HUD", 1000);
        Gameinterfacecontroller ui = Make("Game Interface").AddComponent<Gameinterfacecontroller>();
        ui.joypad = OnScreen(hud, "Joystick", 100, 100, 3, 3);
        ui.joypad.AddComponent<Touchcontrols>();
        physics.mwogController = ui.joypad;
        ui.pausepad = OnScreen(hud, "Pause Pad", 760, 440);
        // Retry_Dialog finds and hides "Pause Button"; the interface shows and hides the button inside.
        ui.pauseButton = Button(hud, "Pause", 760, 440, ui.enableGameDialog, Make("Pause Button", hud.gameObject), 1);
        ui.map = OnScreen(hud, "Map", 110, 370);
        // At scale 0.02 a blip sits at its target's x and z times 0.02. Person 1 at (0, 1, 40)
        // gives (0, 0.8), and Person 2 at (30, 1, 60) gives (0.6, 1.2).
        ui.map.transform.localScale = new Vector3(0.02f, 0.02f, 1);
        Blip personBlip = Make("Person Blip", ui.map).AddComponent<Blip>();
        personBlip.target = people[0].transform;
        Blip finishBlip = Make("Finish Blip", ui.map).AddComponent<Blip>();
        finishBlip.target = finishZone.transform;
        finishBlip.gameObject.SetActive(false);
        // timer writes its count into the TextMesh on its own object in every Update, so that
        // TextMesh has to be there. The crash scripts get this same timer at the end of the
        // method.
        ui.time = OnScreen(hud, "Timer", 400, 455).AddComponent<TextMesh>().gameObject.AddComponent<timer>();
        ui.jsScript = follow;
        ui.pauseDialog = OnScreen(hud, "Pause Dialog", 400, 240);
        Button(hud, "Resume", 400, 300, ui.disableGameDialog, ui.pauseDialog);
        Button(hud, "Menu", 400, 240, ui.loadMainMenu, ui.pauseDialog);
        Button(hud, "Restart", 400, 180, ui.restartLevel, ui.pauseDialog);
        ui.pauseDialog.SetActive(false);
        ui.howTofly = OnScreen(hud, "How To Fly", 400, 240).AddComponent<Animation>().gameObject;
        ui.legends = OnScreen(hud, "Legends", 400, 240).AddComponent<Animation>().gameObject;
        ui.one = OnScreen(hud, "Dialog One", 400, 240).AddComponent<Animation>().gameObject;
        Parameters_touch views = OnScreen(hud, "vcam", 40, 440, 1, 1).AddComponent<Parameters_touch>();
        views.camera = hud;
        views.viewCamera = heck;

        altimeter.altitude = OnScreen(hud, "Altitude", 640, 40).AddComponent<TextMesh>().gameObject;
        altimeter.anchorPoint = rope;
        altimeter.officier = rescuer;
        altimeter.controller = altitudeCam.gameObject;
        altimeter.physicsEngine = heli;

        look.peoples = people;
        look.targetZone = targetZone;
        look.blp = personBlip;
        look.blpObj = personBlip.gameObject;
        RescueCount rescued = OnScreen(hud, "Rescue Count", 400, 420).AddComponent<TextMesh>().gameObject.AddComponent<RescueCount>();
        rescued.TotalRescueCount = people.Length;
        rescued.finishZone = finishZone;
        rescued.finizoneBlip = finishBlip.gameObject;
        rescued.look = look;
        water.GetComponent<WaterCrash>().tm = ui.time;
        terrain.GetComponent<TerrainCrash>().tm = ui.time;
    }

    // The retry dialog: a camera holding Retry_Dialog, its respawn points in Level1 and its buttons.
    static GameObject RetryCamera()
    {
        Camera cam = Camera2D("Retry-Camera", 0);
        GameObject dialog = Make("Retry Dialog", cam.gameObject);
        // The first respawn point is the helicopter's starting position, (0, 14, 0). The second is
        // 14 up at z 60, the second person's z.
        dialog.AddComponent<Retry_Dialog>().locations = new[] { new Vector3(0, 14, 0), new Vector3(0, 14, 60) };
        OnScreen(cam, "Yes", 300, 240, 3, 1, dialog);
        OnScreen(cam, "No", 500, 240, 3, 1, dialog);
        // The camera object is the top of the asset, so AddAsset removes it and every child, the
        // dialog and its boxes included, from the running scene.
        return cam.gameObject;
    }
}
