// Stand-in for UnityEngine's rendering, animation and camera types: plain holders that record what
// the scripts set, not a renderer. Bounds are those of a unit mesh under the object's pose.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2 }

	public class Mesh : Object { }

	public class Shader : Object
	{
		/// <summary>
		/// Always returns a new shader carrying the given name; Unity's Shader.Find returns null
		/// when no shader of that name exists.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }

		/// <summary>
		/// The rect and pivot arguments are ignored here; Unity uses them to cut the sprite from
		/// the texture and to place its origin.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture, name = texture.name };
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public Material(Shader shader) { name = shader?.name; }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public void SetTexture(string propertyName, Texture value) { textures[propertyName] = value; }
		public Texture GetTexture(string propertyName) { return textures.TryGetValue(propertyName, out Texture t) ? t : null; }
	}

	public class Renderer : Component
	{
		public Material material;
		/// <summary>
		/// Centred on the transform's position and as large as its lossy scale, with rotation
		/// ignored; Unity's bounds enclose the actual mesh in world space.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer { }

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// A new camera here clears to a solid colour; in Unity a new camera clears to the skybox.
		/// </summary>
		public CameraClearFlags clearFlags = CameraClearFlags.SolidColor;
	}

	public class Canvas : Behaviour { }

	public class CanvasGroup : Component
	{
		public float alpha = 1f;
	}

	/// <summary>Records the triggers set and the states played; it animates nothing.</summary>
	public class Animator : Behaviour
	{
		static readonly Dictionary<int, string> names = new Dictionary<int, string>();
		public readonly List<string> triggers = new List<string>();
		public string playing;

		public static int StringToHash(string name)
		{
			int hash = 17;
			foreach (char c in name) hash = unchecked(hash * 31 + c);
			names[hash] = name;
			return hash;
		}

		public void SetTrigger(int id) { triggers.Add(names.TryGetValue(id, out string n) ? n : id.ToString()); }
		public void Play(string stateName) { playing = stateName; }
	}

	/// <summary>The device camera: the host sets its frame size and orientation.</summary>
	public class WebCamTexture : Texture
	{
		public static int deviceWidth = 1280, deviceHeight = 720, deviceRotation;
		public static bool deviceMirrored;
		public bool isPlaying { get; private set; }

		public override int width { get { return isPlaying ? deviceWidth : 16; } }
		public override int height { get { return isPlaying ? deviceHeight : 16; } }
		public int videoRotationAngle { get { return deviceRotation; } }
		public bool videoVerticallyMirrored { get { return deviceMirrored; } }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}
}
