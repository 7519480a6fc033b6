/*
 * Checks each behaviour of the menu, the loading screen, the pickup, the drop-off, level
 * completion, level 4's canvases and the camera fit. Each test builds scenes with Scenes, sends
 * trigger messages and steps simulated time frame by frame. Timings are tested on both sides of
 * their frame: the test plays to one frame short of a deadline and asserts that nothing happened
 * yet, then plays one more frame and asserts the change. Console output is captured to check what
 * the scripts logged, since Debug.Log writes there. Tests run one at a time because the objects,
 * coroutines, time and PlayerPrefs are static and shared.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test for each thing the game does, through the game's scripts joined as the example
/// joins them. The engine stand-in is static: each test starts from a fresh scene and cleared
/// PlayerPrefs.
/// </summary>
public class GameTests {

    public GameTests() {
        // Clearing gives the defaults: one open level, nothing bought and level 0 picked.
        PlayerPrefs.DeleteAll();
        // Ends whatever objects an earlier test left, so their coroutines are dropped on the next
        // frame played.
        SceneManager.LoadScene("Test");
    }

    static string Logged(Action action) {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try {
            action();
        } finally {
            Console.SetOut(console);
        }
        return log.ToString();
    }

    static GameObject Lock(Button button) {
        return button.transform.Find("lock").gameObject;
    }

    static void AssertCar(LevelScene level, RigidbodyConstraints constraints, bool drivable) {
        Assert.Equal(constraints, level.car.GetComponent<Rigidbody>().constraints);
        Assert.Equal(drivable, level.car.GetComponent<RCC_CarControllerV3>().canControl);
    }

    [Fact]
    public void LevelMenuOpensLevelsUpToTheUnlockedCount() {
        Preferences.Instance.LevelUnlock = 2;
        LevelSelection menu = Scenes.Menu();
        // One frame runs the menu's Start, which sets the buttons and icons and asks for ad
        // sequence 0.
        string log = Logged(() => Host.Play(Host.FrameTime));
        Assert.Equal(new[] { true, true, false, false, false, false }, menu.levels.Select(b => b.enabled));
        Assert.Equal(new[] { false, false, true, true, true, true }, menu.levels.Select(b => Lock(b).activeSelf));
        Assert.All(menu.levels.Skip(2), b => Assert.Same(menu.lockSprite, Lock(b).GetComponent<Image>().sprite));
        Assert.True(menu.unlockButton.activeSelf);
        Assert.True(menu.promoIcon.activeSelf);
        Assert.Contains("Ad sequence 0 asked for", log);

        menu = Scenes.Menu();
        // Set after the scene is built but before the first frame, so Start sees them; each locked
        // button i, here 2 to 5, gets multipleLockSprite[i].
        menu.multipleLocks = true;
        menu.multipleLockSprite = Enumerable.Range(0, 6).Select(i => new Sprite()).ToArray();
        Host.Play(Host.FrameTime);
        Assert.All(Enumerable.Range(2, 4), i => Assert.Same(menu.multipleLockSprite[i], Lock(menu.levels[i]).GetComponent<Image>().sprite));

        // With every level bought open and ads removed, all six buttons open even though the count
        // of 2 set above is still stored.
        Preferences.Instance.UnlockLevels = 1;
        Preferences.Instance.RemoveAds = 1;
        menu = Scenes.Menu();
        log = Logged(() => Host.Play(Host.FrameTime));
        Assert.All(menu.levels, b => Assert.True(b.enabled && !Lock(b).activeSelf));
        Assert.False(menu.unlockButton.activeSelf);
        Assert.False(menu.promoIcon.activeSelf);
        Assert.DoesNotContain("Ad sequence", log);
    }

    [Fact]
    public void PickingALevelStoresItAndLoadsTheLoadingScene() {
        LevelSelection menu = Scenes.Menu();
        Host.Play(Host.FrameTime);
        // The pick is stored at once, before any frame.
        menu.btnSelectLevel(1);
        Assert.Equal(1, Preferences.Instance.Level);
        // 0.08 s is four frames, so the scene is still the menu; the fifth frame brings the
        // loading scene.
        Host.Play(0.08f);
        Assert.Equal("LevelSelection", SceneManager.GetActiveScene().name);
        Host.Play(Host.FrameTime);
        Assert.Equal("LoadingScene", SceneManager.GetActiveScene().name);

        // Back needs no frame: the scene changes during the call.
        Scenes.Menu().btn_back();
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void PurchaseAnswersUnpaidAndOpensNothing() {
        LevelSelection menu = Scenes.Menu();
        Host.Play(Host.FrameTime);
        Assert.Contains("did not go through", Logged(() => menu.purchaseButton(0)));
        // 1, 0 and 0 are the cleared defaults, so nothing was stored.
        Assert.Equal(new[] { 1, 0, 0 }, new[] { Preferences.Instance.LevelUnlock, Preferences.Instance.UnlockLevels, Preferences.Instance.RemoveAds });
    }

    [Fact]
    public void LoadingScreenLogsAfterThreeSeconds() {
        new GameObject("Loading").AddComponent<Loading>();
        // 2.98 s is 149 frames. The 150th frame ends at 3 s and brings the log: 150 steps of 0.02f
        // add up to a hair under 3 in double, which Host's 1e-4 margin still counts as reached.
        Assert.DoesNotContain("Called", Logged(() => Host.Play(2.98f)));
        Assert.Contains("Called", Logged(() => Host.Play(Host.FrameTime)));
    }

    [Theory, InlineData(1), InlineData(2), InlineData(3), InlineData(4), InlineData(5)]
    public void PickupHoldsTheCarWhilePassengersBoard(int n) {
        LevelScene level = Scenes.Level(n);
        // One frame starts the level's scripts before any trigger.
        Host.Play(Host.FrameTime);
        // An untagged collider that is not the car's changes nothing.
        level.pickpoint.SendMessage("OnTriggerEnter", new GameObject("Other").AddComponent<Collider>());
        AssertCar(level, RigidbodyConstraints.None, true);
        Assert.DoesNotContain(level.pickupPassengers, Scenes.Walking);

        level.pickpoint.SendMessage("OnTriggerEnter", level.carCollider);
        Assert.Equal(level.pickpoint.transform.position, level.car.transform.position);
        Assert.Equal(level.pickpoint.transform.rotation, level.car.transform.rotation);
        AssertCar(level, RigidbodyConstraints.FreezeAll, false);
        Assert.False(level.pickpoint.GetComponent<MeshRenderer>().enabled);
        Assert.All(level.pickupPassengers, p => Assert.True(Scenes.Walking(p)));
        Assert.Equal(n == 1, level.tempCamera.activeSelf);

        // 4.98 s after the car entered, one frame short of 5 s: the passenger's arrival hides all
        // of them, but the car stays held.
        Host.Play(4.98f);
        level.pickpoint.SendMessage("OnTriggerEnter", level.pickupPassengers[0].GetComponent<Collider>());
        Assert.All(level.pickupPassengers, p => Assert.False(p.activeSelf));
        AssertCar(level, RigidbodyConstraints.FreezeAll, false);
        Assert.False(level.droppoint.activeSelf);

        // The frame that reaches 5 s releases the car and moves the goal from the pickup to the
        // drop point.
        Host.Play(Host.FrameTime);
        AssertCar(level, RigidbodyConstraints.None, true);
        Assert.False(level.pickpoint.activeSelf);
        Assert.True(level.droppoint.activeSelf && level.dropstation.activeSelf);
        Assert.False(level.tempCamera.activeSelf);
        // On levels 2 to 5 no marker was ever added, so this holds there without the pickup doing
        // anything.
        Assert.Null(level.pickpoint.GetComponent<bl_MiniMapItem>());
    }

    [Theory, InlineData(1), InlineData(2), InlineData(3), InlineData(4), InlineData(5), InlineData(6)]
    public void DropOffParksTheCarWalksThePassengersOutAndCompletesTheLevel(int n) {
        LevelScene level = Scenes.Level(n);
        Host.Play(Host.FrameTime);
        // The pickup is skipped, so the drop point is switched on by hand, as a finished pickup
        // would; on level 6 it is already on.
        level.droppoint.SetActive(true);
        level.droppoint.SendMessage("OnTriggerEnter", level.carCollider);
        Assert.Equal(level.droppoint.transform.position, level.car.transform.position);
        Assert.False(level.droppoint.GetComponent<MeshRenderer>().enabled);
        Assert.Equal(n < 6, level.car.GetComponent<Rigidbody>().constraints == RigidbodyConstraints.FreezeAll);
        Assert.Equal(n < 6, level.controls.activeSelf);
        // The passengers who boarded walk out; level 6 has no pickup and one passenger.
        var boarded = level.dropPassengers.Take(n < 6 ? level.pickupPassengers.Count : 1).ToList();

        // 49 frames and then one more: the passengers start walking exactly 1 s after arrival.
        Host.Play(0.98f);
        Assert.DoesNotContain(boarded, Scenes.Walking);
        Host.Play(Host.FrameTime);
        Assert.All(boarded, p => Assert.True(Scenes.Walking(p)));
        // 149 more frames leave the panel off at 3.98 s; the 200th frame after arrival, at 4 s,
        // shows it.
        Host.Play(2.98f);
        Assert.False(level.panel.activeSelf);
        Host.Play(Host.FrameTime);
        Assert.True(level.panel.activeSelf);
    }

    static LevelScene PlayToTheDropOff(int n) {
        // The menu step is needed because btnSelectLevel stores the level picked, which
        // LevelComplete compares with the open-level count.
        LevelSelection menu = Scenes.Menu();
        Host.Play(Host.FrameTime);
        menu.btnSelectLevel(n);
        Host.Play(0.1f);
        LevelScene level = Scenes.Level(n);
        level.droppoint.SetActive(true);
        level.droppoint.SendMessage("OnTriggerEnter", level.carCollider);
        // Four seconds after arrival is when the complete panel appears.
        Host.Play(4);
        return level;
    }

    [Fact]
    public void LevelCompleteOpensTheNextLevelOnlyWhenTheLastOpenOneIsWon() {
        Assert.True(PlayToTheDropOff(1).panel.activeSelf);
        LevelSelection menu = Scenes.Menu();
        Host.Play(Host.FrameTime);
        Assert.Equal(new[] { true, true, false }, menu.levels.Take(3).Select(b => b.enabled));

        // Starting from one open level: winning level 1 (1 >= 1) opened level 2; replaying level 1
        // (1 < 2) leaves the count at 2; winning level 2 (2 >= 2) opens level 3.
        PlayToTheDropOff(1);
        Assert.Equal(2, Preferences.Instance.LevelUnlock);
        PlayToTheDropOff(2);
        Assert.Equal(3, Preferences.Instance.LevelUnlock);
    }

    [Fact]
    public void Level04ShowsTheCarControlsInFrontOfTheHelicopters() {
        Level04 level04 = Scenes.Level(4).level04;
        // One frame runs Level04's Start, which sets the alphas and sorting orders read below.
        Host.Play(Host.FrameTime);
        // The car controls show at full alpha and sort in front of the hidden helicopter controls,
        // 2 against -1.
        Assert.Equal(1, level04.CF2Can.alpha);
        Assert.Equal(0, level04.HeliCanvas.alpha);
        Assert.Equal(2, level04.CF2Canvas.GetComponent<Canvas>().sortingOrder);
        Assert.Equal(-1, level04.HeliControls.GetComponent<Canvas>().sortingOrder);
    }

    [Fact]
    public void CameraConfigFitsTheCarAndHandsItToTheCamera() {
        GameObject car = new GameObject("Car");
        Quaternion turned = new Quaternion(0, 0.7071f, 0, 0.7071f);
        car.transform.rotation = turned;
        // Two bodies away from the origin make a largest extent of 2; trails and particles are left out.
        car.AddComponent<MeshRenderer>().bounds = new Bounds(new Vector3(0, 0, 9), new Vector3(1, 1, 2));
        GameObject part = new GameObject("Part");
        part.transform.parent = car.transform;
        part.AddComponent<MeshRenderer>().bounds = new Bounds(new Vector3(0, 0, 11), new Vector3(1, 1, 2));
        part.AddComponent<TrailRenderer>().bounds = new Bounds(new Vector3(0, 0, 0), new Vector3(50, 50, 50));
        part.AddComponent<ParticleSystemRenderer>().bounds = new Bounds(new Vector3(0, 0, 0), new Vector3(50, 50, 50));
        part.AddComponent<ParticleRenderer>().bounds = new Bounds(new Vector3(0, 0, 0), new Vector3(50, 50, 50));

        RCC_CameraConfig config = car.AddComponent<RCC_CameraConfig>();
        // The values are set already when AddComponent returns, with no frame played, so they come
        // from Awake, the only call AddComponent makes, using the renderers present at that
        // moment.
        Assert.Equal(3.7f, config.distance, 4);
        Assert.Equal(2.7f, config.height, 4);
        Assert.Equal(turned, car.transform.rotation);

        // The first call runs with no camera in the scene and must not throw; only the call made
        // after the camera exists hands over 3.7 and 2.7.
        config.SetCameraSettings();
        RCC_Camera camera = new GameObject("Camera").AddComponent<RCC_Camera>();
        config.SetCameraSettings();
        Assert.Equal(new[] { 3.7f, 2.7f }, new[] { camera.TPSDistance, camera.TPSHeight });
    }
}
