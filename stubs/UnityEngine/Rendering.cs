// Stand-in of the Unity engine: cameras, renderers, materials, textures and meshes keep their values; nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
	public class Renderer : Component
	{
		[SerializeField] Material mMaterial;
		[NonSerialized] bool instanced;
		public bool enabled = true;
		public int sortingOrder;

		public Material sharedMaterial { get { return mMaterial; } set { mMaterial = value; instanced = false; } }

		public Material material
		{
			get
			{
				if (!instanced)
				{
					mMaterial = mMaterial == null ? new Material((Shader)null) : new Material(mMaterial);
					instanced = true;
				}
				return mMaterial;
			}
			set
			{
				mMaterial = value;
				instanced = true;
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class MeshFilter : Component
	{
		[SerializeField] Mesh mMesh;
		[NonSerialized] bool instanced;

		public Mesh sharedMesh { get { return mMesh; } set { mMesh = value; instanced = false; } }

		public Mesh mesh
		{
			get
			{
				if (!instanced)
				{
					var m = new Mesh();
					if (mMesh != null)
					{
						m.vertices = mMesh.vertices;
						m.colors = mMesh.colors;
					}
					mMesh = m;
					instanced = true;
				}
				return mMesh;
			}
			set
			{
				mMesh = value;
				instanced = true;
			}
		}
	}

	public sealed class Mesh : Object
	{
		Vector3[] mVertices = new Vector3[0];
		Color[] mColors = new Color[0];

		public Vector3[] vertices { get { return (Vector3[])mVertices.Clone(); } set { mVertices = value == null ? new Vector3[0] : (Vector3[])value.Clone(); } }
		public Color[] colors { get { return (Color[])mColors.Clone(); } set { mColors = value == null ? new Color[0] : (Color[])value.Clone(); } }
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> values;

		public Material(Shader shader)
		{
			this.shader = shader;
			values = new Dictionary<string, object>();
		}

		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			values = new Dictionary<string, object>(source.values);
		}

		public Shader shader { get; set; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }

		T Get<T>(string key, T defaultValue)
		{
			object v;
			return values.TryGetValue(key, out v) ? (T)v : defaultValue;
		}

		public void SetColor(string name, Color color) { values[name] = color; }
		public Color GetColor(string name) { return Get(name, Color.white); }
		public void SetTexture(string name, Texture texture) { values[name] = texture; }
		public Texture GetTexture(string name) { return Get<Texture>(name, null); }
		public void SetFloat(string name, float value) { values[name] = value; }
		public float GetFloat(string name) { return Get(name, 0f); }
		public void SetVector(string name, Vector4 vector) { values[name] = vector; }
		public Vector4 GetVector(string name) { return Get(name, new Vector4()); }
		public void SetTextureOffset(string name, Vector2 offset) { values[name + "/offset"] = offset; }
		public Vector2 GetTextureOffset(string name) { return Get(name + "/offset", Vector2.zero); }
	}

	public sealed class Shader : Object
	{
		public static Shader Find(string name)
		{
			// Any name gives a new shader in this stub, unlike Unity, which returns null for a
			// shader it cannot find.
			return new Shader { name = name };
		}
	}

	public class Texture : Object
	{
		public int width { get; internal set; }
		public int height { get; internal set; }
	}

	public sealed class Texture2D : Texture
	{
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
		{
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			this.format = format;
		}

		public TextureFormat format { get; private set; }

		/// <summary>
		/// Copies nothing in this stub, unlike Unity, which reads pixels from the active render
		/// target into the texture.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
		}

		public void Apply()
		{
		}

		public byte[] EncodeToPNG()
		{
			// Always gives a black image of the texture's size, since no pixels are kept, unlike
			// Unity, which encodes the texture's pixels.
			return Png.Blank(width, height);
		}

		public byte[] EncodeToJPG()
		{
			// Gives PNG bytes, not JPEG, unlike Unity.
			return Png.Blank(width, height);
		}

		public bool LoadImage(byte[] data)
		{
			int w, h;
			// Only a PNG header is read, so JPG data returns false in this stub, unlike Unity,
			// which also decodes JPG.
			if (!Png.Size(data, out w, out h))
				return false;
			width = w;
			height = h;
			return true;
		}
	}

	public sealed class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
		}

		public static RenderTexture active { get; set; }
	}

	// A blank (black) PNG of a size, and the size read back from a PNG header.
	static class Png
	{
		internal static byte[] Blank(int width, int height)
		{
			int w = Math.Max(1, width), h = Math.Max(1, height);
			var z = new MemoryStream();
			using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true))
				zs.Write(new byte[(w * 3 + 1) * h]);
			var header = new byte[13];
			Be(header, 0, w);
			Be(header, 4, h);
			header[8] = 8;
			header[9] = 2;
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", z.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void Chunk(Stream s, string type, byte[] data)
		{
			var buf = new byte[data.Length + 12];
			Be(buf, 0, data.Length);
			Encoding.ASCII.GetBytes(type, 0, 4, buf, 4);
			data.CopyTo(buf, 8);
			uint c = 0xFFFFFFFF;
			for (int i = 4; i < data.Length + 8; i++)
			{
				c ^= buf[i];
				for (int k = 0; k < 8; k++)
					c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
			}
			Be(buf, data.Length + 8, (int)~c);
			s.Write(buf);
		}

		static void Be(byte[] b, int at, int v)
		{
			b[at] = (byte)(v >> 24);
			b[at + 1] = (byte)(v >> 16);
			b[at + 2] = (byte)(v >> 8);
			b[at + 3] = (byte)v;
		}

		internal static bool Size(byte[] b, out int width, out int height)
		{
			width = height = 0;
			if (b == null || b.Length < 24 || b[0] != 137 || b[1] != 80 || b[2] != 78 || b[3] != 71)
				return false;
			width = b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19];
			height = b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23];
			return true;
		}
	}

	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5, nearClipPlane = 0.3f, farClipPlane = 1000;
		public Color backgroundColor = Color.black;
		public int cullingMask = -1;
		public RenderTexture targetTexture;
		float mAspect;

		public float aspect { get { return mAspect > 0 ? mAspect : (float)pixelWidth / pixelHeight; } set { mAspect = value; } }
		public int pixelWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
		public int pixelHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }

		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (var go in Engine.objects)
					if (!go.isPrefab && go.activeInHierarchy)
						foreach (var c in go.components)
						{
							var cam = c as Camera;
							if (cam == null || !cam.enabled)
								continue;
							if (go.tag == "MainCamera")
								return cam;
							if (first == null)
								first = cam;
						}
				// With no enabled camera tagged MainCamera, this falls back to the first enabled
				// camera, unlike Unity, which returns null.
				return first;
			}
		}

		public void Render()
		{
		}

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			// Every camera is treated as orthographic here, whatever orthographic holds, unlike
			// Unity, which projects through the frustum for a perspective camera.
			float h = orthographicSize;
			var local = new Vector3((p.x / pixelWidth * 2 - 1) * h * aspect, (p.y / pixelHeight * 2 - 1) * h, p.z);
			return transform.position + transform.rotation * local;
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane)), transform.rotation * Vector3.forward);
		}
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = -5)
		{
			// Never reports a hit in this stub, unlike Unity, which tests the colliders in the
			// scene.
			hitInfo = new RaycastHit();
			return false;
		}
	}

	public static class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest)
		{
		}

		public static void Blit(Texture source, RenderTexture dest, Material mat)
		{
		}
	}

	public static class Gizmos
	{
		public static Color color { get; set; }

		public static void DrawSphere(Vector3 center, float radius)
		{
		}
	}

	public class GUIStyle
	{
	}
}
