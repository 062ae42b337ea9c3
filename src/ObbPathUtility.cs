/// <summary>
/// Locates the Android OBB expansion file. Off Android there is none: the path is never ready
/// and the data is read from StreamingAssets.
/// </summary>
public class ObbPathUtility
{
    public static bool isObbPathReady { get; private set; }

    public static string RawObbPath { get; private set; }

    public void Start()
    {
        isObbPathReady = false;
        RawObbPath = string.Empty;
    }

    public void Update()
    {
    }
}
