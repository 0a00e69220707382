/*
 * Sets each listed camera's field of view so that a view of the given aspect ratio still fits
 * horizontally. It runs once at Awake and, with ExecuteInEditMode, every frame while the editor is
 * not playing.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode()]
public class RatioScaler : MonoBehaviour
{

    public float originalSize = 42;
    public Vector2 ratio = new Vector2(16, 9);
    public List<Camera> cams = new List<Camera>();

    // Use this for initialization
    void Awake()
    {
        if (cams != null)
        {
            UpdateRatio();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!Application.isPlaying)
        {
            UpdateRatio();
        }
    }

    void UpdateRatio()
    {
        for (int i = 0; i < cams.Count; i++)
        {
            CameraFOV(cams[i]);
        }
    }

    void CameraFOV(Camera cam)
    {
        // Width needed at the current height for the target ratio: 1080 * 16/9 = 1920. Screens at
        // least that wide keep originalSize; narrower ones get a wider vertical angle. Example: at
        // 1440x1080 with originalSize 42, the half-height 540 scales to 720, giving about 54
        // degrees.
        float screenRatio = (float)Screen.height * (ratio.x / ratio.y);

        if (screenRatio <= Screen.width)
        {
            cam.fieldOfView = originalSize;
        }
        else
        {
            float preScreenWidth = (float)Screen.height * screenRatio / (float)Screen.width;

            float distanceToCenter = (float)Screen.height * 0.5f / Mathf.Tan(originalSize * 0.5f * Mathf.Deg2Rad);
            float preFovRad = Mathf.Atan2(0.5f * preScreenWidth, distanceToCenter);

            cam.fieldOfView = preFovRad * Mathf.Rad2Deg * 2.0f;
        }
    }
}
