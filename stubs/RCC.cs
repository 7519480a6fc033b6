// Stand-in for the car controller and car camera that the game takes from an outside package:
// only the fields that the scripts set. Nothing drives or films here.
using UnityEngine;

/// <summary>
/// The car controller on the car's root.
/// </summary>
public class RCC_CarControllerV3 : MonoBehaviour {
    // Whether the player's input drives the car.
    public bool canControl = true;
}

/// <summary>
/// The car camera; RCC_CameraConfig hands it its third-person distance and height.
/// </summary>
public class RCC_Camera : MonoBehaviour {
    public float TPSDistance;
    public float TPSHeight;
}
