// Stand-in for the minimap marker that the game takes from an outside package; no minimap is drawn.
using UnityEngine;

/// <summary>
/// An object's marker on the minimap.
/// </summary>
public class bl_MiniMapItem : MonoBehaviour {
    // Removes the marker (this component), not the object.
    public void DestroyItem(bool inmediate) {
        Destroy(this);
    }
}
