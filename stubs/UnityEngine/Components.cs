// Stand-in for Unity's built-in components (Animation, Animator, AudioSource, Renderer, Camera,
// Rigidbody, colliders) and Physics, written for this project's scripts. Clip art is not here:
// every animation clip is a blank placeholder one second long.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum AnimationBlendMode { Blend = 0, Additive = 1 }

	public class AnimationClip : Object
	{
		public float length = 1f;
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1f, time, weight = 1f, length = 1f;
		public WrapMode wrapMode;
		public int layer;
		public AnimationBlendMode blendMode;
		public bool enabled;
		public float normalizedTime { get { return time / length; } set { time = value * length; } }
		/// <summary>
		/// Does nothing here; in Unity it limits the state to animating that transform and its
		/// children.
		/// </summary>
		public void AddMixingTransform(Transform mix) { }
		public void AddMixingTransform(Transform mix, bool recursive) { }
	}

	public class Animation : Behaviour
	{
		static readonly List<Animation> playing = new List<Animation>();
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationClip clip;
		public WrapMode wrapMode;

		/// <summary>
		/// An unknown name makes a new state here, taking the component's wrapMode, where Unity's
		/// indexer gives null.
		/// </summary>
		public AnimationState this[string name]
		{
			get
			{
				if (!states.TryGetValue(name, out var s)) states[name] = s = new AnimationState { name = name, wrapMode = wrapMode };
				return s;
			}
		}

		public bool isPlaying { get { return states.Values.Any(s => s.enabled); } }
		public bool IsPlaying(string name) { return states.TryGetValue(name, out var s) && s.enabled; }

		public bool Play() { return clip != null && Play(clip.name); }
		/// <summary>
		/// Any name plays and returns true, even with no clip behind it; Unity returns false for a
		/// name it does not hold.
		/// </summary>
		public bool Play(string name)
		{
			var s = this[name];
			foreach (var other in states.Values) if (other != s && other.layer == s.layer) Rewind(other);
			if (s.speed < 0 && s.time <= 0) s.time = s.length;
			s.enabled = true;
			if (!playing.Contains(this)) playing.Add(this);
			return true;
		}
		/// <summary>
		/// The fade length is ignored: the new state starts at once and others in its layer are
		/// rewound, where Unity blends over the fade.
		/// </summary>
		public void CrossFade(string name) { Play(name); }
		public void CrossFade(string name, float fadeLength) { Play(name); }
		public void Stop() { foreach (var s in states.Values) Rewind(s); }
		public void Stop(string name) { if (states.TryGetValue(name, out var s)) Rewind(s); }
		static void Rewind(AnimationState s) { s.enabled = false; s.time = 0; }

		internal static void Reset() { playing.Clear(); }
		internal static void StepAll(float dt)
		{
			foreach (var a in playing.ToArray())
			{
				if (a.IsDead) { playing.Remove(a); continue; }
				if (!a.enabled || !a.gameObject.activeInHierarchy) continue;
				foreach (var s in a.states.Values.Where(s => s.enabled))
				{
					s.time += dt * s.speed;
					var mode = s.wrapMode == WrapMode.Default ? a.wrapMode : s.wrapMode;
					// PingPong wraps forward like Loop here instead of running back and forth.
					if (mode == WrapMode.Loop || mode == WrapMode.PingPong) s.time = Mathf.Repeat(s.time, s.length);
					else if (s.time >= s.length || s.time <= 0 && s.speed < 0)
					{
						if (mode == WrapMode.ClampForever) s.time = Mathf.Clamp(s.time, 0, s.length);
						else Rewind(s);
					}
				}
				if (!a.isPlaying) playing.Remove(a);
			}
		}
	}

	public class Animator : Behaviour
	{
		public float speed = 1f;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Nothing ends playback here: isPlaying stays true until Stop, while Unity clears it when
		/// a non-looping clip runs out.
		/// </summary>
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
	}

	public class Texture : Object { }
	public class Texture2D : Texture
	{
		public int width, height;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public Material() { }
		public Material(Material source)
		{
			name = source.name; color = source.color; mainTexture = source.mainTexture;
			foreach (var p in source.offsets) offsets[p.Key] = p.Value;
		}
		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
		public Vector2 GetTextureOffset(string propertyName) { return offsets.TryGetValue(propertyName, out var v) ? v : Vector2.zero; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, orthographicSize = 5f;
		public Rect rect = new Rect(0, 0, 1, 1);
		public Color backgroundColor;

		public static Camera main
		{
			get
			{
				foreach (var go in GameObject.FindGameObjectsWithTag("MainCamera"))
					if (go.GetComponent<Camera>() is Camera c && c.enabled) return c;
				return null;
			}
		}

		/// <summary>A perspective projection onto the 1280 x 720 screen; z is the depth in front of
		/// the camera (negative behind).</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float f = (Screen.height / 2f) / Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float z = local.z == 0 ? 1e-5f : local.z;
			return new Vector3(Screen.width / 2f + local.x * f / z, Screen.height / 2f + local.y * f / z, local.z);
		}
	}

	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1f;
		public bool useGravity = true, isKinematic;
		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		/// <summary>
		/// The velocity changes at once, using one 0.02 s step for Force and Acceleration; Unity
		/// applies forces in its next physics step. For example, Force (0,50,0) on mass 1 adds 1 to
		/// velocity.y.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode)
		{
			float step = 0.02f;
			velocity += mode == ForceMode.Force ? force * step / mass : mode == ForceMode.Acceleration ? force * step
				: mode == ForceMode.Impulse ? force / mass : force;
		}
	}

	/// <summary>Colliders are approximated as spheres around their centre, a capsule as its radius around
	/// the segment along its axis; a box is tested as a box against the other collider's sphere.</summary>
	public abstract class Collider : Component
	{
		public bool enabled = true, isTrigger;
		public Vector3 center;
		internal abstract float Extent { get; }
		/// <summary>From the centre to one end of the segment that the radius goes round; zero for a sphere.</summary>
		internal virtual Vector3 HalfAxis { get { return Vector3.zero; } }
		internal Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
		internal float WorldRadius
		{
			get { Vector3 s = transform.lossyScale; return Extent * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)); }
		}
	}
	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal override float Extent { get { return radius; } }
	}
	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f, height = 2f;
		public int direction = 1;
		internal override float Extent { get { return radius; } }
		internal override Vector3 HalfAxis
		{
			get
			{
				Vector3 axis = direction == 0 ? Vector3.right : direction == 1 ? Vector3.up : Vector3.forward;
				return transform.TransformPoint(center + axis * Mathf.Max(0f, height / 2f - radius)) - WorldCenter;
			}
		}
	}
	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal override float Extent { get { return Mathf.Max(size.x, size.y, size.z) / 2f; } }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		internal static void Reset() { touching.Clear(); }
		/// <summary>A switched-off object leaves its contacts: switched on again, it enters anew.</summary>
		internal static void Forget(GameObject go) { touching.RemoveWhere(p => p.Item1.gameObject == go || p.Item2.gameObject == go); }
		static List<Collider> Live()
		{
			return Engine.sceneObjects.Where(g => !g.IsDead && g.activeInHierarchy)
				.SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled && !c.IsDead).ToList();
		}

		/// <summary>Moves the rigidbodies, then raises OnTriggerEnter on the first frame that two
		/// colliders overlap where one is a trigger.</summary>
		internal static void Step()
		{
			// Rigidbodies move once a frame by the frame's deltaTime, not in Unity's fixed steps.
			float dt = Time.deltaTime;
			foreach (var go in Engine.sceneObjects.ToArray())
				if (!go.IsDead && go.activeInHierarchy && go.GetComponent<Rigidbody>() is Rigidbody rb && !rb.isKinematic)
				{
					if (rb.useGravity) rb.velocity += gravity * dt;
					go.transform.position += rb.velocity * dt;
				}
			var colliders = Live();
			var now = new HashSet<(Collider, Collider)>();
			// Each collider's sphere once a frame: the pairs below only compare them.
			var centers = colliders.Select(c => c.WorldCenter).ToArray();
			var radii = colliders.Select(c => c.WorldRadius).ToArray();
			var axes = colliders.Select(c => c.HalfAxis).ToArray();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					// Pairs with no trigger are skipped, so nothing collides solidly and no
					// OnCollisionEnter, OnTriggerStay or OnTriggerExit is raised. No rigidbody is
					// needed for a trigger event, unlike Unity.
					if (!a.isTrigger && !b.isTrigger) continue;
					float r = radii[i] + radii[j];
					if (a is BoxCollider || b is BoxCollider ? !Overlap(a, b)
						: SegmentDistanceSq(centers[i] - axes[i], centers[i] + axes[i], centers[j] - axes[j], centers[j] + axes[j]) > r * r) continue;
					if (ReferenceEquals(a.gameObject, b.gameObject)) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					Trigger(a, b);
					Trigger(b, a);
				}
			touching = now;
		}

		static bool Overlap(Collider a, Collider b)
		{
			if (b is BoxCollider && !(a is BoxCollider)) { var t = a; a = b; b = t; }
			if (a is BoxCollider box)
			{
				// A capsule is taken at the point of its axis nearest the box's centre.
				Vector3 c = b.WorldCenter, ax = b.HalfAxis;
				if (ax != Vector3.zero) c += ax * Mathf.Clamp(Vector3.Dot(box.WorldCenter - c, ax) / ax.sqrMagnitude, -1f, 1f);
				Vector3 p = box.transform.InverseTransformPoint(c) - box.center, h = box.size * 0.5f;
				Vector3 q = new Vector3(Mathf.Clamp(p.x, -h.x, h.x), Mathf.Clamp(p.y, -h.y, h.y), Mathf.Clamp(p.z, -h.z, h.z));
				return (box.transform.TransformPoint(q + box.center) - c).sqrMagnitude <= b.WorldRadius * b.WorldRadius;
			}
			float r = a.WorldRadius + b.WorldRadius;
			return (a.WorldCenter - b.WorldCenter).sqrMagnitude <= r * r;
		}

		/// <summary>The squared distance between the segments p1-q1 and p2-q2 (either may be a point).</summary>
		static float SegmentDistanceSq(Vector3 p1, Vector3 q1, Vector3 p2, Vector3 q2)
		{
			Vector3 d1 = q1 - p1, d2 = q2 - p2, r = p1 - p2;
			float a = Vector3.Dot(d1, d1), e = Vector3.Dot(d2, d2), f = Vector3.Dot(d2, r), c = Vector3.Dot(d1, r), s = 0f, t = 0f;
			if (a <= 1e-6f) t = e <= 1e-6f ? 0f : Mathf.Clamp01(f / e);
			else if (e <= 1e-6f) s = Mathf.Clamp01(-c / a);
			else
			{
				float b = Vector3.Dot(d1, d2), denom = a * e - b * b;
				s = denom > 1e-6f ? Mathf.Clamp01((b * f - c * e) / denom) : 0f;
				t = (b * s + f) / e;
				if (t < 0f) { t = 0f; s = Mathf.Clamp01(-c / a); }
				else if (t > 1f) { t = 1f; s = Mathf.Clamp01((b - c) / a); }
			}
			return (p1 + d1 * s - (p2 + d2 * t)).sqrMagnitude;
		}

		static void Trigger(Collider self, Collider other)
		{
			if (self.IsDead || other.IsDead || !self.gameObject.activeInHierarchy) return;
			foreach (var mb in self.gameObject.components.OfType<MonoBehaviour>().ToArray())
				if (mb.enabled && mb.awoken && !mb.IsDead) Engine.Call(mb, "OnTriggerEnter", other);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = float.MaxValue;
			foreach (var c in Live())
			{
				Vector3 to = c.WorldCenter - origin;
				float along = Vector3.Dot(to, d), r = c.WorldRadius;
				float miss = (to - d * along).sqrMagnitude;
				if (miss > r * r) continue;
				float t = along - Mathf.Sqrt(r * r - miss);
				// A ray starting inside a collider hits it at distance 0 here; Unity reports no
				// hit for a collider holding the ray's origin.
				if (t < 0 && to.sqrMagnitude > r * r || t > distance || t >= best) continue;
				best = Mathf.Max(t, 0);
				hit = new RaycastHit { collider = c, distance = best, point = origin + d * best };
			}
			return hit.collider != null;
		}
	}
}
