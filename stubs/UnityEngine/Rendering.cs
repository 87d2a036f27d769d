// Stand-in for what the Unity engine draws and hits: renderers, materials, text, particles, colliders, cameras and raycasts; no picture is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Material : Object
	{
		public Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public Dictionary<string, Color> colors = new Dictionary<string, Color>();
		internal HashSet<string> properties = new HashSet<string> { "_Color", "_MainTex" };
		public Vector2 mainTextureScale = new Vector2(1, 1);

		public Material(string name, params string[] extra)
		{
			this.name = name;
			properties.UnionWith(extra);
			colors["_Color"] = Color.white;
			foreach (string p in extra.Where(p => p.EndsWith("Color"))) colors[p] = Color.white;
		}
		public Material(Material source)
		{
			name = source.name;
			textures = new Dictionary<string, Texture>(source.textures);
			colors = new Dictionary<string, Color>(source.colors);
			properties = new HashSet<string>(source.properties);
			mainTextureScale = source.mainTextureScale;
		}
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public bool HasProperty(string name) { return properties.Contains(name); }
		public void SetTexture(string name, Texture t) { textures[name] = t; }
		public Texture GetTexture(string name) { Texture t; textures.TryGetValue(name, out t); return t; }
		public void SetColor(string name, Color c) { colors[name] = c; }
		public Color GetColor(string name) { Color c; return colors.TryGetValue(name, out c) ? c : new Color(0, 0, 0, 0); }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] sharedMaterials = new Material[0];
		bool own;

		public Material sharedMaterial { get { return sharedMaterials.FirstOrDefault(); } }
		public Material material
		{
			get
			{
				if (!own && sharedMaterials.Length > 0) { sharedMaterials[0] = new Material(sharedMaterials[0]); own = true; }
				return sharedMaterial;
			}
			set
			{
				if (sharedMaterials.Length == 0) sharedMaterials = new Material[1];
				sharedMaterials[0] = value;
				own = true;
			}
		}
		/// <summary>
		/// The box here is just the transform's position and absolute lossy scale, stretched by the
		/// text size for a TextMesh, whereas Unity gives the mesh's world bounds.
		/// </summary>
		public Bounds bounds
		{
			get
			{
				TextMesh text = GetComponent<TextMesh>();
				Vector3 s = transform.lossyScale;
				if (text != null) s = Vector3.Scale(s, text.Size());
				return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
			}
		}
		internal override Component Copy()
		{
			Renderer r = (Renderer)base.Copy();
			r.sharedMaterials = sharedMaterials.Select(m => m == null ? null : new Material(m)).ToArray();
			return r;
		}
	}

	public class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class Font : Object
	{
		public Material material;
		public Font(string name) { this.name = name; material = new Material(name); }
	}

	// Text: a character is characterSize high and six tenths of it wide.
	public class TextMesh : Component
	{
		public string text = string.Empty;
		public Font font;
		public float characterSize = 1;

		internal Vector3 Size()
		{
			string[] lines = (text ?? string.Empty).Split('\n');
			return new Vector3(lines.Max(l => l.Length) * characterSize * 0.6f, lines.Length * characterSize, 0);
		}
	}

	public class ParticleSystem : Component
	{
		public int emitted;
		public bool isPlaying;
		public void Emit(int count) { emitted += count; }
		public void Play() { isPlaying = true; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public Bounds bounds
		{
			get
			{
				BoxCollider box = this as BoxCollider;
				Vector3 s = Vector3.Scale(transform.lossyScale, box == null ? Vector3.one : box.size);
				return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
		public Transform transform { get { return collider.transform; } }
	}

	public static class LayerMask
	{
		public static int NameToLayer(string name)
		{
			return Array.IndexOf(new[] { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" }, name);
		}
	}

	public static class Physics
	{
		// The enabled collider of an active object, on a layer that the mask lets through, whose box holds the ray's point, nearest the camera.
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) { return Raycast(ray, out hit, distance, ~(1 << 2)); }
		/// <summary>
		/// The ray's direction is ignored here: a collider is hit when the origin's x and y fall
		/// inside its box and its centre lies 0 to distance ahead in z. Unity instead traces the
		/// ray against the colliders' shapes.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
		{
			hit = new RaycastHit();
			foreach (Collider c in Engine.objects.Where(g => g.activeInHierarchy && (layerMask & 1 << g.layer) != 0)
				.SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).Reverse())
			{
				Bounds b = c.bounds;
				float d = b.center.z - ray.origin.z;
				if (Math.Abs(ray.origin.x - b.center.x) > b.extents.x || Math.Abs(ray.origin.y - b.center.y) > b.extents.y || d < 0 || d > distance) continue;
				if (hit.collider == null || d < hit.distance) { hit.collider = c; hit.distance = d; }
			}
			return hit.collider != null;
		}
	}

	// Every camera maps the screen onto the world the same plain orthographic way: the screen's middle at (0, 0), 2 * orthographicSize high.
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		const float depth = 100;

		public static Camera main
		{
			get { return Engine.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.camera).FirstOrDefault(c => c != null); }
		}
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		/// <summary>
		/// Fixed at a tenth of the screen height whatever orthographicSize holds, whereas in Unity
		/// each camera's size and transform set the mapping.
		/// </summary>
		static float unit { get { return Screen.height / 10f; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			return new Vector3((p.x - Screen.width / 2f) / unit, (p.y - Screen.height / 2f) / unit, p.z - 10);
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			return new Vector3(w.x * unit + Screen.width / 2f, w.y * unit + Screen.height / 2f, w.z + 10);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			return ScreenToWorldPoint(new Vector3(v.x * Screen.width, v.y * Screen.height, v.z));
		}
		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 w = ScreenToWorldPoint(p);
			return new Ray(new Vector3(w.x, w.y, -depth), Vector3.forward);
		}
	}
}
