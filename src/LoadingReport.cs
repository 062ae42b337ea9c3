/*
 * Debug overlay that draws three buttons on each GUI pass. AddPlayer calls the Lua function
 * RoleManager.AddTestModel with a fresh ID and the main player's position.
 */
using UnityEngine;
using LuaInterface;
using FenreVio;

public class LoadingReport : MonoBehaviour
{
    /// <summary>
    /// Starts at 1 and grows by one with each AddPlayer click.
    /// </summary>
    private int startID = 1;

	private void OnGUI()
	{
		if (GUI.Button(new Rect(100,100,100,30), "BeginSnap"))
		{
		}
		if (GUI.Button(new Rect(100, 200, 100, 30), "EndSnap"))
		{
		}
		if (GUI.Button(new Rect(100, 300, 100, 30), "AddPlayer"))
		{
            var role = MainPlayerController.Instance.GetChar();
            LuaFunction AddTestModeFun = LuaClient.Instance.Lua.GetFunction("RoleManager.AddTestModel", true);
            AddTestModeFun.Call<int,Vector3>(startID, role.Position);
            startID++;
		}
	}
}
