// Stand-in for UnityEngine.SceneManagement: a scene loads by name as an empty scene at the next frame.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single
	}

	public struct Scene
	{
		internal Scene(string name) { this.name = name; }

		public string name { get; }
	}

	public class SceneManager
	{
		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => new SceneLoad(sceneName, mode).progress = 0.9f;

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => new SceneLoad(sceneName, mode);

		/// <summary>Reaches progress 0.9 on the first frame, then activates on a frame when allowSceneActivation is set.</summary>
		class SceneLoad : AsyncOperation
		{
			readonly string m_name;
			readonly LoadSceneMode m_mode;

			internal SceneLoad(string name, LoadSceneMode mode) { m_name = name; m_mode = mode; }

			internal override bool Step()
			{
				if (progress < 0.9f || !allowSceneActivation)
				{
					progress = 0.9f;
					return false;
				}
				var scene = new Scene(m_name);
				if (m_mode == LoadSceneMode.Single)
					PlayerLoop.DestroySceneObjects();
				sceneLoaded?.Invoke(scene, m_mode);
				return true;
			}
		}
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}
