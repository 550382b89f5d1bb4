// Jobs 19-27: each component in a small scene of its own, beside the game's managers.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds its objects inside Scene with Add and Quad, moves time with Host.Step, Host.Run
/// or Until, and reads results from Host's records, Saved or Called.
/// </summary>
public class ComponentTests : GameTest
{
	/// <summary>
	/// Builds the LinkButton template shared by the three cross-promotion components of Job19: a
	/// quad with a child named Loading, handed to Host.MakePrefab before any component uses it.
	/// </summary>
	static LinkButton LinkPrefab()
	{
		var link = Quad("Link").gameObject.AddComponent<LinkButton>();
		link.Loading = new GameObject("Loading");
		link.Loading.transform.parent = link.transform;
		Host.MakePrefab(link.gameObject);
		return link;
	}

	[Fact]
	public void Job19_CrossPromotionPanelsFillFromTheServer()
	{
		SceneBuilder.Build();
		AppPanel panel = null;
		AppLinkButton corner = null;
		PullBarPanel bar = null;
		Scene(() =>
		{
			var prefab = LinkPrefab();
			panel = Add<AppPanel>("AppPanel");
			panel.Background = Add<tk2dSprite>("AppBack", panel.transform);
			panel.Foreground = Add<tk2dSprite>("AppFore", panel.transform);
			panel.CloseButton = new GameObject("AppClose");
			panel.CloseButton.transform.parent = panel.transform;
			// Background and close button start inactive, so the later check shows that the panel
			// switched them on when it showed.
			panel.Background.gameObject.SetActive(false);
			panel.CloseButton.SetActive(false);
			panel.LinkButtonPrefab = prefab;
			corner = Add<AppLinkButton>("AppLink");
			corner.Anchor = Add<tk2dCameraAnchor>("Anchor", corner.transform);
			corner.LinkButtonPrefab = prefab;
			bar = Add<PullBarPanel>("PullBarPanel");
			bar.PullBar = new GameObject("PullBar");
			bar.PullBar.transform.parent = bar.transform;
			bar.OpenY = 300;
			bar.PageController = Add<PullBarPageController>("Pages", bar.transform);
			bar.PageController.LinkButtonPrefab = prefab;
		});
		// The panels fill from the server on a background task, and WWW sends .example hosts to
		// GAME_SERVER, so this waits, with a limit of 3, until both report Showed.
		Until(() => panel.Status == PanelStatus.Showed && corner.Status == PanelStatus.Showed, 3);
		Assert.True(panel.Background.gameObject.activeSelf && panel.CloseButton.activeSelf);
		Assert.Equal(new Vector3(220, 300, -20), panel.CloseButton.transform.localPosition);
		var link = panel.Foreground.GetComponentInChildren<LinkButton>();
		// A width of 4 shows that the downloaded image reached the link's material: LoadImage
		// takes the width from the PNG header, and a texture that never loaded would keep its
		// constructor size.
		Assert.Equal(4, link.renderer.material.mainTexture.width);
		Host.Click(link.gameObject);
		Assert.Equal("http://apps.example/app1", Host.OpenedUrls.Last());
		Assert.Equal(tk2dBaseSprite.Anchor.UpperRight, corner.Anchor.AnchorPoint);
		var cornerLink = corner.Anchor.GetComponentInChildren<LinkButton>();
		Assert.Equal(new Vector3(-60, -60, 0), cornerLink.transform.localPosition);
		Host.Run(0.5f);
		// Half a second later the corner link's x scale is below 1, so its size changes over time
		// after showing.
		Assert.True(cornerLink.transform.localScale.x < 1);
		var pages = bar.PageController.transform.Cast<Transform>().ToArray();
		// Each child of the page controller is a page: the three links split as two on the first
		// page and one on the second.
		Assert.Equal(new[] { 2, 1 }, pages.Select(p => p.childCount));
		var urls = bar.PageController.GetComponentsInChildren<LinkButton>(true).Select(l => l.Url);
		// Passing true also collects links on inactive pages; the two app links come first and the
		// more link last.
		Assert.Equal(new[] { "http://apps.example/googleplay/app1", "http://apps.example/googleplay/app2", "http://apps.example/more" }, urls);
		// Pull toggles the bar. The first call opens it to OpenY (300) within 0.6 and the second
		// closes it back to 0; the last argument of these Assert.Equal calls is the number of
		// decimal places compared.
		bar.Pull();
		Host.Run(0.6f);
		Assert.Equal(300f, bar.PullBar.transform.localPosition.y, 1);
		bar.Pull();
		Host.Run(0.6f);
		Assert.Equal(0f, bar.PullBar.transform.localPosition.y, 1);
	}

