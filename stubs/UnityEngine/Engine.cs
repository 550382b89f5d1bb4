// Stand-in of the Unity engine: the scene's internals (messages, activation, coroutines, Instantiate, Destroy, serializer defaults).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Object> doomed = new List<Object>();
		internal static bool building;
		internal static int frame, cloning, seq;
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> methods = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();
		static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		static bool Suppressed(GameObject go)
		{
			return building || cloning > 0 || go.isPrefab;
		}

		// Messages: a method found by name in the class or its bases, public or not.
		internal static MethodInfo Pick(Type type, string name, object arg, bool hasArg)
		{
			var found = Named(type, name);
			if (hasArg)
				foreach (var m in found)
				{
					var p = m.GetParameters();
					if (p.Length == 1 && (arg == null ? !p[0].ParameterType.IsValueType : p[0].ParameterType.IsInstanceOfType(arg)))
						return m;
				}
			foreach (var m in found)
				if (m.GetParameters().Length == 0)
					return m;
			return null;
		}

		static MethodInfo[] Named(Type type, string name)
		{
			Dictionary<string, MethodInfo[]> byName;
			if (!methods.TryGetValue(type, out byName))
				methods[type] = byName = new Dictionary<string, MethodInfo[]>();
			MethodInfo[] found;
			if (!byName.TryGetValue(name, out found))
			{
				var list = new List<MethodInfo>();
				for (var t = type; t != null; t = t.BaseType)
					foreach (var m in t.GetMethods(All))
						if (m.Name == name && !m.IsGenericMethodDefinition)
							list.Add(m);
				byName[name] = found = list.ToArray();
			}
			return found;
		}

		internal static object Invoke(MethodInfo m, object target, object arg)
		{
			return InvokeWith(m, target, m.GetParameters().Length == 0 ? null : new[] { arg });
		}

		static object InvokeWith(MethodInfo m, object target, object[] args)
		{
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			return null;
		}

		internal static object Call(MonoBehaviour b, string name)
		{
			var m = Pick(b.GetType(), name, null, false);
			return m == null ? null : Invoke(m, b, null);
		}

		internal static void Send(GameObject go, string name, object arg, bool hasArg, SendMessageOptions options)
		{
			bool found = false;
			if (go != null && !go.isPrefab && go.activeInHierarchy)
				foreach (var c in go.components.ToArray())
				{
					if (!(c is MonoBehaviour) || c.destroyed)
						continue;
					var m = Pick(c.GetType(), name, arg, hasArg);
					if (m == null)
						continue;
					found = true;
					Invoke(m, c, arg);
				}
			if (!found && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		// Image effects: OnRenderImage(source, destination), found as messages are, on a behaviour beside an enabled camera.
		internal static void RenderImage(MonoBehaviour b)
		{
			foreach (var m in Named(b.GetType(), "OnRenderImage"))
			{
				var camera = b.GetComponent<Camera>();
				if (m.GetParameters().Length == 2 && camera != null && camera.enabled)
				{
					// OnRenderImage gets two new screen-sized render textures here, and only the
					// first two-parameter overload runs; Unity passes the camera's rendered image
					// as source and the target to draw into.
					InvokeWith(m, b, new object[] { new RenderTexture(Screen.width, Screen.height, 0), new RenderTexture(Screen.width, Screen.height, 0) });
					return;
				}
			}
		}

		// Activation: Awake once when first active, OnEnable/OnDisable as the object or component turns on and off.
		internal static void Wake(MonoBehaviour b)
		{
			if (b.destroyed || Suppressed(b.go) || !b.go.activeInHierarchy)
				return;
			if (!b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake");
			}
			if (b.mEnabled && !b.onEnabled && !b.destroyed && b.go.activeInHierarchy)
			{
				b.onEnabled = true;
				Call(b, "OnEnable");
			}
		}

		static void Disable(MonoBehaviour b)
		{
			if (!b.onEnabled)
				return;
			b.onEnabled = false;
			Call(b, "OnDisable");
		}

		internal static void Activate(GameObject go)
		{
			if (Suppressed(go))
				return;
			foreach (var c in go.components.ToArray())
				if (c is MonoBehaviour && go.activeInHierarchy)
					Wake((MonoBehaviour)c);
			foreach (var child in go.transform.children.ToArray())
				if (child.go.activeInHierarchy)
					Activate(child.go);
		}

		static void Deactivate(GameObject go)
		{
			foreach (var c in go.components.ToArray())
			{
				var b = c as MonoBehaviour;
				if (b != null)
				{
					StopCoroutines(b, null);
					Disable(b);
				}
			}
			foreach (var child in go.transform.children.ToArray())
				if (child.go.activeSelf_)
					Deactivate(child.go);
		}

		internal static void ActiveChanged(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (now && !was)
				Activate(go);
			else if (was && !now)
				Deactivate(go);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			var mb = b as MonoBehaviour;
			if (mb == null || !mb.awoken || mb.go == null || !mb.go.activeInHierarchy || Suppressed(mb.go))
				return;
			if (mb.mEnabled)
				Wake(mb);
			else
				Disable(mb);
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			if (type == typeof(Transform))
				return go.transform;
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (r.m_Type0 != null && !r.m_Type0.IsAbstract && go.GetComponent(r.m_Type0) == null)
					AddComponent(go, r.m_Type0);
			var c = (Component)Activator.CreateInstance(type, true);
			c.go = go;
			c.seq = ++seq;
			InitFields(c, 0);
			go.components.Add(c);
			if (c is MonoBehaviour)
				Wake((MonoBehaviour)c);
			return c;
		}

		// As Unity's serializer does for a new object: null serialized arrays, lists and [Serializable] classes get an empty one.
		static bool Serialized(FieldInfo f)
		{
			return !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));
		}

		static bool SerializableClass(Type t)
		{
			return t.IsClass && !t.IsAbstract && !t.IsGenericType && t != typeof(string) && !typeof(Object).IsAssignableFrom(t)
				&& !typeof(Delegate).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false)
				&& (t.Namespace == null || !t.Namespace.StartsWith("System")) && t.GetConstructor(All & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null;
		}

		static bool IsList(Type t)
		{
			return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
		}

		internal static void InitFields(object o, int depth)
		{
			if (depth > 7)
				return;
			for (var t = o.GetType(); t != null; t = t.BaseType)
				foreach (var f in t.GetFields(All))
				{
					if (!Serialized(f) || f.GetValue(o) != null)
						continue;
					var ft = f.FieldType;
					object v = null;
					if (ft.IsArray)
						v = Array.CreateInstance(ft.GetElementType(), 0);
					else if (IsList(ft))
						v = Activator.CreateInstance(ft);
					else if (SerializableClass(ft))
					{
						v = Activator.CreateInstance(ft, true);
						InitFields(v, depth + 1);
					}
					if (v != null)
						f.SetValue(o, v);
				}
		}

		// Coroutines: the first step runs at once; later steps after Update, or at the end of the frame.
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			if (routine == null)
				return null;
			if (owner.destroyed || !owner.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, routine = routine, method = method };
			coroutines.Add(c);
			c.Resume();
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string method)
		{
			foreach (var c in coroutines)
				if (ReferenceEquals(c.owner, owner) && (method == null || c.method == method))
					c.done = true;
		}

		internal static void RunCoroutines(bool endOfFrame)
		{
			foreach (var c in coroutines.ToArray())
				if (!c.done && c.Ready(endOfFrame))
					c.Resume();
			coroutines.RemoveAll(c => c.done);
		}

		// Instantiate: the hierarchy is copied, then every reference into it is pointed at the copy.
		internal static Object Clone(Object original)
		{
			if (original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			var go = original as GameObject;
			var comp = original as Component;
			if (go == null && comp == null)
			{
				var copy = original is Material ? new Material((Material)original) : (Object)memberwise.Invoke(original, null);
				copy.destroyed = false;
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var root = go ?? comp.go;
			var map = new Dictionary<Object, Object>();
			GameObject clone;
			cloning++;
			try
			{
				clone = CloneTree(root, null, map);
				foreach (var pair in map)
					if (pair.Key is Component && !(pair.Key is Transform))
						CopyFields(pair.Key, pair.Value, map);
			}
			finally
			{
				cloning--;
			}
			clone.name = root.name + "(Clone)";
			clone.transform.localPosition = root.transform.position;
			clone.transform.localRotation = root.transform.rotation;
			if (clone.activeInHierarchy)
				Activate(clone);
			return go != null ? clone : map[comp];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var dst = new GameObject(src.name);
			dst.tag = src.tag;
			dst.layer = src.layer;
			dst.activeSelf_ = src.activeSelf_;
			var t = dst.transform;
			map[src] = dst;
			map[src.transform] = t;
			if (parent != null)
			{
				t.mParent = parent;
				parent.children.Add(t);
			}
			t.localPosition = src.transform.localPosition;
			t.localRotation = src.transform.localRotation;
			t.localScale = src.transform.localScale;
			foreach (var c in src.components)
			{
				if (c is Transform)
					continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = dst;
				n.seq = ++seq;
				if (c is Behaviour)
					((Behaviour)n).mEnabled = ((Behaviour)c).mEnabled;
				dst.components.Add(n);
				map[c] = n;
			}
			foreach (var child in src.transform.children)
				CloneTree(child.go, t, map);
			return dst;
		}

		// Serialized fields are copied; other fields only when they hold a value, a string or an Object.
		static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			for (var t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(All))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false))
						continue;
					var v = f.GetValue(src);
					// Fields that are neither public nor marked SerializeField are copied too here
					// when they hold a value type, a string or an Object, while Unity's
					// Instantiate leaves such fields as the constructor and initializers set them.
					if (Serialized(f) || (v != null && (f.FieldType.IsValueType || v is string || v is Object)))
						f.SetValue(dst, CloneValue(v, map, 0));
				}
		}

		static object CloneValue(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null || v is string)
				return v;
			var o = v as Object;
			if (o != null)
			{
				Object m;
				return map.TryGetValue(o, out m) ? m : o;
			}
			var t = v.GetType();
			var a = v as Array;
			if (a != null)
			{
				var copy = (Array)a.Clone();
				if (a.Rank == 1 && !t.GetElementType().IsValueType)
					for (int i = 0; i < a.Length; i++)
						copy.SetValue(CloneValue(a.GetValue(i), map, depth), i);
				return copy;
			}
			if (IsList(t))
			{
				var list = (IList)Activator.CreateInstance(t);
				foreach (var e in (IList)v)
					list.Add(CloneValue(e, map, depth));
				return list;
			}
			if (depth < 7 && SerializableClass(t))
			{
				var copy = memberwise.Invoke(v, null);
				for (var bt = t; bt != null; bt = bt.BaseType)
					foreach (var f in bt.GetFields(All))
						if (Serialized(f))
							f.SetValue(copy, CloneValue(f.GetValue(copy), map, depth + 1));
				return copy;
			}
			return v;
		}

		// Destroy: at the end of the frame (or now), with OnDisable and OnDestroy, children too.
		internal static void Destroy(Object o, bool now)
		{
			if (o == null)
				return;
			if (o is Transform)
			{
				Debug.LogError("Can't destroy Transform component of '" + o.name + "'.");
				return;
			}
			if (now)
				Kill(o);
			else if (!doomed.Contains(o))
				doomed.Add(o);
		}

		internal static void KillDoomed()
		{
			while (doomed.Count > 0)
			{
				var list = doomed.ToArray();
				doomed.Clear();
				foreach (var o in list)
					Kill(o);
			}
		}

		static void Kill(Object o)
		{
			if (o.destroyed)
				return;
			var go = o as GameObject;
			if (go != null)
			{
				if (go.activeInHierarchy)
					Deactivate(go);
				KillTree(go);
				if (go.transform.mParent != null)
					go.transform.mParent.children.Remove(go.transform);
				return;
			}
			var b = o as MonoBehaviour;
			if (b != null)
			{
				StopCoroutines(b, null);
				Disable(b);
				if (b.awoken)
					Call(b, "OnDestroy");
			}
			var c = o as Component;
			if (c != null)
				c.go.components.Remove(c);
			o.destroyed = true;
		}

		static void KillTree(GameObject go)
		{
			foreach (var child in go.transform.children.ToArray())
				KillTree(child.go);
			foreach (var c in go.components.ToArray())
			{
				var b = c as MonoBehaviour;
				if (b != null && !b.destroyed)
				{
					StopCoroutines(b, null);
					if (b.awoken)
						Call(b, "OnDestroy");
				}
				c.destroyed = true;
			}
			go.destroyed = true;
			objects.Remove(go);
		}
	}
}
