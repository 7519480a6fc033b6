/*
 * At start the CF2 canvas is shown and drawn in front, while the helicopter canvas is made
 * transparent and its controls canvas is sorted behind.
 */
using UnityEngine;


public class Level04 : MonoBehaviour {

    public GameObject HeliCopterCanvas;
    public GameObject CF2Canvas;
    public GameObject HeliControls;
    public CanvasGroup HeliCanvas;
    public CanvasGroup CF2Can;
    // Use this for initialization
    void Start() {
        CF2Can.alpha = 1;
        HeliCanvas.alpha = 0;
        HeliControls.GetComponent<Canvas>().sortingOrder = -1;
        CF2Canvas.GetComponent<Canvas>().sortingOrder = 2;
    }
}
