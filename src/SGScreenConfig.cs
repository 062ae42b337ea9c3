/*
 * Works out resolution presets from the screen size seen at init and picks the UIRoot manual
 * height. init fills in the full and half sizes, a high size capped at 1080 tall on screens taller
 * than 1100, a low size of 720 tall when the high size is taller than 1000, and the manual height.
 * The other methods read these static values, and only SetScreenResolution calls init itself when
 * needed.
 */
using UnityEngine;

public class SGScreenConfig
{
    private static SGScreenSize FullScreenResolution;
    private static SGScreenSize HalfScreenResolution;
    private static SGScreenSize HighScreenResolution;
    private static SGScreenSize LowScreenResolution;
    private static int manualHeight = -1;
    private static int HeightTolerance = 5;
    private static bool isInit = false;

    public SGScreenConfig()
    {

    }

    public static void init()
    {
        FullScreenResolution.w = Screen.width;
        FullScreenResolution.h = Screen.height;

        HalfScreenResolution.w = Screen.width / 2;
        HalfScreenResolution.h = Screen.height / 2;

        float aspect = (float)FullScreenResolution.w / (float)FullScreenResolution.h;

        // Example: a 1920x1200 screen keeps its aspect ratio and gives a high size of 1728x1080,
        // then a low size of 1152x720.
        if (FullScreenResolution.h > 1100)
        {
            HighScreenResolution.h = 1080;
            HighScreenResolution.w = (int)(aspect * 1080);
        }
        else
        {
            HighScreenResolution.h = FullScreenResolution.h;
            HighScreenResolution.w = FullScreenResolution.w;
        }

        if (HighScreenResolution.h > 1000)
        {
            LowScreenResolution.h = 720;
            LowScreenResolution.w = (int)(aspect * 720);
        }
        else
        {
            LowScreenResolution.h = HighScreenResolution.h;
            LowScreenResolution.w = HighScreenResolution.w;
        }

        // x_y is positive when the screen is narrower than 3:2. In that case the height is scaled
        // so the width maps to 1080, and 1024x768 gives floor(768 * 1080 / 1024) = 810. Halving
        // screens that are 1440 or more tall leaves the ratio nearly the same. Wider screens use
        // 720.
        float x_y = 3.0f * Screen.height - 2.0f * Screen.width;

        if (x_y > 0)
        {
            int width = Screen.width;
            int height = Screen.height;

            if (height >= 1440)
            {
                width /= 2;
                height /= 2;
            }
            float newH = height * (1080.0f / width);

            manualHeight = Mathf.FloorToInt(newH);
        }
        else if (x_y == 0)
        {
            manualHeight = 720;
        }
        else //normal
        {
            manualHeight = 720;
        }

        isInit = true;
    }

    public static int GetManualHeight()
    {
        if (isInit)
        {
            return manualHeight;
        }
        else
        {
            Debug.LogWarning("CScreenConfig Do not Init Get Default Screen Height 720!");
            return 720;
        }
    }

    private static void Set(e_SG_ScreenResolution setting)
    {
        switch (setting)
        {
            // LOW uses the low preset; every other setting uses the high preset, always in
            // fullscreen.
            case e_SG_ScreenResolution.LOW:
                Screen.SetResolution(LowScreenResolution.w, LowScreenResolution.h, true);
                break;
            case e_SG_ScreenResolution.FULL:
                Screen.SetResolution(HighScreenResolution.w, HighScreenResolution.h, true);
                break;
            default:
                Screen.SetResolution(HighScreenResolution.w, HighScreenResolution.h, true);
                break;
        }
    }

    public static void SetScreenResolution(e_SG_ScreenResolution setting)
    {
        if (!isInit)
        {
            init();
        }

        Set(setting);
    }



    public static void SetCanvasSize(int w, int h)
    {
        Debug.Log("SetCanvasSize");

        int maxW = FullScreenResolution.w;
        int maxH = FullScreenResolution.h;

        // Clamps each side to between half and all of the full size stored by init. For example,
        // on a 1920-wide screen a width of 3000 becomes 1920 and 500 becomes 960.
        w = Mathf.Clamp(w, maxW / 2, maxW);
        h = Mathf.Clamp(h, maxH / 2, maxH);

        Screen.SetResolution(w, h, true);
    }
}
