// Stand-in for UnityEngine.SceneManagement: loads complete at the end of the frame (see Engine),
// and sceneLoaded lets the host build the new scene's objects.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
		public int buildIndex { get { return SceneManager.buildOrder.IndexOf(name); } }
	}

	public enum LoadSceneMode { Single, Additive }

	public static class SceneManager
	{
		internal static List<string> buildOrder = new List<string> { "Splash", "MainMenu" };
		internal static Scene active;
		public static event Action<Scene, LoadSceneMode> sceneLoaded;
		public static Scene GetActiveScene() { return active; }
		public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; }
		public static void LoadScene(int sceneBuildIndex) { Engine.pendingScene = buildOrder[sceneBuildIndex]; }
		internal static void Activate(string sceneName)
		{
			active = new Scene { name = sceneName };
			sceneLoaded?.Invoke(active, LoadSceneMode.Single);
		}
	}
}
