/*
 * Fits the camera to a 9:16 viewport with bars above and below or at the sides. It checks every
 * frame but recomputes only when the screen size changes. Outside the editor it clears the whole
 * screen to black before culling, so the bars stay black.
 */
using UnityEngine;

public class CameraResolution : MonoBehaviour
{
    int ScreenSizeX;
    int ScreenSizeY;
    void RescaleCamera()
    {
        if (Screen.width == ScreenSizeX && Screen.height == ScreenSizeY)
            return;

        float targetaspect = 9.0f / 16.0f;

        float windowaspect = (float)Screen.width / (float)Screen.height;
        // Example: 1080x1920 gives windowaspect 0.5625 and scaleheight 1, filling the screen;
        // 1080x2400 gives 0.45 / 0.5625 = 0.8, a band 80% high starting 10% up.
        float scaleheight = windowaspect / targetaspect;
        var cam = GetComponent<Camera>();
        if (scaleheight < 1.0f)
        {
            Rect rect = cam.rect;
            rect.width = 1.0f;
            rect.height = scaleheight;
            rect.x = 0;
            rect.y = (1.0f - scaleheight) / 2.0f;
            cam.rect = rect;
        }
        else
        {
            float scalewidth = 1.0f / scaleheight;
            Rect rect = cam.rect;
            rect.width = scalewidth;
            rect.height = 1.0f;
            rect.x = (1.0f - scalewidth) / 2.0f;
            rect.y = 0;
            cam.rect = rect;
        }
        ScreenSizeX = Screen.width;
        ScreenSizeY = Screen.height;
    }

    void OnPreCull()
    {
        if (Application.isEditor)
            return;
        Rect wp = Camera.main.rect;
        Rect nr = new Rect(0, 0, 1, 1);

        Camera.main.rect = nr;
        GL.Clear(true, true, Color.black);

        Camera.main.rect = wp;
    }
    // Use this for initialization
    void Start()
    {
        RescaleCamera();
    }

    // Update is called once per frame
    void Update()
    {
        RescaleCamera();
    }
}
