// Stand-in for the Unity engine API, written for this project: GameObject, a named holder of
// components with a Transform, an active flag and a layer. Its lifecycle calls go through EngineHost.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keepOnLoad;
		internal bool selfActive = true;
		Transform tr;

		public GameObject(string name)
		{
			this.name = name;
			tr = new Transform();
			tr.owner = this;
			components.Add(tr);
			EngineHost.RegisterObject(this);
		}

		// Passing typeof(RectTransform) gives the object a RectTransform, as a UI object has.
		public GameObject(string name, params Type[] components)
			: this(name)
		{
			foreach (Type t in components)
			{
				AddComponent(t);
			}
		}

		public Transform transform
		{
			get { return tr; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		/// <summary>
		/// This stub keeps any int. Unity accepts only layers 0 to 31 and reports an error for
		/// other values.
		/// </summary>
		public int layer { get; set; }

		/// <summary>
		/// Setting a tag does nothing in this stub, and there is no getter. Unity stores the tag
		/// and throws for a tag that is not defined.
		/// </summary>
		public string tag
		{
			set { }
		}

		// ---- Activation ----

		public bool activeSelf
		{
			get { return selfActive; }
		}

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = tr; t != null; t = t.parentT)
				{
					GameObject go = t.owner;
					if (go == null || !go.selfActive)
					{
						return false;
					}
				}
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (selfActive == value || isDestroyed)
			{
				return;
			}
			bool before = activeInHierarchy;
			selfActive = value;
			bool after = activeInHierarchy;
			if (before != after)
			{
				EngineHost.HierarchyActiveChanged(this, after);
			}
		}

		// ---- Components ----

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
			{
				Debug.LogError("AddComponent: '" + componentType + "' is not a component type that can be added.");
				return null;
			}
			if (typeof(Transform).IsAssignableFrom(componentType))
			{
				if (componentType == typeof(RectTransform) && !(tr is RectTransform))
				{
					UseRectTransform();
				}
				return tr;
			}
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.owner = this;
			components.Add(c);
			EngineHost.RegisterComponent(c);
			if (c is MonoBehaviour && activeInHierarchy)
			{
				EngineHost.AwakeAndEnable((MonoBehaviour)c);
			}
			return c;
		}

		// Gives this object a RectTransform in place of its Transform, keeping place, parent and children.
		internal RectTransform UseRectTransform()
		{
			if (tr is RectTransform)
			{
				return (RectTransform)tr;
			}
			Transform old = tr;
			RectTransform rt = new RectTransform();
			rt.owner = this;
			rt.lpos = old.lpos;
			rt.lrot = old.lrot;
			rt.lscale = old.lscale;
			rt.parentT = old.parentT;
			if (old.parentT != null)
			{
				int i = old.parentT.children.IndexOf(old);
				old.parentT.children[i] = rt;
			}
			foreach (Transform child in old.children)
			{
				child.parentT = rt;
				rt.children.Add(child);
			}
			old.children.Clear();
			old.parentT = null;
			old.isDestroyed = true;
			components[components.IndexOf(old)] = rt;
			tr = rt;
			return rt;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
			{
				if (c is T && !c.isDestroyed)
				{
					return (T)(object)c;
				}
			}
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			CollectOwn(found);
			return found.ToArray();
		}

		void CollectOwn<T>(List<T> into)
		{
			foreach (Component c in components)
			{
				if (c is T && !c.isDestroyed)
				{
					into.Add((T)(object)c);
				}
			}
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> found = new List<T>();
			CollectInChildren(found, includeInactive);
			return found.ToArray();
		}

		void CollectInChildren<T>(List<T> into, bool includeInactive)
		{
			if (includeInactive || activeInHierarchy)
			{
				CollectOwn(into);
			}
			foreach (Transform child in tr.children)
			{
				child.owner.CollectInChildren(into, includeInactive);
			}
		}

		// ---- Messages ----

		public void SendMessage(string methodName)
		{
			EngineHost.SendMessageTo(this, methodName, null, false, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			EngineHost.SendMessageTo(this, methodName, null, false, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			EngineHost.SendMessageTo(this, methodName, value, true, options);
		}
	}
}
