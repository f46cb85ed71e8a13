// Stand-in for the Unity engine: rendering as plain state (renderers, meshes, materials, textures, cameras,
// particles, text meshes), immediate-mode GUI (labels kept, buttons clicked by the host) and gizmos.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		[NonSerialized] bool ownMaterial;
		/// Whether OnBecameVisible was the last visibility message sent (PlayerLoop's pass).
		[NonSerialized] internal bool reportedVisible;

		/// Visible to a camera; the host sets it (default true).
		public bool isVisible { get; set; } = true;

		/// The renderer's own copy of its material, made on first use.
		public Material material
		{
			get
			{
				if (!ownMaterial) {
					sharedMaterial = sharedMaterial ? (Material)Instantiate(sharedMaterial) : new Material();
					ownMaterial = true;
				}
				return sharedMaterial;
			}
			set { sharedMaterial = value; ownMaterial = true; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		[NonSerialized] bool ownMesh;

		public Mesh mesh
		{
			get
			{
				if (!ownMesh) {
					sharedMesh = sharedMesh ? (Mesh)Instantiate(sharedMesh) : new Mesh();
					ownMesh = true;
				}
				return sharedMesh;
			}
			set { sharedMesh = value; ownMesh = true; }
		}
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];

		public void Clear()
		{
			vertices = new Vector3[0];
			uv = new Vector2[0];
			triangles = new int[0];
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Material() { }
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Font : Object { }

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public Font font;
	}

	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5f, fieldOfView = 60f;

		/// The enabled camera whose GameObject is tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (Behaviour b in PlayerLoop.behaviours)
					if (b is Camera c && c && c.enabled && c.gameObject.activeInHierarchy && c.gameObject.tag == "MainCamera")
						return c;
				return null;
			}
		}

		public float aspect { get { return Screen.height > 0 ? (float)Screen.width / Screen.height : 1f; } }

		/// Orthographic: from the screen point's place on the camera's plane along the camera's forward.
		public Ray ScreenPointToRay(Vector3 position)
		{
			Transform t = transform;
			float sx = position.x / Math.Max(1, Screen.width) * 2f - 1f, sy = position.y / Math.Max(1, Screen.height) * 2f - 1f;
			if (orthographic)
				return new Ray(t.position + t.right * (sx * orthographicSize * aspect) + t.up * (sy * orthographicSize), t.forward);
			float tan = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
			return new Ray(t.position, t.forward + t.right * (sx * tan * aspect) + t.up * (sy * tan));
		}
	}

	public class ParticleEmitter : Component
	{
		public bool enabled = true, emit = true;
		public float minEmission = 50f, maxEmission = 50f, maxEnergy = 3f;
		public Vector3 localVelocity;
		[NonSerialized] internal double lastEmission = -1;

		public void Emit() { lastEmission = PlayerLoop.time; }
	}

	/// With autodestruct, the object goes once its emitter stopped and the last particles' energy ran out.
	public class ParticleAnimator : Component
	{
		public bool autodestruct;

		internal static void Tick()
		{
			foreach (GameObject go in PlayerLoop.objects.ToArray()) {
				if (!go.activeInHierarchy)
					continue;
				ParticleEmitter e = go.GetComponent<ParticleEmitter>();
				if (e == null || !e.enabled)
					continue;
				if (e.emit)
					e.lastEmission = PlayerLoop.time;
				ParticleAnimator a = go.GetComponent<ParticleAnimator>();
				if (a != null && a.autodestruct && !e.emit && e.lastEmission >= 0 && PlayerLoop.time >= e.lastEmission + e.maxEnergy)
					Destroy(go);
			}
		}
	}

	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawRay(Vector3 from, Vector3 direction) { }
		public static void DrawSphere(Vector3 center, float radius) { }
	}

	public class GUIStyle
	{
		public Font font;
	}

	public class GUISkin
	{
		public GUIStyle button = new GUIStyle();
	}

	/// Draws nothing: labels go to PlayerLoop.Labels, a button returns true once after the host clicked its text.
	public static class GUI
	{
		public static GUISkin skin = new GUISkin();

		public static void Label(Rect position, string text) { PlayerLoop.Labels.Add(text); }
		public static bool Button(Rect position, string text) { return PlayerLoop.clicks.Remove(text); }
	}

	public static class GUILayout
	{
		public static void Label(string text) { PlayerLoop.Labels.Add(text); }
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
	}
}
