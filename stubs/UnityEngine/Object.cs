// Stand-in of the Unity engine: Object, Component, Behaviour, MonoBehaviour, ScriptableObject, coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
#pragma warning disable 660, 661
	public class Object
	{
		string mName = "";
		internal bool destroyed;

		public virtual string name { get { return mName; } set { mName = value; } }

		public HideFlags hideFlags { get; set; }

		static bool Alive(Object o)
		{
			return (object)o != null && !o.destroyed;
		}

		public static implicit operator bool(Object o)
		{
			return Alive(o);
		}

		public static bool operator ==(Object a, Object b)
		{
			bool an = !Alive(a), bn = !Alive(b);
			if (an || bn)
				return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public static void Destroy(Object obj)
		{
			Engine.Destroy(obj, false);
		}

		public static void DestroyImmediate(Object obj)
		{
			Engine.Destroy(obj, true);
		}

		/// <summary>
		/// Does nothing in this stub, unlike Unity, which keeps the target from being destroyed
		/// when a new scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
		}

		public static Object Instantiate(Object original)
		{
			return Engine.Clone(original);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Engine.Clone(original);
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (var go in Engine.objects)
				if (!go.isPrefab && go.activeInHierarchy)
					foreach (var c in go.components)
						if (type.IsInstanceOfType(c) && !c.destroyed)
							found.Add(c);
			return found.ToArray();
		}

		public static Object FindObjectOfType(Type type)
		{
			var found = FindObjectsOfType(type);
			return found.Length > 0 ? found[0] : null;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}
	}
#pragma warning restore 660, 661

	public class Component : Object
	{
		internal GameObject go;
		internal int seq;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public Renderer renderer { get { return go.GetComponent<Renderer>(); } }

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public Component GetComponent(string type) { return go.GetComponent(type); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		internal bool mEnabled = true;

		public bool enabled
		{
			get { return mEnabled; }
			set
			{
				if (mEnabled == value)
					return;
				mEnabled = value;
				Engine.EnabledChanged(this);
			}
		}

		public bool isActiveAndEnabled { get { return mEnabled && go != null && go.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, onEnabled;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null, false);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			return StartCoroutine(methodName, value, true);
		}

		Coroutine StartCoroutine(string methodName, object value, bool hasArg)
		{
			MethodInfo m = Engine.Pick(GetType(), methodName, value, hasArg);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			var routine = Engine.Invoke(m, this, value) as IEnumerator;
			return routine == null ? null : Engine.StartCoroutine(this, routine, methodName);
		}

		public void StopCoroutine(string methodName)
		{
			Engine.StopCoroutines(this, methodName);
		}

		public void StopCoroutine(Coroutine routine)
		{
			routine.done = true;
		}

		public void StopAllCoroutines()
		{
			Engine.StopCoroutines(this, null);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type)
		{
			var o = (ScriptableObject)Activator.CreateInstance(type, true);
			Engine.InitFields(o, 0);
			return o;
		}

		public static T CreateInstance<T>() where T : ScriptableObject
		{
			return (T)CreateInstance(typeof(T));
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string method;
		internal IEnumerator routine;
		internal bool done;
		internal object wait;
		int frame;
		float until;
		readonly List<Coroutine> waiters = new List<Coroutine>();

		internal void Resume()
		{
			if (done)
				return;
			object current;
			try
			{
				if (!routine.MoveNext())
				{
					Finish();
					return;
				}
				current = routine.Current;
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				Finish();
				return;
			}
			if (done)
				return;
			frame = Engine.frame;
			var nested = current as IEnumerator;
			if (nested != null)
				current = owner.StartCoroutine(nested);
			wait = current;
			var seconds = current as WaitForSeconds;
			if (seconds != null)
				until = Time.time + seconds.seconds;
			var co = current as Coroutine;
			if (co != null && !co.done)
				co.waiters.Add(this);
		}

		void Finish()
		{
			done = true;
			foreach (var w in waiters.ToArray())
				if (w.wait == this)
					w.Resume();
			waiters.Clear();
		}

		internal bool Ready(bool endOfFrame)
		{
			if (wait is WaitForEndOfFrame)
				return endOfFrame;
			if (endOfFrame || frame >= Engine.frame)
				return false;
			if (wait is WaitForSeconds)
				return Time.time >= until - 0.0001f;
			if (wait is WWW)
				return ((WWW)wait).isDone;
			if (wait is Coroutine)
				return ((Coroutine)wait).done;
			return true;
		}
	}
}
