/*
 * Draws three debug buttons that call Lua test functions: one loads the test role scripts and
 * initializes them, one spawns a test model near the main player, and one removes all test models.
 */
using UnityEngine;
using FenreVio;

public class PerformanceTest : MonoBehaviour
{
	int startID = 1;
	void OnGUI()
	{
		if (GUI.Button(new Rect(100, 200, 100, 30), "InitEnv"))
		{
			LuaClient.Instance.Lua.DoFile("../LuaTest/ClientTestRoleManager.lua");
			LuaClient.Instance.Lua.DoFile("../LuaTest/ClientTestRole.lua");
			LuaInterface.LuaFunction func = LuaClient.Instance.Lua.GetFunction("TestRoleManager.Init", true);
			func.Call();
		}

		if (GUI.Button(new Rect(100, 240, 100, 30), "AddPlayer"))
		{
			C3DCharacter mMainChar = MainPlayerController.Instance.GetChar();
			LuaInterface.LuaFunction func = LuaClient.Instance.Lua.GetFunction("TestRoleManager.AddTestModel", true);

			// The int overload of Random.Range excludes its maximum, so dis is 1 to 4. The x and z
			// offsets use separate random angles, treated as radians.
			float dis = Random.Range(1, 5);
			var pos = mMainChar.Position + new Vector3(dis * Mathf.Cos(Random.Range(0f, 180f)), 0, dis * Mathf.Sin(Random.Range(0f, 180f)));
			func.Call(startID, pos);
			// Each spawn uses the current startID before incrementing it, so successive models get
			// 1, 2, 3 and so on.
			++startID;
		}

		if (GUI.Button(new Rect(100, 280, 100, 30), "RemoveAll"))
		{
			LuaInterface.LuaFunction func = LuaClient.Instance.Lua.GetFunction("TestRoleManager.RemoveAll", true);
			func.Call();
		}
	}


}
