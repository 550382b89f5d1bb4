// The rules the jobs rest on, related cases grouped.
using System;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
	[Fact]
	public void PanelShowAndHideCompleteThroughTheLongestTween()
	{
		// Builds the normal scene first, then adds three panels of its own: one animated, one with
		// no animation, and one whose longer timings belong to tweens that are switched off.
		SceneBuilder.Build();
		Panel panel = null, plain = null, odd = null;
		Scene(() =>
		{
			panel = Add<Panel>("Animated");
			panel.Background = Add<tk2dSprite>("Back", panel.transform);
			panel.Foreground = Add<tk2dSprite>("Fore", panel.transform);
			panel.ShowAnimation = new PanelAnimation { Foreground = new PanelAnimationParameters {
				EnableColor = true, ColorFrom = new Color(1, 1, 1, 0), ColorTime = 0.3f,
				EnableMove = true, MoveFrom = new Vector3(0, -100, 0), MoveTime = 0.4f, MoveDelay = 0.2f } };
			panel.HideAnimation = new PanelAnimation { Background = new PanelAnimationParameters {
				EnableColor = true, ColorTo = new Color(1, 1, 1, 0), ColorTime = 0.5f } };
			plain = Add<Panel>("Plain");
			// Longer tweens that are disabled or never played must not take the completion.
			odd = Add<Panel>("Odd");
			odd.Background = Add<tk2dSprite>("OddBack", odd.transform);
			odd.Foreground = Add<tk2dSprite>("OddFore", odd.transform);
			odd.ShowAnimation = new PanelAnimation {
				Background = new PanelAnimationParameters { EnableMove = true, MoveFrom = new Vector3(0, -50, 0), MoveTo = new Vector3(0, 20, 0), MoveTime = 0.2f },
				Foreground = new PanelAnimationParameters { EnableColor = true, ColorTime = 0.2f, ScaleTime = 1 } };
			odd.HideAnimation = new PanelAnimation {
				Background = new PanelAnimationParameters { EnableColor = true, ColorTime = 0.2f, RotationTime = 1 },
				Foreground = new PanelAnimationParameters { ScaleTime = 2 } };
		});
		// The show animation's foreground is colour 0.3 s plus a move of 0.4 s after a 0.2 s
		// delay, so the longest tween ends at 0.6 s: at 0.4 s the colour is done but the panel
		// still reads Showing, and by 0.75 s it reads Showed.
		panel.Show();
		Assert.Equal(PanelStatus.Showing, panel.Status);
		Assert.Equal(0f, panel.Foreground.color.a);
		Host.Run(0.4f);
		Assert.Equal(1f, panel.Foreground.color.a);
		Assert.Equal(PanelStatus.Showing, panel.Status);
		Host.Run(0.35f);
		Assert.Equal(PanelStatus.Showed, panel.Status);
		Assert.Equal(Vector3.zero, panel.Foreground.transform.localPosition);
		panel.Hide();
		Assert.Equal(PanelStatus.Hideing, panel.Status);
		// Hiding takes the 0.5 s background colour tween: still active at 0.3 s, inactive and
		// Hided by 0.6 s.
		Host.Run(0.3f);
		Assert.True(panel.gameObject.activeSelf);
		Host.Run(0.3f);
		Assert.False(panel.gameObject.activeSelf);
		Assert.Equal(PanelStatus.Hided, panel.Status);
		Assert.Equal(0f, panel.Background.color.a);
		// Hiding a panel that is already hidden leaves it Hided.
		panel.Hide();
		Assert.Equal(PanelStatus.Hided, panel.Status);
		// A panel with no animation switches at once, without any stepping.
		plain.Show();
		Assert.Equal(PanelStatus.Showed, plain.Status);
		plain.Hide();
		Assert.False(plain.gameObject.activeSelf);
		odd.Show();
		// The odd panel's 1 s scale and rotation times and its 2 s scale time belong to tweens
		// that are off, so both its show and its hide are finished within 0.3 s.
		Host.Run(0.3f);
		Assert.Equal(PanelStatus.Showed, odd.Status);
		Assert.Equal(new Vector3(0, 20, 0), odd.Background.transform.localPosition);
		odd.Hide();
		Host.Run(0.3f);
		Assert.Equal(PanelStatus.Hided, odd.Status);
		Assert.False(odd.gameObject.activeSelf);
	}

	[Fact]
	public void FadeRunsTheFirstCallbackUnderBlackAndTheSecondWhenClear()
	{
		Title(1);
		var gui = Singleton<GUIGroup>.Instance;
		float dark = -1;
		var cleared = false;
		// The first callback records the fade sprite's alpha when it runs, and -1 means it hasn't
		// run yet.
		gui.Fade(() => dark = gui.FadeSprite.color.a, () => cleared = true);
		Assert.True(gui.IsFadeing);
		// Halfway through FadeTime the first callback runs with the screen fully black (alpha 1);
		// the second runs only at the end, after which the sprite is hidden.
		Host.Run(gui.FadeTime / 2 - 0.1f);
		Assert.Equal(-1f, dark);
		Host.Run(0.2f);
		Assert.Equal(1f, dark);
		Assert.False(cleared);
		Host.Run(gui.FadeTime / 2 + 0.1f);
		Assert.True(cleared);
		Assert.False(gui.IsFadeing || gui.FadeSprite.gameObject.activeSelf);
	}

	/// <summary>
	/// Sets all four digits from the characters of code, can mark digit 3 as still changing, clears
	/// the sound record and then runs the code check once.
	/// </summary>
	static void Code(string code, bool changing = false)
	{
		for (int i = 0; i < 4; i++)
		{
			Digits[i].SetNumber(code[i] - '0');
			Digits[i].changing = changing && i == 3;
		}
		Host.SoundsPlayed.Clear();
		Elevator.Controller.CheckPassword();
	}

	[Fact]
	public void CodeCheckRightWrongDateFloorAndChangingDigit()
	{
		Title(1);
		Stage.CurrentFloor.StageIndex = 1;
		// While a digit is still changing, even the right code is not checked: no miss, and the
		// game stays Playing.
		Code(Answer(1), true);
		Assert.False(Played("se_miss"));
		Assert.Equal(GameStatus.Playing, Game.Status);
		Code("0000");
		Assert.True(Played("se_miss"));
		Assert.Equal(1, StageController.Instance.CurrentStage);
		Stage.CurrentFloor.StageIndex = 2;
		// From floor 2 on, the password is today's date as MMdd, so stage 1's answer now misses.
		Assert.Equal(DateTime.Now.ToString("MMdd"), Elevator.Controller.GetPassword());
		Code(Answer(1));
		Assert.True(Played("se_miss"));
		Code(DateTime.Now.ToString("MMdd"));
		Assert.False(Played("se_miss"));
		// A right code moves the game to Initialize and saves the next stage.
		Assert.Equal(GameStatus.Initialize, Game.Status);
		Assert.Equal(2, Saved("CurrentStage"));
	}

	[Fact]
	public void HintChargesOnlyAnUnrevealedDigitAndWithoutCoinsOnlyAsks()
	{
		Title(1);
		Stage.CurrentFloor.StageIndex = 1;
		Elevator.Controller.Show();
		Host.Step();
		var hint = Digits[1].Hint.GetComponent<Button>();
		PlayerDatas.Instance.Coin = 12;
		// The first hint click on digit 1 reveals its answer; the second click on the same digit
		// leaves the coins at 7, so only the 5 from the first click were charged, and no hint
		// sound plays.
		Elevator.Controller.Number(hint);
		Assert.Equal(Answer(1)[1] - '0', Digits[1].GetNumber());
		Host.SoundsPlayed.Clear();
		Elevator.Controller.Number(hint);
		Assert.Equal(7, PlayerDatas.Instance.Coin);
		Assert.Equal(7, Saved("Coin"));
		Assert.Equal(Answer(1)[1] - '0', Digits[1].GetNumber());
		Assert.False(Played("se_hint"));
		// With 2 coins the hint on digit 0 changes nothing and only asks; No closes the box
		// without opening the shop.
		PlayerDatas.Instance.Coin = 2;
		Elevator.Controller.Number(Digits[0].Hint.GetComponent<Button>());
		Assert.Equal(2, PlayerDatas.Instance.Coin);
		Assert.Equal(0, Digits[0].GetNumber());
		Click("NoButton");
		Until(() => !Elevator.MessageBox.gameObject.activeSelf, 1);
		Assert.False(Elevator.Shop.gameObject.activeSelf);
	}

	[Fact]
	public void EventIsMarkedSeenOnlyAfterItsLastPageAndNeverShownAgain()
	{
		Title(1);
		var ev = Elevator.Event;
		var key = (Strings)Enum.Parse(typeof(Strings), Data(3).Event);
		// Stage 0's event was already seen during the intro, so it is refused and the panel stays
		// hidden.
		Assert.False(ev.ShowMessage((Strings)Enum.Parse(typeof(Strings), Data(0).Event)));
		Assert.False(ev.gameObject.activeSelf);
		Assert.True(ev.Check(key));
		Assert.True(ev.ShowMessage(key));
		Until(() => ev.IsWork && !ev.IsWriting, 10);
		// A single tap doesn't mark the event; only reading its last page through Read stores 1
		// under its key.
		Click("EventTap");
		Assert.Equal(0, PlayerPrefs.GetInt(key.ToString()));
		Read(ev, "EventTap");
		Assert.Equal(1, PlayerPrefs.GetInt(key.ToString()));
		Assert.False(ev.Check(key));
		Until(() => !ev.gameObject.activeSelf, 2);
		Assert.False(ev.ShowMessage(key));
		Assert.False(ev.gameObject.activeSelf);
		// Reading an event does not change the current stage.
		Assert.Equal(1, StageController.Instance.CurrentStage);
	}

	[Fact]
	public void PersistenceDefaultsWhenNothingSavedAndResetKeepsCoinsAndClearedFlag()
	{
		SceneBuilder.Build();
		Host.Step();
		// With nothing saved, the stage and coins start at 0 and CharacterIndex at -1.
		Assert.Equal(0, StageController.Instance.CurrentStage);
		Assert.Equal(0, PlayerDatas.Instance.Coin);
		Assert.Equal(-1, PlayerDatas.Instance.CharacterIndex);
		PlayerDatas.Instance.Coin = 11;
		PlayerDatas.Instance.Save(true);
		PlayerPrefs.SetInt("GameCleared", 1);
		PlayerPrefs.SetInt("MovieCount", 1);
		StageController.Instance.CurrentStage = 4;
		StageController.Instance.Save(true);
		PlayerDatas.Instance.Load();
		Assert.Equal(11, PlayerDatas.Instance.Coin);
		// ResetGame keeps the coins (also on disk) and the GameCleared flag, sets MovieCount to 0
		// and the stage to 0, and Saved then reads -1 for CurrentStage.
		Elevator.Startup.ResetGame();
		Assert.Equal(11, PlayerDatas.Instance.Coin);
		Assert.Equal(11, Saved("Coin"));
		Assert.Equal(1, PlayerPrefs.GetInt("GameCleared"));
		Assert.Equal(0, PlayerPrefs.GetInt("MovieCount"));
		Assert.Equal(0, StageController.Instance.CurrentStage);
		Assert.Equal(-1, Saved("CurrentStage"));
	}

	[Fact]
	public void ItemCreditsMoveIntoCountsAndBack()
	{
		SceneBuilder.Build();
		ItemManager items = null;
		Scene(() =>
		{
			items = Add<ItemManager>("Items");
			items.Items = new[] { new ItemInfo { Name = "Bomb", Count = 2 } };
		});
		var bomb = items.Items[0];
		// Starts with 2 bombs in stock and 3 in both credits.
		bomb.SetCredit(3);
		bomb.SetStageCredit(3);
		// Removing one bomb takes it from the credit (3 to 2); the count only goes from 2 to 4
		// afterwards, so the stage credit also dropped to 2.
		items.RemoveItem("Bomb", true);
		Assert.Equal(2, bomb.GetCredit());
		Assert.Equal(2, bomb.Count);
		// ActuarialCredit adds the stage credit to the count and zeroes it, without touching the
		// credit.
		items.ActuarialCredit();
		Assert.Equal(4, bomb.Count);
		Assert.Equal(0, bomb.GetStageCredit());
		Assert.Equal(2, bomb.GetCredit());
		bomb.SetStageCredit(5);
		// ResumeCredit puts the stage credit (5) back into the credit; CancelCredit then zeroes
		// both and leaves the count at 4.
		items.ResumeCredit();
		Assert.Equal(5, bomb.GetCredit());
		items.CancelCredit();
		Assert.Equal(0, bomb.GetCredit() + bomb.GetStageCredit());
		Assert.Equal(4, bomb.Count);
	}

	[Fact]
	public void LocalizeUnknownKeyAndTryFormat()
	{
		SceneBuilder.Build();
		// An unknown key comes back unchanged from Format, and as null from TryFormat.
		Assert.Equal("LK_NOPE", Localize.Format("LK_NOPE"));
		Assert.Null(Localize.TryFormat("LK_NOPE"));
		// The argument fills the key's {0} slot, so no placeholder is left in the result.
		var user = Localize.TryFormat("LK_NICO_USER", "Ann");
		Assert.StartsWith("Ann", user);
		Assert.DoesNotContain("{0}", user);
		var delivery = new DeliveryService();
		Assert.Equal(Localize.TryFormat("MailSubject"), delivery.CreateMailSubject());
		Assert.Contains("u1", delivery.CreateMailBody("u1"));
		// Once the subject and body keys don't resolve, the subject falls back to "Contact" and
		// the body to the user id alone.
		delivery.MailSubject = delivery.MailBody = "Nope";
		Assert.Equal("Contact", delivery.CreateMailSubject());
		Assert.Equal("u1", delivery.CreateMailBody("u1"));
	}

	[Fact]
	public void MessageDialogButtonsAnswerTheCallbackAndClose()
	{
		Title(1);
		var box = Elevator.MessageBox;
		var answers = new System.Collections.Generic.List<DialogButtons>();
		box.ShowShared("Sure?", DialogButtons.YesNo).Callback = answers.Add;
		Assert.True(box.Yes.activeSelf && box.No.activeSelf && !box.OK.activeSelf);
		// A click on any button other than Yes, No or OK leaves the box open.
		box.OnButtonClick(box.Background.gameObject.AddComponent<Button>());
		Assert.True(box.gameObject.activeSelf);
		Click("NoButton");
		Until(() => !box.gameObject.activeSelf, 1);
		// Showing the box again without setting Callback means the Yes here is not recorded, so
		// only No and OK reach answers.
		box.ShowShared("Sure?", DialogButtons.YesNo);
		Click("YesButton");
		Until(() => !box.gameObject.activeSelf, 1);
		box.ShowShared("Done", DialogButtons.OK).Callback = answers.Add;
		Assert.Equal("Done", box.Message.text);
		Assert.True(box.OK.activeSelf && !box.Yes.activeSelf && !box.No.activeSelf);
		Click("OKButton");
		Assert.Equal(new[] { DialogButtons.No, DialogButtons.OK }, answers);
		Until(() => !box.gameObject.activeSelf, 1);
		// Showing Yes/No again after an OK box brings the Yes and No buttons back and hides OK.
		box.ShowShared("Sure?", DialogButtons.YesNo);
		Assert.True(box.Yes.activeSelf && box.No.activeSelf && !box.OK.activeSelf);
	}

	[Fact]
	public void PurchasesAddTheCoinsOfTheirItem()
	{
		Title(1);
		var shop = Singleton<PurchaseManager>.Instance;
		// Records the coins each PurchaseItems value adds, in enum order.
		var coins = Enum.GetValues(typeof(PurchaseItems)).Cast<PurchaseItems>().Select(item =>
		{
			var before = PlayerDatas.Instance.Coin;
			shop.OnPurchaseCompleted(item);
			return PlayerDatas.Instance.Coin - before;
		});
		Assert.Equal(new[] { 3, 10, 35, 50, 65, 165 }, coins);
		// The six items add 3+10+35+50+65+165 = 328 coins; the review and AddCoin(6) reach 344, so
		// the review pays 10, and each of the eight grants plays se_coin.
		shop.OnReviewCompleted();
		shop.AddCoin(6);
		Assert.Equal(344, PlayerDatas.Instance.Coin);
		Assert.Equal(344, Saved("Coin"));
		Assert.Equal(8, Host.SoundsPlayed.Count(s => s == "se_coin"));
	}

	[Fact]
	public void VideoBonusHoursAreNoonOneSixSevenAndElevenPm()
	{
		PlayerPrefs.SetInt("MovieCount", 1);
		Title(1);
		var startup = Elevator.Startup;
		// Sets every hour from 0 to 23 and keeps those that IsBonusTime accepts.
		var bonus = Enumerable.Range(0, 24).Where(h => { AtHour(h); return startup.IsBonusTime(); }).ToArray();
		Assert.Equal(new[] { 12, 13, 18, 19, 23 }, bonus);
		AtHour(12);
		// In a bonus hour the x2 badge replaces x1 after a step, and a finished video pays 6
		// instead of 3.
		Host.Step();
		Assert.True(startup.UntiyAdsX2.activeSelf && !startup.UntiyAdsX1.activeSelf);
		UnityEngine.Advertisements.Advertisement.NextResult = UnityEngine.Advertisements.ShowResult.Finished;
		startup.UnityAds();
		Assert.Equal(6, PlayerDatas.Instance.Coin);
	}

	[Fact]
	public void SoundManagerSkipsAWrongSoundsKey()
	{
		SoundManager sound = null;
		Scene(() =>
		{
			sound = Add<SoundManager>("Sound");
			sound.BGMPlayer = sound.gameObject.AddComponent<AudioSource>();
			sound.SEPlayer = Add<AudioSource>("SE", sound.transform);
			sound.LoopSEPlayer = Add<AudioSource>("Loop", sound.transform);
			// The clips are made in code, and se_nope is not a Sounds value.
			sound.SoundList = new[] { "se_nope", "se_ui" }.Select(k => new SoundPackage { Key = k, Sound = AudioClip.Create(k, 441, 1, 44100, false) }).ToArray();
		});
		Host.Step();
		// The unknown key is logged as an error and left out of the lookup, and playing it later
		// does nothing.
		Assert.Contains("Error: se_nope", Host.Logs);
		Assert.Equal(new[] { Sounds.se_ui }, sound.mSoundList.Keys);
		sound.PlaySE("se_nope");
		sound.PlaySE("se_ui");
		Assert.Equal(new[] { "se_ui" }, Host.SoundsPlayed);
	}

	/// <summary>
	/// Calls a static non-public method of CommonMethod through reflection, picking the first one
	/// whose name and argument count match.
	/// </summary>
	static object Common(string method, params object[] args)
	{
		var type = typeof(Native).Assembly.GetType("CommonMethod");
		return type.GetMethods(BindingFlags.Static | BindingFlags.NonPublic)
			.First(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(null, args);
	}

	[Fact]
	public void FormatTimeAndUrlParameters()
	{
		// 3725.5 s is 1 h 2 min 5 s, and the fraction is dropped; 90009 s is 25 h 0 min 9 s, shown
		// as 01, so the hours wrap at 24; the two flags drop hours, then minutes.
		Assert.Equal("01:02:05", Common("FormatTime", 3725.5f, true, true));
		Assert.Equal("01:00:09", Common("FormatTime", 90009f, true, true));
		Assert.Equal("10:05", Common("FormatTime", 605f, false, true));
		Assert.Equal("07", Common("FormatTime", 67f, false, false));
		const string url = "#?address=a@b.example&cc=&bcc=c";
		// A missing key gives "", an empty value ("cc=") still counts as a key, and with no key
		// given all pairs come back in their order in the URL.
		Assert.Equal("c", Common("GetURLParameter", url, "bcc"));
		Assert.Equal("", Common("GetURLParameter", url, "to"));
		var all = (System.Collections.Generic.Dictionary<string, string>)Common("GetURLParameter", url);
		Assert.Equal(new[] { "address", "cc", "bcc" }, all.Keys);
		Assert.Equal("a@b.example", all["address"]);
	}

	[Fact]
	public void NativeEncryptIsDesEcbAndDecryptReversesIt()
	{
		const string text = "{\"Service\":\"pullbar\",\"Language\":\"日本語\"}";
		var des = DES.Create();
		des.Key = Encoding.UTF8.GetBytes("CHANGEME");
		// The expected value is DES in ECB mode with PKCS7 padding over the UTF-8 text, with a
		// UTF-8 key, in Base64.
		var expected = Convert.ToBase64String(des.EncryptEcb(Encoding.UTF8.GetBytes(text), PaddingMode.PKCS7));
		Assert.Equal(expected, Native.Encrypt(text));
		Assert.Equal(text, Native.Decrypt(text.Encrypt()));
		// An empty string stays empty after encrypting and decrypting.
		Assert.Equal("", "".Encrypt().Decrypt());
	}

	[Fact]
	public void MapKeepsTheViewInsideTheMap()
	{
		MapController map = null;
		Scene(() =>
		{
			map = Add<MapController>("Map");
			map.Camera = Add<Camera>("MapCamera");
			map.Camera.orthographicSize = 400;
			map.RegionOfMap = new Rect(-1000, 1000, 1000, -1000);
		});
		// The half-extents of the view: the orthographic size (400) high and that times the aspect
		// wide.
		var half = new Vector2(400 * map.Camera.aspect, 400);
		// A huge move is clamped so the view stays inside -1000..1000 on each axis; a small move
		// inside the map is kept as given.
		map.MoveCamera(5000, -5000);
		Assert.Equal(1000 - half.x, map.Camera.transform.position.x, 1);
		Assert.Equal(-1000 + half.y, map.Camera.transform.position.y, 1);
		map.MoveCamera(-5000, 5000);
		Assert.Equal(-1000 + half.x, map.Camera.transform.position.x, 1);
		Assert.Equal(1000 - half.y, map.Camera.transform.position.y, 1);
		map.MoveCamera(10, 20);
		Assert.Equal(new Vector3(10, 20, 0), map.Camera.transform.position);
		// Once unlocked, one step shrinks an orthographic size of 900 to 860.
		map.Camera.orthographicSize = 900;
		map.IsLock = false;
		Host.Step();
		Assert.Equal(860f, map.Camera.orthographicSize, 1);
	}
}