	[Fact]
	public void Job20_DebugPanelTogglesSavesWipesAndQuits()
	{
		Title(1);
		GUIDebugPanel panel = null;
		Scene(() =>
		{
			panel = Add<GUIDebugPanel>("Debug");
			panel.Foreground = Add<tk2dSprite>("DebugFore", panel.transform);
		});
		// ShowDebugPanel toggles the foreground, so the first call hides it and the second shows
		// it again.
		panel.ShowDebugPanel();
		Assert.False(panel.Foreground.gameObject.activeSelf);
		panel.ShowDebugPanel();
		Assert.True(panel.Foreground.gameObject.activeSelf);
		PlayerDatas.Instance.Coin = 9;
		StageController.Instance.CurrentStage = 3;
		// AddDiamond must save the current Coin and CurrentStage, since Saved then reads back 9
		// and 3.
		panel.AddDiamond();
		Assert.Equal(9, Saved("Coin"));
		Assert.Equal(3, Saved("CurrentStage"));
		panel.Initialize();
		Assert.Equal(-1, Saved("Coin"));
		Assert.True(Host.QuitCalled);
	}

	[Fact]
	public void Job21_BindersFollowTheirProperty()
	{
		Title(1);
		LabelBinder label = null;
		ProgressBar progress = null;
		Scene(() =>
		{
			var text = Add<tk2dTextMesh>("CoinLabel");
			// The LabelBinder formats Source.Coin into the tk2dTextMesh on its own object, and the
			// ProgressBinder below feeds Source.Exp into the ProgressBar beside it.
			label = text.gameObject.AddComponent<LabelBinder>();
			label.Source = PlayerDatas.Instance;
			label.Property = "Coin";
			label.Format = "{0} coins";
			progress = Add<ProgressBar>("ExpBar");
			progress.Bar = progress.transform;
			var binder = progress.gameObject.AddComponent<ProgressBinder>();
			binder.Source = PlayerDatas.Instance;
			binder.Property = "Exp";
		});
		var mesh = label.GetComponent<tk2dTextMesh>();
		PlayerDatas.Instance.Coin = 12;
		Assert.Equal("12 coins", mesh.text);
		// Changing Exp must move only the bar and leave the coin label as it was.
		PlayerDatas.Instance.Exp = 40;
		Assert.Equal("12 coins", mesh.text);
		Assert.Equal(40f, progress.Current);
		// An inactive label stops following its property: setting Coin to 5 leaves the text at 12
		// coins.
		label.gameObject.SetActive(false);
		PlayerDatas.Instance.Coin = 5;
		Assert.Equal("12 coins", mesh.text);
	}

	static ItemManager Items()
	{
		ItemManager items = null;
		Scene(() =>
		{
			items = Add<ItemManager>("Items");
			items.Items = new[] { new ItemInfo { Name = "Bomb", Count = 2 }, new ItemInfo { Name = "Magnifier" } };
		});
		return items;
	}

