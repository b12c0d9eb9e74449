/*
 * Drives each scene through a Device that replays text input lines (waits, taps, held, dragged and
 * lifted fingers, focus). It then checks what the scene's scripts leave behind: the loaded level
 * name, stored PlayerPrefs values, requests logged by AdMediator, the time scale and the state of
 * named objects. Start resets the shared state before each test, and Run feeds further lines to
 * the same device. Some tests set a script field or an object's position directly to reach a case
 * quickly, then run a short wait so the scripts react to it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test for each thing the game does, through the example's scenes and the device's input
// lines (pixels: README.md), with the branches it rests on.
public class GameTests
{
    /// <summary>
    /// The simulated device for the current test. Start replaces it, and so do tests that reopen a
    /// scene while keeping its stored values.
    /// </summary>
    Device device;

    // As on a new install: the last test's scene left, stored values, time and the ad log cleared.
    void Start(string scene, params string[] lines)
    {
        // Order matters here. The old scene is left and a frame is run first, then the stored
        // values, time scale and ad log are reset, and only then is the new device made, so the
        // new scene starts from the cleared state.
        Application.LoadLevel("none");
        Engine.Frame();
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        AdMediator.requests.Clear();
        device = new Device(scene);
        Run(lines);
    }

    void Run(params string[] lines)
    {
        // Lines run in the order given. "wait s" advances time, "tap x y" touches a pixel, and
        // "down id x y", "move id x y" and "up id" hold, drag and lift one numbered finger.
        foreach (string line in lines) device.Run(line);
    }

    /// <summary>
    /// Find sees only live objects, so asking for a hidden object throws a NullReferenceException
    /// here; Shown is used for those checks.
    /// </summary>
    static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
    static bool Shown(string name) => GameObject.Find(name) != null;
    static Transform Heli => GameObject.Find("ParentHingeJoint").transform;
    static Helicopter_Physics Physics => Get<Helicopter_Physics>("ParentHingeJoint");

    /// <summary>
    /// Passes when the points are less than within apart (0.01 units by default), and the failure
    /// message prints the actual vector.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual, float within = 0.01f) => Assert.True(Vector3.Distance(expected, actual) < within, $"{actual}");

    /// <summary>
    /// Compares the object's forward axis, its local +z turned into world space, with the unit
    /// vector toward the target. For example, a target 3 units ahead along x gives toward (3, 0, 0)
    /// and the unit form (1, 0, 0).
    /// </summary>
    static void Faces(string name, string target)
    {
        Transform from = GameObject.Find(name).transform;
        Vector3 toward = GameObject.Find(target).transform.position - from.position;
        Near(toward * (1 / toward.magnitude), from.TransformDirection(new Vector3(0, 0, 1)));
    }

    [Fact]
    public void SplashAsksForItsAdsAndLoadsTheMenuWhenItsAnimationEnds()
    {
        // The checks at 2.9 and 3.1 seconds bracket the moment the splash gives way to the menu.
        Start("Splash", "wait 2.9");
        Assert.Equal(new[] { "splash preferences", "screen never sleeps", "cached interstitial" }, AdMediator.requests);
        Assert.Equal("Splash", Application.loadedLevelName);
        Run("wait 0.2");
        Assert.Equal("Main Menu", Application.loadedLevelName);
    }

    [Fact]
    public void MenuAsksForItsAdsAndPlayShowsTheAdsPanelOnceThenAnInterstitial()
    {
        // 400 160 is the button that opens the developer's store page. The four ad requests come
        // from the menu starting.
        Start("Main Menu", "tap 400 160");
        Assert.Equal(new[] { "splash", "banner", "cached interstitial", "video ad" }, AdMediator.requests);
        Assert.Contains("developer?id=", Application.openedURLs.Last());
        GameObject ads = Get<Main_Menu_Controller>("Main Menu Controller").ads;
        Run("tap 400 240");
        Assert.True(ads.activeSelf && PlayerPrefs.GetInt("ACU") == 1 && !AdMediator.requests.Contains("interstitial"));
        Assert.Equal("Level Selection", Application.loadedLevelName);
        // A new device made without Start keeps PlayerPrefs, so ACU is already 1 and this Play
        // takes the interstitial branch instead of showing the panel.
        device = new Device("Main Menu");
        ads = Get<Main_Menu_Controller>("Main Menu Controller").ads;
        Run("tap 400 240");
        Assert.True(!ads.activeSelf && AdMediator.requests.Last() == "interstitial");
        Assert.Equal("Level Selection", Application.loadedLevelName);
    }

    [Fact]
    public void SoundIconFlipsTheStoredSoundAndTheListener()
    {
        // 760 440 is the sound icon. Each tap inverts the stored Sound flag and sets the
        // listener's volume and pause to match.
        Start("Main Menu", "tap 760 440");
        Assert.Equal("sound off", Get<SpriteRenderer>("Sprites").sprite.name);
        Assert.True(PlayerPrefs.GetInt("Sound") == 0 && AudioListener.volume == 0 && AudioListener.pause);
        Run("tap 760 440");
        Assert.Equal("sound on", Get<SpriteRenderer>("Sprites").sprite.name);
        Assert.True(PlayerPrefs.GetInt("Sound") == 1 && AudioListener.volume == 1 && !AudioListener.pause);
    }

    [Fact]
    public void BackgroundFillsTheCameraViewEachFrame()
    {
        Start("Main Menu");
        // Widening the screen to 960 doubles the view width. The width is put back at once because
        // Screen is static and later tests expect 800.
        Screen.width = 960;
        Run("wait 0.02");
        Screen.width = 800;
        // Expected x is the view width, 10 * 960 / 480 = 20 units for a view 10 high, divided by
        // 10.24. Expected y is 10 divided by 7.68, and z stays 1.
        Near(new Vector3(10f / 480 * 960 / 10.24f, 10 / 7.68f, 1), Get<Resoluter>("Background").transform.localScale);
    }

    [Fact]
    public void JoystickFliesTheHelicopterAndBrakesStopIt()
    {
        // After 20 seconds the tutorial is over, and finger 1 held at 160 160 for 2 seconds works
        // the joystick.
        Start("Level1", "wait 20", "down 1 160 160", "wait 2", "up 1");
        // The -1 default tells a missing key apart from a stored 0, so this proves both values
        // were written as 0.
        Assert.True(PlayerPrefs.GetInt("Earning", -1) == 0 && PlayerPrefs.GetInt("Time", -1) == 0);
        Assert.True(Heli.position.z > 1 && Heli.position.x > 0.5f && Heli.TransformDirection(new Vector3(0, 0, 1)).x > 0);
        // A height command of 1 makes the helicopter climb above 16 within 2 more seconds.
        Physics.height = 1;
        Run("wait 2");
        Assert.True(Heli.position.y > 16);
        // With the brakes on, a full joystick push for a second leaves the position within 0.001.
        Physics.functionBrakes(false);
        Vector3 braked = Heli.position;
        Run("down 1 160 160", "wait 1");
        Near(braked, Heli.position, 0.001f);
    }

    [Fact]
    public void AltitudeButtonsSetTheHeightCommandAndFade()
    {
        // 740 300 is the up button and 740 180 the down button; a pressed button fades to alpha
        // 0.30.
        Start("Level1", "down 2 740 300");
        SpriteRenderer up = Get<SpriteRenderer>("up"), down = Get<SpriteRenderer>("down");
        Assert.True(Physics.height == 1 && up.color.a == 0.30f);
        // Dragging off the button and lifting still clears the command and restores the alpha.
        Run("move 2 650 240", "up 2");
        Assert.True(Physics.height == 0 && up.color.a == 1);
        Run("down 2 740 180");
        Assert.True(Physics.height == -1 && down.color.a == 0.30f);
        Run("up 2");
        Assert.True(Physics.height == 0 && down.color.a == 1);
        // A touch on nothing, and a lift away from a button, change nothing; up then climbs.
        Run("down 3 400 100", "up 3", "down 2 740 180", "move 2 400 100", "up 2", "down 2 740 300", "move 2 400 100", "up 2");
        Assert.True(Physics.height == 1 && up.color.a == 0.30f);
        // altitudeReset restores the fade but leaves the height command as it is.
        Get<Controls>("Altitude Controller").altitudeReset();
        Assert.True(Physics.height == 1 && up.color.a == 1);
    }

    [Fact]
    public void AltimeterShowsTheColourBandsAndLandsBelowOne()
    {
        // The altimeter reads position.y less 2, so each case places the helicopter 2 above the
        // wanted reading.
        Start("Level1", "wait 0.1");
        TextMesh altitude = Get<TextMesh>("Altitude");
        SpriteRenderer up = Get<SpriteRenderer>("up");
        // Readings below 10 show red, 10 up to 20 green, and above 20 blue, with one decimal. The
        // values 9.9 and 20.5 check just outside the edges, while 10 and 20 check the edges
        // themselves.
        foreach ((float height, string text, Color colour) in new[]
        {
            (9.9f, "9.9", new Color(1, 0, 0, 1)), (10, "10.0", new Color(0, 1, 0, 1)),
            (20, "20.0", new Color(0, 1, 0, 1)), (20.5f, "20.5", new Color(0, 0, 1, 1)),
        })
        {
            Heli.position = new Vector3(0, 2 + height, 0);
            Run("wait 0.02");
            Assert.Equal((text, colour), (altitude.text, altitude.color));
        }
        Run("down 2 740 300");
        // A reading of 0.5, below one, clears the climb command, restores the up button and hides
        // both buttons. At a reading of 3 the buttons come back.
        Heli.position = new Vector3(0, 2.5f, 0);
        Run("wait 0.02");
        Assert.True(Physics.height == 0 && up.color.a == 1 && !Shown("up") && !Shown("down"));
        Heli.position = new Vector3(0, 5, 0);
        Run("wait 0.02");
        Assert.True(Shown("up") && Shown("down"));
    }

    [Fact]
    public void RescuerDropsOverAWaterZoneInTheGreenBand()
    {
        Start("Level1", "wait 2");
        // A reading of 12, inside the green band, at z 40.
        Heli.position = new Vector3(0, 14, 40);
        Run("wait 0.02");
        Transform rescuer = GameObject.Find("Rescuer").transform;
        SmoothFollow follow = Get<SmoothFollow>("heck");
        // The camera now follows the rescuer, not yet ready, and flight physics is off.
        Assert.True(follow.target == rescuer && !follow.ready && !Physics.physicsEnables);
        Assert.True(Shown("Rope") && !Shown("Altitude Controller") && rescuer.GetComponent<Animation>().playing == null);
        float height = rescuer.position.y;
        Run("wait 1");
        // The rescuer descends 1.5 units in the following second.
        Assert.Equal(height - 1.5f, rescuer.position.y, 0.05f);
        // The stored camera angle is 25.5, written here as 51 * 0.5, and the camera height is 5.1.
        Assert.Equal(51 * 0.5f, PlayerPrefs.GetFloat("camera"), 0.01f);
        Assert.Equal(5.1f, PlayerPrefs.GetFloat("camHeight"));
        Faces("heck", "Rescuer");
    }

    [Fact]
    public void CameraFollowsAndVcamStepsThroughTheViewsAndOver()
    {
        Start("Level1", "wait 2");
        Assert.True(Get<SmoothFollow>("heck").ready);
        Near(Heli.position + new Vector3(0, 11.1f, -10), GameObject.Find("heck").transform.position, 0.5f);
        // Each tap at 40 440 steps the view through four headings 90 degrees apart at height 11.1,
        // then straight above at 50, then starts again at 0.
        foreach ((float angle, float height) in new[] { (0, 11.1f), (90, 11.1f), (180, 11.1f), (270, 11.1f), (0, 50f), (0, 11.1f), (90, 11.1f) })
        {
            Run("tap 40 440");
            Assert.Equal((angle, height), (PlayerPrefs.GetFloat("camera"), PlayerPrefs.GetFloat("camHeight")));
        }
        Run("wait 3");
        // The last step left heading 90, so the offset (0, 11.1, -10) turned 90 degrees about y
        // becomes (-10, 11.1, 0).
        Near(Heli.position + new Vector3(-10, 11.1f, 0), GameObject.Find("heck").transform.position, 0.5f);
    }

    [Fact]
    public void TutorialRunsEighteenSecondsBeforeTheHudAndTheTimer()
    {
        Start("Level1");
        SmoothFollow follow = Get<SmoothFollow>("heck");
        while (!follow.ready) Run("wait 0.02");
        Run("wait 0.1");
        Assert.Equal("bigDialogAnimations", Get<Animation>("How To Fly").playing);
        // Each dialog shows for 8 seconds. At 17.7 seconds the HUD and timer are still off; at 18
        // they are on.
        Run("wait 8");
        Assert.True(!Shown("How To Fly") && Get<Animation>("Legends").playing == "bigDialogAnimations");
        Run("wait 8");
        Assert.True(!Shown("Legends") && Get<Animation>("Dialog One").playing == "dialogsAnimation");
        Run("wait 1.7");
        Assert.False(Shown("Joystick") || Shown("Map") || Shown("Pause") || Get<timer>("Timer").status);
        Run("wait 0.3");
        Assert.True(Shown("Joystick") && Shown("Map") && Shown("Pause") && Shown("Pause Pad"));
        Run("wait 3");
        // Three seconds after the timer starts, it shows 3.
        Assert.Equal("3", Get<TextMesh>("Timer").text);
    }

    [Fact]
    public void PauseFreezesAndResumeMenuRestartAndFocusWork()
    {
        // 760 440 is the pause button in flight. Pausing shows the in-house ads panel, freezes
        // time and asks for an interstitial.
        Start("Level1", "wait 20", "tap 760 440");
        GameObject inhouse = Get<Gameinterfacecontroller>("Game Interface").adds;
        Assert.True(inhouse.activeSelf && Shown("Pause Dialog") && !Shown("Joystick") && !Shown("Pause"));
        Assert.True(Time.timeScale == 0 && AdMediator.requests.Last() == "interstitial");
        // 400 300 is resume.
        Run("tap 400 300");
        Assert.True(!inhouse.activeSelf && !Shown("Pause Dialog") && Shown("Joystick") && Time.timeScale == 1);
        AdMediator.requests.Clear();
        // After a focus event, the next pause makes three requests and reuses the same panel
        // object.
        Run("focus", "tap 760 440");
        Assert.True(AdMediator.requests.Count == 3 && inhouse.activeSelf);
        Assert.Same(inhouse, Get<Gameinterfacecontroller>("Game Interface").adds);
        // 400 180 restarts the level and 400 240 goes to the menu; both leave time running.
        Run("tap 400 180");
        Assert.True(Time.timeScale == 1 && Application.loadedLevelName == "Level1");
        Run("wait 20", "tap 760 440", "tap 400 240");
        Assert.True(Time.timeScale == 1 && Application.loadedLevelName == "Main Menu");
    }

    [Fact]
    public void PointerAndBlipFollowPersonIThenTheTargetZone()
    {
        Start("Level1", "wait 20");
        // The pointer targets Person 1 and the blip sits at that person's map spot. Setting i to 1
        // moves both to Person 2.
        Faces("Pointer", "Person 1");
        Near(new Vector3(0, 0.8f, 0), GameObject.Find("Person Blip").transform.localPosition);
        Get<Rescuer_Look>("Pointer").i = 1;
        Run("wait 0.04");
        Faces("Pointer", "Person 2");
        Near(new Vector3(0.6f, 1.2f, 0), GameObject.Find("Person Blip").transform.localPosition);
        // Clearing look turns the pointer to the Target Zone and hides the person blip.
        Get<Rescuer_Look>("Pointer").look = false;
        Run("wait 0.02");
        Faces("Pointer", "Target Zone");
        Assert.False(Shown("Person Blip"));
    }

    [Fact]
    public void RescueCountShowsTheFinishZoneWhenAllAreRescued()
    {
        Start("Level1", "wait 20");
        Assert.True(Get<TextMesh>("Rescue Count").text == "0/2" && !Shown("Finish Zone") && !Shown("Finish Blip"));
        // Reaching the total of 2 updates the count and reveals the finish zone and its blip.
        Get<RescueCount>("Rescue Count").ResuedPeople = 2;
        Run("wait 0.04");
        Assert.True(Get<TextMesh>("Rescue Count").text == "2/2" && Shown("Finish Zone") && Shown("Finish Blip"));
        Faces("Pointer", "Target Zone");
    }

    [Fact]
    public void CrashOffersARetryThatRespawnsAtTheNearestPointOnce()
    {
        Start("Level1", "wait 20");
        // Below the ground at y -0.5, near z 52.
        Heli.position = new Vector3(5, -0.5f, 52);
        Run("wait 0.02");
        Assert.True(Shown("Retry Dialog") && !Shown("Pause") && Time.timeScale == 0);
        // 300 240 is Yes. It asks for a video and the save-me reward, then respawns at (0, 14, 60)
        // with the controls zeroed and time running.
        Run("tap 300 240");
        Assert.Equal(new[] { "video", "save-me" }, AdMediator.requests.TakeLast(2));
        Near(new Vector3(0, 14, 60), Heli.position);
        Assert.True(Physics.forward == 0 && Physics.upDown == 0 && Time.timeScale == 1);
        Assert.True(PlayerPrefs.GetInt("GlobalRetry") == 2 && PlayerPrefs.GetInt("LocalRetry") == 0);
        Assert.True(!Shown("Retry Dialog") && Shown("Pause"));
        // No retry left: the next crash goes straight to Game Over.
        Heli.position = new Vector3(5, -0.5f, 52);
        Run("wait 0.3");
        Assert.Equal("Game Over", Application.loadedLevelName);
    }

    [Fact]
    public void NoEndsTheFlightWithTheCrash()
    {
        // A retried flight and an ended one leave no crash script for the next No to call.
        string[] crash = { "wait 22.5", "down 2 740 180", "wait 5" };
        Start("Level1", crash);
        // Yes, then pause and restart, so the retried flight is ended before the next crash.
        Run("tap 300 240", "tap 760 440", "tap 400 180");
        Run(crash);
        // 500 240 is No.
        Run("tap 500 240", "wait 0.3");
        Assert.Equal("Game Over", Application.loadedLevelName);
        // A fresh Level1 device made without Start keeps the stored values from the flights above.
        device = new Device("Level1");
        Run(crash);
        Run("tap 500 240");
        // Held before Game Over loads, so its seconds can still be read afterwards.
        timer tm = Get<timer>("Timer");
        AudioSource engine = Get<AudioSource>("Engine Sound");
        // No stops the engine sound and plays the crash clip at once; the level changes 0.3
        // seconds later.
        Assert.True(!engine.isPlaying && engine.lastPlayed.name == "crash");
        Run("wait 0.3");
        Assert.Equal("Game Over", Application.loadedLevelName);
        Assert.True(tm.seconds > 0 && PlayerPrefs.GetInt("Time") == tm.seconds && PlayerPrefs.GetString("GameOver") == "Crash");
    }
}
