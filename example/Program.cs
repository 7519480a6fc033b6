/*
 * Drives the game's scripts through menu visits, a level pick, the loading screen and a
 * play-through of each level asked for. Scenes builds each scene, the physics contacts are sent as
 * messages, and Host.Play moves simulated time on frame by frame. Each scene load ends the objects
 * of the scene before it, so every step reopens the menu or builds the level afresh and reads only
 * objects of the current scene. Progress carries across these loads in Preferences, which is how
 * winning a level opens the next one's button on the following menu visit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: plays the levels named (default 1 to 6) from the level menu, doing the host's part
/// (scenes, frames, triggers), and prints what the game's code did.
/// </summary>
static class Program {

    public static void Main(string[] args) {
        // Each argument must be a whole level number from 1 to 6: int.Parse throws on anything
        // else, and a number outside that range indexes past menu.levels.
        int[] levels = args.Length > 0 ? args.Select(int.Parse).ToArray() : new[] { 1, 2, 3, 4, 5, 6 };
        bool firstVisit = true;
        foreach (int n in levels) {
            LevelSelection menu = OpenMenu();
            // The purchase is tried on the first menu visit only; the line after it shows whether
            // any stored flag changed.
            if (firstVisit) {
                firstVisit = false;
                Console.WriteLine("Buying product 0:");
                menu.purchaseButton(0);
                Console.WriteLine($"  levels open {Preferences.Instance.LevelUnlock}, all bought open {Preferences.Instance.UnlockLevels}, ads removed {Preferences.Instance.RemoveAds}");
            }
            // With fresh progress only level 1 is open; winning it sets the open count to 2, so
            // the next pass finds level 2 open, and so on through the default list.
            if (!menu.levels[n - 1].enabled) {
                Console.WriteLine($"Level {n} is locked: the click is refused.");
                continue;
            }
            menu.btnSelectLevel(n);
            // 0.1 s is five frames of Host.FrameTime, and the switch to the loading scene lands on
            // the fifth, so a shorter wait would still print LevelSelection.
            Host.Play(0.1f);
            Console.WriteLine($"Picked level {Preferences.Instance.Level}; 0.1 s later the scene is {SceneManager.GetActiveScene().name}");
            Console.WriteLine("Loading screen, 3 s:");
            new GameObject("Loading").AddComponent<Loading>();
            // Three seconds lets the loading screen's delayed log appear before PlayLevel loads
            // the level scene, which ends the Loading object.
            Host.Play(3);
            PlayLevel(n);
        }
        OpenMenu().btn_back();
        Console.WriteLine("Back pressed; the scene is " + SceneManager.GetActiveScene().name);
    }

    static LevelSelection OpenMenu() {
        LevelSelection menu = Scenes.Menu();
        // The first frame runs the menu script, which sets which buttons are open and whether the
        // promo icon shows; read before it, every button would still print as open.
        Host.Play(Host.FrameTime);
        Console.WriteLine("Level menu: " + string.Join(", ", menu.levels.Select((b, i) => $"{i + 1} {(b.enabled ? "open" : "locked")}"))
            + (menu.promoIcon.activeSelf ? "; promo shown" : ""));
        return menu;
    }

    static void PlayLevel(int n) {
        LevelScene level = Scenes.Level(n);
        Console.WriteLine($"Level {n} ({SceneManager.GetActiveScene().name}): camera fitted to the car, distance {level.carCamera.TPSDistance:F1}, height {level.carCamera.TPSHeight:F1}");
        // The level's scripts only start with this frame; the camera figures printed above were
        // set while the scene was built.
        Host.Play(Host.FrameTime);
        // Only level 4 sets level04; on the other levels it is null and the check is false.
        if (level.level04) {
            Canvas cf2 = level.level04.CF2Canvas.GetComponent<Canvas>(), heli = level.level04.HeliControls.GetComponent<Canvas>();
            Console.WriteLine($"  car controls alpha {level.level04.CF2Can.alpha}, order {cf2.sortingOrder}; helicopter alpha {level.level04.HeliCanvas.alpha}, order {heli.sortingOrder}");
        }
        if (level.pickpoint) {
            // No physics runs, so the car reaching the pickup is delivered as a message carrying
            // the car's tagged collider.
            level.pickpoint.SendMessage("OnTriggerEnter", level.carCollider);
            Console.WriteLine("  The car enters the pickup:");
            ShowCar(level);
            ShowPassengers(level.pickupPassengers);
            if (n == 1)
                Console.WriteLine($"  temp camera {On(level.tempCamera)}");
            // The 3 s here and the 2 s below add up to the 5 s after the car's entry at which the
            // tests see the car released and the drop point switched on.
            Host.Play(3);
            Console.WriteLine("  3 s later a passenger reaches the car:");
            level.pickpoint.SendMessage("OnTriggerEnter", level.pickupPassengers[0].GetComponent<Collider>());
            ShowPassengers(level.pickupPassengers);
            Host.Play(2);
            Console.WriteLine("  5 s after the pickup:");
            ShowCar(level);
            Console.WriteLine($"  pickup {On(level.pickpoint)}, drop point {On(level.droppoint)}, drop station {On(level.dropstation)}");
            if (n == 1)
                Console.WriteLine($"  temp camera {On(level.tempCamera)}, minimap marker {(level.pickpoint.GetComponent<bl_MiniMapItem>() != null ? "shown" : "gone")}");
        }
        // Level 6 has no pickup, and its drop point is active from the start; on levels 1 to 5 the
        // pickup switched it on above.
        level.droppoint.SendMessage("OnTriggerEnter", level.carCollider);
        Console.WriteLine("  The car enters the drop point:");
        ShowCar(level);
        Console.WriteLine($"  drop marker {(level.droppoint.GetComponent<MeshRenderer>().enabled ? "shown" : "hidden")}, controls {On(level.controls)}");
        Host.Play(1);
        Console.WriteLine("  1 s later:");
        ShowPassengers(level.dropPassengers);
        // 1 s plus 3 s makes the 4 s after arrival at which the complete panel appears and
        // GameManager raises the open-level count if the level picked was the last open one.
        Host.Play(3);
        Console.WriteLine($"  4 s after arrival: complete panel {On(level.panel)}, levels open {Preferences.Instance.LevelUnlock}");
    }

    static void ShowCar(LevelScene level) {
        Console.WriteLine($"  car at {level.car.transform.position}, {level.car.GetComponent<Rigidbody>().constraints}, {(level.car.GetComponent<RCC_CarControllerV3>().canControl ? "drivable" : "not drivable")}");
    }

    static void ShowPassengers(List<GameObject> passengers) {
        Console.WriteLine("  " + string.Join(", ", passengers.Select(p => p.name + " "
            + (!p.activeSelf ? "hidden" : Scenes.Walking(p) ? "walking" : "standing"))));
    }

    static string On(GameObject go) {
        return go.activeSelf ? "on" : "off";
    }
}
