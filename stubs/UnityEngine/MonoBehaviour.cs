// Stand-in for the Unity engine API, written for this project: Component, Behaviour and
// MonoBehaviour. The lifecycle methods (Awake, OnEnable, Start, Update, ...) are found by reflection
// on the concrete type and called by EngineHost, as the engine does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject
		{
			get { return owner; }
		}

		public Transform transform
		{
			get { return owner != null ? owner.transform : null; }
		}

		public override string name
		{
			get { return owner != null ? owner.name : base.name; }
			set
			{
				if (owner != null)
				{
					owner.name = value;
				}
				else
				{
					base.name = value;
				}
			}
		}

		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return owner.GetComponentsInChildren<T>(includeInactive); }
	}

	public class Behaviour : Component
	{
		internal bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value)
				{
					return;
				}
				isEnabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb != null && !isDestroyed && owner != null && owner.activeInHierarchy)
				{
					if (value)
					{
						EngineHost.CallEnable(mb);
					}
					else
					{
						EngineHost.CallDisable(mb);
					}
				}
			}
		}

		public bool isActiveAndEnabled
		{
			get { return isEnabled && !isDestroyed && owner != null && owner.activeInHierarchy; }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		// Engine bookkeeping.
		internal bool awoken;
		internal bool enableCalled;
		internal bool started;

		// ---- Coroutines ----

		// Runs the routine up to its first yield now; it then advances with the frames.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null)
			{
				throw new NullReferenceException("routine is null");
			}
			return EngineHost.StartRoutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null, false);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			return StartCoroutine(methodName, value, true);
		}

		// Calls the named method (any access); a returned IEnumerator is run as a coroutine.
		Coroutine StartCoroutine(string methodName, object value, bool hasValue)
		{
			MethodInfo m = Reflect.FindMethod(GetType(), methodName, hasValue ? 1 : 0);
			if (m == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			if (!owner.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			IEnumerator routine = EngineHost.Invoke(this, m, Reflect.Args(m, value)) as IEnumerator;
			if (routine == null)
			{
				return null;
			}
			return EngineHost.StartRoutine(this, routine, methodName);
		}

		public void StopCoroutine(IEnumerator routine)
		{
			EngineHost.StopRoutines(this, c => routine != null && c.root == routine);
		}

		public void StopCoroutine(Coroutine routine)
		{
			EngineHost.StopRoutines(this, c => routine != null && c == routine);
		}

		public void StopCoroutine(string methodName)
		{
			EngineHost.StopRoutines(this, c => c.methodName != null && c.methodName == methodName);
		}
	}

	// Reflection helpers: methods of any access, looked up from the concrete type down to its bases.
	static class Reflect
	{
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<string, MethodInfo> cache = new Dictionary<string, MethodInfo>();

		// The most derived method with this name taking at most maxParams parameters (an exact
		// count preferred).
		public static MethodInfo FindMethod(Type type, string name, int wantParams)
		{
			string key = type.AssemblyQualifiedName + "|" + name + "|" + wantParams;
			MethodInfo found;
			if (cache.TryGetValue(key, out found))
			{
				return found;
			}
			MethodInfo fallback = null;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(All))
				{
					if (m.Name != name || m.IsGenericMethodDefinition)
					{
						continue;
					}
					int n = m.GetParameters().Length;
					if (n == wantParams)
					{
						found = m;
						break;
					}
					if (n <= 1 && fallback == null)
					{
						fallback = m;
					}
				}
				if (found != null)
				{
					break;
				}
			}
			found = found ?? fallback;
			cache[key] = found;
			return found;
		}

		// A lifecycle method: exactly this name and parameter count.
		public static MethodInfo FindMessage(Type type, string name, int paramCount)
		{
			MethodInfo m = FindMethod(type, name, paramCount);
			return m != null && m.GetParameters().Length == paramCount ? m : null;
		}

		public static object[] Args(MethodInfo m, object value)
		{
			ParameterInfo[] ps = m.GetParameters();
			if (ps.Length == 0)
			{
				return null;
			}
			object[] args = new object[ps.Length];
			for (int i = 0; i < ps.Length; i++)
			{
				Type pt = ps[i].ParameterType;
				object v = i == 0 ? value : null;
				if (v == null && pt.IsValueType)
				{
					v = Activator.CreateInstance(pt);
				}
				else if (v != null && !pt.IsInstanceOfType(v))
				{
					try
					{
						v = Convert.ChangeType(v, pt);
					}
					catch (Exception)
					{
					}
				}
				args[i] = v;
			}
			return args;
		}
	}
}
