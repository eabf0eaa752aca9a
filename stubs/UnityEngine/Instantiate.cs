// Stand-in for the Unity engine API, written for this project: the copying behind
// Object.Instantiate. A GameObject is copied with its children and components; the game's
// components get their serialized fields copied (public or [SerializeField], of serializable
// types), the engine's components their whole state. References to objects inside the copied
// tree point into the copy; others (assets, outside objects) are kept. Awake/OnEnable run once the
// copy is in place, as the engine does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

// [Serializable] / [NonSerialized] are read here the way the engine reads them.
#pragma warning disable SYSLIB0050

namespace UnityEngine
{
	static class Cloner
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		/// <summary>
		/// Past this depth, CloneValue hands back the same object, so the copy shares it with the
		/// source. Unity instead stops serializing nested data at this depth.
		/// </summary>
		const int MaxDepth = 10;
		static readonly Assembly engine = typeof(Object).Assembly;

		public static Object Clone(Object original, Transform parent, bool worldSpace, bool setPose, Vector3 pos, Quaternion rot)
		{
			if (!Object.IsAlive(original))
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject source = original as GameObject;
			if (source == null && original is Component)
			{
				source = ((Component)original).gameObject;
			}
			if (source == null)
			{
				return CloneAsset(original);
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CloneTree(source, map);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component && !(pair.Key is Transform))
				{
					CopyComponent((Component)pair.Key, (Component)pair.Value, map);
				}
			}

			Transform t = copy.transform;
			Transform st = source.transform;
			if (setPose)
			{
				t.lpos = pos;
				t.lrot = rot;
				if (parent != null)
				{
					t.SetParent(parent, true);
				}
			}
			else if (parent == null || worldSpace)
			{
				t.lpos = st.position;
				t.lrot = st.rotation;
				if (parent != null)
				{
					t.SetParent(parent, true);
				}
			}
			else
			{
				t.SetParent(parent, false);
			}

			if (copy.activeInHierarchy)
			{
				EngineHost.HierarchyActiveChanged(copy, true);
			}
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.selfActive = source.selfActive;
			copy.layer = source.layer;
			map[source] = copy;

			Transform st = source.transform;
			Transform t = st is RectTransform ? copy.UseRectTransform() : copy.transform;
			t.lpos = st.lpos;
			t.lrot = st.lrot;
			t.lscale = st.lscale;
			if (st is RectTransform)
			{
				RectTransform srt = (RectTransform)st;
				RectTransform rt = (RectTransform)t;
				rt.aMin = srt.aMin;
				rt.aMax = srt.aMax;
				rt.piv = srt.piv;
				rt.sizeD = srt.sizeD;
			}
			map[st] = t;

			foreach (Component c in source.components.ToArray())
			{
				if (c is Transform || c.isDestroyed)
				{
					continue;
				}
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.owner = copy;
				copy.components.Add(cc);
				EngineHost.RegisterComponent(cc);
				map[c] = cc;
			}

