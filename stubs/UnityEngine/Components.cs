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
		public float spatialBlend { get; set; }
		public float time { get; set; }

		// What was played last (Play or PlayOneShot) and how many plays there were (the stand-in's own).
		[NonSerialized] public AudioClip LastPlayed;
		[NonSerialized] public int PlayCount;
		[NonSerialized] public float LastVolumeScale = 1f;

		[NonSerialized] bool playing;
		[NonSerialized] bool paused;
		[NonSerialized] double playStart;
		[NonSerialized] double oneShotEnd = -1;

		// Audio runs on unscaled time; a clip of no length counts as playing until stopped.
		public bool isPlaying
		{
			get
			{
				if (Time.unscaledD < oneShotEnd)
				{
					return true;
				}
				if (!playing || paused)
				{
					return false;
				}
				if (loop || clip == null || clip.length <= 0f)
				{
					return true;
				}
				return Time.unscaledD < playStart + clip.length / Math.Max(0.01f, Math.Abs(pitch));
			}
		}

		public void Play()
		{
			playing = true;
			paused = false;
			playStart = Time.unscaledD;
			LastPlayed = clip;
			LastVolumeScale = 1f;
			PlayCount++;
		}

		public void Play(ulong delay)
		{
			Play();
		}

		public void PlayDelayed(float delay)
		{
			Play();
		}

		public void PlayOneShot(AudioClip clip)
		{
			PlayOneShot(clip, 1f);
		}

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

		public void Stop()
		{
			playing = false;
			paused = false;
			oneShotEnd = -1;
		}

		public void Pause()
		{
			paused = true;
		}

		public void UnPause()
		{
			paused = false;
		}
	}

	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}

	// ---- Animation ----

	public class RuntimeAnimatorController : Object
	{
	}

	// Play(state) records CurrentState. Clip events added with AddClipEvent are sent (as the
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
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		Dictionary<int, string> names = new Dictionary<int, string>();
		[NonSerialized] Dictionary<ClipEvent, int> fired = new Dictionary<ClipEvent, int>();

		// The stand-in's own record: the state last played, how many times Play started a state,
		// and the last trigger set.
		public string CurrentState { get { return state; } }
		[NonSerialized] public int PlayCount;
		[NonSerialized] public string LastTrigger;

		public float speed { get; set; } = 1f;
		public bool applyRootMotion { get; set; }
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		public bool isInitialized { get { return true; } }

		// Seconds of game time spent in the current state.
		public float CurrentStateTime { get { return stateTime; } }

		// The stand-in's own: after Play(state), methodName is sent to this object once time
		// seconds have passed in that state (every repeat seconds after, when repeat > 0, as a
		// looping clip does).
		public void AddClipEvent(string state, float time, string methodName)
		{
			AddClipEvent(state, time, methodName, 0f);
		}

		public void AddClipEvent(string state, float time, string methodName, float repeat)
		{
			Remember(state);
			clipEvents.Add(new ClipEvent { state = state, time = time, method = methodName, repeat = repeat });
		}

		public void Play(string stateName)
		{
			Play(stateName, -1, float.NegativeInfinity);
		}

		public void Play(string stateName, int layer)
		{
			Play(stateName, layer, float.NegativeInfinity);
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

		public void Play(int stateNameHash)
		{
			Play(stateNameHash, -1, float.NegativeInfinity);
		}

		public void Play(int stateNameHash, int layer)
		{
			Play(stateNameHash, layer, float.NegativeInfinity);
		}

		public void Play(int stateNameHash, int layer, float normalizedTime)
		{
			string n;
			Play(names.TryGetValue(stateNameHash, out n) ? n : stateNameHash.ToString(), layer, normalizedTime);
		}

		public void CrossFade(string stateName, float normalizedTransitionDuration)
		{
			Play(stateName);
		}

		public void CrossFade(string stateName, float normalizedTransitionDuration, int layer)
		{
			Play(stateName);
		}

		public void Rebind()
		{
			state = null;
			stateTime = 0f;
			fired.Clear();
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

		public void SetTrigger(string name)
		{
			parameters[name] = true;
			LastTrigger = name;
		}

		public void ResetTrigger(string name)
		{
			parameters[name] = false;
		}

		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public void SetFloat(string name, float value) { parameters[name] = value; }

		public bool GetBool(string name)
		{
			object v;
			return parameters.TryGetValue(name, out v) && v is bool && (bool)v;
		}

		public int GetInteger(string name)
		{
			object v;
			return parameters.TryGetValue(name, out v) && v is int ? (int)v : 0;
		}

		public float GetFloat(string name)
		{
			object v;
			return parameters.TryGetValue(name, out v) && v is float ? (float)v : 0f;
		}
	}

	// ---- Particles ----

	// Play/Stop/Emit are recorded; no particles are simulated.
	public class ParticleSystem : Component
	{
		[NonSerialized] bool playing;
		[NonSerialized] bool paused;

		// The stand-in's own record.
		[NonSerialized] public int PlayCount;
		[NonSerialized] public int EmitCount;

		public bool isPlaying { get { return playing && !paused; } }
		public bool isEmitting { get { return playing && !paused; } }
		public bool isStopped { get { return !playing; } }
		public bool isPaused { get { return paused; } }
		public int particleCount { get { return 0; } }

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

		public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior)
		{
			Stop(withChildren);
		}

		public void Pause()
		{
			Pause(true);
		}

		public void Pause(bool withChildren)
		{
			foreach (ParticleSystem ps in Targets(withChildren))
			{
				ps.paused = true;
			}
		}

		public void Clear()
		{
		}

		public void Clear(bool withChildren)
		{
		}

		public void Emit(int count)
		{
			EmitCount += count;
		}

		public void Simulate(float t)
		{
		}

		public bool IsAlive()
		{
			return playing;
		}

		public bool IsAlive(bool withChildren)
		{
			return playing;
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

	public enum ParticleSystemStopBehavior
	{
		StopEmittingAndClear = 0,
		StopEmitting = 1
	}

	// ---- Camera ----

	// An orthographic camera: orthographicSize world units from the centre to the top of the screen.
	public class Camera : Behaviour
	{
		public bool orthographic { get; set; } = true;
		public float orthographicSize { get; set; } = 5f;
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public float depth { get; set; }
		public int cullingMask { get; set; } = -1;
		public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in EngineHost.LiveObjects())
				{
					if (go.CompareTag("MainCamera") && go.activeInHierarchy)
					{
						Camera c = go.GetComponent<Camera>();
						if (c != null && c.enabled)
						{
							return c;
						}
					}
				}
				return null;
			}
		}

		public static Camera[] allCameras
		{
			get
			{
				List<Camera> found = new List<Camera>();
				foreach (GameObject go in EngineHost.LiveObjects())
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.isActiveAndEnabled)
					{
						found.Add(c);
					}
				}
				return found.ToArray();
			}
		}

		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }
		public Rect pixelRect { get { return new Rect(0f, 0f, Screen.width, Screen.height); } }
		public float aspect { get { return Screen.height > 0 ? Screen.width / (float)Screen.height : 1f; } }

		float UnitsPerPixel
		{
			get { return Screen.height > 0 ? 2f * orthographicSize / Screen.height : 0f; }
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float upp = UnitsPerPixel;
			Vector3 local = new Vector3((position.x - Screen.width / 2f) * upp, (position.y - Screen.height / 2f) * upp, position.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			float upp = UnitsPerPixel;
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			if (upp <= 0f)
			{
				return new Vector3(0f, 0f, local.z);
			}
			return new Vector3(local.x / upp + Screen.width / 2f, local.y / upp + Screen.height / 2f, local.z);
		}

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
		}

		public Vector3 ViewportToScreenPoint(Vector3 position)
		{
			return new Vector3(position.x * Screen.width, position.y * Screen.height, position.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			return ScreenToWorldPoint(ViewportToScreenPoint(position));
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			return ScreenToViewportPoint(WorldToScreenPoint(position));
		}
	}

	public enum CameraClearFlags
	{
		Skybox = 1,
		SolidColor = 2,
		Depth = 3,
		Nothing = 4
	}

	// ---- Rendering ----

	public class Renderer : Component
	{
		Material shared;
		[NonSerialized] Material instance;

		public bool enabled { get; set; } = true;
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		public int sortingLayerID { get; set; }

		public bool isVisible
		{
			get { return enabled && gameObject != null && gameObject.activeInHierarchy; }
		}

		public Material sharedMaterial
		{
			get { return shared; }
			set { shared = value; instance = null; }
		}

		// The renderer's own copy of its material, made on first use, as the engine's.
		public Material material
		{
			get
			{
				if (instance == null)
				{
					instance = shared != null ? new Material(shared) : new Material((Shader)null);
					shared = instance;
				}
				return instance;
			}
			set
			{
				shared = value;
				instance = value;
			}
		}

		public virtual Bounds bounds
		{
			get { return new Bounds(transform.position, Vector3.zero); }
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		public bool flipX { get; set; }
		public bool flipY { get; set; }

		public override Bounds bounds
		{
			get
			{
				if (sprite == null)
				{
					return base.bounds;
				}
				Bounds b = sprite.bounds;
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position + Vector3.Scale(b.center, s), Vector3.Scale(b.size, s));
			}
		}
	}

	// ---- Physics (holders; bodies move by their velocity and gravity, nothing collides) ----

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }

		public Bounds bounds
		{
			get { return new Bounds(transform.position, Vector3.zero); }
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger { get; set; }
		public PhysicsMaterial2D sharedMaterial { get; set; }
		public Vector2 offset { get; set; }
		public bool usedByEffector { get; set; }

		public Rigidbody2D attachedRigidbody
		{
			get { return gameObject.GetComponentInParent<Rigidbody2D>(); }
		}

		public virtual Bounds bounds
		{
			get { return new Bounds(transform.position + (Vector3)offset, Vector3.zero); }
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = Vector2.one;

		public override Bounds bounds
		{
			get { return new Bounds(transform.position + (Vector3)offset, Vector3.Scale(size, transform.lossyScale)); }
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius { get; set; } = 0.5f;
	}

	public class EdgeCollider2D : Collider2D
	{
		Vector2[] pts = { new Vector2(-0.5f, 0f), new Vector2(0.5f, 0f) };

		public float edgeRadius { get; set; }

		public Vector2[] points
		{
			get { return (Vector2[])pts.Clone(); }
			set { pts = value != null ? (Vector2[])value.Clone() : new Vector2[0]; }
		}

		public int pointCount
		{
			get { return pts.Length; }
		}
	}

	public enum ForceMode2D
	{
		Force = 0,
		Impulse = 1
	}

	public enum RigidbodyType2D
	{
		Dynamic = 0,
		Kinematic = 1,
		Static = 2
	}

	public enum RigidbodyConstraints2D
	{
		None = 0,
		FreezePositionX = 1,
		FreezePositionY = 2,
		FreezePosition = 3,
		FreezeRotation = 4,
		FreezeAll = 7
	}

	public class Rigidbody2D : Component, IFrameTick
	{
		[NonSerialized] Vector2 pendingForce;

		public Vector2 velocity { get; set; }
		public float angularVelocity { get; set; }
		public float gravityScale { get; set; } = 1f;
		public float drag { get; set; }
		public float angularDrag { get; set; } = 0.05f;
		public float mass { get; set; } = 1f;
		public bool simulated { get; set; } = true;
		public bool freezeRotation { get; set; }
		public RigidbodyType2D bodyType { get; set; }
		public RigidbodyConstraints2D constraints { get; set; }

		public bool isKinematic
		{
			get { return bodyType == RigidbodyType2D.Kinematic; }
			set { bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
		}

		public Vector2 position
		{
			get { return transform.position; }
			set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
		}

		public float rotation
		{
			get { return transform.eulerAngles.z; }
			set { transform.eulerAngles = new Vector3(0f, 0f, value); }
		}

		public void AddForce(Vector2 force)
		{
			AddForce(force, ForceMode2D.Force);
		}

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

		public void AddTorque(float torque)
		{
		}

		public void AddTorque(float torque, ForceMode2D mode)
		{
		}

		public void MovePosition(Vector2 position)
		{
			this.position = position;
		}

		public void MoveRotation(float angle)
		{
			rotation = angle;
		}

		public void Sleep()
		{
		}

		public void WakeUp()
		{
		}

		public bool IsSleeping()
		{
			return false;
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

		public static void IgnoreLayerCollision(int layer1, int layer2)
		{
			IgnoreLayerCollision(layer1, layer2, true);
		}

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

		public static bool GetIgnoreLayerCollision(int layer1, int layer2)
		{
			return ignored.Contains(Key(layer1, layer2));
		}

		public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore = true)
		{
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
		static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };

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

		public static int NameToLayer(string layerName)
		{
			return Array.IndexOf(builtIn, layerName);
		}

		public static string LayerToName(int layer)
		{
			return layer >= 0 && layer < builtIn.Length ? builtIn[layer] ?? "" : "";
		}

		public static int GetMask(params string[] layerNames)
		{
			int mask = 0;
			foreach (string n in layerNames)
			{
				int layer = NameToLayer(n);
				if (layer >= 0)
				{
					mask |= 1 << layer;
				}
			}
			return mask;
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

		public void Call(string methodName, params object[] args) { }
		public T Call<T>(string methodName, params object[] args) { return default(T); }
		public void CallStatic(string methodName, params object[] args) { }
		public T CallStatic<T>(string methodName, params object[] args) { return default(T); }
		public T Get<T>(string fieldName) { return default(T); }
		public void Set<T>(string fieldName, T val) { }
		public T GetStatic<T>(string fieldName) { return default(T); }
		public void SetStatic<T>(string fieldName, T val) { }
		public IntPtr GetRawObject() { return IntPtr.Zero; }
		public IntPtr GetRawClass() { return IntPtr.Zero; }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className)
			: base(className)
		{
		}
	}

	public class AndroidJavaProxy
	{
		public AndroidJavaProxy(string javaInterface)
		{
		}
	}
}
