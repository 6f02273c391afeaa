// Stand-in for the Unity engine: time, input, screen, saved preferences, the application, the log, layers,
// physics queries (no simulation), and components that keep state only (animation, sound, camera, rendering).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	public class UnityException : Exception { }

	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float timeScale = 1f;
		public static int frameCount { get; private set; }
		internal static void Reset() { time = 0; deltaTime = 0; timeScale = 1f; frameCount = 0; }
		internal static void Advance(float frame) { deltaTime = frame * timeScale; time += deltaTime; frameCount++; }
	}

	public static class Debug
	{
		static void Write(TextWriter to, object message)
		{
			string line = message == null ? "Null" : message.ToString();
			Host.log.Add(line);
			to.WriteLine(line);
		}
		public static void Log(object message) { Write(Console.Out, message); }
		public static void LogError(object message) { Write(Console.Error, message); }
		/// <summary>
		/// Draws nothing; Unity shows the ray in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class Application
	{
		// Beside the running program, so that each build keeps its own saved data from one run to the next.
		public static string persistentDataPath = Path.Combine(AppContext.BaseDirectory, "persistentData");
		/// <summary>
		/// Only records the index for the host; no scene is loaded, whereas Unity replaces the
		/// current scene.
		/// </summary>
		public static void LoadLevel(int index) { Host.levelRequested = index; Debug.Log("LoadLevel " + index); }
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}

	// A real key/value store, written to a file under persistentDataPath on Save() and read back at the next start.
	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> values = new Dictionary<string, JsonElement>();
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
		internal static void Reload(bool fromFile)
		{
			values = new Dictionary<string, JsonElement>();
			if (!fromFile) { if (File.Exists(FilePath)) File.Delete(FilePath); return; }
			if (File.Exists(FilePath)) values = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath));
		}
		static void Set(string key, object value) { values[key] = JsonSerializer.SerializeToElement(value); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { JsonElement e; return values.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out int v) ? v : defaultValue; }
		public static float GetFloat(string key, float defaultValue) { JsonElement e; return values.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.Number ? e.GetSingle() : defaultValue; }
		public static string GetString(string key, string defaultValue) { JsonElement e; return values.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue; }
		/// <summary>
		/// Only this writes the file; Unity also writes preferences when the application quits, so
		/// unsaved values survive there but not here.
		/// </summary>
		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
		}
	}

	public enum KeyCode { A = 97 }
	public enum TouchPhase { Began = 0, Moved = 1 }
	public enum iPhoneTouchPhase { Began = 0, Moved = 1 }
	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}
	public struct iPhoneTouch
	{
		public int fingerId;
		public Vector2 position;
		public iPhoneTouchPhase phase;
	}

	public static class Input
	{
		internal static readonly HashSet<string> keys = new HashSet<string>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 acceleration { get; internal set; }
		public static Touch[] touches { get; internal set; }
		internal static void Reset() { keys.Clear(); axes.Clear(); acceleration = Vector3.zero; touches = new Touch[0]; }
		public static bool anyKey { get { return keys.Count > 0; } }
		public static bool GetKey(string name) { return keys.Contains(name.ToLower()); }
		public static bool GetKey(KeyCode key) { return keys.Contains(key.ToString().ToLower()); }
		public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0f; }
		public static void ResetInputAxes() { keys.Clear(); axes.Clear(); }
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
	}

	public static class iPhoneInput
	{
		public static int touchCount { get { return Input.touchCount; } }
		public static iPhoneTouch[] touches
		{
			get { return Array.ConvertAll(Input.touches, t => new iPhoneTouch { fingerId = t.fingerId, position = t.position, phase = (iPhoneTouchPhase)t.phase }); }
		}
	}

	public struct Resolution { public int width, height; }

	public static class Screen
	{
		public static int width { get; internal set; }
		public static int height { get; internal set; }
		internal static void Reset() { width = 800; height = 480; }
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
		public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
	}

	public static class SystemInfo { public static bool supportsImageEffects { get { return true; } } }

	public static class LayerMask
	{
		static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		static readonly List<string> names = new List<string>();
		internal static void Reset() { names.Clear(); names.AddRange(builtIn); while (names.Count < 8) names.Add(""); }
		// Each new layer name gets the next free number, stable for the run.
		public static int NameToLayer(string layerName)
		{
			// Unity returns -1 for a name not defined among its 32 layers; here an unknown name is
			// appended, the first in a fresh run getting 8, and "" appends anew each time.
			if (names.Count == 0) Reset();
			int i = names.IndexOf(layerName);
			if (i >= 0 && layerName != "") return i;
			names.Add(layerName);
			return names.Count - 1;
		}
		public static string LayerToName(int layer) { if (names.Count == 0) Reset(); return layer >= 0 && layer < names.Count ? names[layer] : ""; }
	}

	public struct RaycastHit
	{
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	// Physics is not simulated: queries test the bounds of active colliders (size, centred on the transform).
	public static class Physics
	{
		static readonly HashSet<long> ignored = new HashSet<long>();
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
		{
			long key = Math.Min(layer1, layer2) * 64L + Math.Max(layer1, layer2);
			if (ignore) ignored.Add(key); else ignored.Remove(key);
		}
		public static bool GetIgnoreLayerCollision(int layer1, int layer2) { return ignored.Contains(Math.Min(layer1, layer2) * 64L + Math.Max(layer1, layer2)); }
		internal static void Reset() { ignored.Clear(); }

		static List<Collider> Colliders(int layerMask)
		{
			List<Collider> list = new List<Collider>();
			foreach (GameObject go in Host.objects.ToArray())
				if (go.activeInHierarchy && ((1 << go.layer) & layerMask) != 0)
					foreach (Collider c in go.GetComponents<Collider>()) if (c.enabled) list.Add(c);
			return list;
		}
		static void Bounds(Collider c, out Vector3 min, out Vector3 max)
		{
			// Every collider, capsule and mesh too, is treated as a box aligned to the world axes,
			// ignoring rotation; Unity uses the collider's real shape and orientation.
			Vector3 s = Vector3.Scale(c.size, c.transform.lossyScale) * 0.5f, p = c.transform.position;
			s = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
			min = p - s; max = p + s;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { return Raycast(origin, direction, out hitInfo, float.PositiveInfinity, -1); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) { return Raycast(origin, direction, out hitInfo, distance, -1); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = distance;
			bool hit = false;
			foreach (Collider c in Colliders(layerMask))
			{
				Vector3 min, max;
				Bounds(c, out min, out max);
				// near starts at 0, so a ray starting inside a box hits it at distance 0, at the
				// origin; Unity's raycast does not report colliders that contain the origin.
				float near = 0f, far = best;
				bool miss = false;
				for (int axis = 0; axis < 3 && !miss; axis++)
				{
					float o = axis == 0 ? origin.x : axis == 1 ? origin.y : origin.z;
					float v = axis == 0 ? d.x : axis == 1 ? d.y : d.z;
					float lo = axis == 0 ? min.x : axis == 1 ? min.y : min.z, hi = axis == 0 ? max.x : axis == 1 ? max.y : max.z;
					if (Math.Abs(v) < 1e-8f) { miss = o < lo || o > hi; continue; }
					float t1 = (lo - o) / v, t2 = (hi - o) / v;
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
					miss = near > far;
				}
				if (miss || near > best) continue;
				best = near;
				hit = true;
				hitInfo = new RaycastHit { point = origin + d * near, distance = near, collider = c };
			}
			return hit;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius) { return OverlapSphere(position, radius, -1); }
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			List<Collider> list = new List<Collider>();
			foreach (Collider c in Colliders(layerMask))
			{
				Vector3 min, max;
				Bounds(c, out min, out max);
				Vector3 nearest = new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
				if (Vector3.Distance(nearest, position) <= radius) list.Add(c);
			}
			return list.ToArray();
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 size = Vector3.one;
	}
	public class CapsuleCollider : Collider { }
	public class MeshCollider : Collider { }
	/// <summary>
	/// SimpleMove always returns true, where Unity returns whether the controller is grounded.
	/// </summary>
	public class CharacterController : Collider
	{
		// Moves the transform; gravity and obstacles are not simulated.
		public bool SimpleMove(Vector3 speed) { transform.position += new Vector3(speed.x, 0, speed.z) * Time.deltaTime; return true; }
	}

	public class Collision
	{
		public Collision(Collider other) { collider = other; }
		public Collider collider { get; private set; }
		public Transform transform { get { return collider.transform; } }
	}

	public enum ForceMode { Force = 0, Impulse = 1 }
	public class Rigidbody : Component
	{
		public bool isKinematic, useGravity = true;
		public Vector3 velocity, angularVelocity;
		public float mass = 1f;
		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		/// <summary>
		/// Both modes add force / mass to velocity at once, like Unity's Impulse; Unity's Force
		/// mode also scales by the physics step. Velocity moves nothing here.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode) { if (!isKinematic) velocity += force / mass; }
	}

	public enum WrapMode { Once = 1, Loop = 2 }
	public class AnimationClip : Object { }
	public class AnimationState
	{
		public string name;
		public float length = 1f, speed = 1f, time;
		public WrapMode wrapMode;
	}
	// Keeps which state plays; the playing state's time runs with the frames.
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationState playing;
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				// Any name gets a state, made on first use; Unity gives null for a clip the
				// Animation does not hold.
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState { name = name };
				return s;
			}
		}
		public bool IsPlaying(string name) { return playing != null && playing.name == name; }
		public bool Play(string name) { playing = this[name]; playing.time = 0; return true; }
		public void CrossFade(string name) { if (!IsPlaying(name)) Play(name); }
		internal void Advance() { if (playing != null && enabled) playing.time += Time.deltaTime * playing.speed; }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && (bool)v; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
	}

	public class AudioClip : Object { }
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public readonly List<AudioClip> oneShots = new List<AudioClip>();
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying never turns false again here; in Unity it does when the clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void PlayOneShot(AudioClip clip) { oneShots.Add(clip); }
	}

	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		public int cullingMask = -1;
		public float fieldOfView = 60f;
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Host.objects.ToArray())
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled && go.tag == "MainCamera" && go.activeInHierarchy) return c;
				}
				return null;
			}
		}
		public float aspect { get { return Screen.width * rect.width / (Screen.height * rect.height); } }
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = transform.InverseTransformDirection(p - transform.position);
			float h = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2) * v.z;
			float w = Screen.width * rect.width, ht = Screen.height * rect.height;
			return new Vector3((v.x / (h * aspect) + 1) / 2 * w, (v.y / h + 1) / 2 * ht, v.z);
		}
	}

	public class Shader : Object
	{
		/// <summary>
		/// Returns a shader for any name; Unity returns null when no shader has that name.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
		public bool isSupported { get { return true; } }
	}
	public class Material : Object
	{
		public Shader shader;
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public Material(Shader shader) { this.shader = shader; }
		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
		public Texture GetTexture(string propertyName) { Texture t; return textures.TryGetValue(propertyName, out t) ? t : null; }
	}
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}
	public class MeshRenderer : Renderer { }
	public static class RenderSettings
	{
		public static Material skybox;
		public static bool fog;
	}

	public enum TextureFormat { RGBA32 = 4 }
	public class Texture : Object
	{
		public int width, height;
	}
	// Keeps its pixels; nothing is drawn.
	public class Texture2D : Texture
	{
		public TextureFormat format = TextureFormat.RGBA32;
		Color[] pixels;
		public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { this.format = format; }
		public Color[] GetPixels(int miplevel) { return (Color[])pixels.Clone(); }
		public void SetPixels(Color[] colors, int miplevel) { pixels = (Color[])colors.Clone(); }
		public Color GetPixelBilinear(float u, float v)
		{
			// No filtering or wrapping: the nearest pixel with clamped coordinates, e.g. u 0.5 on
			// a 4-wide texture gives x 2 and u 1.2 gives x 3; Unity interpolates between pixels.
			int x = (int)Mathf.Clamp(u * width, 0, width - 1), y = (int)Mathf.Clamp(v * height, 0, height - 1);
			return pixels[y * width + x];
		}
		public void Apply() { }
		// Images are not decoded or compressed: loading keeps the texture as it is, encoding gives its RGBA bytes.
		public bool LoadImage(byte[] data) { return data.Length > 0; }
		public byte[] EncodeToPNG()
		{
			byte[] bytes = new byte[pixels.Length * 4];
			for (int i = 0; i < pixels.Length; i++)
			{
				bytes[4 * i] = (byte)(pixels[i].r * 255); bytes[4 * i + 1] = (byte)(pixels[i].g * 255);
				bytes[4 * i + 2] = (byte)(pixels[i].b * 255); bytes[4 * i + 3] = (byte)(pixels[i].a * 255);
			}
			return bytes;
		}
	}

	/// <summary>
	/// Load never returns null here, while Unity returns null for a path with no asset.
	/// </summary>
	public static class Resources
	{
		// Art is not in the repository: every asset loads as a blank placeholder texture.
		public static Object Load(string path) { return new Texture2D(1, 1) { name = path }; }
	}

	public class GUIStyleState { public Color textColor; }
	public class GUIStyle
	{
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}
	public static class GUI
	{
		public static void BeginGroup(Rect position) { }
		public static void EndGroup() { }
		public static void DrawTexture(Rect position, Texture image) { }
	}
}
