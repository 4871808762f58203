// Stand-in for the Unity engine's built-in components: renderers that keep their values (nothing is
// drawn), box colliders and raycasts, the orthographic camera (one world unit a pixel), audio that
// logs what it plays, Animator, ParticleSystem, textures and sprites.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Material : Object
	{
		public Color color { get; set; }
		internal Material() { color = Color.white; }
	}

	public class Mesh : Object
	{
		public Bounds bounds { get; set; }
		internal Mesh() { bounds = new Bounds(new Vector3(0, 0, 0), new Vector3(1, 1, 0)); }
	}

	public class MeshFilter : Component
	{
		Mesh m;
		public Mesh mesh { get { return m ?? (m = new Mesh()); } set { m = value; } }
	}

	public class Sprite : Object { internal Vector2 size = new Vector2(1, 1); internal Sprite() { } }

	public enum TextureFormat { RGB24 }

	public class Texture2D : Object
	{
		internal int width, height;
		internal Color[] pixels;
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width; this.height = height;
			pixels = new Color[width * height];
		}
		/// <summary>Nothing is drawn, so the pixels read from the screen are blank.</summary>
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
		{
			// The source rectangle's position and the mipmap flag are ignored here; Unity copies
			// that screen region from the active render target.
			for (int y = 0; y < (int)source.height && destY + y < height; y++)
				for (int x = 0; x < (int)source.width && destX + x < width; x++)
					pixels[(destY + y) * width + destX + x] = Color.black;
		}
		/// <summary>
		/// Empty here; Unity's Apply uploads the changed pixels to the GPU.
		/// </summary>
		public void Apply() { }
	}

	public class Renderer : Component
	{
		Material m;
		bool on = true;
		[NonSerialized] internal bool visible;
		internal Bounds localBounds = new Bounds(new Vector3(0, 0, 0), new Vector3(1, 1, 0));
		public bool enabled { get { return on; } set { on = value; } }
		public Material material { get { return m ?? (m = new Material()); } set { m = value; } }
		public Bounds bounds { get { return Physics.World(transform, LocalBounds()); } }
		internal virtual Bounds LocalBounds()
		{
			MeshFilter f = (MeshFilter)GetComponent(typeof(MeshFilter));
			return f != null ? f.mesh.bounds : localBounds;
		}
	}

	public class SpriteRenderer : Renderer
	{
		Color c = Color.white;
		public Color color { get { return c; } set { c = value; } }
		public Sprite sprite { get; set; }
		internal override Bounds LocalBounds()
		{
			return sprite == null ? localBounds : new Bounds(new Vector3(0, 0, 0), new Vector3(sprite.size.x, sprite.size.y, 0));
		}
	}

	public class TextMesh : Component
	{
		Color c = Color.white;
		public string text { get; set; }
		public Color color { get { return c; } set { c = value; } }
	}

	public class Collider : Component
	{
		internal virtual Bounds WorldBounds() { return new Bounds(transform.position, new Vector3(0, 0, 0)); }
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = default(RaycastHit);
			float t;
			if (!Physics.Hit(ray, WorldBounds(), distance, out t)) return false;
			hitInfo.collider = this;
			hitInfo.point = ray.origin + ray.direction * t;
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; }
		internal BoxCollider() { size = new Vector3(1, 1, 1); }
		internal override Bounds WorldBounds() { return Physics.World(transform, new Bounds(center, size)); }
	}

	/// <summary>
	/// Because Collider2D derives from Collider here, Physics.Raycast and RaycastAll hit 2D
	/// colliders, which Unity's 3D physics queries never hit.
	/// </summary>
	public class Collider2D : Collider
	{
		public Bounds bounds { get { return WorldBounds(); } }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 center { get; set; }
		public Vector2 size { get; set; }
		internal BoxCollider2D() { size = new Vector2(1, 1); }
		internal override Bounds WorldBounds()
		{
			Bounds b = Physics.World(transform, new Bounds(center, size));
			b.extents = new Vector3(b.extents.x, b.extents.y, float.MaxValue / 4);
			return b;
		}
	}

	public static class Physics
	{
		internal static Bounds World(Transform t, Bounds local)
		{
			Vector3 s = t.lossyScale;
			Vector3 size = local.size;
			// Rotation is not applied to the size here, unlike Unity, whose world bounds grow to
			// enclose a rotated box.
			return new Bounds(t.TransformPoint(local.center), new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)));
		}

		// Slab test of a ray against an axis-aligned box; t is the distance along the ray.
		internal static bool Hit(Ray ray, Bounds b, float distance, out float t)
		{
			float near = 0, far = distance;
			t = 0;
			Vector3 mn = b.min, mx = b.max, o = ray.origin, d = ray.direction;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f) { if (o[i] < mn[i] || o[i] > mx[i]) return false; continue; }
				float a = (mn[i] - o[i]) / d[i], c = (mx[i] - o[i]) / d[i];
				if (a > c) { float s = a; a = c; c = s; }
				near = Math.Max(near, a); far = Math.Min(far, c);
				if (near > far) return false;
			}
			t = near;
			return true;
		}

		/// <summary>
		/// Hits are sorted nearest first here; Unity returns RaycastAll hits in no set order.
		/// </summary>
		public static RaycastHit[] RaycastAll(Ray ray)
		{
			return Object.FindObjectsOfType(typeof(Collider)).Cast<Collider>()
				.Select(c => { RaycastHit h; return c.Raycast(ray, out h, float.MaxValue) ? (RaycastHit?)h : null; })
				.Where(h => h.HasValue).Select(h => h.Value)
				.OrderBy(h => (h.point - ray.origin).magnitude).ToArray();
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			RaycastHit[] hits = RaycastAll(ray).Where(h => (h.point - ray.origin).magnitude <= distance).ToArray();
			hitInfo = hits.FirstOrDefault();
			return hits.Length > 0;
		}
	}

	/// <summary>Orthographic, looking along +z, fixed portrait screen, one world unit a pixel.</summary>
	public class Camera : Behaviour
	{
		public float nearClipPlane { get; set; }
		internal Camera() { nearClipPlane = 0.3f; }
		/// <summary>
		/// The first enabled camera of any tag is taken here; Unity's Camera.main needs the
		/// MainCamera tag.
		/// </summary>
		public static Camera main { get { return allCameras.FirstOrDefault(); } }
		public static Camera[] allCameras
		{
			get { return Object.FindObjectsOfType(typeof(Camera)).Cast<Camera>().Where(c => c.enabled).ToArray(); }
		}
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 p = transform.position;
			return new Vector3(p.x + position.x - Screen.width / 2f, p.y + position.y - Screen.height / 2f, p.z + position.z);
		}
		internal Vector3 WorldToScreenPoint(Vector3 world)
		{
			Vector3 p = transform.position;
			return new Vector3(world.x - p.x + Screen.width / 2f, world.y - p.y + Screen.height / 2f, world.z - p.z);
		}
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 o = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			return new Ray(o, new Vector3(0, 0, 1));
		}
	}

	public class AudioClip : Object
	{
		internal float length = 1;
		internal AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	/// <summary>Plays nothing: it logs the clip's name, and isPlaying holds for the clip's length.</summary>
	public class AudioSource : Behaviour
	{
		internal AudioClip clip;
		float until = -1;
		public bool isPlaying { get { return Time.time < until; } }
		public void Play()
		{
			if (clip == null) return;
			Debug.Log("[audio] play " + clip.name);
			until = Time.time + clip.length;
		}
		public void Stop() { until = -1; }
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1); }
		/// <summary>
		/// volumeScale is ignored here; Unity scales the clip's volume by it.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip != null) Debug.Log("[audio] sfx " + clip.name);
		}
	}

	/// <summary>Keeps the state it was asked to play; nothing animates: a state's clip, where the
	/// player gave one, jumps to its last frame.</summary>
	public class Animator : Behaviour
	{
		internal string state;
		internal readonly System.Collections.Generic.Dictionary<string, Action> clips = new System.Collections.Generic.Dictionary<string, Action>();
		public void Play(string stateName)
		{
			state = stateName;
			Action clip;
			if (clips.TryGetValue(stateName, out clip)) clip();
		}
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission { get; set; }
		public float emissionRate { get; set; }
		public float playbackSpeed { get; set; }
		internal ParticleSystem() { enableEmission = true; emissionRate = 10; playbackSpeed = 1; }
	}
}
