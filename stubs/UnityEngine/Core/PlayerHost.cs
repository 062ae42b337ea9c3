// The stand-in's host API (not Unity API): what the Player and the tests call to set up and run the player loop.
namespace UnityEngine
{
	public static class PlayerHost
	{
		public static void Setup(string dataPath, string persistentDataPath)
		{
			Application.dataPath = dataPath;
			Application.streamingAssetsPath = dataPath + "/StreamingAssets";
			Application.persistentDataPath = persistentDataPath;
			System.IO.Directory.CreateDirectory(persistentDataPath);
		}

		// one player-loop frame of deltaTime seconds
		public static void RunFrame(float deltaTime) => PlayerLoop.RunFrame(deltaTime);

		// the input of the coming frames, as a device feeds it: it holds from the next frame until another is handed in
		public static void SetInput(Touch[] touches, Vector3 mousePosition = default, bool mouseButton = false, params KeyCode[] keysDown) =>
			Input.Hand(touches, mousePosition, mouseButton, keysDown);

		public static bool QuitRequested => PlayerLoop.s_quitRequested;

		// the player quits: OnApplicationQuit to every live behaviour
		public static void Quit()
		{
			PlayerLoop.s_quitRequested = true;
			PlayerLoop.Broadcast("OnApplicationQuit", null);
		}

		// for tests: destroy every object and start time again
		public static void Reset() => PlayerLoop.Reset();
	}
}
