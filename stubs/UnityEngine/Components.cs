// Stand-in for the Unity engine API, written for this project: the engine's own components as
// plain holders that record what the game asks of them (AudioSource, Animator, ParticleSystem,
// Camera, renderers, 2D colliders and bodies), plus LayerMask, Physics2D and the Android bridge
// (which does nothing off a device).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// ---- Audio ----

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool mute { get; set; }
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;

		// What was played last (PlayOneShot) and how many plays there were (the stand-in's own).
		[NonSerialized] public AudioClip LastPlayed;
		[NonSerialized] public int PlayCount;
		[NonSerialized] public float LastVolumeScale = 1f;

		[NonSerialized] double oneShotEnd = -1;

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip == null)
			{
				return;
			}
			LastPlayed = clip;
			LastVolumeScale = volumeScale;
			PlayCount++;
			oneShotEnd = Math.Max(oneShotEnd, Time.unscaledD + clip.length / Math.Max(0.01f, Math.Abs(pitch)));
		}
	}

	// ---- Animation ----

	// Play(state) records the state. Clip events added with AddClipEvent are sent (as the
	// engine's animation events are) to the Animator's object once their time into the state has
	// passed in game time, while the Animator is active and enabled.
	public class Animator : Behaviour, IFrameTick
	{
		class ClipEvent
		{
			public string state;
			public float time;
			public string method;
			public float repeat;
		}

		string state;
		float stateTime;
		List<ClipEvent> clipEvents = new List<ClipEvent>();
		Dictionary<int, string> names = new Dictionary<int, string>();
		[NonSerialized] Dictionary<ClipEvent, int> fired = new Dictionary<ClipEvent, int>();

		// The stand-in's own record: how many times Play started a state.
		[NonSerialized] public int PlayCount;

		public float speed { get; set; } = 1f;

		public void AddClipEvent(string state, float time, string methodName, float repeat)
		{
			Remember(state);
			clipEvents.Add(new ClipEvent { state = state, time = time, method = methodName, repeat = repeat });
		}

		public void Play(string stateName)
		{
			Play(stateName, -1, float.NegativeInfinity);
		}

		// As the engine: playing the state already playing does not restart it unless a
		// normalizedTime is given.
		public void Play(string stateName, int layer, float normalizedTime)
		{
			Remember(stateName);
			if (stateName == state && float.IsNegativeInfinity(normalizedTime))
			{
				return;
			}
			state = stateName;
			stateTime = 0f;
			fired.Clear();
			PlayCount++;
		}

		// Advances the animation by deltaTime seconds (the frame loop does this every frame).
		public void Update(float deltaTime)
		{
			Advance(deltaTime);
		}

		void IFrameTick.FrameTick(float deltaTime)
		{
			Advance(deltaTime);
		}

		void Advance(float deltaTime)
		{
			if (state == null)
			{
				return;
			}
			stateTime += deltaTime * speed;
			string current = state;
			foreach (ClipEvent e in clipEvents.ToArray())
			{
				if (e.state != current || stateTime + 1e-6f < e.time)
				{
					continue;
				}
				int due = e.repeat > 0f ? (int)((stateTime - e.time + 1e-6f) / e.repeat) + 1 : 1;
				int done;
				fired.TryGetValue(e, out done);
				while (done < due && state == current && !isDestroyed)
				{
					done++;
					fired[e] = done;
					gameObject.SendMessage(e.method, SendMessageOptions.RequireReceiver);
				}
			}
		}

		void Remember(string stateName)
		{
			if (stateName != null)
			{
				names[StringToHash(stateName)] = stateName;
			}
		}

		public static int StringToHash(string name)
		{
			unchecked
			{
				int h = (int)2166136261;
				foreach (char c in name ?? "")
				{
					h = (h ^ c) * 16777619;
				}
				return h;
			}
		}
	}

	// ---- Particles ----

	// Play/Stop are recorded; no particles are simulated.
	public class ParticleSystem : Component
	{
		[NonSerialized] bool playing;
		[NonSerialized] bool paused;

		// The stand-in's own record.
		[NonSerialized] public int PlayCount;

		public void Play()
		{
			Play(true);
		}

		public void Play(bool withChildren)
		{
			foreach (ParticleSystem ps in Targets(withChildren))
			{
				ps.playing = true;
				ps.paused = false;
				ps.PlayCount++;
			}
		}

		public void Stop()
		{
			Stop(true);
		}

		public void Stop(bool withChildren)
		{
			foreach (ParticleSystem ps in Targets(withChildren))
			{
				ps.playing = false;
				ps.paused = false;
			}
		}

		IEnumerable<ParticleSystem> Targets(bool withChildren)
		{
			if (!withChildren || gameObject == null)
			{
				return new ParticleSystem[] { this };
			}
			return gameObject.GetComponentsInChildren<ParticleSystem>(true);
		}
	}

	// ---- Camera ----

	public class Camera : Behaviour
	{
	}

	// ---- Rendering ----

	public class Renderer : Component
	{
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
	}

	// ---- Physics (holders; bodies move by their velocity and gravity, nothing collides) ----

	public class Collider : Component
	{
		public bool isTrigger { get; set; }
	}

	public class Collider2D : Behaviour
	{
		public PhysicsMaterial2D sharedMaterial { get; set; }
	}

	public class EdgeCollider2D : Collider2D
	{
		Vector2[] pts = { new Vector2(-0.5f, 0f), new Vector2(0.5f, 0f) };

		public Vector2[] points
		{
			get { return (Vector2[])pts.Clone(); }
			set { pts = value != null ? (Vector2[])value.Clone() : new Vector2[0]; }
		}
	}

	public enum ForceMode2D
	{
		Impulse = 1
	}

	public enum RigidbodyType2D
	{
		Dynamic = 0
	}

	public class Rigidbody2D : Component, IFrameTick
	{
		[NonSerialized] Vector2 pendingForce;

		public Vector2 velocity { get; set; }
		public float gravityScale { get; set; } = 1f;
		public float drag { get; set; }
		public float mass { get; set; } = 1f;
		public bool simulated { get; set; } = true;
		public RigidbodyType2D bodyType { get; set; }

		public void AddForce(Vector2 force, ForceMode2D mode)
		{
			if (mode == ForceMode2D.Impulse)
			{
				velocity += force / Math.Max(mass, 0.0001f);
			}
			else
			{
				pendingForce += force;
			}
		}

		void IFrameTick.FrameTick(float deltaTime)
		{
			if (!simulated || bodyType != RigidbodyType2D.Dynamic || deltaTime <= 0f)
			{
				return;
			}
			Vector2 v = velocity + (Physics2D.gravity * gravityScale + pendingForce / Math.Max(mass, 0.0001f)) * deltaTime;
			pendingForce = Vector2.zero;
			v *= 1f / (1f + drag * deltaTime);
			velocity = v;
			Vector3 p = transform.position;
			transform.position = new Vector3(p.x + v.x * deltaTime, p.y + v.y * deltaTime, p.z);
		}
	}

	public class Physics2D
	{
		static readonly HashSet<long> ignored = new HashSet<long>();

		public static Vector2 gravity { get; set; } = new Vector2(0f, -9.81f);

		// Recorded only; nothing collides in the stand-in.
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
		{
			long key = Key(layer1, layer2);
			if (ignore)
			{
				ignored.Add(key);
			}
			else
			{
				ignored.Remove(key);
			}
		}

		static long Key(int a, int b)
		{
			return a < b ? ((long)a << 32) | (uint)b : ((long)b << 32) | (uint)a;
		}

		internal static void Reset()
		{
			ignored.Clear();
			gravity = new Vector2(0f, -9.81f);
		}
	}

	public struct LayerMask
	{
		int m_Mask;

		public int value
		{
			get { return m_Mask; }
			set { m_Mask = value; }
		}

		public static implicit operator int(LayerMask mask)
		{
			return mask.m_Mask;
		}

		public static implicit operator LayerMask(int intVal)
		{
			LayerMask m;
			m.m_Mask = intVal;
			return m;
		}
	}

	// ---- Android bridge: does nothing and answers defaults ----

	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args)
		{
			ClassName = className;
		}

		public string ClassName { get; private set; }

		public T Call<T>(string methodName, params object[] args) { return default(T); }
		public T CallStatic<T>(string methodName, params object[] args) { return default(T); }
		public T GetStatic<T>(string fieldName) { return default(T); }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className)
			: base(className)
		{
		}
	}
}
