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
		// The keys are the names given to Start and to LoadScene; Level_1 is also the terminal's
		// levelSceneName.
		SceneManager.scenes["MainMenu"] = MainMenu;
		SceneManager.scenes["Level_1"] = Level1;
	}

	/// <summary>
	/// The parent is set before the position, so the coordinates given are world coordinates even
	/// for children.
	/// </summary>
	static GameObject Make(string name, float x, float y, float z = 0, Transform parent = null)
	{
		GameObject o = new(name);
		o.transform.parent = parent;
		o.transform.position = new Vector3(x, y, z);
		return o;
	}

	/// <summary>
	/// Each clip is blank but named, so sound lines print the field it was made for.
	/// </summary>
	static AudioClip Clip(string name) => new() { name = name };

	/// <summary>
	/// The MainCamera tag is what Camera.main searches for.
	/// </summary>
	static void MainCamera(float x, float y, float z) => Make("Main Camera", x, y, z).AddComponent<Camera>().gameObject.tag = "MainCamera";

	// Both scenes hold one; its Awake keeps the first across loads.
	static void GameManagerObject()
	{
		// It sits at (960, 540), the middle of a 1920 by 1080 screen, like the other UI objects.
		GameObject o = Make("GameManager", 960, 540);
		GameManager gm = o.AddComponent<GameManager>();
		gm.audioSource = o.AddComponent<AudioSource>();
		gm.mainMenuSFX = Clip("mainMenuSFX");
		gm.levelStartSFX = Clip("levelStartSFX");
		gm.deathSFX = Clip("deathSFX");
		gm.fadeImage = Make("Fade", 960, 540, 0, o.transform).AddComponent<Image>();
		// The alpha defaults to 1, so the fade starts fully opaque black.
		gm.fadeImage.color = new Color(0, 0, 0);
		gm.collectiblesHUD = Make("CollectiblesHUD", 100, 1000, 0, o.transform);
		// The text is a child of the HUD object, so anything done to the HUD object's active state
		// also applies to the text.
		gm.collectiblesText = Make("CollectiblesText", 100, 1000, 0, gm.collectiblesHUD.transform).AddComponent<TMP_Text>();
	}

	static void MainMenu()
	{
		GameManagerObject();
		MainCamera(0, 2, -10);
		GameObject canvas = Make("Canvas", 960, 540);
		MainMenuManager menu = canvas.AddComponent<MainMenuManager>();
		menu.logoImage = Make("Logo", 960, 800, 0, canvas.transform).AddComponent<Image>();
		menu.playButton = Make("Play", 960, 300, 0, canvas.transform).AddComponent<Button>();

		MainMenuFlow flow = Make("MainMenuFlow", 0, 0).AddComponent<MainMenuFlow>();
		// The three virtual cameras stand at different distances along z: wide at -20, intro at -8
		// and select at -30.
		flow.wideCam = Make("WideCam", 0, 5, -20).AddComponent<CinemachineCamera>();
		flow.introCam = Make("IntroCam", 0, 2, -8).AddComponent<CinemachineCamera>();
		flow.selectCam = Make("SelectCam", 0, 1, -30).AddComponent<CinemachineCamera>();
		GameObject prompt = Make("InsertCoin", 0, 3, 0);
		prompt.AddComponent<TMP_Text>().text = "INSERT COIN";
		// The blink component shares the object with the text it works on.
		prompt.AddComponent<TMPWorldTextBlink>();
		flow.insertCoinPrompt = prompt;
		LevelSelectRaycaster raycaster = Make("LevelSelect", 0, 0).AddComponent<LevelSelectRaycaster>();
		flow.raycaster = raycaster;
		// The select camera's picture is shown on the display, which covers the screen.
		GameObject display = Make("Display", 960, 540);
		// Centred at (960, 540) with size 1920 by 1080, the rect runs from -960 to 960 and from
		// -540 to 540, so screen point (0, 0) maps to local (-960, -540).
		display.AddComponent<RectTransform>().sizeDelta = new Vector2(1920, 1080);
		raycaster.display = display.AddComponent<RawImage>();
		// It stands at the same spot as SelectCam, (0, 1, -30).
		raycaster.cam = Make("SelectCamera", 0, 1, -30).AddComponent<Camera>();
		GameObject terminalObject = Make("Terminal", 0, 1, -25);
		// The terminal's box is 2 wide, 1.5 high and 0.5 deep, 5 units along z from the select
		// camera, which is what its rays can meet.
		Box(terminalObject, 2, 1.5f, false, 0.5f);
		LevelTerminal terminal = terminalObject.AddComponent<LevelTerminal>();
		terminal.screenRenderer = terminalObject.AddComponent<Renderer>();
		terminal.normalMat = new Material { name = "normalMat" };
		terminal.hoverMat = new Material { name = "hoverMat" };
		// The screen starts on normalMat; the hover material is a separate named object.
		terminal.screenRenderer.material = terminal.normalMat;
		terminal.audioSource = terminalObject.AddComponent<AudioSource>();
		terminal.hoverSfx = Clip("hoverSfx");
		terminal.selectSfx = Clip("selectSfx");
		terminal.levelSceneName = "Level_1";

		GameObject tv = Make("TV", 3, 1, 0);
		TVFlicker flicker = tv.AddComponent<TVFlicker>();
		flicker.screenRenderer = tv.AddComponent<Renderer>();
		flicker.screenRenderer.material = new Material { name = "TVScreen" };
		flicker.glowLight = tv.AddComponent<Light>();
		GameObject pivot = Make("Pivot", -3, 1, 0);
		Make("Orbiter", -1, 1, 0).AddComponent<OrbitAroundPivot>().pivot = pivot.transform;
	}

	/// <summary>
	/// These layer numbers give masks 1 &lt;&lt; 6 = 64 for ground and 1 &lt;&lt; 7 = 128 for the
	/// slot.
	/// </summary>
	const int Ground = 6, Slot = 7;

	// A box collider, as deep along z as the level unless told.
	static Collider Box(GameObject o, float x, float y, bool trigger = false, float z = 2)
	{
		Collider c = o.AddComponent<Collider>();
		c.size = new Vector3(x, y, z);
		c.isTrigger = trigger;
		return c;
	}

	static TMP_Text Text(string name, string text, float x, float y, Transform parent = null)
	{
		TMP_Text t = Make(name, x, y, 0, parent).AddComponent<TMP_Text>();
		t.text = text;
		return t;
	}

	// Laid out along +x on a ground whose top is at y = 0.
	static void Level1()
	{
		GameManagerObject();
		MainCamera(30, 5, -20);
		// The ground runs along x from 0 to 11, the slot from 11 to 13, the second ground from 13
		// to 60 and the wall from 60 to 61, all with a top at y 0 except the wall, which reaches
		// 4.5.
		Box(Make("Ground", 5.5f, -0.5f), 11, 1).gameObject.layer = Ground;
		Box(Make("Slot", 12, -0.5f), 2, 1).gameObject.layer = Slot;
		Box(Make("Ground (1)", 36.5f, -0.5f), 47, 1).gameObject.layer = Ground;
		Box(Make("Wall", 60.5f, 2), 1, 5);

		// The coin's 1-unit box centred at y 0.5 has its bottom at y 0, on the ground's top.
		GameObject coin = Make("Coin", 2, 0.5f);
		coin.tag = "Player";
		Rigidbody rb = coin.AddComponent<Rigidbody>();
		// It is 0.2 deep, thinner than the 2-deep level boxes.
		Box(coin, 1, 1, false, 0.2f);
		CoinControllerX controller = coin.AddComponent<CoinControllerX>();
		// GroundCheck is at y -0.05, just under the coin's bottom, and shares the coin's x.
		controller.groundCheck = Make("GroundCheck", 2, -0.05f, 0, coin.transform).transform;
		controller.groundLayerMask = 1 << Ground;
		controller.slotLayerMask = 1 << Slot;
		CoinAudio coinAudio = coin.AddComponent<CoinAudio>();
		coinAudio.rb = rb;
		coinAudio.controller = controller;
		coinAudio.rollSource = coin.AddComponent<AudioSource>();
		coinAudio.impactSource = coin.AddComponent<AudioSource>();
		coinAudio.swooshSource = coin.AddComponent<AudioSource>();
		coinAudio.rollLoop = Clip("rollLoop");
		// The two impact clips are separate objects, so sound lines can tell them apart.
		coinAudio.impacts = new[] { Clip("impact1"), Clip("impact2") };
		coinAudio.swoosh = Clip("swoosh");
		coin.AddComponent<CoinDeath>();
		coin.AddComponent<PlayerInputRouter>();

		// The trigger box, 80 by 4 at (25, -8), covers x from -15 to 65 and y from -10 to -6,
		// below every floor.
		GameObject death = Make("DeathZone", 25, -8);
		death.tag = "DeathZone";
		Box(death, 80, 4, true);

		GameObject tip = Make("TipTrigger", 5, 1.5f);
		Box(tip, 2, 3, true);
		// The trigger covers x from 4 to 6 and y from 0 to 3; its text hangs above it, as a child.
		tip.AddComponent<WorldTipTrigger>().tipText = Text("TipText", "F flips the coin", 5, 3.5f, tip.transform);

		GameObject vfx = new("PickupVFX");
		// Without this the prefab would be listed by show.
		Engine.objects.Remove(vfx); // a prefab, not in the scene
		// All three pickups at x 8, 15 and 26 float at y 1 and share one VFX prefab.
		foreach (float x in new[] { 8f, 15, 26 })
		{
			GameObject o = Make("Collectible", x, 1);
			Box(o, 0.8f, 0.8f, true);
			Collectible collectible = o.AddComponent<Collectible>();
			collectible.pickupSfx = Clip("pickupSfx");
			collectible.pickupVfxPrefab = vfx;
		}

		GameObject plate = Make("PressurePlate", 19, 0.5f);
		Box(plate, 2, 1, true);
		PressurePlateGate plateGate = plate.AddComponent<PressurePlateGate>();
		plateGate.plateToSpin = Make("Plate", 19, 0.05f, 0, plate.transform).transform;
		// As a child of the plate, the gate covers x from 21.5 to 22.5 and y from 0 to 3, blocking
		// the way past the plate.
		GameObject gate = Make("Gate", 22, 1.5f, 0, plate.transform);
		Box(gate, 1, 3);
		plateGate.gate = gate.AddComponent<GateMover>();
		gate.AddComponent<AudioSource>().clip = Clip("gateOpen");

		GameObject launcher = Make("Launcher", 30, 0.5f);
		Box(launcher, 1, 1);
		// The animator sits on the launcher's own object, so its trigger lines print the name
		// Launcher.
		launcher.AddComponent<Launcher>().launcherAnimator = launcher.AddComponent<Animator>();

		// The trampoline's top is at y 0.5; the pillow starts at 0.55, just above it.
		GameObject trampolineObject = Make("Trampoline", 50, 0.25f);
		Box(trampolineObject, 2, 0.5f);
		Trampoline trampoline = trampolineObject.AddComponent<Trampoline>();
		trampoline.pillow = Make("Pillow", 50, 0.55f, 0, trampolineObject.transform).transform;
		trampoline.pillow.rotation = Quaternion.Euler(new Vector3(-90, 0, 0)); // its forward points up: it presses down
		trampoline.spring = Make("Spring", 50, 0.25f, 0, trampolineObject.transform).transform;
		// The trampoline holds the coin's rigidbody directly rather than finding it.
		trampoline.coin = rb;

		// The goal spans x from 57 to 59, just short of the wall at 60.
		GameObject goal = Make("Goal", 58, 1.5f);
		Box(goal, 2, 3, true);
		SceneTrigger trigger = goal.AddComponent<SceneTrigger>();
		trigger.levelCompleteText = Text("LevelComplete", "Level Complete", 960, 600);
		trigger.mainMenuButton = Make("MainMenuButton", 960, 400).AddComponent<Button>();
		// Both result texts are placed at (960, 600), the same spot.
		trigger.notEnoughText = Text("NotEnough", "Not Enough", 960, 600);
	}
}
