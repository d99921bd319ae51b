using UnityEngine;

public class AspectRatioMaintainer : MonoBehaviour
{
    public float targetAspect = 16f / 9f; // Desired aspect ratio
    public int minWidth = 720;           // Minimum width of the game window
    public int minHeight = 480;          // Minimum height of the game window

    void Start()
    {
        SetAspectRatio();
    }

    private void SetAspectRatio()
    {
        float windowAspect = (float)Screen.width / Screen.height;
        // Below 1 the window is narrower than the target; a 4:3 window gives 1.333 / 1.778 = 0.75.
        float scaleFactor = windowAspect / targetAspect;

        if (scaleFactor < 1f) // Narrow screen (scaled vertically)
        {
            Camera.main.orthographicSize = 240f; // Don't zoom out for narrow screens
        }
        else // Wide screen (scaled horizontally)
        {
            // With the default 16:9 target this is 720 / 3.556 = 202.5.
            Camera.main.orthographicSize = 720f / (2 * targetAspect); // Maintain the target aspect ratio
        }

        // Force a minimum resolution
        Screen.SetResolution(Mathf.Max(minWidth, Screen.width), Mathf.Max(minHeight, Screen.height), true);
    }
}
