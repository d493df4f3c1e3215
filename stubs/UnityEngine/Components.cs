// Stand-in for the engine's built-in components and assets: rendering, audio, animation, particles,
// cameras and plain physics. Nothing is drawn or heard; each keeps the values set on it.
using System.Collections.Generic;
using System.Linq;
using EngineStandIn;

namespace UnityEngine
{
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class AudioClip : Object { }
	public class Font : Object { }

	public class Material : Object
	{
		internal Color mainColor = Color.white;
		internal Texture texture;
		internal int queue;
		[System.NonSerialized] internal Dictionary<string, Color> colors = new Dictionary<string, Color>();
		[System.NonSerialized] internal Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		internal Material Copy()
		{
			Material m = Engine.Blank<Material>(name + " (Instance)");
			m.mainColor = mainColor; m.texture = texture; m.queue = queue;
			m.colors = new Dictionary<string, Color>(colors);
			m.offsets = new Dictionary<string, Vector2>(offsets);
			return m;
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return texture; } set { texture = value; } }
		public int renderQueue { set { queue = value; } }
		// Every colour property of the plain shader starts as the main colour.
		public Color GetColor(string property) { Color c; return colors.TryGetValue(property, out c) ? c : mainColor; }
		public void SetColor(string property, Color value)
		{
			if (property == "_Color") mainColor = value;
			colors[property] = value;
		}
		public Vector2 GetTextureOffset(string property) { Vector2 v; return offsets.TryGetValue(property, out v) ? v : Vector2.zero; }
		public void SetTextureOffset(string property, Vector2 offset) { offsets[property] = offset; }
	}

	public class Renderer : Component
	{
		internal bool on = true;
		internal Material[] shared = new Material[0];
		[System.NonSerialized] internal bool instanced;

		public bool enabled { get { return on; } set { on = value; } }
		public Material sharedMaterial
		{
			get { return shared.Length > 0 ? shared[0] : null; }
			set { shared = new[] { value }; instanced = false; }
		}
		public Material[] sharedMaterials { get { return shared.ToArray(); } set { shared = value.ToArray(); instanced = false; } }
		// The first access gives this renderer its own copies, as the engine does.
		public Material[] materials
		{
			get
			{
				if (!instanced) { shared = shared.Select(m => m ? m.Copy() : m).ToArray(); instanced = true; }
				return shared.ToArray();
			}
		}
		public Material material
		{
			get { return materials.FirstOrDefault(); }
			set { shared = new[] { value }; instanced = true; }
		}
	}

	public class MeshRenderer : Renderer { }
	public class ParticleRenderer : Renderer { }

	public class ParticleSystem : Component
	{
		internal bool emitting = true, playing;
		internal float rate = 10, size = 1, speed = 5, lifetime = 5;
		internal Color colour = Color.white;
		internal int particleCount;

		public bool enableEmission { set { emitting = value; } }
		public float emissionRate { get { return rate; } set { rate = value; } }
		public float startSize { get { return size; } set { size = value; } }
		public float startSpeed { get { return speed; } set { speed = value; } }
		public float startLifetime { set { lifetime = value; } }
		public Color startColor { set { colour = value; } }
		public void Play() { playing = true; }
		public void Stop() { playing = false; }
		public void Clear() { particleCount = 0; }
		/// <summary>
		/// Only the count is kept, because Particle's setters drop every value, while Unity
		/// replaces the system's live particles with the given ones.
		/// </summary>
		public void SetParticles(Particle[] particles, int size) { particleCount = size; }

		public struct Particle
		{
			public Vector3 position { set { } }
			public Color32 color { set { } }
			public float size { set { } }
			public float lifetime { set { } }
			public float startLifetime { set { } }
		}
	}

	public class AudioSource : Behaviour
	{
		internal AudioClip sound;
		internal float level = 1;
		internal bool looping, ignoreListener;
		[System.NonSerialized] internal bool playing;

		public AudioClip clip { get { return sound; } set { sound = value; } }
		public float volume { get { return level; } set { level = Mathf.Clamp(value, 0f, 1f); } }
		public bool loop { set { looping = value; } }
		public bool ignoreListenerVolume { set { ignoreListener = value; } }
		public void Play() { playing = true; }
		public void Stop() { playing = false; }
		public void Pause() { playing = false; }
		/// <summary>
		/// Both one-shot calls do nothing, and PlayClipAtPoint adds no object to the scene, while
		/// Unity plays the clip and, for PlayClipAtPoint, creates a temporary game object with an
		/// AudioSource.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
	}

	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1;
	}

	public class AudioEchoFilter : Behaviour { }

	public class Light : Behaviour
	{
		internal Color colour = Color.white;
		public Color color { set { colour = value; } }
	}

	public class Animation : Behaviour
	{
		[System.NonSerialized] internal int plays;
		/// <summary>
		/// Counts the call and always returns true, while Unity returns false when there is no
		/// default clip to play.
		/// </summary>
		public bool Play() { plays++; return true; }
		public void Rewind() { }
	}

	// A plain animator stays in each layer's Default state; its parameters keep what is set.
	public class Animator : Behaviour
	{
		[System.NonSerialized] internal Dictionary<string, object> parameters = new Dictionary<string, object>();
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo(); }
	}

	public struct AnimatorStateInfo
	{
		public bool IsName(string name) { return name == "Default" || name.EndsWith(".Default"); }
	}

	// A simple perspective camera looking along +z, 60 degrees high.
	public class Camera : Behaviour
	{
		internal Rect viewport = new Rect(0, 0, 1, 1);

		public static Camera main
		{
			get { return Engine.ActiveObjects(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.isEnabled); }
		}
		public Rect rect { set { viewport = value; } }
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			// The camera's rotation, field of view and rect are ignored: it is treated as
			// unrotated, 60 degrees high, over the fixed screen, while Unity uses its real
			// projection; p = (1024, 768, 10) gives half ≈ 5.77 and an offset of (7.70, 5.77, 10)
			// from the camera.
			float half = Mathf.Sin(Mathf.PI / 6f) / Mathf.Cos(Mathf.PI / 6f) * p.z, h = Screen.height / 2f;
			return transform.position + new Vector3((p.x - Screen.width / 2f) / h * half, (p.y - h) / h * half, p.z);
		}
	}

	public class TextMesh : Component
	{
		internal string content = "";
		public string text { set { content = value; } }
		public Color color { get; set; } = Color.white;
		public Font font { get; set; }
		public int fontSize { get; set; }
		public FontStyle fontStyle { get; set; }
		public float characterSize { get; set; } = 1;
	}

	public enum ForceMode { VelocityChange = 2 }
	public enum RigidbodyConstraints { None = 0 }
	public enum CollisionFlags { None = 0 }

	public class Rigidbody : Component
	{
		internal Vector3 speed, spin;
		internal bool kinematic, gravity = true, frozen;
		internal RigidbodyConstraints locks;

		public bool isKinematic { get { return kinematic; } set { kinematic = value; } }
		public bool useGravity { set { gravity = value; } }
		public bool freezeRotation { set { frozen = value; } }
		public Vector3 velocity { set { speed = value; } }
		public Vector3 angularVelocity { set { spin = value; } }
		public RigidbodyConstraints constraints { set { locks = value; } }
		public Vector3 position { get { return transform.position; } }
		/// <summary>
		/// Forces go straight into the stored velocity, ignoring mass and ForceMode,
		/// AddForceAtPosition adds no spin, and nothing moves the body by velocity or gravity,
		/// while Unity integrates both each physics step.
		/// </summary>
		public void AddForce(float x, float y, float z, ForceMode mode) { speed += new Vector3(x, y, z); }
		public void AddTorque(float x, float y, float z, ForceMode mode) { spin += new Vector3(x, y, z); }
		public void AddForceAtPosition(Vector3 force, Vector3 position) { speed += force; }
	}

	// A collider is a box of size one around its object, scaled with it.
	public class Collider : Component
	{
		internal bool on = true, trigger;

		public bool enabled { get { return on; } set { on = value; } }
		public bool isTrigger { set { trigger = value; } }
		public Bounds bounds { get { return new Bounds { center = transform.position, size = transform.lossyScale }; } }
	}

	// Move moves the object; no contacts are computed, so the controller is grounded only while the
	// host or a test holds it up: then a floor at the height it was held at stops it falling, and it
	// leaves the floor when it moves up.
	public class CharacterController : Collider
	{
		[System.NonSerialized] internal bool grounded;
		[System.NonSerialized] internal float? floor;
		public bool isGrounded { get { return grounded; } }
		public CollisionFlags Move(Vector3 motion)
		{
			transform.position += motion;
			if (floor.HasValue)
			{
				Vector3 p = transform.position;
				grounded = p.y <= floor.Value;
				if (grounded) transform.position = new Vector3(p.x, floor.Value, p.z);
			}
			return CollisionFlags.None;
		}
	}

	public class Collision
	{
		internal GameObject other;
		internal Vector3 relative;
		public GameObject gameObject { get { return other; } }
		public Transform transform { get { return other.transform; } }
		public Vector3 relativeVelocity { get { return relative; } }
	}

	public class ControllerColliderHit
	{
		internal GameObject other;
		public GameObject gameObject { get { return other; } }
		public Transform transform { get { return other.transform; } }
	}

	public struct RaycastHit
	{
		internal Vector3 hitPoint;
		public Vector3 point { get { return hitPoint; } }
	}

	public struct LayerMask
	{
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Player", "Dreams" };
		public static int NameToLayer(string layerName) { return System.Array.IndexOf(names, layerName); }
	}

	// Plain physics: a sphere overlaps a collider when the nearest point of the collider's box is within
	// its radius; rays find nothing.
	public class Physics
	{
		/// <summary>
		/// Setting gravity has no effect here; in Unity it changes the gravity applied to every
		/// rigidbody.
		/// </summary>
		public static Vector3 gravity { set { } }
		public static void IgnoreCollision(Collider a, Collider b) { }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			return false;
		}
		public static Collider[] OverlapSphere(Vector3 position, float radius) { return OverlapSphere(position, radius, ~0); }
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			return Engine.ActiveObjects(g => (layerMask & (1 << g.layer)) != 0)
				.SelectMany(g => g.components.OfType<Collider>()).Where(c => c.on && !c.destroyed && Reaches(c.bounds, position, radius)).ToArray();
		}
		static bool Reaches(Bounds box, Vector3 position, float radius)
		{
			Vector3 d = position - box.center, e = box.extents;
			return new Vector3(Outside(d.x, e.x), Outside(d.y, e.y), Outside(d.z, e.z)).magnitude <= radius;
		}
		static float Outside(float distance, float extent) { return System.Math.Max(System.Math.Abs(distance) - System.Math.Abs(extent), 0); }
		public static bool CheckSphere(Vector3 position, float radius, int layerMask) { return OverlapSphere(position, radius, layerMask).Length > 0; }
	}
}

namespace EngineStandIn
{
	public static partial class Engine
	{
		/// <summary>Holds a character controller on the ground at its present height, as the missing level geometry would, or lets it go.</summary>
		public static void Ground(UnityEngine.CharacterController controller, bool grounded)
		{
			controller.grounded = grounded;
			controller.floor = grounded ? controller.transform.position.y : (float?)null;
		}

		/// <summary>OnControllerColliderHit's argument.</summary>
		public static UnityEngine.ControllerColliderHit Hit(UnityEngine.GameObject other) { return new UnityEngine.ControllerColliderHit { other = other }; }
	}
}
