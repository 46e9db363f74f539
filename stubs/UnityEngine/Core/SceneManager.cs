// Stand-in for the Unity engine: SceneManager and Scene. Scenes are not written: loading records the scene and the
// host's SceneBuilder makes its objects (see StandIn.Host).
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single = 0,
		Additive = 1
	}

	public struct Scene
	{
		internal string m_Name;
		internal int m_Index;

		public string name
		{
			get { return m_Name; }
		}

		public int buildIndex
		{
			get { return m_Index; }
		}

		public bool isLoaded
		{
			get { return m_Name != null; }
		}
	}

	public static class SceneManager
	{
		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene()
		{
			return new Scene { m_Name = StandIn.Host.LoadedSceneName, m_Index = StandIn.Host.LoadedSceneIndex };
		}

		public static void LoadScene(string sceneName)
		{
			LoadScene(sceneName, LoadSceneMode.Single);
		}

		public static void LoadScene(string sceneName, LoadSceneMode mode)
		{
			StandIn.Host.RequestScene(sceneName, mode == LoadSceneMode.Additive);
		}

		public static void LoadScene(int sceneBuildIndex)
		{
			LoadScene(StandIn.Host.SceneName(sceneBuildIndex), LoadSceneMode.Single);
		}

		public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode)
		{
			LoadScene(StandIn.Host.SceneName(sceneBuildIndex), mode);
		}

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			return StandIn.Host.RequestScene(sceneName, false);
		}

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			return StandIn.Host.RequestScene(sceneName, mode == LoadSceneMode.Additive);
		}

		internal static void RaiseSceneLoaded(string name, bool additive)
		{
			if (sceneLoaded != null)
				sceneLoaded(new Scene { m_Name = name, m_Index = StandIn.Host.SceneIndex(name) }, additive ? LoadSceneMode.Additive : LoadSceneMode.Single);
		}
	}
}
