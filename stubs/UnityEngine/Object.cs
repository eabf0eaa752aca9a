// Stand-in for the Unity engine API, written for this project: the base of every engine object.
// A destroyed object compares equal to null and converts to false, as in the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int lastInstanceId;

		int instanceId;
		string objectName;
		internal bool isDestroyed;

		public Object()
		{
			instanceId = ++lastInstanceId;
		}

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		internal static bool IsAlive(Object o)
		{
			return !ReferenceEquals(o, null) && !o.isDestroyed;
		}

		public static implicit operator bool(Object exists)
		{
			return IsAlive(exists);
		}

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = !IsAlive(x);
			bool yNull = !IsAlive(y);
			// A destroyed object counts as null on both sides here, so two distinct destroyed
			// objects compare equal; Unity compares two non-null references by instance ID, so it
			// finds them unequal.
			if (xNull && yNull)
			{
				return true;
			}
			if (ReferenceEquals(y, null))
			{
				return xNull;
			}
			if (ReferenceEquals(x, null))
			{
				return yNull;
			}
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public override bool Equals(object other)
		{
			if (other != null && !(other is Object))
			{
				return false;
			}
			return this == (Object)other;
		}

		public override int GetHashCode()
		{
			return instanceId;
		}

		public override string ToString()
		{
			return (name ?? "") + " (" + GetType().FullName + ")";
		}

		// ---- Instantiate ----

		public static Object Instantiate(Object original)
		{
			return Cloner.Clone(original, null, false, false, Vector3.zero, Quaternion.identity);
		}

		public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
		{
			return Cloner.Clone(original, parent, instantiateInWorldSpace, false, Vector3.zero, Quaternion.identity);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Instantiate((Object)original);
		}

		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
		{
			return (T)Instantiate((Object)original, parent, worldPositionStays);
		}

		// ---- Destroy ----

		// Done at the end of the frame (or after t seconds of game time).
		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			if (!IsAlive(obj))
			{
				return;
			}
			EngineHost.QueueDestroy(obj, t);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (go == null && target is Component)
			{
				go = ((Component)target).gameObject;
			}
			if (go == null)
			{
				return;
			}
			go.transform.root.gameObject.keepOnLoad = true;
		}

		// ---- Finding ----

		public static T FindObjectOfType<T>() where T : Object
		{
			T[] all = FindObjectsOfType<T>();
			return all.Length > 0 ? all[0] : null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (GameObject go in EngineHost.LiveObjects())
			{
				if (!go.activeInHierarchy)
				{
					continue;
				}
				if (go is T)
				{
					found.Add(go as T);
					continue;
				}
				foreach (Component c in go.components.ToArray())
				{
					if (c is T && IsAlive(c))
					{
						found.Add(c as T);
					}
				}
			}
			return found.ToArray();
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}

	public enum Space
	{
		World = 0,
		Self = 1
	}
}
