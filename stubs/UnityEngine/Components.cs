// Stands in for the Unity engine: rendering, camera, physics, sound, input, time, saved settings
// and scene loading, each kept as plain state that the host can read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Mesh : Object { }

	public class Font : Object { }

	public class AudioClip : Object { }

	public class Material : Object
	{
		public Color color = Color.white;
		private readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public Material() { }

		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			offsets = new Dictionary<string, Vector2>(source.offsets);
		}

		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }

		public Vector2 GetTextureOffset(string propertyName)
		{
			Vector2 offset;
			return offsets.TryGetValue(propertyName, out offset) ? offset : new Vector2(0f, 0f);
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		private Material instance;

		/// <summary>
		/// The renderer's own copy of the shared material, made on first use.
		/// </summary>
		public Material material
		{
			get
			{
				if (instance is null)
				{
					instance = sharedMaterial is null ? new Material() : new Material(sharedMaterial);
				}
				return instance;
			}
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	/// <summary>
	/// A box around center, sized by size and the object's scale; rotation is ignored.
	/// </summary>
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public static class Physics
	{
		/// <summary>
		/// The nearest enabled box collider in the scene that the ray meets within maxDistance.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			float nearest = maxDistance;
			foreach (GameObject go in EngineHost.Live())
			{
				foreach (BoxCollider box in go.GetComponents<BoxCollider>())
				{
					Vector3 scale = go.transform.lossyScale;
					Vector3 middle = go.transform.position + Vector3.Scale(scale, box.center);
					Vector3 half = Vector3.Scale(scale, box.size) / 2f;
					float distance;
					if (box.enabled && Meets(ray, middle, half, out distance) && distance <= nearest)
					{
						nearest = distance;
						hitInfo = new RaycastHit { collider = box };
					}
				}
			}
			return !(hitInfo.collider is null);
		}

		private static bool Meets(Ray ray, Vector3 middle, Vector3 half, out float distance)
		{
			float near = 0f;
			float far = float.PositiveInfinity;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z };
			float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] min = { middle.x - Math.Abs(half.x), middle.y - Math.Abs(half.y), middle.z - Math.Abs(half.z) };
			float[] max = { middle.x + Math.Abs(half.x), middle.y + Math.Abs(half.y), middle.z + Math.Abs(half.z) };
			for (int i = 0; i < 3; i++)
			{
				if (d[i] == 0f)
				{
					if (o[i] < min[i] || o[i] > max[i]) { distance = 0f; return false; }
					continue;
				}
				float t1 = (min[i] - o[i]) / d[i];
				float t2 = (max[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			distance = near;
			return near <= far;
		}
	}

	public enum CameraClearFlags
	{
		Skybox = 1,
		SolidColor = 2
	}

	/// <summary>
	/// A perspective camera looking along +z from its position; rect is its share of the screen.
	/// </summary>
	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public float depth;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public Color backgroundColor;
		public int cullingMask = -1;
		public float fieldOfView = 60f;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in EngineHost.Live())
				{
					Camera cam = go.GetComponent<Camera>();
					if (go.CompareTag("MainCamera") && !(cam is null) && cam.enabled) { return cam; }
				}
				return null;
			}
		}

		public Rect pixelRect
		{
			get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
		}

		private float TanHalfFov { get { return (float)Math.Tan(fieldOfView * Math.PI / 360.0); } }

		public Ray ScreenPointToRay(Vector3 position)
		{
			Rect p = pixelRect;
			float nx = (position.x - p.x) / p.width * 2f - 1f;
			float ny = (position.y - p.y) / p.height * 2f - 1f;
			Vector3 direction = new Vector3(nx * TanHalfFov * p.width / p.height, ny * TanHalfFov, 1f);
			return new Ray(transform.position, direction);
		}

		/// <summary>
		/// The pixel where a world point shows; z is its depth in front of the camera.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Rect p = pixelRect;
			Vector3 d = position - transform.position;
			float nx = d.x / d.z / (TanHalfFov * p.width / p.height);
			float ny = d.y / d.z / TanHalfFov;
			return new Vector3(p.x + (nx + 1f) / 2f * p.width, p.y + (ny + 1f) / 2f * p.height, d.z);
		}
	}

	/// <summary>
	/// Keeps its playing state and records each clip that it starts in EngineHost.Heard.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool playOnAwake = true;
		public float pitch = 1f;
		public float spatialBlend;
		public float panStereo;

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = !(clip is null);
			if (isPlaying)
			{
				EngineHost.Heard.Add(new KeyValuePair<AudioSource, AudioClip>(this, clip));
			}
		}

		public void Stop() { isPlaying = false; }

		public void Pause() { isPlaying = false; }

		public void PlayOneShot(AudioClip oneShot)
		{
			if (!(oneShot is null))
			{
				EngineHost.Heard.Add(new KeyValuePair<AudioSource, AudioClip>(this, oneShot));
			}
		}
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
	}

	public enum KeyCode
	{
		Escape = 27
	}

	/// <summary>
	/// Presses hold for the one frame that the host gives them to.
	/// </summary>
	public static class Input
	{
		public static Vector3 mousePosition { get; internal set; }

		public static bool GetMouseButtonDown(int button) { return button == 0 && EngineHost.mouseDown; }

		public static bool GetKeyDown(KeyCode key) { return EngineHost.keysDown.Contains(key); }
	}

	public static class Screen
	{
		public static int width { get; private set; } = 960;
		public static int height { get; private set; } = 640;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float smoothDeltaTime { get; internal set; }
		public static float timeScale = 1f;
	}

	/// <summary>
	/// Kept in memory for the session.
	/// </summary>
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0)
		{
			int value;
			return ints.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) { ints[key] = value; }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>
		/// The scene that the host built for index replaces the current one at the end of the frame.
		/// </summary>
		public static void LoadScene(int sceneBuildIndex) { EngineHost.RequestLoad(sceneBuildIndex); }
	}
}
