/*
 * Keeps the main camera's view at a fixed reference aspect ratio by shrinking its viewport rect,
 * adding bars at the sides or at the top and bottom. A second camera that renders no layers fills
 * the whole screen with the bar color behind it. The viewport is recalculated whenever the screen
 * size changes.
 */
using UnityEngine;

public class PresentationController : MonoBehaviour
{
    public Camera mainCamera;
    public int referenceWidth = 960;
    public int referenceHeight = 640;

    public UIPalette palette;
    public float barsCameraDepthOffset = -1f;

    private Camera barsCamera;

    private int lastWidth = -1;
    private int lastHeight = -1;

    void Awake()
    {
        if (mainCamera == null)
        {
            mainCamera = Camera.main;
        }
        if (mainCamera == null) { return; }

        if (barsCamera == null)
        {
            GameObject barsGo = new GameObject("LetterboxCamera");
            barsCamera = barsGo.AddComponent<Camera>();
            barsCamera.clearFlags = CameraClearFlags.SolidColor;
            if (palette != null)
            {
                barsCamera.backgroundColor = palette.letterboxBar;
            }
            // A culling mask of 0 draws no objects, so this camera only clears the screen to the
            // bar color. Its lower depth makes it render before the main camera.
            barsCamera.cullingMask = 0;
            barsCamera.depth = mainCamera.depth + barsCameraDepthOffset;
            barsCamera.rect = new Rect(0f, 0f, 1f, 1f);
        }

        Apply();
    }

    void Update()
    {
        if (Screen.width != lastWidth || Screen.height != lastHeight)
        {
            Apply();
        }
    }

    private void Apply()
    {
        // A zero height would divide by zero. The last size is not recorded then, so Update
        // retries on the next frame.
        if (mainCamera == null || Screen.height <= 0) { return; }

        lastWidth = Screen.width;
        lastHeight = Screen.height;

        float refAspect = (float)referenceWidth / referenceHeight;
        float screenAspect = (float)Screen.width / Screen.height;

        Rect viewport;
        // For example, a 1920x1080 screen has aspect 1.778 against the reference 1.5. That gives w
        // = 0.844 and x = 0.078, so bars appear on the left and right.
        if (screenAspect > refAspect)
        {
            float w = refAspect / screenAspect;
            viewport = new Rect((1.0f - w) / 2.0f, 0f, w, 1f);
        }
        else
        {
            // For example, a 1024x768 screen has aspect 1.333, which gives h = 0.889 and y =
            // 0.056, so bars appear above and below.
            float h = screenAspect / refAspect;
            viewport = new Rect(0f, (1.0f - h) / 2.0f, 1f, h);
        }

        mainCamera.rect = viewport;
    }
}
