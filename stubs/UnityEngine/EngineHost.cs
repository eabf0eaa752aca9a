// Stand-in for the Unity engine API, written for this project. EngineHost is the stand-in's own
// driver (not an engine class): it keeps the live objects, runs the frame loop (Start, Update,
// coroutines, animation, LateUpdate, end-of-frame destruction, scene loads), sends the application
// messages and delivers the pointer events that a touch would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
	// Engine components that advance with the frames (Animator, Rigidbody2D, ...).
	internal interface IFrameTick
	{
		void FrameTick(float deltaTime);
	}

	public static class EngineHost
	{
		/// <summary>
		/// Each frame here advances game time by exactly this amount, whatever the wall clock does.
		/// In Unity, Time.deltaTime is measured from the real length of each frame and varies from
		/// frame to frame.
		/// </summary>
		public const float DefaultFrameTime = 0.05f;

		// Seconds of game time per frame; Time.deltaTime is this.
		public static float FrameTime = DefaultFrameTime;

		// Exceptions thrown by game callbacks are logged (as the engine does) and kept here.
		public static readonly List<Exception> Errors = new List<Exception>();

		// URLs passed to Application.OpenURL.
		public static readonly List<string> OpenedUrls = new List<string>();

		// Set by Application.Quit and by Quit(); the host ends when it sees it.
		public static bool Quitting { get; private set; }

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Component> tickers = new List<Component>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<PendingDestroy> destroys = new List<PendingDestroy>();
		static readonly Dictionary<Type, Life> lives = new Dictionary<Type, Life>();
		static bool inFrame;
		static bool quitSent;
		static Vector2 dragLast;

		class PendingDestroy
		{
			public Object target;
			public double due;
		}

		// The lifecycle methods a MonoBehaviour type declares (any access, inherited ones too).
		class Life
		{
			public MethodInfo Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy, OnApplicationPause, OnApplicationQuit;

			public Life(Type t)
			{
				Awake = Reflect.FindMessage(t, "Awake", 0);
				OnEnable = Reflect.FindMessage(t, "OnEnable", 0);
				Start = Reflect.FindMessage(t, "Start", 0);
				Update = Reflect.FindMessage(t, "Update", 0);
				LateUpdate = Reflect.FindMessage(t, "LateUpdate", 0);
				OnDisable = Reflect.FindMessage(t, "OnDisable", 0);
				OnDestroy = Reflect.FindMessage(t, "OnDestroy", 0);
				OnApplicationPause = Reflect.FindMessage(t, "OnApplicationPause", 1);
				OnApplicationQuit = Reflect.FindMessage(t, "OnApplicationQuit", 0);
			}
		}

		static Life LifeOf(MonoBehaviour mb)
		{
			Type t = mb.GetType();
			Life life;
			if (!lives.TryGetValue(t, out life))
			{
				life = new Life(t);
				lives[t] = life;
			}
			return life;
		}

		public static bool InFrame
		{
			get { return inFrame; }
		}

		// ---- The frame loop ----

		public static void Frame()
		{
			if (inFrame)
			{
				throw new InvalidOperationException("EngineHost.Frame() called from inside a frame.");
			}
			inFrame = true;
			try
			{
				Time.BeginFrame();
				MonoBehaviour[] snapshot = behaviours.ToArray();
				foreach (MonoBehaviour mb in snapshot)
				{
					if (!mb.started && mb.awoken && mb.isActiveAndEnabled)
					{
						mb.started = true;
						Life life = LifeOf(mb);
						if (life.Start != null)
						{
							IEnumerator routine = Invoke(mb, life.Start, null) as IEnumerator;
							if (routine != null && mb.isActiveAndEnabled)
							{
								StartRoutine(mb, routine, null);
							}
						}
					}
				}
				foreach (MonoBehaviour mb in snapshot)
				{
					if (mb.started && mb.isActiveAndEnabled)
					{
						Life life = LifeOf(mb);
						if (life.Update != null)
						{
							Invoke(mb, life.Update, null);
						}
					}
				}
				RunRoutines();
				// Components such as Rigidbody2D advance here, once per frame, by the frame's
				// deltaTime, after Update and the coroutines. Unity instead steps 2D physics on
				// its own fixed timestep, before Update, and may run zero or several steps in one
				// frame.
				foreach (Component c in tickers.ToArray())
				{
					if (!c.isDestroyed && c.owner.activeInHierarchy && (!(c is Behaviour) || ((Behaviour)c).enabled))
					{
						try
						{
							((IFrameTick)c).FrameTick(Time.deltaTime);
						}
						catch (Exception e)
						{
							Report(e);
						}
					}
				}
				foreach (MonoBehaviour mb in snapshot)
				{
					if (mb.started && mb.isActiveAndEnabled)
					{
						Life life = LifeOf(mb);
						if (life.LateUpdate != null)
						{
							Invoke(mb, life.LateUpdate, null);
						}
					}
				}
				ProcessDestroys();
				SceneManager.RunPendingLoad();
				Compact();
			}
			finally
			{
				inFrame = false;
				Input.EndFrame();
			}
		}

		// ---- Application messages ----

		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (!mb.isDestroyed && mb.awoken && mb.owner.activeInHierarchy)
				{
					Life life = LifeOf(mb);
					if (life.OnApplicationPause != null)
					{
						Invoke(mb, life.OnApplicationPause, new object[] { paused });
					}
				}
			}
		}

		// Sends OnApplicationQuit (once) and marks the application as quitting.
		public static void Quit()
		{
			if (!quitSent)
			{
				quitSent = true;
				foreach (MonoBehaviour mb in behaviours.ToArray())
				{
					if (!mb.isDestroyed && mb.awoken && mb.owner.activeInHierarchy)
					{
						Life life = LifeOf(mb);
						if (life.OnApplicationQuit != null)
						{
							Invoke(mb, life.OnApplicationQuit, null);
						}
					}
				}
			}
			Quitting = true;
		}

		internal static void RequestQuit()
		{
			Quitting = true;
		}

		// ---- Pointer input (what a touch on the object delivers) ----

		// A tap on the object: OnPointerClick to its click handlers (Button, EventTrigger, ...).
		// True when a handler took it (a Button only when interactable).
		public static bool Click(GameObject go)
		{
			if (!Object.IsAlive(go) || !go.activeInHierarchy)
			{
				return false;
			}
			PointerEventData data = NewPointer(Input.mousePosition);
			bool taken = false;
			foreach (Component c in go.components.ToArray())
			{
				IPointerClickHandler h = c as IPointerClickHandler;
				if (h == null || !ExecuteEvents.ShouldSend(c))
				{
					continue;
				}
				Selectable s = c as Selectable;
				if (s == null || s.IsInteractable())
				{
					taken = true;
				}
				try
				{
					h.OnPointerClick(data);
				}
				catch (Exception e)
				{
					Report(e);
				}
			}
			return taken;
		}

		public static bool PointerDown(GameObject go, Vector2 position)
		{
			return ExecuteEvents.Execute(go, NewPointer(position), ExecuteEvents.pointerDownHandler);
		}

		public static bool PointerUp(GameObject go, Vector2 position)
		{
			return ExecuteEvents.Execute(go, NewPointer(position), ExecuteEvents.pointerUpHandler);
		}

		public static bool BeginDrag(GameObject go, Vector2 position)
		{
			dragLast = position;
			PointerEventData data = NewPointer(position);
			bool any = ExecuteEvents.Execute(go, data, ExecuteEvents.initializePotentialDrag);
			any |= ExecuteEvents.Execute(go, data, ExecuteEvents.beginDragHandler);
			return any;
		}

		public static bool Drag(GameObject go, Vector2 position)
		{
			PointerEventData data = NewPointer(position);
			data.delta = position - dragLast;
			dragLast = position;
			return ExecuteEvents.Execute(go, data, ExecuteEvents.dragHandler);
		}

		public static bool EndDrag(GameObject go, Vector2 position)
		{
			PointerEventData data = NewPointer(position);
			data.delta = position - dragLast;
			dragLast = position;
			return ExecuteEvents.Execute(go, data, ExecuteEvents.endDragHandler);
		}

		static PointerEventData NewPointer(Vector2 position)
		{
			PointerEventData data = new PointerEventData(EventSystem.current);
			data.position = position;
			data.button = PointerEventData.InputButton.Left;
			return data;
		}

		// ---- Finding ----

		public static IReadOnlyList<GameObject> AllObjects
		{
			get { return LiveObjects(); }
		}

		internal static List<GameObject> LiveObjects()
		{
			List<GameObject> live = new List<GameObject>();
			foreach (GameObject go in objects)
			{
				if (!go.isDestroyed)
				{
					live.Add(go);
				}
			}
			return live;
		}

		internal static List<GameObject> Roots()
		{
			List<GameObject> roots = new List<GameObject>();
			foreach (GameObject go in objects)
			{
				if (!go.isDestroyed && go.transform.parentT == null)
				{
					roots.Add(go);
				}
			}
			return roots;
		}

		// ---- Reset ----

		// Destroys everything at once (OnDestroy only) and resets time, input, screen, the scene
		// loader and the other engine statics. PlayerPrefs is re-read from its file on next use.
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (go.isDestroyed)
				{
					continue;
				}
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && mb.awoken && !mb.isDestroyed)
					{
						Life life = LifeOf(mb);
						if (life.OnDestroy != null)
						{
							try
							{
								life.OnDestroy.Invoke(mb, null);
							}
							catch (Exception)
							{
							}
						}
					}
				}
			}
			foreach (GameObject go in objects.ToArray())
			{
				go.isDestroyed = true;
				foreach (Component c in go.components)
				{
					c.isDestroyed = true;
				}
			}
			objects.Clear();
			behaviours.Clear();
			tickers.Clear();
			routines.Clear();
			destroys.Clear();
			inFrame = false;
			quitSent = false;
			Quitting = false;
			Errors.Clear();
			OpenedUrls.Clear();
			FrameTime = DefaultFrameTime;
			dragLast = Vector2.zero;
			Time.Reset();
			Input.Reset();
			Screen.Reset();
			SceneManager.Reset();
			EventSystem.current = null;
			PlayerPrefs.Unload();
		}

		// ---- Registration and lifecycle (used by the engine classes) ----

		internal static void RegisterObject(GameObject go)
		{
			objects.Add(go);
		}

		internal static void RegisterComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				behaviours.Add(mb);
			}
			if (c is IFrameTick)
			{
				tickers.Add(c);
			}
		}

		internal static void AwakeAndEnable(MonoBehaviour mb)
		{
			if (!mb.awoken)
			{
				mb.awoken = true;
				Life life = LifeOf(mb);
				if (life.Awake != null)
				{
					Invoke(mb, life.Awake, null);
				}
			}
			if (!mb.isDestroyed && mb.enabled && mb.owner.activeInHierarchy)
			{
				CallEnable(mb);
			}
		}

		internal static void CallEnable(MonoBehaviour mb)
		{
			if (!mb.awoken)
			{
				AwakeAndEnable(mb);
				return;
			}
			if (mb.enableCalled)
			{
				return;
			}
			mb.enableCalled = true;
			Life life = LifeOf(mb);
			if (life.OnEnable != null)
			{
				Invoke(mb, life.OnEnable, null);
			}
		}

		internal static void CallDisable(MonoBehaviour mb)
		{
			if (!mb.enableCalled)
			{
				return;
			}
			mb.enableCalled = false;
			Life life = LifeOf(mb);
			if (life.OnDisable != null)
			{
				Invoke(mb, life.OnDisable, null);
			}
		}

		internal static void HierarchyActiveChanged(GameObject go, bool nowActive)
		{
			if (nowActive)
			{
				Activate(go);
			}
			else
			{
				Deactivate(go);
			}
		}

		static void Activate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.isDestroyed)
				{
					continue;
				}
				if (!go.activeInHierarchy)
				{
					return;
				}
				AwakeAndEnable(mb);
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				if (child.owner.activeSelf && go.activeInHierarchy)
				{
					Activate(child.owner);
				}
			}
		}

		static void Deactivate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.isDestroyed)
				{
					continue;
				}
				CallDisable(mb);
				StopRoutines(mb, r => true);
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				if (child.owner.activeSelf)
				{
					Deactivate(child.owner);
				}
			}
		}

		// Calls a game method; an exception is logged and kept, as the engine does.
		internal static object Invoke(object target, MethodInfo m, object[] args)
		{
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException ?? e);
				return null;
			}
		}

		internal static void Report(Exception e)
		{
			Errors.Add(e);
			Debug.LogException(e);
		}

		internal static bool SendMessageTo(GameObject go, string methodName, object value, bool hasValue, SendMessageOptions options)
		{
			if (!Object.IsAlive(go) || !go.activeInHierarchy)
			{
				return false;
			}
			bool any = false;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.isDestroyed)
				{
					continue;
				}
				MethodInfo m = Reflect.FindMethod(mb.GetType(), methodName, hasValue ? 1 : 0);
				if (m == null)
				{
					continue;
				}
				any = true;
				Invoke(mb, m, Reflect.Args(m, value));
			}
			if (!any && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
			return any;
		}

		// ---- Destruction ----

		internal static void QueueDestroy(Object obj, float delay)
		{
			destroys.Add(new PendingDestroy { target = obj, due = Time.timeD + Math.Max(0f, delay) });
		}

		static void ProcessDestroys()
		{
			for (int round = 0; round < 100; round++)
			{
				List<PendingDestroy> due = destroys.FindAll(d => d.due <= Time.timeD + 1e-6);
				if (due.Count == 0)
				{
					return;
				}
				destroys.RemoveAll(d => due.Contains(d));
				foreach (PendingDestroy d in due)
				{
					DestroyNow(d.target);
				}
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.isDestroyed)
			{
				return;
			}
			if (obj is GameObject)
			{
				DestroyGameObject((GameObject)obj);
			}
			else if (obj is Transform)
			{
				Debug.LogError("Can't destroy Transform component of '" + obj.name + "'. Destroy the game object instead.");
			}
			else if (obj is Component)
			{
				DestroyComponent((Component)obj);
			}
			else
			{
				obj.isDestroyed = true;
			}
		}

		static void DestroyGameObject(GameObject go)
		{
			List<GameObject> all = new List<GameObject>();
			CollectTree(go, all);
			foreach (GameObject g in all)
			{
				if (g.activeInHierarchy)
				{
					foreach (Component c in g.components.ToArray())
					{
						MonoBehaviour mb = c as MonoBehaviour;
						if (mb != null && !mb.isDestroyed)
						{
							CallDisable(mb);
						}
					}
				}
			}
			foreach (GameObject g in all)
			{
				foreach (Component c in g.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && !mb.isDestroyed)
					{
						StopRoutines(mb, r => true);
						if (mb.awoken)
						{
							Life life = LifeOf(mb);
							if (life.OnDestroy != null)
							{
								Invoke(mb, life.OnDestroy, null);
							}
						}
					}
				}
			}
			Transform t = go.transform;
			if (t.parentT != null)
			{
				t.parentT.children.Remove(t);
				t.parentT = null;
			}
			foreach (GameObject g in all)
			{
				g.isDestroyed = true;
				foreach (Component c in g.components)
				{
					c.isDestroyed = true;
				}
			}
		}

		static void CollectTree(GameObject go, List<GameObject> into)
		{
			into.Add(go);
			foreach (Transform child in go.transform.children)
			{
				CollectTree(child.owner, into);
			}
		}

		static void DestroyComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				CallDisable(mb);
				StopRoutines(mb, r => true);
				if (mb.awoken)
				{
					Life life = LifeOf(mb);
					if (life.OnDestroy != null)
					{
						Invoke(mb, life.OnDestroy, null);
					}
				}
			}
			if (c.owner != null)
			{
				c.owner.components.Remove(c);
			}
			c.isDestroyed = true;
		}

		static void Compact()
		{
			objects.RemoveAll(o => o.isDestroyed);
			behaviours.RemoveAll(b => b.isDestroyed);
			tickers.RemoveAll(c => c.isDestroyed);
			routines.RemoveAll(r => r.done);
		}

		// ---- Coroutines ----

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (owner.isDestroyed || !owner.owner.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine();
			c.owner = owner;
			c.methodName = methodName;
			c.root = routine;
			c.stack.Add(routine);
			routines.Add(c);
			Advance(c);
			return c;
		}

		// Runs the routine until it yields something to wait for (or ends).
		static void Advance(Coroutine c)
		{
			while (!c.done)
			{
				IEnumerator top = c.stack[c.stack.Count - 1];
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					c.done = true;
					Report(e);
					return;
				}
				if (c.done)
				{
					return;
				}
				if (!more)
				{
					c.stack.RemoveAt(c.stack.Count - 1);
					if (c.stack.Count == 0)
					{
						c.done = true;
						return;
					}
					continue;
				}
				object y = top.Current;
				c.waitFrame = Time.frameCount;
				c.waitTime = -1;
				c.waitOn = null;
				if (y is IEnumerator)
				{
					c.stack.Add((IEnumerator)y);
					continue;
				}
				// Only nested enumerators, WaitForSeconds and Coroutine get their own handling.
				// Any other yielded value, including null, resumes on the next frame's routine
				// pass after Update. This differs from Unity, where a yielded WaitForEndOfFrame
				// resumes later in the same frame, after rendering.
				if (y is WaitForSeconds)
				{
					c.waitTime = Time.timeD + ((WaitForSeconds)y).m_Seconds;
				}
				else if (y is Coroutine)
				{
					c.waitOn = (Coroutine)y;
				}
				return;
			}
		}

		static bool Ready(Coroutine c)
		{
			if (c.done)
			{
				return false;
			}
			if (Time.frameCount <= c.waitFrame)
			{
				return false;
			}
			if (c.waitTime >= 0 && Time.timeD + 1e-6 < c.waitTime)
			{
				return false;
			}
			if (c.waitOn != null && !c.waitOn.done)
			{
				return false;
			}
			return true;
		}

		static void RunRoutines()
		{
			foreach (Coroutine c in routines.ToArray())
			{
				if (!Ready(c))
				{
					continue;
				}
				if (c.owner.isDestroyed || !c.owner.owner.activeInHierarchy)
				{
					c.done = true;
					continue;
				}
				Advance(c);
			}
		}

		internal static void StopRoutines(MonoBehaviour owner, Predicate<Coroutine> which)
		{
			foreach (Coroutine c in routines)
			{
				if (!c.done && ReferenceEquals(c.owner, owner) && which(c))
				{
					c.done = true;
				}
			}
		}
	}
}
