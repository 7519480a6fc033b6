/*
 * Builds the objects of the menu and of each level scene that the game's scripts expect, so the
 * example and the tests can run those scripts with no scene files. Each builder first loads the
 * scene by name, which ends all objects made before. It then adds the scripts, whose Awake runs on
 * add before any field is set, and wires their public fields with Fill from a dictionary keyed by
 * field name. One dictionary serves every script of a level, so an object put in it for one script
 * reaches each later script with a field of that name. Walking reads back a passenger's state for
 * the printouts and assertions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SWS;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// A level scene's objects that the host sends triggers to and reads.
/// </summary>
public class LevelScene {
    public GameObject car, pickpoint, droppoint, dropstation, tempCamera, controls, panel;
    public Collider carCollider;
    public RCC_Camera carCamera;
    public Level04 level04;
    /// <summary>
    /// pickupPassengers starts as an empty list so that level 6, which has no pickup, still gives
    /// an empty list; Level always sets dropPassengers.
    /// </summary>
    public List<GameObject> pickupPassengers = new List<GameObject>(), dropPassengers;
}

/// <summary>
/// The host's part that Unity's scenes do: builds each scene's objects and fills the scripts'
/// public fields by name. Scripts start with the first frame played.
/// </summary>
public static class Scenes {

    public static LevelSelection Menu() {
        SceneManager.LoadScene("LevelSelection");
        LevelSelection menu = new GameObject("LevelSelection").AddComponent<LevelSelection>();
        Fill(menu, new Dictionary<string, object> {
            ["promoIcon"] = Inactive("PromoIcon"),
            ["unlockButton"] = new GameObject("UnlockButton"),
            ["lockSprite"] = new Sprite { name = "lock" },
            ["levels"] = Enumerable.Range(1, 6).Select(LevelButton).ToArray(),
        });
        return menu;
    }

    public static LevelScene Level(int n) {
        SceneManager.LoadScene("Level" + n);
        LevelScene level = new LevelScene();
        // The car: Rigidbody and controller on the root, the collider two levels below it (on
        // level 6, whose drop point moves the tagged object itself, on the root).
        level.car = new GameObject("Car");
        level.car.AddComponent<Rigidbody>();
        level.car.AddComponent<RCC_CarControllerV3>();
        GameObject body = Child("Body", level.car);
        // The box spans 2 by 1.5 by 4.4 around (0, 1, 0), so its half-sizes are 1, 0.75 and 2.2,
        // the largest along z. RCC_CameraConfig fits the camera to the car's renderers when it is
        // added, so this renderer must exist before the config is added below.
        body.AddComponent<MeshRenderer>().bounds = new Bounds(new Vector3(0, 1, 0), new Vector3(2, 1.5f, 4.4f));
        GameObject tagged = n == 6 ? level.car : Child("Collider", body);
        tagged.tag = "Player";
        level.carCollider = tagged.AddComponent<Collider>();
        RCC_CameraConfig cameraConfig = level.car.AddComponent<RCC_CameraConfig>();
        level.carCamera = new GameObject("Camera").AddComponent<RCC_Camera>();
        // Runs after the camera exists: a camera made after this call would keep a distance and
        // height of 0.
        cameraConfig.SetCameraSettings();

        level.panel = Inactive("LevelCompletePanel");
        // GameManager's Awake has already run when AddComponent returns, so the panel is assigned
        // afterwards; GameManager reads it only in LevelComplete.
        new GameObject("GameManager").AddComponent<GameManager>().levelCompletePanel = level.panel;
        level.droppoint = Marker("Droppoint", new Vector3(80, 0, 120));
        level.dropstation = Inactive("DropStation");
        level.tempCamera = Inactive("TempCamera");
        level.controls = new GameObject("Controls");
        GameObject dropGroup = Inactive("DropPassengers");
        GameObject heliCanvas = new GameObject("HeliCopterCanvas"), cf2Canvas = new GameObject("CF2Canvas");
        GameObject heliControls = Child("HeliControls", heliCanvas);
        heliControls.AddComponent<Canvas>();
        cf2Canvas.AddComponent<Canvas>();
        var named = new Dictionary<string, object> {
            ["droppoint"] = level.droppoint, ["dropstation"] = level.dropstation, ["tempCamera"] = level.tempCamera,
            ["droppoint_p"] = dropGroup, ["controls"] = level.controls,
            ["HeliCopterCanvas"] = heliCanvas, ["HeliCanvas"] = heliCanvas.AddComponent<CanvasGroup>(),
            ["CF2Canvas"] = cf2Canvas, ["CF2Can"] = cf2Canvas.AddComponent<CanvasGroup>(), ["HeliControls"] = heliControls,
        };

        // Level 1's scripts carry no number, PickpointScript and DroppointScript; level 3, for
        // example, gets PickpointScript3 and DroppointScript3.
        string number = n == 1 ? "" : n.ToString();
        if (n < 6) {
            level.pickpoint = Marker("Pickpoint", new Vector3(10, 0, 40));
            // A quarter turn about the vertical axis; the tests check that the pickup copies this
            // rotation onto the car.
            level.pickpoint.transform.rotation = new Quaternion(0, 0.7071f, 0, 0.7071f);
            named["pickpoint"] = level.pickpoint;
            // Only level 1's pickup gets a minimap marker, which the tests see removed once the
            // car is released.
            if (n == 1)
                level.pickpoint.AddComponent<bl_MiniMapItem>();
            level.pickupPassengers = Fill(level.pickpoint.AddComponent(Script("PickpointScript" + number)), named);
            // Made inactive before its script is added, so Host.Play neither starts nor updates
            // the drop script until the pickup switches the drop point on; Awake still runs on
            // add.
            level.droppoint.SetActive(false);
            // Drop passengers hang under the inactive droppoint_p group, so Walking reports them
            // as not walking until the group is shown; pickup passengers have no parent.
            level.dropPassengers = Fill(level.droppoint.AddComponent(Script("DroppointScript" + number)), named, dropGroup.transform);
        } else {
            new GameObject("Level06_Handler").AddComponent<Level06_Handler>();
            level.dropPassengers = Fill(level.droppoint.AddComponent<Level06_droppoint>(), named);
            // The first drop passenger starts hidden; the tests expect it shown and walking 1 s
            // after the car arrives.
            level.dropPassengers[0].SetActive(false);
        }
        if (n == 4) {
            level.level04 = new GameObject("Level04").AddComponent<Level04>();
            // Filled last, from the same dictionary, so it gets the canvases and canvas groups set
            // up above.
            Fill(level.level04, named);
        }
        return level;
    }

    /// <summary>
    /// Sets each public field of the script that the scene has an object of that name for. Each
    /// personN (or PersonN) field gets a passenger of its own, with its Animator as pN.
    /// </summary>
    public static List<GameObject> Fill(Component script, Dictionary<string, object> named, Transform passengersParent = null) {
        List<GameObject> passengers = new List<GameObject>();
        FieldInfo[] fields = script.GetType().GetFields();
        // The match ignores case. For a field Person2, the passenger is named Person2 and its
        // Animator is stored under p2, the name after its first six letters.
        foreach (FieldInfo field in fields.Where(f => f.Name.ToLower().StartsWith("person"))) {
            GameObject passenger = new GameObject(field.Name);
            // A null parent leaves the passenger at the root.
            passenger.transform.parent = passengersParent;
            passenger.tag = "Civilian";
            passenger.AddComponent<Collider>();
            // The walker starts off and the Animator standing; Walking counts a passenger only
            // once its walker is on, stand is false and walk is true.
            passenger.AddComponent<splineMove>().enabled = false;
            passenger.AddComponent<Animator>().SetBool("stand", true);
            passengers.Add(passenger);
            // Written into the shared dictionary, so a later Fill with a field of the same name
            // makes a new passenger and replaces the entry; scripts filled earlier keep the one
            // they were given.
            named[field.Name] = passenger;
            named["p" + field.Name.Substring(6)] = passenger.GetComponent<Animator>();
        }
        // Each public field with a dictionary entry is overwritten, even one the script set in
        // Awake; fields with no entry keep their value.
        foreach (FieldInfo field in fields)
            if (named.TryGetValue(field.Name, out object value))
                field.SetValue(script, value);
        return passengers;
    }

    // On its way: shown, its walker on and its Animator walking, not standing.
    public static bool Walking(GameObject passenger) {
        Animator animator = passenger.GetComponent<Animator>();
        // Only the direct parent is checked, which for drop passengers is the droppoint_p group; a
        // passenger with no parent is checked against itself.
        return passenger.activeSelf && (passenger.transform.parent ?? passenger.transform).gameObject.activeSelf
            && passenger.GetComponent<splineMove>().enabled && !animator.GetBool("stand") && animator.GetBool("walk");
    }

    static Type Script(string name) {
        // Looks the type up by full name in the assembly that holds LevelSelection.
        return typeof(LevelSelection).Assembly.GetType(name);
    }

    static Button LevelButton(int number) {
        GameObject button = new GameObject("Level " + number);
        Child("lock", button).AddComponent<Image>();
        return button.AddComponent<Button>();
    }

    static GameObject Marker(string name, Vector3 position) {
        GameObject marker = new GameObject(name);
        marker.transform.position = position;
        marker.AddComponent<MeshRenderer>();
        return marker;
    }

    static GameObject Child(string name, GameObject parent) {
        GameObject child = new GameObject(name);
        // A null parent gives a root object.
        child.transform.parent = parent?.transform;
        return child;
    }

    static GameObject Inactive(string name) {
        GameObject inactive = new GameObject(name);
        inactive.SetActive(false);
        return inactive;
    }
}
