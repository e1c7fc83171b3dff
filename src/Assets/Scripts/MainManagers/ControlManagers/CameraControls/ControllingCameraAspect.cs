using UnityEngine;

/// <summary>
/// Letterboxes or pillarboxes the camera viewport to 16:9. This runs once in Start, so later window
/// resizes are not reapplied.
/// </summary>
public class ControllingCameraAspect : MonoBehaviour
{
    public ControllingCameraAspect()
    {

    }
    // Start is called before the first frame update
    void Start()
    {

        // A 4:3 window gives 1.333 / 1.778 = 0.75, so the viewport height is 0.75 and y is 0.125.
        float targetaspect = 16f / 9f;

        // determine the game window's current aspect ratio
        float windowaspect = (float)UnityEngine.Screen.width / UnityEngine.Screen.height;


        // current viewport height should be scaled by this amount
        float scaleheight = windowaspect / targetaspect;

        // obtain camera component so we can modify its viewport
        Camera camera = GetComponent<Camera>();

        // if scaled height is less than current height, add letterbox
        if (scaleheight < 1.0f)
        {
                Rect rect = camera.rect;
                rect.width = 1.0f;
                rect.height = scaleheight;
                rect.x = 0;
                rect.y = (1.0f - scaleheight) / 2.0f;
                camera.rect = rect;
        }

        else
        {
            // A 21:9 window gives a scaleheight of 1.3125, so the width is about 0.762 and x is
            // about 0.119.
            float scalewidth = 1.0f / scaleheight;

            Rect rect = camera.rect;
            rect.width = scalewidth;
            rect.height = 1.0f;
            rect.x = (1.0f - scalewidth) / 2.0f;
            rect.y = 0;
            camera.rect = rect;
        }
    }
}
