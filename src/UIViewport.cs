/*
 * Projects the two corner transforms through the source camera into screen pixels each late
 * update, turns the span between them into a normalized rectangle for the attached camera, and
 * scales its orthographic size by that rectangle's height. Start caches the camera first. Nothing
 * changes while either corner is unassigned.
 */
using UnityEngine;

/// <summary>
/// Restricts this camera's rendering to the part of the screen between two corner transforms,
/// as seen through the source camera. The orthographic size is scaled to match, and the camera
/// is disabled while the top-left corner is inactive.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera;

    /// <summary>
    /// Top-left corner of the viewport.
    /// </summary>

    public Transform topLeft;

    /// <summary>
    /// Bottom-right corner of the viewport.
    /// </summary>

    public Transform bottomRight;

    /// <summary>
    /// Full size of the viewport. This changes what qualifies as being "normal" scale.
    /// Example: Size of 2 means that a normal-sized object you see on the screen is twice its real size.
    /// </summary>

    public float fullSize = 1f;

    Camera mCam;

    /// <summary>
    /// Cache the camera and find the source camera.
    /// </summary>

    void Start()
    {
        mCam = GetComponent<Camera>();
        if (sourceCamera == null) sourceCamera = Camera.main;
    }

    /// <summary>
    /// Update the camera's rectangle, orthographic size, and enabled status.
    /// </summary>

    void LateUpdate()
    {
        if (topLeft != null && bottomRight != null)
        {
            if (topLeft.gameObject.activeInHierarchy)
            {
                Vector3 v0 = sourceCamera.WorldToScreenPoint(topLeft.position);
                Vector3 v1 = sourceCamera.WorldToScreenPoint(bottomRight.position);

                // Screen y grows upward, so the bottom-right corner gives the rectangle's bottom
                // edge. For example, corners at y 900 and 300 on a 1200-pixel screen give a y of
                // 0.25 and a height of 0.5.
                Rect rect = new Rect(
                    v0.x / Screen.width,
                    v1.y / Screen.height,
                    (v1.x - v0.x) / Screen.width,
                    (v0.y - v1.y) / Screen.height);

                // With that 0.5 height and a fullSize of 1, the size is 0.5, so the smaller view
                // keeps the same world units per pixel.
                float size = fullSize * rect.height;

                if (rect != mCam.rect) mCam.rect = rect;
                if (mCam.orthographicSize != size) mCam.orthographicSize = size;

                mCam.enabled = true;
            }
            else
            {
                mCam.enabled = false;
            }
        }
    }
}
