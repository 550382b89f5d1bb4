// One test for each job of DESIGN.md, through the scene that player/ builds.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class JobTests : GameTest
{
	/// <summary>
	/// Starts from a freshly built scene with nothing saved, so the intro event (stage 0's Event
	/// key) runs before the title appears.
	/// </summary>
	[Fact]
	public void Job01_BootFadesInThenIntroHelpAndTitle()
	{
		SceneBuilder.Build();
		var fade = Singleton<GUIGroup>.Instance.FadeSprite;
		// One step after building, the black fade sprite is active and almost opaque; 1.5 seconds
		// later its alpha has only reached the middle of its range (0.3 to 0.7).
		Host.Step();
		Assert.True(fade.gameObject.activeSelf && fade.color.a > 0.9f);
		Host.Run(1.5f);
		Assert.InRange(fade.color.a, 0.3f, 0.7f);
		var key = MasterDatas.Stages[0].Event;
		// The event panel only starts once the fade has finished and the sprite is hidden, and the
		// floor light stays off until the help panel follows it.
		Until(() => Elevator.Event.IsWork, 6);
		Assert.False(fade.gameObject.activeSelf);
		Assert.False(Stage.CurrentFloor.Lights[0].activeSelf);
		// The intro already saves stage 1, so a later title offers Continue and not Start only
		// after stage 1 has been left.
		Assert.Equal(1, Saved("CurrentStage"));
		// Read taps through every page, and the pages it sees must equal the ones stored under the
		// event key; only then is the key marked with 1 as seen.
		Assert.Equal(Pages(key), Read(Elevator.Event, "EventTap"));
		Assert.Equal(1, PlayerPrefs.GetInt(key));
		Until(() => Elevator.Help.Status == PanelStatus.Showed, 3);
		Assert.True(Stage.CurrentFloor.Lights[0].activeSelf);
		Click("HelpCloseButton");
		Until(() => Elevator.Startup.Status == PanelStatus.Showed, 1);
		Assert.NotNull(Host.FindActive("StartButton"));
		Assert.Null(Host.FindActive("ContinueButton"));
	}

	/// <summary>
	/// The elevator height is 1000 units per stage (1000 here, 2000 in Job03), and the floor label
	/// counts down from the stage count: stage 1 of N stages reads "B N-1 F".
	/// </summary>
	[Fact]
	public void Job02_StartRidesToTheSavedFloorAndBuildsItsWalls()
	{
		Title(1);
		Ride("StartButton");
		var floor = Stage.CurrentFloor;
		Assert.Equal(1000f, Elevator.transform.localPosition.y, 1);
		Assert.Equal("B " + (MasterDatas.Stages.Count - 1) + " F", Stage.FloorLabel.text);
		// Each wall index holds its own content: wall 2 the stage's localized Left text, wall 1 a
		// textured mesh, and wall 0 nothing.
		Assert.Equal(Localize.Format(MasterDatas.Stages[1].Left), floor.Walls[2].ObjectParent.GetComponentInChildren<tk2dTextMesh>().text);
		Assert.NotNull(floor.Walls[1].ObjectParent.GetComponentInChildren<MeshRenderer>().material.mainTexture);
		Assert.Equal(0, floor.Walls[0].ObjectParent.childCount);
		// Only one floor's walls exist under WallParent at a time.
		Assert.Single(Stage.WallParent.Cast<Transform>());
		Assert.False(Elevator.Startup.gameObject.activeSelf);
	}

	[Fact]
	public void Job03_DigitsWrapAWrongCodeWarnsTheRightOneClearsTheFloor()
	{
		Title(1);
		Ride("StartButton");
		// Every digit press checks the code, so rolling digit 0 down from 0 wraps it to 9 and
		// already counts as a miss.
		Click("Down0");
		Assert.Equal(9, Digits[0].GetNumber());
		Assert.True(Played("se_miss"));
		// A miss tints the floor red (green under 0.5), and about a second later the colours
		// return to white.
		Assert.True(Stage.CurrentFloor.Left1.color.g < 0.5f);
		Host.Run(1.1f);
		Assert.Equal(Color.white, Stage.CurrentFloor.Right2.color);
		// Up on 9 wraps back to 0.
		Click("Up0");
		Assert.Equal(0, Digits[0].GetNumber());
		Enter(Answer(1));
		// The next stage is saved as soon as the right code is entered, before the result panel
		// appears.
		Assert.Equal(2, Saved("CurrentStage"));
		Until(() => Elevator.Result.Status == PanelStatus.Showed, 2);
		Assert.True(Played("se_completed"));
		Click("MoreGameButton");
		Assert.Equal("https://play.google.com/store/apps/developer?id=ExampleDeveloper", Host.OpenedUrls.Last());
		// The ride to the next floor waits for the result panel, so the limit is generous;
		// afterwards the panel is gone and all four digits are back at 0.
		Until(() => Stage.CurrentFloor.StageIndex == 2 && Game.Status == GameStatus.Playing, 15);
		Assert.Equal("B " + (MasterDatas.Stages.Count - 2) + " F", Stage.FloorLabel.text);
		Assert.Equal(2000f, Elevator.transform.localPosition.y, 1);
		Assert.False(Elevator.Result.gameObject.activeSelf);
		Assert.Equal("0000", string.Concat(Digits.Select(d => d.GetNumber())));
	}

	[Fact]
	public void Job04_HintCostsFiveCoinsOrOffersTheShop()
	{
		Title(1);
		Ride("StartButton");
		// A hint costs 5 coins: 7 coins leave 2, and the digit shows its answer from Answer(1).
		PlayerDatas.Instance.Coin = 7;
		Click("HintButton");
		Click("Hint2");
		Assert.Equal(2, PlayerDatas.Instance.Coin);
		Assert.Equal(2, Saved("Coin"));
		Assert.Equal(Answer(1)[2] - '0', Digits[2].GetNumber());
		Assert.True(Digits[2].IsHinted && Played("se_hint"));
		// A revealed digit's hint button is hidden, so it can't be bought twice.
		Assert.Null(Host.FindActive("Hint0"));
		Click("HintButton");
		// With 2 coins, fewer than the 5 a hint costs, the click offers the shop with a Yes/No
		// box; nothing is charged and no OK button is shown.
		Click("Hint0");
		Assert.Equal(2, PlayerDatas.Instance.Coin);
		Assert.Equal(Localize.Format(Strings.LK_BUY_STAR), Elevator.MessageBox.Message.text);
		Assert.Null(Host.FindActive("OKButton"));
		Click("YesButton");
		// Yes hides both the box and the controller while the shop opens.
		Until(() => Elevator.Shop.Status == PanelStatus.Showed && !Elevator.MessageBox.gameObject.activeSelf && !Elevator.Controller.gameObject.activeSelf, 1);
	}

	[Fact]
	public void Job05_FloorEventTypesItsPagesTurnsOnTapAndIsSeenOnce()
	{
		// Stage 2's code is today's date as MMdd (see GetPassword in RuleTests), and clearing it
		// rides to stage 3, whose floor has its own event.
		Title(2);
		Ride("ContinueButton");
		Enter(DateTime.Now.ToString("MMdd"));
		var key = MasterDatas.Stages[3].Event;
		Until(() => Elevator.Event.gameObject.activeSelf, 15);
		Assert.Equal(3, Stage.CurrentFloor.StageIndex);
		Assert.Equal(Pages(key), Read(Elevator.Event, "EventTap"));
		Assert.Equal(1, PlayerPrefs.GetInt(key));
		Assert.True(Played("se_monitor_off"));
		// Play only resumes, with the controller shown, after the event has been read to its end.
		Until(() => Elevator.Controller.Status == PanelStatus.Showed, 2);
		Assert.Equal(GameStatus.Playing, Game.Status);
		// An event already marked as seen is refused: ShowMessage returns false.
		Assert.False(Elevator.Event.ShowMessage((Strings)Enum.Parse(typeof(Strings), key)));
	}

	[Fact]
	public void Job06_LastFloorPlaysTheEndingThenTwitterSharesAndReturnsToTitle()
	{
		Title(LastStage);
		Ride("ContinueButton");
		var ending = Singleton<GUIGroup>.Instance.Ending;
		// A tap during the intro neither shows an earlier ending's messages nor skips a step.
		ending.messages = Pages("LK_ENDING_2");
		Enter(Answer(LastStage));
		Until(() => Host.FindActive("EndingTap") != null, 10);
		Click("EndingTap");
		Until(() => ending.Writer.GetComponent<tk2dTextMesh>().text != "", 20);
		var shown = new System.Collections.Generic.List<string>();
		// Each pass waits for the writer to finish a page, records it, then taps; the shown pages
		// must be the first ending's and then the second's, in order.
		while (ending.CurrentStep < 2)
		{
			Until(() => !ending.IsWriting, 10);
			shown.Add(ending.Writer.GetComponent<tk2dTextMesh>().text);
			Click("EndingTap");
		}
		Assert.Equal(Pages("LK_ENDING_1").Concat(Pages("LK_ENDING_2")), shown);
		Assert.True(ending.Background2.activeSelf);
		Until(() => ending.Review.activeSelf, 4);
		// Sharing through the Twitter button posts the clear to the server (count + 1), sets
		// GameCleared to 1 and rides the elevator back to height 0 on the title.
		var count = Server.ClearedCount;
		Click("EndingTwitterButton");
		Assert.Equal(Tweet(Localize.Format(Strings.LK_SHARE_ENDING, Localize.Format(Strings.LK_GOOGLEPLAY))), Host.OpenedUrls.Last());
		Until(() => Elevator.Startup.Status == PanelStatus.Showed && !ending.gameObject.activeSelf, 2);
		Assert.Equal(count + 1, Server.ClearedCount);
		Assert.Equal(1, PlayerPrefs.GetInt("GameCleared"));
		Assert.Equal(0f, Elevator.transform.localPosition.y);
	}

	[Fact]
	public void Job07_TitleButtonRidesBackDown()
	{
		Title(1);
		Ride("StartButton");
		// Digit 3 is moved off 0 first, so the reset after returning to the title can be seen.
		Click("Up3");
		Click("TitleButton");
		Until(() => Elevator.Startup.Status == PanelStatus.Showed, 12);
		Host.Step();
		Assert.Equal(0f, Elevator.transform.localPosition.y, 1);
		// On the title the floor label is empty, the floor is back at height 0 and only one set of
		// walls remains.
		Assert.Equal("", Stage.FloorLabel.text);
		Assert.False(Elevator.Controller.gameObject.activeSelf);
		Assert.Equal(0, Digits[3].GetNumber());
		Assert.Equal(0f, Stage.CurrentFloor.transform.localPosition.y);
		Assert.Single(Stage.WallParent.Cast<Transform>());
	}

	[Fact]
	public void Job08_RestartAsksThenResetsProgressKeepingCoinsAndClearedFlag()
	{
		// GameCleared is set first, so the test can show that a restart leaves it alone.
		PlayerPrefs.SetInt("GameCleared", 1);
		Title(2);
		PlayerDatas.Instance.Coin = 7;
		Click("ReStartButton");
		Assert.Equal(Localize.Format(Strings.LK_START_NEW_GAME), Elevator.MessageBox.Message.text);
		// Answering No changes nothing: the stage stays at 2.
		Click("NoButton");
		Host.Run(1);
		Assert.Equal(2, StageController.Instance.CurrentStage);
		Click("ReStartButton");
		Click("YesButton");
		// Yes restarts at stage 1 on floor 0, and the intro event runs again; the 7 coins and the
		// cleared flag survive.
		Until(() => Elevator.Event.IsWork, 5);
		Assert.Equal(7, PlayerDatas.Instance.Coin);
		Assert.Equal(1, PlayerPrefs.GetInt("GameCleared"));
		Assert.Equal(1, StageController.Instance.CurrentStage);
		Assert.Equal(0, Stage.CurrentFloor.StageIndex);
	}

	[Fact]
	public void Job09_SettingsToggleMusicAndSound()
	{
		Title(1);
		Ride("StartButton");
		Click("SettingButton");
		Until(() => Elevator.Setting.Status == PanelStatus.Showed, 1);
		var bgm = GameManager.Sound.BGMPlayer;
		// Music off stops the BGM player; switched on again, it restarts bgm_001 after one step.
		Click("MusicButton");
		Assert.Equal("OFF", Elevator.Setting.MusicText.text);
		Assert.False(bgm.isPlaying);
		Host.SoundsPlayed.Clear();
		Click("MusicButton");
		Host.Step();
		Assert.Equal("ON", Elevator.Setting.MusicText.text);
		Assert.True(bgm.isPlaying && bgm.clip.name == "bgm_001");
		// With sound off, a wrong digit later plays no se_miss.
		Click("SoundButton");
		Assert.Equal("OFF", Elevator.Setting.SoundText.text);
		Click("SettingCloseButton");
		Until(() => Elevator.Controller.Status == PanelStatus.Showed && !Elevator.Setting.gameObject.activeSelf, 1);
		Host.SoundsPlayed.Clear();
		Click("Down1");
		Assert.False(Played("se_miss"));
	}

	[Fact]
	public void Job10_ShopAsksPricesBuysAndAPurchaseAddsCoins()
	{
		Title(1);
		Ride("StartButton");
		Host.PluginCalls.Clear();
		Click("ShopButton");
		Until(() => Elevator.Shop.Status == PanelStatus.Showed, 1);
		// Opening the shop asks the plugin for the price of every PurchaseItems name.
		foreach (var item in Enum.GetNames(typeof(PurchaseItems)))
			Assert.True(Called("requestPurchaseProductPrice(" + item + ")"), item);
		Click("Buy_coin35");
		Assert.True(Called("requestPurchase(coin35)"));
		// A purchase request alone adds nothing; coins only arrive when OnPurchaseCompleted is
		// sent.
		Host.Run(1);
		Assert.Equal(0, PlayerDatas.Instance.Coin);
		var posts = Server.Purchases.Count;
		Singleton<PurchaseReceiver>.Instance.gameObject.SendMessage("OnPurchaseCompleted", "coin35");
		Assert.Equal(35, PlayerDatas.Instance.Coin);
		Assert.Equal(35, Saved("Coin"));
		Assert.True(Played("se_coin"));
		// The completed purchase is then posted to the server with the item name first.
		Until(() => Server.Purchases.Count > posts, 2);
		Assert.Equal("coin35", Server.Purchases.Last()[0]);
		Click("ShopCloseButton");
		Until(() => Elevator.Controller.Status == PanelStatus.Showed, 1);
	}

	[Fact]
	public void Job11_FinishedVideoPaysAndTheHealerBringsTheButtonBack()
	{
		// Hour 9 lies outside the bonus hours (see RuleTests), so a finished video pays the normal
		// 3 coins.
		AtHour(9);
		PlayerPrefs.SetInt("MovieCount", 1);
		Title(1);
		// Without a Finished result the first click pays nothing.
		Click("VideoButton");
		Assert.Equal(0, PlayerDatas.Instance.Coin);
		Advertisement.NextResult = ShowResult.Finished;
		Click("VideoButton");
		Assert.Equal(3, PlayerDatas.Instance.Coin);
		// A paid video uses up MovieCount, which drops to 0 and hides the button from the next
		// step on.
		Assert.Equal(0, PlayerPrefs.GetInt("MovieCount", -1));
		Host.Step();
		Assert.Null(Host.FindActive("VideoButton"));
		// The healer brings MovieCount back to 1 within its Interval, and the button reappears.
		Until(() => Host.FindActive("VideoButton") != null, Game.MovieIntervalHealer.Interval + 1);
		Assert.Equal(1, PlayerPrefs.GetInt("MovieCount"));
	}

	[Fact]
	public void Job12_ShareCapturesTheShareWallAndPosts()
	{
		Title(1);
		Ride("StartButton");
		Click("ShareButton");
		var share = Elevator.Share;
		// The captured share wall image is 256 pixels wide.
		Assert.Equal(256, share.ShareImage.renderer.material.GetTexture("_MainTex").width);
		var text = Localize.Format(Strings.LK_SHARE, Localize.Format(Strings.LK_GOOGLEPLAY));
		Click("FacebookButton");
		Assert.True(Called("FacebookNative.postToWall(") && Called(text));
		Click("TwitterButton");
		Assert.Equal(Tweet(text), Host.OpenedUrls.Last());
		Click("LineButton");
		// The Line button first asks whether the package is installed; as long as it isn't, no
		// line: URL is opened.
		Assert.True(Called("checkInstallPackage(jp.naver.line.android)"));
		Assert.DoesNotContain(Host.OpenedUrls, u => u.StartsWith("line:"));
		// INSTALLED_PACKAGES makes the check succeed, and the message text is then sent
		// URL-escaped.
		Environment.SetEnvironmentVariable("INSTALLED_PACKAGES", "jp.naver.line.android");
		Click("LineButton");
		Assert.Equal("line://msg/text/" + Uri.EscapeDataString(text), Host.OpenedUrls.Last());
		Click("ShareCloseButton");
		Until(() => Elevator.Controller.Status == PanelStatus.Showed, 1);
	}

	[Fact]
	public void Job13_ClearedCountPanelShowsServerCountAndPosts()
	{
		PlayerPrefs.SetInt("GameCleared", 1);
		Title(1);
		var panel = Elevator.Startup.Cleared;
		Until(() => panel.ClearedCount.text != "0000000", 2);
		Assert.True(panel.Texts[0].activeSelf);
		var n = DateTime.Now;
		var offset = int.Parse(panel.ClearedCount.text) - Server.ClearedCount;
		Assert.Equal(7, panel.ClearedCount.text.Length);
		Assert.Contains(offset / 3, new[] { 0, 1 }.Select(m => n.Year - 2000 + n.Month + n.Day + n.Hour + n.Minute - m));
		Click("ReviewButton");
		Assert.True(Called("goReview(, , "));
		Click("ClearedShareButton");
		Assert.Equal(Tweet(Localize.Format(Strings.LK_SHARE_ENDING, Localize.Format(Strings.LK_GOOGLEPLAY))), Host.OpenedUrls.Last());
		var count = Server.ClearedCount;
		Click("PostButton");
		Until(() => panel.ClearedCount.text == (offset + count + 1).ToString().PadLeft(7, '0'), 2);
	}

	[Fact]
	public void Job14_HelpClosesBackToTheTitle()
	{
		Title(1);
		Click("HelpButton");
		Until(() => Elevator.Help.Status == PanelStatus.Showed && !Elevator.Startup.gameObject.activeSelf, 1);
		Click("HelpCloseButton");
		Until(() => !Elevator.Help.gameObject.activeSelf && Elevator.Startup.Status == PanelStatus.Showed, 1);
		Assert.NotNull(Host.FindActive("StartButton"));
	}

	[Fact]
	public void Job15_DraggingLooksAround()
	{
		Title(1);
		var cam = Elevator._camera.transform;
		var centre = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
		Host.SetMouse(centre, true);
		Host.Step();
		Host.SetMouse(centre + new Vector3(6, 0, 0), true);
		Host.Step();
		Assert.Equal(Quaternion.identity.eulerAngles, cam.localRotation.eulerAngles);
		Host.SetMouse(centre + new Vector3(100, -40, 0), true);
		Host.Step();
		Host.SetMouse(centre + new Vector3(100, -40, 0), false);
		Host.Step();
		Assert.Equal(2f, cam.localRotation.eulerAngles.x, 1);
		Assert.Equal(350f, cam.localRotation.eulerAngles.y, 1);
	}

	[Fact]
	public void Job16_ProgressAndCoinsSurviveARestart()
	{
		// PLAYERPREFS points the saved preferences at a fresh temporary file, so Host.Reset works
		// like a restart that reads the file back.
		var file = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
		Environment.SetEnvironmentVariable("PLAYERPREFS", file);
		try
		{
			Host.Reset();
			Title(1);
			// Sends a 10-coin purchase and clears stage 1, so both the coins and stage 2 must be
			// on disk.
			Singleton<PurchaseReceiver>.Instance.gameObject.SendMessage("OnPurchaseCompleted", "coin10");
			Ride("StartButton");
			Enter(Answer(1));
			Host.Reset();
			SceneBuilder.Build();
			Until(() => Elevator.Startup.Status == PanelStatus.Showed, 5);
			Assert.False(Elevator.Event.gameObject.activeSelf);
			Assert.Equal(10, PlayerDatas.Instance.Coin);
			// With progress saved, the title shows Continue and no Start button, and no intro
			// event runs.
			Assert.Null(Host.FindActive("StartButton"));
			Ride("ContinueButton");
			Assert.Equal(2, Stage.CurrentFloor.StageIndex);
			Assert.Equal("B " + (MasterDatas.Stages.Count - 2) + " F", Stage.FloorLabel.text);
		}
		finally
		{
			// Cleared in finally, so a failed assert leaves no prefs file or variable for later
			// tests.
			Environment.SetEnvironmentVariable("PLAYERPREFS", null);
			File.Delete(file);
		}
	}

	[Fact]
	public void Job17_MusicByStageEffectsOnTheRideAndAFloorsLoopSound()
	{
		// Stage 3's event is already marked as seen, so the ride does not stop for it.
		PlayerPrefs.SetInt(Data(3).Event, 1);
		Title(3);
		var sound = GameManager.Sound;
		Assert.True(sound.BGMPlayer.isPlaying && sound.BGMPlayer.clip.name == "bgm_001");
		Host.SoundsPlayed.Clear();
		Ride("ContinueButton");
		var order = new[] { "se_dooropen", "se_elevator_start", "se_elevator_end", "se_ui" };
		// Distinct keeps the first play of each sound, so this checks the order: door, start, end,
		// UI.
		Assert.Equal(order, Host.SoundsPlayed.Where(order.Contains).Distinct());
		Assert.Equal(MasterDatas.Stages[3].Sound, sound.LoopSEPlayer.clip.name);
		Assert.True(sound.LoopSEPlayer.loop && sound.LoopSEPlayer.isPlaying);
		// Tests the edges of the music rule: 0 and 10 play bgm_001, 11 plays bgm_002, 21 plays
		// bgm_003.
		foreach (var stage in new[] { 11, 21, 10, 0 })
		{
			StageController.Instance.CurrentStage = stage;
			Stage.PlayBGM();
			Assert.True(sound.BGMPlayer.isPlaying);
			Assert.Equal(stage > 20 ? "bgm_003" : stage > 10 ? "bgm_002" : "bgm_001", sound.BGMPlayer.clip.name);
		}
		// Passing false for the loop flag makes the BGM play once.
		sound.PlayBGM(Musics.bgm_event, false, 0);
		Assert.False(sound.BGMPlayer.loop);
	}

	[Fact]
	public void Job18_LiveBroadcastButtonsOnlyInJapanese()
	{
		Title(1);
		// Without a Japanese system language neither broadcast button exists.
		Assert.Null(Host.FindActive("NicoStartButton"));
		Assert.Null(Host.FindActive("NicoStopButton"));
		Environment.SetEnvironmentVariable("UNITY_LANGUAGE", "Japanese");
		Host.Reset();
		Title(1);
		Assert.Null(Host.FindActive("NicoStopButton"));
		// After Start only Stop is shown, and Stop brings Start back; the title and the
		// comma-split tags come from localized strings.
		Click("NicoStartButton");
		var nico = NicoNico.SharedInstance;
		Assert.Equal(Localize.Format(Strings.LK_NICO_TITLE), nico.Title);
		Assert.Equal(Localize.Format(Strings.LK_NICO_TAGS).Split(','), nico.Tags);
		Assert.Equal(120f, nico.Camera.PreviewWidth);
		Assert.Null(Host.FindActive("NicoStartButton"));
		Click("NicoStopButton");
		Assert.Null(Host.FindActive("NicoStopButton"));
		Assert.NotNull(Host.FindActive("NicoStartButton"));
		var ui = Host.FindActive("NicoNicoUI").GetComponent<NicoNicoUI>();
		// Destroying the UI must also remove its handler from the private StoppedPublishing
		// delegate, which is read here through reflection.
		UnityEngine.Object.Destroy(ui.gameObject);
		Host.Step();
		var stopped = (Delegate)typeof(NicoNico).GetField("StoppedPublishing", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(nico);
		Assert.DoesNotContain(ui, stopped == null ? new object[0] : stopped.GetInvocationList().Select(d => d.Target));
	}
}
