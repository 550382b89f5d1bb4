// Shared test base: fresh engine state per test, the server stand-in once per run, game helpers.
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.Advertisements;
using StubServer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
	static GameServer server;
	static readonly string zone = Environment.GetEnvironmentVariable("TZ");

	protected static GameServer Server { get { return server; } }

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS", null);
		Environment.SetEnvironmentVariable("UNITY_LANGUAGE", null);
		Environment.SetEnvironmentVariable("INSTALLED_PACKAGES", null);
		Environment.SetEnvironmentVariable("TZ", zone);
		TimeZoneInfo.ClearCachedData();
		if (server == null)
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			var url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			server = new GameServer(url);
			server.Start();
			Environment.SetEnvironmentVariable("GAME_SERVER", url);
		}
		Host.Reset();
		Advertisement.NextResult = null;
	}

	protected static GameController Game { get { return GameController.Instance; } }
	protected static StageGenerator Stage { get { return GameController.Instance.Stage; } }
	protected static ElevatorController Elevator { get { return GameController.Instance.Stage.Elevator; } }
	protected static Number[] Digits { get { return Elevator.Controller.Numbers.ToArray(); } }
	protected static StageData Data(int stage) { return Resources.Load<StageDatas>("StageDatas").Datas[stage]; }
	protected static string Answer(int stage) { return Data(stage).Answer; }
	protected static int LastStage { get { return Resources.Load<StageDatas>("StageDatas").Datas.Count - 1; } }

	// Steps frames until done() holds, failing after the given game time.
	protected static void Until(Func<bool> done, float seconds = 30)
	{
		var end = Time.time + seconds;
		while (!done() && Time.time < end)
			Host.Step();
		Assert.True(done(), "not reached within " + seconds + " s of game time");
	}

	protected static void Click(string name)
	{
		var go = Host.FindActive(name);
		Assert.True(go != null, name + " is not active");
		Host.Click(go);
		Host.Step();
	}

	// The title after the opening fade, the intro seen and the given stage saved.
	protected static void Title(int stage = 1)
	{
		SceneBuilder.Build();
		PlayerPrefs.SetInt(MasterDatas.Stages[0].Event, 1);
		StageController.Instance.CurrentStage = stage;
		StageController.Instance.Save(true);
		Until(() => Elevator.Startup.Status == PanelStatus.Showed && Game.Status == GameStatus.Playing, 10);
	}

	// Rides from the title to the saved floor; the code panel is open.
	protected static void Ride(string button)
	{
		var stage = StageController.Instance.CurrentStage;
		Click(button);
		Until(() => Stage.CurrentFloor.StageIndex == stage && Elevator.Controller.Status == PanelStatus.Showed && Game.Status == GameStatus.Playing);
	}

	protected static void Enter(string code)
	{
		for (int i = 0; i < 4; i++)
			while (Digits[i].GetNumber() != code[i] - '0')
				Click("Up" + i);
	}

	// Taps through a story event page by page once each is typed out; returns the pages shown.
	protected static string[] Read(EventPanel panel, string tap)
	{
		var pages = new System.Collections.Generic.List<string>();
		Until(() => panel.IsWork && !panel.IsWriting, 20);
		while (panel.IsWork)
		{
			Until(() => !panel.IsWriting);
			pages.Add(panel.Writer.GetComponent<tk2dTextMesh>().text);
			Click(tap);
		}
		return pages.ToArray();
	}

	protected static string[] Pages(string key)
	{
		return Localize.Format(key).Split(new[] { "#end#" }, StringSplitOptions.None);
	}

	// Moves the local clock (the TZ zone) so that DateTime.Now is at the given hour.
	protected static void AtHour(int hour)
	{
		var offset = ((hour - DateTime.UtcNow.Hour) % 24 + 24) % 24;
		if (offset > 12)
			offset -= 24;
		Environment.SetEnvironmentVariable("TZ", offset == 0 ? "Etc/GMT" : "Etc/GMT" + (offset > 0 ? "-" : "+") + Math.Abs(offset));
		TimeZoneInfo.ClearCachedData();
		Assert.Equal(hour, DateTime.Now.Hour);
	}

	protected static bool Played(string clip) { return Host.SoundsPlayed.Contains(clip); }

	protected static bool Called(string call) { return Host.PluginCalls.Any(c => c.Contains(call)); }

	protected static int Saved(string key, int missing = -1) { return Persistence.GetData<int>(null, key, missing); }

	// Builds extra objects into the running scene, woken together as Unity loads a scene.
	protected static void Scene(Action build)
	{
		Host.BeginScene();
		build();
		Host.StartScene();
	}

	protected static T Add<T>(string name, Transform parent = null) where T : Component
	{
		var go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent;
		return go.AddComponent<T>();
	}

	protected static MeshRenderer Quad(string name, Transform parent = null)
	{
		var renderer = Add<MeshRenderer>(name, parent);
		renderer.material = new Material(Shader.Find("Unlit/Texture"));
		var mesh = new Mesh();
		mesh.vertices = new Vector3[4];
		renderer.gameObject.AddComponent<MeshFilter>().mesh = mesh;
		return renderer;
	}

	protected static string Tweet(string text)
	{
		return "https://twitter.com/intent/tweet?text=" + Uri.EscapeDataString(text);
	}
}

// Receives messages sent by name (SendMessage) from the widgets under test.
public class Probe : MonoBehaviour
{
	public string Mode = "b";
	public System.Collections.Generic.List<object> Got = new System.Collections.Generic.List<object>();

	void Receive(object value)
	{
		Got.Add(value);
	}
}
