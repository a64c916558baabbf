// Stand-in for the Unity engine's rendering types (Camera, Renderer, Material, Shader, Mesh, LineRenderer,
// particles, Light, GUIText, Gizmos): they hold the values set on them and draw nothing. The camera
// projects (perspective, 60 degrees, looking along +z) and tells which renderers it sees.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new shader in this stub, unlike Unity, where Shader.Find returns null
		/// for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Shader shader;
		public Texture mainTexture;
		public Color color = Color.white;
		public Vector2 mainTextureOffset, mainTextureScale = new Vector2(1, 1);
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			name = source.name; shader = source.shader; mainTexture = source.mainTexture; color = source.color;
			mainTextureOffset = source.mainTextureOffset; mainTextureScale = source.mainTextureScale;
		}
		/// <summary>
		/// This stub ignores the text and leaves the shader null, unlike Unity, which builds the
		/// material's shader from the given source.
		/// </summary>
		public Material(string contents) { }
		/// <summary>
		/// Only "_MainTex" is kept and other names are ignored, unlike Unity, which sets the offset
		/// of any texture property.
		/// </summary>
		public void SetTextureOffset(string prop, Vector2 offset) { if (prop == "_MainTex") mainTextureOffset = offset; }
		public void SetTextureScale(string prop, Vector2 scale) { if (prop == "_MainTex") mainTextureScale = scale; }
	}

	public class Renderer : Component
	{
		bool m_enabled = true;
		Material m_shared;
		bool m_instanced;
		internal bool m_wasVisible;
		public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
		public Material sharedMaterial { get { return m_shared; } set { m_shared = value; m_instanced = false; } }
		/// <summary>As in Unity: the first read gives this renderer its own copy of the shared material.</summary>
		public Material material
		{
			get
			{
				if (!m_instanced) { m_shared = m_shared != null ? new Material(m_shared) : new Material((Shader)null); m_instanced = true; }
				return m_shared;
			}
			set { m_shared = value; m_instanced = true; }
		}
		/// <summary>
		/// The box is centred on the position and sized by the world scale, unlike Unity, which
		/// bounds the mesh actually drawn.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
		/// <summary>True while the main camera's view holds the object.</summary>
		public bool isVisible { get { return IsVisibleTo(Camera.main); } }
		internal bool IsVisibleTo(Camera cam) { return m_enabled && gameObject.active && cam != null && cam.Sees(transform.position); }
		internal override void CopyTo(Component clone, Func<object, object> remap)
		{
			Renderer r = (Renderer)clone;
			r.m_enabled = m_enabled;
			r.m_shared = m_shared;
		}
	}
	public class MeshRenderer : Renderer { }

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public Color[] colors = new Color[0];
		public int[] triangles = new int[0];
		public void Clear() { vertices = new Vector3[0]; uv = new Vector2[0]; colors = new Color[0]; triangles = new int[0]; }
	}
	public class MeshFilter : Component
	{
		public Mesh mesh, sharedMesh;
		internal override void CopyTo(Component clone, Func<object, object> remap) { ((MeshFilter)clone).mesh = mesh; ((MeshFilter)clone).sharedMesh = sharedMesh; }
	}
	public class SkinnedMeshRenderer : Renderer
	{
		public Transform[] bones = new Transform[0];
		public Mesh sharedMesh;
		internal override void CopyTo(Component clone, Func<object, object> remap)
		{
			base.CopyTo(clone, remap);
			SkinnedMeshRenderer s = (SkinnedMeshRenderer)clone;
			s.bones = (Transform[])remap(bones);
			s.sharedMesh = sharedMesh;
		}
	}

	public class LineRenderer : Renderer
	{
		Vector3[] m_positions = new Vector3[2];
		public bool useWorldSpace = true;
		public float startWidth, endWidth;
		public Color startColor, endColor;
		public void SetPosition(int index, Vector3 position) { if (index >= 0 && index < m_positions.Length) m_positions[index] = position; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
	}


	public class ParticleEmitter : Component
	{
		public bool emit = true, enabled = true, useWorldSpace;
		public float minSize = 0.1f, maxSize = 0.1f, minEnergy = 3f, maxEnergy = 3f, minEmission = 50f, maxEmission = 50f;
		public Vector3 localVelocity, worldVelocity, rndVelocity;
		public void ClearParticles() { }
		internal override void CopyTo(Component clone, Func<object, object> remap)
		{
			ParticleEmitter p = (ParticleEmitter)clone;
			p.emit = emit; p.enabled = enabled; p.useWorldSpace = useWorldSpace; p.minSize = minSize; p.maxSize = maxSize;
			p.minEnergy = minEnergy; p.maxEnergy = maxEnergy; p.minEmission = minEmission; p.maxEmission = maxEmission;
			p.localVelocity = localVelocity; p.worldVelocity = worldVelocity; p.rndVelocity = rndVelocity;
		}
	}
	public class ParticleRenderer : Renderer
	{
		public float maxParticleSize = 0.25f;
	}

	public sealed class Light : Behaviour
	{
		public Color color = Color.white;
		public float range = 10f;
		internal override void CopyTo(Component clone, Func<object, object> remap)
		{
			base.CopyTo(clone, remap);
			Light l = (Light)clone;
			l.color = color; l.range = range;
		}
	}

	/// <summary>Text on screen at the object's viewport position; it adds its text to the frame's draw list.</summary>
	public sealed class GUIText : Behaviour
	{
		public string text = "";
		public Material material = new Material((Shader)null);
		public Font font;
		public int fontSize;
		public Vector2 pixelOffset;
		internal override void CopyTo(Component clone, Func<object, object> remap)
		{
			base.CopyTo(clone, remap);
			GUIText g = (GUIText)clone;
			g.text = text; g.material = new Material(material); g.font = font; g.fontSize = fontSize; g.pixelOffset = pixelOffset;
		}
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawIcon(Vector3 center, string name) { }
	}

	public sealed class Camera : Behaviour
	{
		public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, depth, orthographicSize = 5f;
		public bool orthographic;

		/// <summary>The first enabled camera on an active object tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.SceneObjects())
					if (go.active && go.tag == "MainCamera")
					{
						Camera c = go.GetComponent<Camera>();
						if (c != null && c.enabled) return c;
					}
				return null;
			}
		}
		float Aspect { get { return Screen.height > 0 ? (float)Screen.width / Screen.height : 1f; } }
		float TanHalf { get { return (float)Math.Tan(fieldOfView * Math.PI / 360.0); } }

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 c = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			if (orthographic)
				return new Vector3(0.5f + c.x / (2 * orthographicSize * Aspect), 0.5f + c.y / (2 * orthographicSize), c.z);
			float z = Math.Abs(c.z) < 1e-6f ? 1e-6f : c.z;
			return new Vector3(0.5f + c.x / (2 * z * TanHalf * Aspect), 0.5f + c.y / (2 * z * TanHalf), c.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = WorldToViewportPoint(p);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector3 c = orthographic
				? new Vector3((v.x - 0.5f) * 2 * orthographicSize * Aspect, (v.y - 0.5f) * 2 * orthographicSize, v.z)
				: new Vector3((v.x - 0.5f) * 2 * v.z * TanHalf * Aspect, (v.y - 0.5f) * 2 * v.z * TanHalf, v.z);
			return transform.position + transform.rotation * c;
		}
		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			return ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z));
		}
		internal bool Sees(Vector3 p)
		{
			Vector3 v = WorldToViewportPoint(p);
			return v.z > 0 && v.x >= 0 && v.x <= 1 && v.y >= 0 && v.y <= 1;
		}
		internal override void CopyTo(Component clone, Func<object, object> remap)
		{
			base.CopyTo(clone, remap);
			Camera c = (Camera)clone;
			c.fieldOfView = fieldOfView; c.nearClipPlane = nearClipPlane; c.farClipPlane = farClipPlane; c.depth = depth;
			c.orthographic = orthographic; c.orthographicSize = orthographicSize;
		}
	}
}
