// Stand-in of the Unity engine: GameObject and Transform (hierarchy, active flags, components).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf_ = true, isPrefab;
		readonly Transform mTransform;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			mTransform = new Transform();
			mTransform.go = this;
			components.Add(mTransform);
			Engine.objects.Add(this);
		}

		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (var t in components)
				AddComponent(t);
		}

		/// <summary>
		/// Any string can be set as a tag here, while Unity throws for a tag that is not defined in
		/// the project.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public Transform transform { get { return mTransform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelf_; } }
		public bool activeInHierarchy { get { return activeSelf_ && (mTransform.mParent == null || mTransform.mParent.go.activeInHierarchy); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public void SetActive(bool value)
		{
			if (activeSelf_ == value)
				return;
			bool was = activeInHierarchy;
			activeSelf_ = value;
			Engine.ActiveChanged(this, was);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			return Engine.AddComponent(this, type);
		}

		public T GetComponent<T>()
		{
			foreach (var c in components)
				if (c is T)
					return (T)(object)c;
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (var c in components)
				if (type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public Component GetComponent(string type)
		{
			foreach (var c in components)
				for (var t = c.GetType(); t != null; t = t.BaseType)
					if (t.Name == type)
						return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			var list = new List<T>();
			foreach (var c in components)
				if (c is T)
					list.Add((T)(object)c);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			var all = GetComponentsInChildren<T>(false);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new List<T>();
			Collect(this, list, includeInactive);
			return list.ToArray();
		}

		static void Collect<T>(GameObject go, List<T> list, bool includeInactive)
		{
			if (!includeInactive && !go.activeInHierarchy)
				return;
			foreach (var c in go.components)
				if (c is T)
					list.Add((T)(object)c);
			foreach (var child in go.mTransform.children)
				Collect(child.go, list, includeInactive);
		}

		public void SendMessage(string methodName)
		{
			Engine.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			Engine.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			Engine.Send(this, methodName, value, true, options);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that is not defined simply matches nothing and gives null in this stub, unlike
			// Unity, which throws.
			foreach (var go in Engine.objects)
				if (!go.isPrefab && go.tag == tag && go.activeInHierarchy)
					return go;
			return null;
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform mParent;
		internal readonly List<Transform> children = new List<Transform>();

		internal Transform()
		{
		}

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Vector3 position
		{
			get { return mParent == null ? localPosition : mParent.TransformPoint(localPosition); }
			set { localPosition = mParent == null ? value : mParent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return mParent == null ? localRotation : mParent.rotation * localRotation; }
			set { localRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return mParent == null ? localScale : Vector3.Scale(mParent.lossyScale, localScale); } }

		public Vector3 TransformPoint(Vector3 p)
		{
			return rotation * Vector3.Scale(lossyScale, p) + position;
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			return Unscale(Quaternion.Inverse(rotation) * (p - position), lossyScale);
		}

		static Vector3 Unscale(Vector3 v, Vector3 s)
		{
			return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
		}

		public Transform parent { get { return mParent; } set { SetParent(value, true); } }

		public void SetParent(Transform parent)
		{
			SetParent(parent, true);
		}

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (ReferenceEquals(parent, mParent))
				return;
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			bool was = go.activeInHierarchy;
			if (mParent != null)
				mParent.children.Remove(this);
			mParent = parent;
			if (parent != null)
				parent.children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				localScale = parent == null ? scale : Unscale(scale, parent.lossyScale);
			}
			Engine.ActiveChanged(go, was);
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}
	}
}
