// The Unity player's part: the game's scene and prefabs, built in code with the engine stand-in.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class SceneBuilder
{
	/// <summary>
	/// Top-level objects made through Root. Program.Show walks only these, so objects left with no
	/// parent and not added here never appear in its listing.
	/// </summary>
	public static readonly List<GameObject> Roots = new List<GameObject>();

	/// <summary>
	/// Creation order matters. Objects are made and wired between Host.BeginScene and
	/// Host.StartScene, and every field a component needs is set before StartScene.
	/// </summary>
	public static void Build()
	{
		Roots.Clear();
		Host.BeginScene();
		// The shared animations must exist before MakePanel and Dialog, which assign them.
		showAnimation = Animation(Vector3.zero, Vector3.one);
		hideAnimation = Animation(Vector3.one, Vector3.zero);

		// GameManager: services, sound and display.
		var gm = Root("GameManager");
		// The same camera is handed to DisplayManager further down.
		var uiCamera = Go("UICamera", gm.transform).AddComponent<Camera>();
		gm.AddComponent<ServiceManager>();
		var sound = gm.AddComponent<SoundManager>();
		sound.BGMPlayer = Go("BGMPlayer", gm.transform).AddComponent<AudioSource>();
		sound.BGMPlayer.loop = true;
		sound.SEPlayer = Go("SEPlayer", gm.transform).AddComponent<AudioSource>();
		sound.LoopSEPlayer = Go("LoopSEPlayer", gm.transform).AddComponent<AudioSource>();
		var sounds = new List<SoundPackage>();
		// One clip per Sounds name, keyed by that name. 4410 samples at 44100 Hz mono makes each
		// clip 0.1 s long.
		foreach (string name in Enum.GetNames(typeof(Sounds)))
			sounds.Add(new SoundPackage { Key = name, Sound = AudioClip.Create(name, 4410, 1, 44100, false) });
		sound.SoundList = sounds.ToArray();
		sound.MusicList = new MusicPackage[0];
		// Not a stage track, so the first PlayBGM of stages 1-10 is not skipped as already playing.
		sound.LastMusic = Musics.bgm_event;
		gm.AddComponent<DisplayManager>().UICamera = uiCamera;
		// GameManager goes on after its managers. Its static properties find them with
		// GetComponentInChildren, which also searches this object itself.
		gm.AddComponent<GameManager>();

		// Prefabs: wall text, wall picture, screenshot camera, the floor, the message dialog.
		var textPrefab = Go("WallText", null).AddComponent<tk2dTextMesh>();
		Host.MakePrefab(textPrefab.gameObject);
		var quadPrefab = Quad("WallPicture", null);
		Host.MakePrefab(quadPrefab.gameObject);
		var shotCamera = Go("ScreenShotCamera", null).AddComponent<Camera>();
		Host.MakePrefab(shotCamera.gameObject);
		// The floor prefab reuses the text, picture and camera prefabs just made.
		var floorPrefab = Floor(null, textPrefab, quadPrefab, shotCamera);
		Host.MakePrefab(floorPrefab.gameObject);
		var dialog = Go("MessageDialog", null).AddComponent<MessageDialog>();
		Dialog(dialog, "Dialog");
		Host.MakePrefab(dialog.gameObject);
		// The dialog prefab is registered under the path GamePrefabs/MessageDialog so it can be
		// loaded by that name.
		Host.RegisterResource("GamePrefabs/MessageDialog", dialog.gameObject);

		// GameController and its data.
		var gc = Root("GameController");
		var ads = Go("Adertisments", gc.transform);
		var region = Go("GameRegion", gc.transform);
		var stageController = gc.AddComponent<StageController>();
		gc.AddComponent<PlayerDatas>();
		// Stage data comes from the resource named StageDatas.
		gc.AddComponent<MasterDatas>().stages = Resources.Load<StageDatas>("StageDatas");
		var purchase = gc.AddComponent<PurchaseManager>();
		gc.AddComponent<PurchaseReceiver>().purchaseManager = purchase;
		gc.AddComponent<NumberService>();
		var healer = gc.AddComponent<IntervalHealer>();
		healer.Max = 1;
		healer.Interval = 60;
		Root("GooglePlusReceiver").AddComponent<GooglePlusReceiver>();

		// The elevator's panels, built before the elevator so that they wake first (the event
		// panels hide themselves in Awake, before the elevator hides the others).
		var ui = Go("Panels", null).transform;

		var startup = MakePanel<StartupPanel>("Startup", ui);
		var sf = startup.Foreground.transform;
		startup.Numbers = new List<Number>();
		// Each button records the target component's object and the method name to call on it.
		startup.StartButton = Btn("StartButton", sf, startup, "GameStart").gameObject;
		startup.ContinueButton = Btn("ContinueButton", sf, startup, "GameContinue").gameObject;
		startup.ReStartButton = Btn("ReStartButton", sf, startup, "GameRestart").gameObject;
		Btn("HelpButton", sf, startup, "Help");
		startup.UnityAdsButton = Btn("VideoButton", sf, startup, "UnityAds").gameObject;
		startup.UntiyAdsX1 = Sprite("VideoX1", startup.UnityAdsButton.transform).gameObject;
		startup.UntiyAdsX2 = Sprite("VideoX2", startup.UnityAdsButton.transform).gameObject;
		// The cleared panel sits inside the startup foreground, so it is only active while that
		// foreground is.
		var cleared = MakePanel<ClearedPanel>("Cleared", sf);
		var cf = cleared.Foreground.transform;
		cleared.ClearedCount = Text("ClearedCount", cf, "0000000");
		cleared.Texts = new[] { Text("ClearedText", cf, "Cleared!").gameObject };
		Btn("ReviewButton", cf, cleared, "Review");
		Btn("ClearedShareButton", cf, cleared, "Share");
		Btn("PostButton", cf, cleared, "Post");
		startup.Cleared = cleared;
		var nico = Go("NicoNicoUI", sf).AddComponent<NicoNicoUI>();
		// These fields are written by name through Set, which also reaches non-public fields.
		Set(nico, "startRecordingButtons", new[] { Btn("NicoStartButton", nico.transform, nico, "StartRecording").gameObject });
		Set(nico, "stopRecordingButtons", new[] { Btn("NicoStopButton", nico.transform, nico, "StopRecording").gameObject });
		nico.backgroundTexture = new Texture2D(4, 4);

		var controller = MakePanel<ControllerPanel>("Controller", ui);
		var kf = controller.Foreground.transform;
		controller.Numbers = new List<Number>();
		// Four digits, Number0 to Number3. Their list order is the order Show joins the code in.
		for (int i = 0; i < 4; i++)
			controller.Numbers.Add(Digit(i, kf, controller));
		Btn("HintButton", kf, controller, "Hint");
		Btn("SettingButton", kf, controller, "Setting");
		Btn("ShopButton", kf, controller, "Shop");
		Btn("ShareButton", kf, controller, "Share");
		Btn("TitleButton", kf, controller, "ShowStartup");

		var setting = MakePanel<SettingPanel>("Setting", ui);
		var tf = setting.Foreground.transform;
		setting.MusicText = Text("MusicLabel", tf, "ON");
		setting.SoundText = Text("SoundLabel", tf, "ON");
		Btn("MusicButton", tf, setting, "Music");
		Btn("SoundButton", tf, setting, "Sound");
		Btn("SettingCloseButton", tf, setting, "Hide");

		var box = Go("MessageBox", ui).AddComponent<MessageDialog>();
		// The empty prefix gives this box the buttons YesButton, NoButton and OKButton. The
		// prefab's are named DialogYesButton and so on, so `click NAME` can tell them apart.
		Dialog(box, "");

		var result = MakePanel<ResultPanel>("Result", ui);
		var rf = result.Foreground.transform;
		result.Score = Text("ResultText", rf, "CLEAR");
		Btn("ResultTitleButton", rf, result, "GoStartup");
		Btn("RetryButton", rf, result, "Retry");
		Btn("MoreGameButton", rf, result, "MoreGame");
		Btn("RankingButton", rf, result, "Ranking");

		var shop = MakePanel<ShopPanel>("Shop", ui);
		var pf = shop.Foreground.transform;
		var buys = new List<Button>();
		// One buy button per PurchaseItems name. Each has a child named after the item as its Tag,
		// and a price text showing the item name.
		foreach (string item in Enum.GetNames(typeof(PurchaseItems)))
		{
			var buy = Btn("Buy_" + item, pf, shop, "Buy");
			buy.Tag = Go(item, buy.transform);
			Text("Price_" + item, buy.transform, item);
			buys.Add(buy);
		}
		shop.Buttons = buys.ToArray();
		Btn("ShopCloseButton", pf, shop, "Hide");

		var help = MakePanel<HelpPanel>("Help", ui);
		Text("HelpText", help.Foreground.transform, "Read the walls, enter the four-digit code.");
		Btn("HelpCloseButton", help.Foreground.transform, help, "Hide");

		var share = MakePanel<SharePanel>("Share", ui);
		var hf = share.Foreground.transform;
		share.ShareImage = Quad("ShareImage", hf).gameObject;
		Btn("FacebookButton", hf, share, "Facebook");
		Btn("TwitterButton", hf, share, "Twitter");
		Btn("LineButton", hf, share, "Line");
		Btn("ShareCloseButton", hf, share, "Hide");

		var ev = MakePanel<EventPanel>("Event", ui);
		ev.Writer = Writer("EventText", ev.Foreground.transform);
		// The event walls hang off the panel itself, not its foreground.
		ev.EventWalls = new[] { Quad("EventWallLeft", ev.transform).gameObject, Quad("EventWallBack", ev.transform).gameObject, Quad("EventWallRight", ev.transform).gameObject };
		Btn("EventTap", ev.Foreground.transform, ev, "NextMessage");

		// The elevator: its camera (which looks around), the panels in front of it, the floor label.
		var elevatorGo = Root("Elevator");
		var cam = Go("ElevatorCamera", elevatorGo.transform).AddComponent<Camera>();
		// The MainCamera tag makes Camera.main return this camera.
		cam.gameObject.tag = "MainCamera";
		cam.gameObject.AddComponent<CameraController>()._camera = cam;
		// The panels now follow the camera as it looks around.
		ui.parent = cam.transform;
		var label = Text("FloorLabel", elevatorGo.transform, "");
		var elevator = elevatorGo.AddComponent<ElevatorController>();
		elevator._camera = cam;
		elevator.Startup = startup;
		elevator.Controller = controller;
		elevator.Setting = setting;
		elevator.MessageBox = box;
		elevator.Result = result;
		elevator.Shop = shop;
		elevator.Help = help;
		elevator.Share = share;
		elevator.Event = ev;
		elevator.TopLeft = Go("TopLeft", ui);
		elevator.TopRight = Go("TopRight", ui);
		elevator.PanelMaterial = NewMaterial();
		// Panel colour goes from 80% to full opacity.
		elevator.PanelColorFrom = new Color(1, 1, 1, 0.8f);
		elevator.PanelColorTo = new Color(1, 1, 1, 1);

		// The stage: the floor the game starts on, the floor prefab and the rest.
		var stageGo = Root("StageGenerator");
		var walls = Go("Floors", stageGo.transform).transform;
		var stage = stageGo.AddComponent<StageGenerator>();
		stage.FloorPrefab = floorPrefab;
		// The starting floor is a separate copy under Floors, built from the same prefabs as the
		// floor prefab.
		stage.CurrentFloor = Floor(walls, textPrefab, quadPrefab, shotCamera);
		stage.CurrentFloor._camera = cam;
		stage.Elevator = elevator;
		stage.FloorLabel = label;
		stage.WallParent = walls;
		stage._camera = cam;

		// GUIGroup: fade, ad banner and the ending.
		var guiGo = Root("GUIGroup");
		var fade = Sprite("Fade", guiGo.transform);
		var banner = Go("Advertisment", guiGo.transform);
		var ending = MakePanel<EndingPanel>("Ending", guiGo.transform);
		// The review screen switches the foreground off, so a hide that tweens it would never end.
		ending.HideAnimation = null;
		var ef = ending.Foreground.transform;
		ending.Writer = Writer("EndingText", ef);
		ending.EventWalls = new GameObject[0];
		Btn("EndingTap", ef, ending, "NextMessage");
		ending.Cameras = new[] { Go("EndingCamera", ending.transform) };
		ending.Camera2s = new[] { Quad("Monitor0", ending.transform).gameObject, Quad("Monitor1", ending.transform).gameObject, Quad("Monitor2", ending.transform).gameObject };
		ending.Texture = new Texture2D(4, 4);
		ending.Review = Go("EndingReview", ending.transform);
		Text("EndingReviewText", ending.Review.transform, "Thank you for playing!");
		Btn("EndingTitleButton", ending.Review.transform, ending, "Title");
		Btn("EndingTwitterButton", ending.Review.transform, ending, "Twitter");
		ending.Background2 = Quad("EndingBackground2", ending.transform).gameObject;
		// GUIGroup is added after its children exist. Show reads FadeSprite through its singleton
		// instance, so the fade sprite must be assigned here.
		var gui = guiGo.AddComponent<GUIGroup>();
		gui.FadeSprite = fade;
		gui.FadeTime = 1f;
		gui.Advertisment = banner;
		gui.Shop = shop;
		gui.Startup = startup;
		gui.Result = result;
		gui.Event = ev;
		gui.Ending = ending;

		// GameController is added last, once everything it refers to has been built.
		var game = gc.AddComponent<GameController>();
		game.Stage = stage;
		game.Adertisments = ads;
		game.GameRegion = region;
		game.MovieIntervalHealer = healer;
		game.stageController = stageController;

		Host.StartScene();
	}

	/// <summary>
	/// The only way an object gets into Roots.
	/// </summary>
	static GameObject Root(string name)
	{
		var go = new GameObject(name);
		Roots.Add(go);
		return go;
	}

	/// <summary>
	/// A null parent leaves the object at the top level without adding it to Roots.
	/// </summary>
	static GameObject Go(string name, Transform parent)
	{
		var go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent;
		return go;
	}

	static tk2dSprite Sprite(string name, Transform parent)
	{
		return Go(name, parent).AddComponent<tk2dSprite>();
	}

	static tk2dTextMesh Text(string name, Transform parent, string text)
	{
		var mesh = Go(name, parent).AddComponent<tk2dTextMesh>();
		mesh.text = text;
		return mesh;
	}

	static Typewriter Writer(string name, Transform parent)
	{
		// The text mesh and the Typewriter share one object, and Delay is set to 0.03.
		var writer = Text(name, parent, "").gameObject.AddComponent<Typewriter>();
		writer.Delay = 0.03f;
		return writer;
	}

	static Material NewMaterial()
	{
		return new Material(Shader.Find("Unlit/Transparent"));
	}

	static MeshRenderer Quad(string name, Transform parent)
	{
		var go = Go(name, parent);
		var mesh = new Mesh();
		// Corners of a 2x2 square centred on the origin in the local XY plane: bottom-left,
		// bottom-right, top-left, top-right.
		mesh.vertices = new[] { new Vector3(-1, -1, 0), new Vector3(1, -1, 0), new Vector3(-1, 1, 0), new Vector3(1, 1, 0) };
		go.AddComponent<MeshFilter>().mesh = mesh;
		var renderer = go.AddComponent<MeshRenderer>();
		renderer.material = NewMaterial();
		return renderer;
	}

	/// <summary>
	/// A button is a sprite, a BoxCollider for hits, and a Button naming its target and method.
	/// </summary>
	static Button Btn(string name, Transform parent, Component target, string method)
	{
		var go = Go(name, parent);
		go.AddComponent<tk2dSprite>();
		go.AddComponent<BoxCollider>();
		return AddButton(go, target, method);
	}

	/// <summary>
	/// It can be called again on the same object to add a second Button, as Digit does, so one
	/// click reaches two targets.
	/// </summary>
	static Button AddButton(GameObject go, Component target, string method)
	{
		var button = go.AddComponent<Button>();
		button.Target = target.gameObject;
		button.Method = method;
		return button;
	}

	/// <summary>
	/// Every panel and dialog shares these two instances, so a change to one changes them all.
	/// </summary>
	static PanelAnimation showAnimation, hideAnimation;

	// The panels' shared show and hide: the foreground scales in and out in 0.2 s.
	static PanelAnimation Animation(Vector3 from, Vector3 to)
	{
		var animation = ScriptableObject.CreateInstance<PanelAnimation>();
		// Show scales the foreground from 0 to 1, and hide from 1 to 0, each over 0.2 s.
		animation.Foreground = new PanelAnimationParameters { EnableScale = true, ScaleFrom = from, ScaleTo = to, ScaleTime = 0.2f };
		return animation;
	}

	static T MakePanel<T>(string name, Transform parent) where T : Panel
	{
		// Children are named NAME plus Background and NAME plus Foreground, e.g. "ShopForeground".
		var panel = Go(name, parent).AddComponent<T>();
		panel.ShowAnimation = showAnimation;
		panel.HideAnimation = hideAnimation;
		panel.Background = Sprite(name + "Background", panel.transform);
		panel.Foreground = Sprite(name + "Foreground", panel.transform);
		return panel;
	}

	// A scene dialog (prefix "") or the prefab's (prefix "Dialog"): message, Yes, No and OK.
	static void Dialog(MessageDialog dialog, string prefix)
	{
		// The sprites and text are named after the dialog object; only the buttons take the
		// prefix.
		var name = dialog.name;
		dialog.ShowAnimation = showAnimation;
		dialog.HideAnimation = hideAnimation;
		dialog.Background = Sprite(name + "Background", dialog.transform);
		dialog.Foreground = Sprite(name + "Foreground", dialog.transform);
		var f = dialog.Foreground.transform;
		dialog.Message = Text(name + "Text", f, "");
		dialog.Yes = Btn(prefix + "YesButton", f, dialog, "OnButtonClick").gameObject;
		dialog.No = Btn(prefix + "NoButton", f, dialog, "OnButtonClick").gameObject;
		dialog.OK = Btn(prefix + "OKButton", f, dialog, "OnButtonClick").gameObject;
	}

	// A code digit "NumberN": its sprite, Up/Down buttons (which change it, then let it check the
	// code) and its hint button.
	static Number Digit(int i, Transform parent, ControllerPanel controller)
	{
		var go = Go("Number" + i, parent);
		go.AddComponent<tk2dSprite>();
		var number = go.AddComponent<Number>();
		number.NumberSprite = Sprite("Digit" + i, go.transform);
		number.NumberSprite.gameObject.AddComponent<BoxCollider>();
		var up = Btn("Up" + i, go.transform, controller, "Up");
		var down = Btn("Down" + i, go.transform, controller, "Down");
		// Both arrows carry the digit's object as their Tag, so the controller can tell which
		// digit was pressed.
		up.Tag = down.Tag = go;
		// A second Button on the same arrow calls the digit's OnChangeComplete.
		AddButton(up.gameObject, number, "OnChangeComplete");
		AddButton(down.gameObject, number, "OnChangeComplete");
		number.UpSprite = up.GetComponent<tk2dSprite>();
		number.DownSprite = down.GetComponent<tk2dSprite>();
		var hint = Btn("Hint" + i, go.transform, controller, "Number");
		hint.Tag = go;
		number.Hint = hint.gameObject;
		return number;
	}

	// A floor: right, back and left walls, ceiling lights, four coloured lights and two doors.
	static FloorController Floor(Transform parent, tk2dTextMesh text, MeshRenderer quad, Camera shot)
	{
		var floor = Go("Floor", parent).AddComponent<FloorController>();
		var t = floor.transform;
		floor.TextPrefab = text;
		floor.QuadPrefab = quad;
		floor.ScreenShotCameraPrefab = shot;
		floor.Walls = new Wall[3];
		string[] names = { "WallRight", "WallBack", "WallLeft" };
		for (int i = 0; i < 3; i++)
		{
			var wall = Quad(names[i], t).gameObject.AddComponent<Wall>();
			// For i = 0, 1, 2: right wall at x 500 turned 90°, back wall at z 500 turned 0°, left
			// wall at x -500 turned -90°.
			wall.transform.localPosition = new Vector3((1 - i) * 500, 0, i == 1 ? 500 : 0);
			wall.transform.localRotation = Quaternion.Euler(0, (1 - i) * 90, 0);
			wall.ObjectParent = Go("Objects", wall.transform).transform;
			floor.Walls[i] = wall;
		}
		floor.Lights = new[] { Go("CeilingLight", t), Go("FloorLight", t) };
		foreach (var light in floor.Lights)
			light.AddComponent<Light>();
		floor.LightColor = Color.white;
		floor.Left1 = ColourLight("LightLeft1", t);
		floor.Left2 = ColourLight("LightLeft2", t);
		floor.Right1 = ColourLight("LightRight1", t);
		floor.Right2 = ColourLight("LightRight2", t);
		// The doors sit 500 units above and below the floor's origin.
		floor.TopDoor = Door("TopDoor", t, 500);
		floor.BottomDoor = Door("BottomDoor", t, -500);
		return floor;
	}

	static Light ColourLight(string name, Transform parent)
	{
		var light = Go(name, parent).AddComponent<Light>();
		light.color = Color.white;
		return light;
	}

	static FloorDoor Door(string name, Transform parent, float y)
	{
		var door = Go(name, parent).AddComponent<FloorDoor>();
		door.transform.localPosition = new Vector3(0, y, 0);
		door.Left = Quad(name + "Left", door.transform).gameObject;
		door.Right = Quad(name + "Right", door.transform).gameObject;
		return door;
	}

	static void Set(object target, string field, object value)
	{
		// Finds a public or non-public instance field by name. A name that does not exist gives a
		// null FieldInfo and a NullReferenceException.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
	}
}