	[Fact]
	public void Job22_ItemStockAddsSetsRemovesSavesAndLoads()
	{
		SceneBuilder.Build();
		var items = Items();
		items.AddItemCount("Bomb", 3);
		items.SetItemCount("Magnifier", 4);
		// AddItemCount takes Bomb from 2 to 5, and RemoveItem with false takes one off, leaving 4.
		items.RemoveItem("Bomb", false);
		Assert.Equal(4, items.GetItemCount("Bomb"));
		Assert.Equal(4, items.GetItemInfo("Magnifier").Count);
		Assert.Null(items.GetItemInfo("Key"));
		Assert.Contains("Error: Not find item name of [Key]", Host.Logs);
		items.Save(true);
		items.SetItemCount(0);
		Assert.Equal(0, items.GetItemCount("Bomb"));
		// Key is added after the save, so Load has nothing stored for it and it keeps its 1, while
		// Bomb and Magnifier get back 4 and 4.
		items.Items = items.Items.Concat(new[] { new ItemInfo { Name = "Key", Count = 1 } }).ToArray();
		items.Load();
		Assert.Equal(new[] { 4, 4, 1 }, items.Items.Select(i => i.Count));
		// After ClearData, Load brings the saved items to 0 even though they were set to 7; Key
		// was never saved and stays at 1.
		items.ClearData();
		items.SetItemCount(7);
		items.Load();
		Assert.Equal(new[] { 0, 0, 1 }, items.Items.Select(i => i.Count));
	}

