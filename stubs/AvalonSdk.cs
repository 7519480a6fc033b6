// Stand-in for the ad service, which is not rebuilt: it logs which ad sequence was asked for and
// shows no ad.
using UnityEngine;

public class AvalonSdk {
    public static readonly AvalonSdk Instance = new AvalonSdk();

    public void ShowSequence(int sequence) {
        Debug.Log("Ad sequence " + sequence + " asked for; no ad is shown here.");
    }
}
