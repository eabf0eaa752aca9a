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

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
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
		[NonSerialized] Dictionary<ClipEvent, int> fired = new Dictionary<ClipEvent, int>();

		public void AddClipEvent(string state, float time, string methodName, float repeat)
		{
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
			if (stateName == state && float.IsNegativeInfinity(normalizedTime))
			{
				return;
			}
			state = stateName;
			stateTime = 0f;
			fired.Clear();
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
			stateTime += deltaTime;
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
	}

	// ---- Particles ----

	// Play/Stop do nothing; no particles are simulated.
	public class ParticleSystem : Component
	{
		public void Play()
		{
			Play(true);
		}

		public void Play(bool withChildren)
		{
		}

		public void Stop()
		{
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
		public Vector2[] points
		{
			set { }
		}
	}

	public enum ForceMode2D
	{
		Impulse = 1
	}

	public class Rigidbody2D : Component, IFrameTick
	{
		[NonSerialized] Vector2 pendingForce;

		public Vector2 velocity { get; set; }
		public float gravityScale { get; set; } = 1f;
		public float drag { get; set; }

		public void AddForce(Vector2 force, ForceMode2D mode)
		{
			if (mode == ForceMode2D.Impulse)
			{
				velocity += force;
			}
			else
			{
				pendingForce += force;
			}
		}

		void IFrameTick.FrameTick(float deltaTime)
		{
			if (deltaTime <= 0f)
			{
				return;
			}
			Vector2 v = velocity + (Physics2D.gravity * gravityScale + pendingForce) * deltaTime;
			pendingForce = Vector2.zero;
			v *= 1f / (1f + drag * deltaTime);
			velocity = v;
			Vector3 p = transform.position;
			transform.position = new Vector3(p.x + v.x * deltaTime, p.y + v.y * deltaTime, p.z);
		}
	}

	public class Physics2D
	{
		public static Vector2 gravity { get; } = new Vector2(0f, -9.81f);

		// Nothing collides in the stand-in.
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
		{
		}
	}

	public struct LayerMask
	{
		int m_Mask;

		public int value
		{
			get { return m_Mask; }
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
		}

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
