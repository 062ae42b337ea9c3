// Stand-in for NGUI's Localization: only its delegate types, which DelegateFactory names.
public static class Localization
{
    public delegate byte[] LoadFunction(string path);
    public delegate void OnLocalizeNotification();
}