	[Fact]
	public void Job23_Widgets()
	{
		SceneBuilder.Build();
		Probe probe = null;
		RadioGroup group = null;
		ToggleButton toggle = null;
		TextBox box = null;
		Label text = null, placeholder = null;
		ProgressBar progress = null;
		Typewriter writer = null;
		Scene(() =>
		{
			probe = Add<Probe>("Probe");
			group = Add<RadioGroup>("Group");
			group.Radios = new[] { "a", "b" }.Select(v =>
			{
				var radio = Add<tk2dSprite>("Radio" + v, group.transform).gameObject.AddComponent<RadioButton>();
				radio.Value = v;
				radio.NormalSprite = "off";
				radio.PressedSprite = "on";
				return radio;
			}).ToArray();
			group.Target = group.Source = probe.gameObject;
			group.Method = "Receive";
			group.Component = "Probe";
			group.Member = "Mode";
			toggle = Add<tk2dSprite>("Toggle").gameObject.AddComponent<ToggleButton>();
			toggle.Target = probe.gameObject;
			toggle.Method = "Receive";
			box = Add<TextBox>("Box");
			text = Add<tk2dTextMesh>("BoxText", box.transform).gameObject.AddComponent<Label>();
			placeholder = Add<tk2dTextMesh>("BoxHint", box.transform).gameObject.AddComponent<Label>();
			typeof(TextBox).GetField("m_Text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(box, text);
			typeof(TextBox).GetField("m_Placeholder", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(box, placeholder);
			box.MaxLenght = 4;
			progress = Add<ProgressBar>("Bar");
			progress.Bar = Add<tk2dSprite>("Fill", progress.transform).transform;
			writer = Add<tk2dTextMesh>("Writer").gameObject.AddComponent<Typewriter>();
			writer.Delay = 0.1f;
		});
		// After the first frame, with the Probe used here, the second radio must be the pressed
		// one.
		Host.Step();
		var sprites = group.Radios.Select(r => r.GetComponent<tk2dBaseSprite>());
		Assert.Equal(new[] { "off", "on" }, sprites.Select(s => s.spriteName));
		// Clicking radio a swaps the sprites and sends a to Receive, and the toggle then sends
		// true, so Got holds both values in that order.
		Host.Click(group.Radios[0].gameObject);
		Assert.Equal(new[] { "on", "off" }, sprites.Select(s => s.spriteName));
		Host.Click(toggle.gameObject);
		Assert.Equal(new object[] { "a", true }, probe.Got);
		Assert.True(toggle.Checked);

		string typed = null;
		box.Open(s => typed = s);
		Host.Step();
		// The typed text has outer spaces and a character written as a \U escape, which takes a
		// surrogate pair in a C# string.
		Host.Type(" ab\U0001F600cd ");
		Host.Run(0.1f);
		// The result is ab c: the outer spaces are gone, a space stands where the escaped
		// character was, and there are no more than MaxLenght (4) characters; the placeholder
		// hides once there is text.
		Assert.Equal("ab c", typed);
		Assert.Equal("ab c", text.Text);
		Assert.False(placeholder.gameObject.activeSelf);

		var done = false;
		progress.Total = 200;
		progress.Current = 50;
		// The bar moves toward Current / Total = 50 / 200 = 0.25. Done must still be false after
		// 1.2 and true after 1.6 in all, and the x scale must end at 0.25 to two decimals.
		progress.UpdateProgress(() => done = true);
		Host.Run(1.2f);
		Assert.False(done);
		Host.Run(0.4f);
		Assert.True(done);
		Assert.Equal(0.25f, progress.Bar.localScale.x, 2);

		var dialog = MessageDialog.Show("Hello");
		// Show must make a new dialog rather than return Elevator.MessageBox, show only OK for a
		// plain message, and sit 100 further along z than the main camera.
		Assert.True(dialog != Elevator.MessageBox && dialog.OK.activeSelf && !dialog.Yes.activeSelf && !dialog.No.activeSelf);
		Assert.Equal("Hello", dialog.Message.text);
		Assert.Equal(Camera.main.transform.position.z + 100, dialog.transform.position.z);

		Typewriter completed = null;
		writer.OnPrintComplete = w => completed = w;
		Host.SoundsPlayed.Clear();
		writer.StartPrint("abc");
		Host.Step();
		// One frame in, only the first character shows. With Delay 0.1 the rest follow, and each
		// character plays se_typewrite once, three in all; the list was cleared above so that only
		// this print counts.
		Assert.Equal("a", writer.GetComponent<tk2dTextMesh>().text);
		Until(() => completed != null, 1);
		Assert.Same(writer, completed);
		Assert.Equal("abc", writer.GetComponent<tk2dTextMesh>().text);
		Assert.Equal(3, Host.SoundsPlayed.Count(s => s == "se_typewrite"));
	}

	[Fact]
	public void Job24_MapSlidesWithTheMouse()
	{
		SceneBuilder.Build();
		MapController map = null;
		Scene(() =>
		{
			map = Add<MapController>("Map");
			map.Camera = Add<Camera>("MapCamera");
			map.Camera.orthographicSize = 400;
			map.RegionOfMap = new Rect(-2000, 2000, 2000, -2000);
		});
		var cam = map.Camera.transform;
		var centre = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
		// World units per screen pixel at orthographic size 400: the view is 800 units tall across
		// Screen.height pixels, so a screen 800 high would give 1.
		var unit = 2 * 400f / Screen.height;
		Host.Step();
		Host.SetMouse(centre, true);
		Host.Step();
		// A drag of -100, 50 pixels moves the camera by 100 and -50 pixels' worth of units, the
		// opposite way, so the map follows the pointer.
		Host.SetMouse(centre + new Vector3(-100, 50, 0), true);
		Host.Step();
		Assert.Equal(100 * unit, cam.position.x, 1);
		Assert.Equal(-50 * unit, cam.position.y, 1);
		// After release the camera keeps gliding in the drag's direction. After 4 it is past 150
		// and -75 pixels' worth, and another second leaves x unchanged to two decimals, so it has
		// stopped.
		Host.SetMouse(centre + new Vector3(-100, 50, 0), false);
		Host.Run(4);
		var glide = cam.position;
		Assert.True(glide.x > 150 * unit && glide.y < -75 * unit);
		Host.Run(1);
		Assert.Equal(glide.x, cam.position.x, 2);
		// With Fire2 held, a drag of 300 pixels to the right zooms in, from size 400 to 380; after
		// release the size must return to within 0.1 of 400.
		Host.SetButton("Fire2", true);
		Host.SetMouse(centre, true);
		Host.Step();
		Host.SetMouse(centre + new Vector3(300, 0, 0), true);
		Host.Step();
		Assert.Equal(380f, map.Camera.orthographicSize);
		Host.SetButton("Fire2", false);
		Host.SetMouse(centre + new Vector3(300, 0, 0), false);
		Host.Run(3);
		Assert.InRange(map.Camera.orthographicSize, 399.9f, 400f);
	}

	[Fact]
	public void Job25_Effects()
	{
		SceneBuilder.Build();
		CameraFilterPack_AAA_SuperComputer computer = null;
		CameraFilterPack_AAA_SuperHexagon hexagon = null;
		CameraFilterPack_TV_Old tv = null;
		MeshRenderer uv = null, layered = null, tinted = null;
		tk2dSprite sprite = null;
		FloorDoor door = null;
		Scene(() =>
		{
			computer = Add<Camera>("Computer").gameObject.AddComponent<CameraFilterPack_AAA_SuperComputer>();
			hexagon = Add<CameraFilterPack_AAA_SuperHexagon>("Hexagon");
			tv = Quad("TV").gameObject.AddComponent<CameraFilterPack_TV_Old>();
			tv.Distortion = 3;
			uv = Quad("UV");
			uv.gameObject.AddComponent<UVAnimator>().Speed = new Vector2(0.5f, 0);
			layered = Quad("Layered");
			layered.gameObject.AddComponent<LayerOrder>().Order = 5;
			tinted = Quad("Tinted");
			sprite = Add<tk2dSprite>("Sprite");
			door = Add<FloorDoor>("Door");
			door.Left = new GameObject("L");
			door.Right = new GameObject("R");
		});
		Host.Step();
		// After one frame the static ChangeValue reads 10. The static values set next must reach
		// the filters on later frames as ShapeFormula, HexaSize and Distortion.
		Assert.Equal(10f, CameraFilterPack_AAA_SuperComputer.ChangeValue);
		CameraFilterPack_AAA_SuperComputer.ChangeValue = 7;
		CameraFilterPack_AAA_SuperHexagon.ChangeValue = 4;
		CameraFilterPack_TV_Old.ChangeDistortion = 6;
		sprite.ColorTo(Color.red, 0.5f);
		layered.GetComponent<MeshFilter>().ColorTo(Color.clear, Color.blue, 0.5f);
		tinted.ColorTo(Color.black, Color.green, 0.5f);
		door.Open();
		Host.Run(1.05f);
		Assert.Equal(7f, computer.ShapeFormula);
		// SCMaterial is private, so reflection reads the material the filter writes its shader
		// values into; _TimeX must grow from one frame to the next.
		var filter = (Material)typeof(CameraFilterPack_AAA_SuperComputer).GetField("SCMaterial", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(computer);
		var timeX = filter.GetFloat("_TimeX");
		Host.Step();
		Assert.True(filter.GetFloat("_Value") == 7 && filter.GetFloat("_Radius") == 0.77f && filter.GetFloat("_TimeX") > timeX);
		Assert.Equal(4f, hexagon.HexaSize);
		Assert.Equal(6f, tv.Distortion);
		// The UV offset moves at Speed.x, 0.5 per second of game time, so it equals 0.5 times
		// Time.time to three decimals.
		Assert.Equal(0.5f * Time.time, uv.material.GetTextureOffset("_MainTex").x, 3);
		Assert.Equal(5, layered.sortingOrder);
		Assert.Equal(Color.red, sprite.color);
		// No tk2dColorAnimator may be left on the sprite once its fade ends; Object's == operator
		// also counts a destroyed component as null.
		Assert.True(sprite.GetComponent<tk2dColorAnimator>() == null);
		Assert.All(layered.GetComponent<MeshFilter>().mesh.colors, c => Assert.Equal(Color.blue, c));
		Assert.Equal(Color.green, tinted.material.GetColor("_Color"));
		// Open slides the halves to x -520 and 520, and Close brings Right back to 0.
		Assert.Equal(new[] { -520f, 520f }, new[] { door.Left, door.Right }.Select(g => g.transform.localPosition.x));
		door.Close();
		Host.Run(1.05f);
		Assert.Equal(0f, door.Right.transform.localPosition.x);
		// Over six frames, the alpha of Elevator.PanelMaterial's _TintColor must fall below 0.9
		// and rise above it, while staying between 0.79 and 1.01.
		var tints = Enumerable.Range(0, 6).Select(i => { Host.Step(); return Elevator.PanelMaterial.GetColor("_TintColor").a; }).ToArray();
		Assert.True(tints.Min() < 0.9f && tints.Max() > 0.9f && tints.All(a => a >= 0.79f && a <= 1.01f));
	}

	[Fact]
	public void Job26_ServerServices()
	{
		SceneBuilder.Build();
		GameManager.Service.Delivery.RequestDelivery(d => { });
		Until(() => Called("mailTo("), 2);
		// RequestDelivery must end in a Native.mailTo plugin call whose subject is the localized
		// MailSubject.
		Assert.True(Called("Native.mailTo(support@studio.example, , , " + Localize.Format("MailSubject") + ", "));
		System.Collections.Generic.List<RankingData> ranking = null;
		// The request for 30 starts only from the callback of the request for 10, and ranking
		// keeps the second list, which must give Socre 30 then 10.
		GameManager.Service.Ranking.GetRanking(10, r => GameManager.Service.Ranking.GetRanking(30, r2 => ranking = r2));
		bool loggedIn = false, stranger = false;
		new UserNWController().Create(() => new UserNWController().Login(() => loggedIn = true));
		Until(() => ranking != null && loggedIn, 2);
		Assert.Equal(new[] { 30, 10 }, ranking.Select(r => r.Socre));
		Assert.Equal(0, ranking[0].FacebookID);
		var uniqueID = typeof(Native).GetField("UniqueID", BindingFlags.Static | BindingFlags.NonPublic);
		// UniqueID is a private static field of Native. A fresh Guid gives an ID that no earlier
		// call used, and Login must then not call back within 0.5.
		uniqueID.SetValue(null, Guid.NewGuid().ToString());
		new UserNWController().Login(() => stranger = true);
		Host.Run(0.5f);
		uniqueID.SetValue(null, null);
		Assert.False(stranger);
		// With no network, the pull bar is told there are no pages.
		var url = Environment.GetEnvironmentVariable("GAME_SERVER");
		// With GAME_SERVER cleared, WWW fails every .example host with a could-not-resolve error,
		// which is how the lack of a network is set up; finally restores the variable for later
		// tests.
		Environment.SetEnvironmentVariable("GAME_SERVER", null);
		// pages starts non-null, so Until can pass only once RequestApps has handed over null.
		var pages = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<PullBarService.Element>>();
		try
		{
			new PullBarService().RequestApps(p => pages = p);
			Until(() => pages == null, 1);
		}
		finally
		{
			Environment.SetEnvironmentVariable("GAME_SERVER", url);
		}
	}

	[Fact]
	public void Job26_PluginServices()
	{
		SceneBuilder.Build();
		var service = GameManager.Service;
		service.Facbook.PostToWall("link", "title", "text", "picture");
		Assert.True(Called("FacebookNative.postToWall(link, title, text, picture)"));
		service.Facbook.PostAppRequest(new[] { "u1" }, "title", "text", (object)"data");
		Assert.EndsWith("postAppRequest(u1, title, text, data, False)", Host.PluginCalls.Last());
		FacebookOperationResult result = null;
		service.Facbook.GetMe((me, r) => result = r);
		// result is read straight after GetMe, so the callback must run at once, and it must
		// report failure.
		Assert.False(result.Success);
		service.Achievement.UnlockAchievement("ach1", 100);
		Assert.True(Called("GooglePlusNative.unlockAchievement(ach1)"));
		Assert.False(service.Achievement.IsSignedIn());
		System.Collections.Generic.List<Achievement> achievements = null;
		service.Achievement.LoadAchievements(list => achievements = list);
		Assert.True(Called("GooglePlusNative.loadAchievements()"));
		// The plugin's answer comes as a JSON list sent to the active GooglePlusReceiver through
		// OnAchievementsLoaded, and the LoadAchievements callback must receive the parsed list.
		Host.FindActive("GooglePlusReceiver").SendMessage("OnAchievementsLoaded", "[{\"ID\":\"ach1\",\"State\":1}]");
		Assert.Equal("ach1", achievements.Single().ID);
		Assert.False(service.GameCenter.IsGameCenterAvailable);
		Assert.Equal("Android is not support GameCenter", service.GameCenter.LocalPlayerId());
		TwitterService.PostToWall("a b");
		Assert.Equal("https://twitter.com/intent/tweet?text=a%20b", Host.OpenedUrls.Last());
		WhatsAppService.PostToWall("a b");
		Assert.True(Called("sendMessageToWhatApp(a%20b)"));
		Assert.False(LineService.CheckInstall());
		Native.RequestPurchase("coin3");
		Assert.True(Called("Native.requestPurchase(coin3)"));
	}

	[Fact]
	public void Job27_Utilities()
	{
		SceneBuilder.Build();
		var item = new ItemInfo { Name = "Bomb", Count = 3 };
		var clone = BinnryFactory.GetObjectClone(item);
		Assert.True(clone != item && clone.Name == "Bomb" && clone.Count == 3);
		var png = new Texture2D(8, 6).EncodeToPNG();
		// An 8 by 6 PNG, passed as base64, must load with width 8, which LoadImage reads from the
		// PNG header.
		Assert.Equal(8, TextureFactory.LoadTexture(Convert.ToBase64String(png)).width);
		// A unique name keeps separate runs apart, and the file that SaveTexture writes under
		// Application.persistentDataPath is deleted after the check.
		var name = "test-" + Guid.NewGuid() + ".png";
		TextureFactory.SaveTexture(name, new Texture2D(8, 6));
		var file = Path.Combine(Application.persistentDataPath, name);
		Assert.True(File.Exists(file));
		File.Delete(file);
		Texture2D loaded = null;
		// WWW sends this .example URL to GAME_SERVER; the served image is 4 wide, like the link
		// texture in Job19.
		TextureFactory.LoadTexture("http://apps.example/textures/x.png", t => loaded = t);
		Until(() => loaded != null, 2);
		Assert.Equal(4, loaded.width);

		var parent = new GameObject("Parent").transform;
		var children = new[] { "a", "b" }.Select(n => { var g = new GameObject(n); g.transform.parent = parent; return g; }).ToArray();
		Assert.Same(children[1], children.Find("b"));
		parent.gameObject.SetLayer(5, true);
		Assert.Equal(5, children[0].layer);
		parent.SetLocalX(3);
		Assert.Equal(3f, parent.localPosition.x);
		parent.Clear();
		// childCount is checked only after a frame, so the removal need not happen inside Clear
		// itself.
		Host.Step();
		Assert.Equal(0, parent.childCount);
		// Color wraps the text in a rich-text color tag that holds red as RRGGBBAA hex.
		Assert.Equal("<color=#FF0000FF>x</color>", "x".Color(Color.red));
		// A missing key gives an empty string rather than an exception.
		Assert.Equal("", new System.Collections.Generic.Dictionary<string, string>().GetValue("k"));
	}
}
