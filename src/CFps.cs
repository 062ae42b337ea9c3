/*
 * Measures frames per second: Update counts frames, and once at least 0.01 s of real time has
 * passed since the last sample, it stores frames divided by elapsed time in FPS. Start must run
 * first to set the starting time.
 */
using UnityEngine;

static class CFps
{
    private static float m_UpdateShowDeltaTime = 0.01f;
    private static float m_LastUpdateShowTime = 0f;
    private static int m_FrameUpdate = 0;

    private static float m_FPS = 0;

    public static float FPS
    {
        get
        {
            return m_FPS;
        }
    }

    public static void Start()
    {
        m_LastUpdateShowTime = Time.realtimeSinceStartup;
    }

    public static void Update()
    {
        m_FrameUpdate++;
        if(Time.realtimeSinceStartup - m_LastUpdateShowTime >= m_UpdateShowDeltaTime)
        {
            // Example: 3 frames over 0.05 s give an FPS of 60.
            m_FPS = (float)m_FrameUpdate / (Time.realtimeSinceStartup - m_LastUpdateShowTime);
            m_FrameUpdate = 0;
            m_LastUpdateShowTime = Time.realtimeSinceStartup;
        }
    }
}
