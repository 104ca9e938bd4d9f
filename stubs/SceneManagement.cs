// Stand-in for Unity (UnityEngine.SceneManagement): scenes are built by the host's builders, by name.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement;

public struct Scene
{
	public string name { get; internal set; }
}

public enum LoadSceneMode { Single }

public static class SceneManager
{
	// The host registers a builder for each scene: it makes the objects the scene file would hold.
	public static readonly Dictionary<string, Action> scenes = new();
	internal static string pending;
	internal static Scene active;

	public static event Action<Scene, LoadSceneMode> sceneLoaded;

	// Loads at the start of the next frame.
	public static void LoadScene(string sceneName) => pending = sceneName;
	public static Scene GetActiveScene() => active;

	internal static void Loaded() => sceneLoaded?.Invoke(active, LoadSceneMode.Single);

	internal static void Reset()
	{
		sceneLoaded = null;
		pending = null;
	}
}
