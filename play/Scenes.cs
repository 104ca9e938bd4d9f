// The scene files' part: builds each scene's objects with their inspector references, tags, layers and masks,
// and blank placeholder clips, materials and prefabs named after their fields.
using TMPro;
using Unity.Cinemachine;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
	public static void Register()
	{
		SceneManager.scenes["MainMenu"] = MainMenu;
		SceneManager.scenes["Level_1"] = Level1;
	}

	static GameObject Make(string name, float x, float y, float z = 0, Transform parent = null)
	{
		GameObject o = new(name);
		o.transform.parent = parent;
		o.transform.position = new Vector3(x, y, z);
		return o;
	}

	static AudioClip Clip(string name) => new() { name = name };

	static void Camera(float x, float y, float z) => Make("Main Camera", x, y, z).AddComponent<Camera>().gameObject.tag = "MainCamera";

	// Both scenes hold one; its Awake keeps the first across loads.
	static void GameManagerObject()
	{
		GameObject o = Make("GameManager", 960, 540);
		GameManager gm = o.AddComponent<GameManager>();
		gm.audioSource = o.AddComponent<AudioSource>();
		gm.mainMenuSFX = Clip("mainMenuSFX");
		gm.levelStartSFX = Clip("levelStartSFX");
		gm.deathSFX = Clip("deathSFX");
		gm.fadeImage = Make("Fade", 960, 540, 0, o.transform).AddComponent<Image>();
		gm.fadeImage.color = new Color(0, 0, 0);
		gm.collectiblesHUD = Make("CollectiblesHUD", 100, 1000, 0, o.transform);
		gm.collectiblesText = Make("CollectiblesText", 100, 1000, 0, gm.collectiblesHUD.transform).AddComponent<TMP_Text>();
	}

	static void MainMenu()
	{
		GameManagerObject();
		Camera(0, 2, -10);
		GameObject canvas = Make("Canvas", 960, 540);
		MainMenuManager menu = canvas.AddComponent<MainMenuManager>();
		menu.logoImage = Make("Logo", 960, 800, 0, canvas.transform).AddComponent<Image>();
		menu.playButton = Make("Play", 960, 300, 0, canvas.transform).AddComponent<Button>();

		MainMenuFlow flow = Make("MainMenuFlow", 0, 0).AddComponent<MainMenuFlow>();
		flow.wideCam = Make("WideCam", 0, 5, -20).AddComponent<CinemachineCamera>();
		flow.introCam = Make("IntroCam", 0, 2, -8).AddComponent<CinemachineCamera>();
		flow.selectCam = Make("SelectCam", 0, 1, -30).AddComponent<CinemachineCamera>();
		GameObject prompt = Make("InsertCoin", 0, 3, 0);
		prompt.AddComponent<TMP_Text>().text = "INSERT COIN";
		prompt.AddComponent<TMPWorldTextBlink>();
		flow.insertCoinPrompt = prompt;
		flow.raycaster = Make("LevelSelect", 0, 0).AddComponent<LevelSelectRaycaster>();

		GameObject tv = Make("TV", 3, 1, 0);
		TVFlicker flicker = tv.AddComponent<TVFlicker>();
		flicker.screenRenderer = tv.AddComponent<Renderer>();
		flicker.screenRenderer.material = new Material { name = "TVScreen" };
		flicker.glowLight = tv.AddComponent<Light>();
		GameObject pivot = Make("Pivot", -3, 1, 0);
		Make("Orbiter", -1, 1, 0).AddComponent<OrbitAroundPivot>().pivot = pivot.transform;
	}

	static void Level1()
	{
		GameManagerObject();
		Camera(30, 5, -20);
	}
}
