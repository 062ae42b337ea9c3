/// <summary>Starts the native engine library: its log lines go to the Unity console.</summary>
public static class ANativeRuntime
{
    public static void Init()
    {
        CppLog.SetCppLog();
        UnityEngine.Debug.Log("engine: native runtime started");
    }
}
