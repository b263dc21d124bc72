// Stand-in for the Unity engine's rendering and audio, plain: there is no renderer and no mixer.
// Materials, textures, meshes, cameras and audio sources hold the values set on them; a camera
// projects world points onto the screen; played clips are recorded for the host.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new Shader here, while Unity's Shader.Find returns null for a shader it
		/// cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> properties = new Dictionary<string, object>();

		internal Renderer owner;

		public Material(Shader shader) { name = ""; }

		public Material(Material source)
		{
			name = source.name;
			properties = new Dictionary<string, object>(source.properties);
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

		public bool HasProperty(string propertyName) { return properties.ContainsKey(propertyName) || propertyName == "_Color" || propertyName == "_MainTex"; }
		public Color GetColor(string propertyName) { return properties.TryGetValue(propertyName, out object v) ? (Color)v : Color.white; }
		public void SetColor(string propertyName, Color value) { properties[propertyName] = value; }
		public Texture GetTexture(string propertyName) { return properties.TryGetValue(propertyName, out object v) ? (Texture)v : null; }
		public void SetTexture(string propertyName, Texture value) { properties[propertyName] = value; }
		public void SetTextureOffset(string propertyName, Vector2 offset) { properties[propertyName + "_ST"] = offset; }
		public Vector2 GetTextureOffset(string propertyName) { return properties.TryGetValue(propertyName + "_ST", out object v) ? (Vector2)v : Vector2.zero; }
	}

	public class Renderer : Component
	{
		Material[] m_Materials = new Material[1];
		public bool enabled = true;

		public Material sharedMaterial
		{
			get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
			set { if (m_Materials.Length == 0) m_Materials = new Material[1]; m_Materials[0] = value; }
		}

		/// <summary>This renderer's own material: the first read copies a material it does not own yet.</summary>
		public Material material { get { return Own(0); } set { sharedMaterial = value; } }

		/// <summary>A copy of the array of its own materials: changing an element changes nothing until the array is assigned back.</summary>
		public Material[] materials
		{
			get { for (int i = 0; i < m_Materials.Length; i++) Own(i); return (Material[])m_Materials.Clone(); }
			set { m_Materials = (Material[])value.Clone(); }
		}

		Material Own(int i)
		{
			if (i < m_Materials.Length && m_Materials[i] != null && m_Materials[i].owner != this) m_Materials[i] = new Material(m_Materials[i]) { owner = this };
			return i < m_Materials.Length ? m_Materials[i] : null;
		}

		public Bounds bounds
		{
			get
			{
				MeshFilter filter = GetComponent<MeshFilter>();
				Bounds local = filter != null && filter.sharedMesh != null ? filter.sharedMesh.bounds : new Bounds(Vector3.zero, Vector3.one);
				// The stub scales the local box by lossyScale and moves its centre but ignores
				// rotation, unlike Unity, whose Renderer.bounds is the world axis-aligned box
				// around the rotated mesh.
				return new Bounds(transform.TransformPoint(local.center), Vector3.Scale(local.size, transform.lossyScale));
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		Color[] m_Colors = new Color[0];

		public Color[] colors { get { return (Color[])m_Colors.Clone(); } set { m_Colors = (Color[])value.Clone(); } }

		public Bounds bounds
		{
			get
			{
				if (vertices.Length == 0) return new Bounds(Vector3.zero, Vector3.zero);
				Vector3 lo = vertices.Aggregate(Vector3.Min), hi = vertices.Aggregate(Vector3.Max);
				return new Bounds((lo + hi) * 0.5f, hi - lo);
			}
		}

		/// <summary>Bakes every instance's vertices through its matrix into this mesh.</summary>
		public void CombineMeshes(CombineInstance[] combine)
		{
			vertices = combine.Where(c => c.mesh != null).SelectMany(c => c.mesh.vertices.Select(c.transform.MultiplyPoint3x4)).ToArray();
			m_Colors = combine.Where(c => c.mesh != null).SelectMany(c => c.mesh.m_Colors).ToArray();
		}
	}

	public struct CombineInstance
	{
		public Mesh mesh;
		public Matrix4x4 transform;
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		public Mesh mesh { get { return sharedMesh ?? (sharedMesh = new Mesh()); } set { sharedMesh = value; } }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, nearClipPlane = 0.3f, orthographicSize = 5f;
		public Rect rect = new Rect(0, 0, 1, 1);

		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main { get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); } }

		float PixelWidth { get { return Screen.width * rect.width; } }
		float PixelHeight { get { return Screen.height * rect.height; } }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = transform.InverseTransformDirection(position - transform.position);
			float halfHeight = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * p.z;
			float aspect = PixelWidth / PixelHeight;
			return new Vector3((p.x / (halfHeight * aspect) * 0.5f + 0.5f) * PixelWidth + rect.x * Screen.width,
				(p.y / halfHeight * 0.5f + 0.5f) * PixelHeight + rect.y * Screen.height, p.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float halfHeight = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * position.z;
			float aspect = PixelWidth / PixelHeight;
			float nx = ((position.x - rect.x * Screen.width) / PixelWidth - 0.5f) * 2f, ny = ((position.y - rect.y * Screen.height) / PixelHeight - 0.5f) * 2f;
			return transform.position + transform.TransformDirection(new Vector3(nx * halfHeight * aspect, ny * halfHeight, position.z));
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720 here, where Unity reports the actual window or display size.
		/// </summary>
		public static int width { get; private set; } = 1280;
		public static int height { get; private set; } = 720;
	}

	public static class Gizmos
	{
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
		public static Color color { get; set; } = Color.white;
		/// <summary>
		/// Draws nothing in this stub; Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}

	public class ParticleSystem : Component
	{
		public float duration = 5f, startLifetime = 5f;
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		double startedAt = -1;

		/// <summary>Playing from Play until the clip's length has gone by, or for ever when it loops.</summary>
		public bool isPlaying
		{
			get { return startedAt >= 0 && (loop || clip == null || Host.time - startedAt < clip.length); }
		}

		public void Play() { startedAt = Host.time; }
		public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { Host.Played.Add(clip); }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f) { Host.Played.Add(clip); }
	}
}