			foreach (Transform child in st.children.ToArray())
			{
				if (child.owner.isDestroyed)
				{
					continue;
				}
				GameObject childCopy = CloneTree(child.owner, map);
				childCopy.transform.parentT = t;
				t.children.Add(childCopy.transform);
			}
			return copy;
		}

		static void CopyComponent(Component source, Component copy, Dictionary<Object, Object> map)
		{
			if (source is Behaviour)
			{
				((Behaviour)copy).isEnabled = ((Behaviour)source).isEnabled;
			}
			CopyFields(source, copy, source.GetType(), map, 0);
		}

		static Object CloneAsset(Object original)
		{
			Object copy = (Object)NewInstance(original.GetType());
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			map[original] = copy;
			CopyFields(original, copy, original.GetType(), map, 0);
			copy.name = original.name + "(Clone)";
			return copy;
		}

		static bool IsEngineLevel(Type t)
		{
			return t.Assembly == engine && t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
		}

		// Copies the fields from the given type down to the engine's base classes.
		static void CopyFields(object source, object copy, Type type, Dictionary<Object, Object> map, int depth)
		{
			for (Type k = type; k != null && k != typeof(object) && k != typeof(Object) && k != typeof(Component)
				&& k != typeof(Behaviour) && k != typeof(MonoBehaviour); k = k.BaseType)
			{
				bool engineLevel = IsEngineLevel(k);
				foreach (FieldInfo f in k.GetFields(Fields))
				{
					if (f.IsLiteral || f.IsNotSerialized)
					{
						continue;
					}
					if (!engineLevel && !IsSerialized(f))
					{
						continue;
					}
					f.SetValue(copy, CloneValue(f.GetValue(source), map, depth + 1));
				}
			}
		}

		static bool IsSerialized(FieldInfo f)
		{
			if (f.IsInitOnly)
			{
				return false;
			}
			if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true))
			{
				return false;
			}
			return IsSerializableType(f.FieldType, true);
		}

		static bool IsSerializableType(Type t, bool allowCollection)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal))
			{
				return true;
			}
			if (typeof(Object).IsAssignableFrom(t))
			{
				return true;
			}
			if (t.IsArray)
			{
				return allowCollection && t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType(), false);
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				return allowCollection && IsSerializableType(t.GetGenericArguments()[0], false);
			}
			if (t.Assembly == engine && (t.IsValueType || typeof(UnityEventBase).IsAssignableFrom(t)))
			{
				return true;
			}
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t.IsPointer)
			{
				return false;
			}
			string ns = t.Namespace ?? "";
			if (ns == "System" || ns.StartsWith("System."))
			{
				return false;
			}
			return t.IsSerializable;
		}

		static object CloneValue(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null)
			{
				return null;
			}
			Object o = v as Object;
			if (!ReferenceEquals(o, null))
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			Type vt = v.GetType();
			if (vt.IsPrimitive || vt.IsEnum || v is string || v is decimal || depth > MaxDepth)
			{
				return v;
			}
			// Delegates arrive here through engine-level fields, such as a UnityEvent's listener
			// list. So in this stub, listeners added with AddListener are copied and rebound to
			// the clone. Unity copies only persistent calls and drops runtime listeners on
			// Instantiate.
			Delegate d = v as Delegate;
			if (d != null)
			{
				return Retarget(d, map);
			}
			Array arr = v as Array;
			if (arr != null)
			{
				if (arr.Rank != 1)
				{
					return arr.Clone();
				}
				Array copy = Array.CreateInstance(vt.GetElementType(), arr.Length);
				for (int i = 0; i < arr.Length; i++)
				{
					copy.SetValue(CloneValue(arr.GetValue(i), map, depth + 1), i);
				}
				return copy;
			}
			if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)v;
				IList copy = (IList)Activator.CreateInstance(vt);
				foreach (object item in list)
				{
					copy.Add(CloneValue(item, map, depth + 1));
				}
				return copy;
			}
			if (v is IDictionary && vt.GetConstructor(Type.EmptyTypes) != null)
			{
				IDictionary dict = (IDictionary)v;
				IDictionary copy = (IDictionary)Activator.CreateInstance(vt);
				foreach (DictionaryEntry e in dict)
				{
					copy[e.Key] = CloneValue(e.Value, map, depth + 1);
				}
				return copy;
			}
			if (vt.Assembly == engine && vt.IsValueType && IsEngineLevel(vt))
			{
				return v;
			}
			if (IsEngineLevel(vt) || IsSerializableType(vt, false))
			{
				object copy = NewInstance(vt);
				if (copy == null)
				{
					return v;
				}
				CopyFields(v, copy, vt, map, depth);
				return copy;
			}
			return v;
		}

		static object NewInstance(Type t)
		{
			try
			{
				return Activator.CreateInstance(t, true);
			}
			catch (Exception)
			{
				try
				{
					return RuntimeHelpers.GetUninitializedObject(t);
				}
				catch (Exception)
				{
					return null;
				}
			}
		}

		// A handler bound to an object inside the copied tree is bound to its copy instead.
		static Delegate Retarget(Delegate d, Dictionary<Object, Object> map)
		{
			Delegate[] parts = d.GetInvocationList();
			bool changed = false;
			for (int i = 0; i < parts.Length; i++)
			{
				Object target = parts[i].Target as Object;
				Object mapped;
				if (!ReferenceEquals(target, null) && map.TryGetValue(target, out mapped) && !parts[i].Method.IsStatic)
				{
					parts[i] = Delegate.CreateDelegate(parts[i].GetType(), mapped, parts[i].Method);
					changed = true;
				}
			}
			return changed ? Delegate.Combine(parts) : d;
		}
	}
}
