// Stand-in for the engine's rendering: renderers with their materials, textures, text meshes,
// cameras (perspective maths for rays and screen points, nothing drawn), GUI textures, lights,
// particle systems, meshes, render and lightmap settings, and the screen (1280x720).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Texture mainTexture { get; set; }
		public Vector2 mainTextureOffset { get; set; }

		// The main colour is the "_Color" property; a colour never set reads as white.
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

		public Color GetColor(string propertyName)
		{
			Color c;
			return colors.TryGetValue(propertyName, out c) ? c : Color.white;
		}

		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }

		internal Material Copy()
		{
			Material m = new Material();
			m.name = name;
			m.mainTexture = mainTexture;
			m.mainTextureOffset = mainTextureOffset;
			foreach (KeyValuePair<string, Color> c in colors) m.colors[c.Key] = c.Value;
			return m;
		}
	}

	public class Renderer : Component
	{
		bool isEnabled = true;
		Material shared;
		bool instanced;
		// What the last frame's visibility check saw (Host sends OnBecameVisible/Invisible on a change).
		internal bool wasVisible;

		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }

		public bool isVisible { get { return isEnabled && go.activeInHierarchy; } }

		public Material sharedMaterial
		{
			get
			{
				if (shared == null) shared = new Material();
				return shared;
			}
		}

		// The renderer's own copy of its material, made the first time it is asked for.
		public Material material
		{
			get
			{
				if (!instanced)
				{
					shared = sharedMaterial.Copy();
					instanced = true;
				}
				return shared;
			}
		}

		internal override Component CloneFor(GameObject owner)
		{
			Renderer copy = (Renderer)base.CloneFor(owner);
			copy.instanced = false;
			copy.wasVisible = false;
			return copy;
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class TextMesh : Component
	{
		string current = "";

		public string text
		{
			get { return current; }
			set
			{
				if (value == current) return;
				current = value;
				Host.Print("text " + go.name + ": " + value);
			}
		}
	}

	public class Camera : Behaviour
	{
		float fov = 60f;

		public float fieldOfView { get { return fov; } set { fov = value; } }
		public Color backgroundColor { get; set; }

		// The enabled camera tagged MainCamera; with none in the scene, a blank one is made.
		public static Camera main
		{
			get
			{
				foreach (GameObject g in Host.objects)
					if (g.tag == "MainCamera" && g.activeInHierarchy && !g.destroyed)
					{
						Camera c = (Camera)g.Find(typeof(Camera));
						if (c != null && c.enabled) return c;
					}
				GameObject blank = new GameObject("Main Camera", true, false);
				blank.tag = "MainCamera";
				return (Camera)Host.AddComponent(blank, typeof(Camera));
			}
		}

		float TanHalf { get { return (float)Math.Tan(fov * Math.PI / 360.0); } }
		static float Aspect { get { return (float)Screen.width / Screen.height; } }

		public Ray ScreenPointToRay(Vector3 position)
		{
			float nx = position.x / Screen.width * 2f - 1f, ny = position.y / Screen.height * 2f - 1f;
			Vector3 local = new Vector3(nx * TanHalf * Aspect, ny * TanHalf, 1f);
			return new Ray(transform.position, transform.rotation.Apply(local), Input.TargetAt(position));
		}

		// The screen point of a world point; z is the distance in front of the camera.
		internal Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 local = transform.rotation.inverse.Apply(p - transform.position);
			if (local.z <= 1e-4f) return new Vector3(Screen.width / 2f, Screen.height / 2f, local.z);
			float sx = (local.x / (local.z * TanHalf * Aspect) + 1f) / 2f * Screen.width;
			float sy = (local.y / (local.z * TanHalf) + 1f) / 2f * Screen.height;
			return new Vector3(sx, sy, local.z);
		}
	}

	public class GUITexture : Behaviour
	{
		public Texture texture { get; set; }
		public Rect pixelInset { get; set; }
	}

	public class Light : Behaviour
	{
	}

	public class ParticleSystem : Component
	{
		bool playing;
		bool emission = true;
		Color start = Color.white;

		public bool isPlaying { get { return playing; } }
		public bool enableEmission { get { return emission; } set { emission = value; } }
		public Color startColor { get { return start; } set { start = value; } }

		public void Play() { playing = true; }
		public void Stop() { playing = false; }
	}

	public class Mesh : Object
	{
		Vector3[] points = new Vector3[0];

		// A copy each time, as the engine gives; assign it back to change the mesh.
		public Vector3[] vertices
		{
			get { return (Vector3[])points.Clone(); }
			set { points = (Vector3[])value.Clone(); }
		}
	}

	public class MeshFilter : Component
	{
		Mesh own;

		public Mesh mesh
		{
			get
			{
				if (own == null) own = new Mesh();
				return own;
			}
		}
	}

	public enum FogMode
	{
		Linear = 1
	}

	public static class RenderSettings
	{
		public static bool fog { get; set; }
		public static FogMode fogMode { get; set; }
		public static Color fogColor { get; set; }
		public static float fogStartDistance { get; set; }
		public static float fogEndDistance { get; set; }
		public static Color ambientLight { get; set; }
	}

	public sealed class LightmapData
	{
		public Texture2D lightmapFar { get; set; }
	}

	public static class LightmapSettings
	{
		public static LightmapData[] lightmaps { get; set; }
	}

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		// The density is unknown here, as on a device that reports none.
		public static float dpi { get { return 0; } }
		public static int sleepTimeout { get; set; }
	}

	public static class SleepTimeout
	{
		public static int NeverSleep { get { return -1; } }
		public static int SystemSetting { get { return -2; } }
	}
}
