// Stand-in of the Unity engine: the host API (the Unity player's part) that builds, steps and inspects the scene.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Host
	{
		public static bool Print;
		public static readonly List<string> Logs = new List<string>(), OpenedUrls = new List<string>(), PluginCalls = new List<string>(), SoundsPlayed = new List<string>();
		public static bool QuitCalled;
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		const float Frame = 1f / 30;

		public static void BeginScene()
		{
			Engine.building = true;
		}

		public static void StartScene()
		{
			Engine.building = false;
			var all = SceneBehaviours();
			all.Sort((a, b) => a.seq.CompareTo(b.seq));
			foreach (var b in all)
				Engine.Wake(b);
		}

		public static void MakePrefab(GameObject root)
		{
			root.isPrefab = true;
			foreach (Transform child in root.transform)
				MakePrefab(child.gameObject);
		}

		public static void RegisterResource(string path, Object asset)
		{
			resources[path] = asset;
		}

		public static void Step()
		{
			// Unlike Unity, which never holds a frame for a download, each step first blocks on
			// every pending WWW a coroutine waits on, all sharing one ten-second limit.
			var deadline = DateTime.UtcNow.AddSeconds(10);
			foreach (var c in Engine.coroutines.ToArray())
			{
				var www = c.wait as WWW;
				var left = deadline - DateTime.UtcNow;
				if (!c.done && www != null && !www.isDone && left > TimeSpan.Zero)
					www.task.Wait(left);
			}
			Engine.frame++;
			Time.frameCount = Engine.frame;
			// Each step adds a fixed 1/30 s scaled by timeScale, where Unity measures the real
			// time a frame took.
			Time.deltaTime = Frame * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += Frame;
			var all = SceneBehaviours();
			foreach (var b in all)
				if (!b.started && Live(b))
				{
					b.started = true;
					var routine = Engine.Call(b, "Start") as IEnumerator;
					if (routine != null)
						Engine.StartCoroutine(b, routine, null);
				}
			foreach (var b in all)
				if (b.started && Live(b))
					Engine.Call(b, "Update");
			foreach (var b in all)
				if (b.started && Live(b))
					Engine.Call(b, "LateUpdate");
			foreach (var b in all)
				if (b.started && Live(b))
					Engine.RenderImage(b);
			Engine.RunCoroutines(false);
			Engine.RunCoroutines(true);
			Input.down = Input.up = false;
			Input.buttonsDown.Clear();
			Input.buttonsUp.Clear();
			Engine.KillDoomed();
		}

		static List<MonoBehaviour> SceneBehaviours()
		{
			var all = new List<MonoBehaviour>();
			foreach (var go in Engine.objects.ToArray())
				if (!go.isPrefab)
					foreach (var c in go.components)
						if (c is MonoBehaviour)
							all.Add((MonoBehaviour)c);
			return all;
		}

		static bool Live(MonoBehaviour b)
		{
			return !b.destroyed && b.awoken && b.mEnabled && !b.go.isPrefab && b.go.activeInHierarchy;
		}

		public static void Run(float seconds)
		{
			for (int n = (int)Math.Ceiling(seconds / Frame - 0.001); n > 0; n--)
				Step();
		}

		public static GameObject FindActive(string name)
		{
			foreach (var go in Engine.objects)
				if (!go.isPrefab && go.name == name && go.activeInHierarchy)
					return go;
			return null;
		}

		public static void Click(GameObject go)
		{
			// The mouse messages go straight to the object, with no collider or pointer check,
			// while Unity raises them from real input over a collider.
			Engine.Send(go, "OnMouseDown", null, false, SendMessageOptions.DontRequireReceiver);
			Engine.Send(go, "OnMouseUpAsButton", null, false, SendMessageOptions.DontRequireReceiver);
			Engine.Send(go, "OnMouseUp", null, false, SendMessageOptions.DontRequireReceiver);
		}

		public static void SetMouse(Vector3 position, bool pressed)
		{
			Input.mouse = position;
			if (pressed != Input.held)
			{
				if (pressed)
					Input.down = true;
				else
					Input.up = true;
				Input.held = pressed;
			}
		}

		public static void SetButton(string buttonName, bool pressed)
		{
			if (pressed ? Input.buttons.Add(buttonName) : Input.buttons.Remove(buttonName))
				(pressed ? Input.buttonsDown : Input.buttonsUp).Add(buttonName);
		}

		public static void Type(string text)
		{
			var k = TouchScreenKeyboard.current;
			if (k == null)
				return;
			k.text = text;
			k.done = true;
			k.active = false;
			TouchScreenKeyboard.current = null;
		}

		public static void Reset()
		{
			foreach (var go in Engine.objects)
			{
				go.destroyed = true;
				foreach (var c in go.components)
					c.destroyed = true;
			}
			foreach (var c in Engine.coroutines)
				c.done = true;
			Engine.objects.Clear();
			Engine.coroutines.Clear();
			Engine.doomed.Clear();
			Engine.building = false;
			Engine.frame = 0;
			resources.Clear();
			Resources.cache.Clear();
			Time.time = Time.realtimeSinceStartup = 0;
			Time.frameCount = 0;
			Time.deltaTime = Frame;
			Time.timeScale = 1;
			Input.mouse = Vector3.zero;
			Input.held = Input.down = Input.up = false;
			Input.buttons.Clear();
			Input.buttonsDown.Clear();
			Input.buttonsUp.Clear();
			TouchScreenKeyboard.current = null;
			RenderTexture.active = null;
			PlayerPrefs.Clear();
			Logs.Clear();
			OpenedUrls.Clear();
			PluginCalls.Clear();
			SoundsPlayed.Clear();
			QuitCalled = false;
		}

		internal static void Record(List<string> list, string entry, string line)
		{
			if (list != null)
				list.Add(entry);
			if (Print)
				Console.WriteLine(line);
		}
	}
}
