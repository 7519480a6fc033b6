/*
 * On Awake, when automatic is set, derives a third-person camera distance and height from the
 * object's combined renderer bounds, measured with rotation temporarily reset; SetCameraSettings
 * then copies them to the first RCC_Camera found.
 */
using UnityEngine;

/// <summary>
/// Changes the camera distance to center of vehicle based on vehicle's boundings. Also changes camera height.
/// </summary>
[AddComponentMenu("ValvoLor Games/Realistic Car Controller/Camera/Auto Camera Config")]
public class RCC_CameraConfig : MonoBehaviour {

    public bool automatic = true;
    public float distance = 10f;
    public float height = 5f;

    void Awake() {

        if (automatic) {
            Quaternion curRot = transform.rotation;
            // Zeroing rotation keeps the world-space bounds from being enlarged by the vehicle's
            // tilt; the rotation is restored afterwards.
            transform.rotation = Quaternion.identity;
            // Example: a largest extent of 2 gives distance 3.7 and height 2.7.
            distance = MaxBoundsExtent(transform) * 1.2f + 1.3f;
            height = MaxBoundsExtent(transform) * 0.5f + 1.7f;
            if (height < 1f)
                height = 1f;
            transform.rotation = curRot;
        }

    }

    public void SetCameraSettings() {

        RCC_Camera RCCCam = FindObjectOfType<RCC_Camera>();

        if (!RCCCam)
            return;

        RCCCam.TPSDistance = distance;
        RCCCam.TPSHeight = height;

    }

    /// <summary>
    /// Returns the largest extent of the combined bounds.
    /// </summary>
    public static float MaxBoundsExtent(Transform obj) {

        Renderer[] renderers = obj.GetComponentsInChildren<Renderer>();
        Bounds combinedBounds = new Bounds();
        bool setBounds = false;

        foreach (Renderer render in renderers) {
            // Trail and particle renderers are skipped, so effects don't enlarge the bounds.
            if (render is TrailRenderer || render is ParticleRenderer || render is ParticleSystemRenderer)
                continue;

            // The first kept renderer seeds the bounds, so the default zero box at the origin
            // isn't encapsulated.
            if (!setBounds) {
                setBounds = true;
                combinedBounds = render.bounds;
            } else {
                combinedBounds.Encapsulate(render.bounds);
            }
        }

        // With no qualifying renderer this returns 0.
        return Mathf.Max(combinedBounds.extents.x, combinedBounds.extents.y, combinedBounds.extents.z);

    }

}
