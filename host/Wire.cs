// The host's scene-making helpers: what Unity's scene file and inspector do for the game. Objects
// are made here, inspector fields are filled by name (a wrong name or type throws at once) and
// buttons are wired to their handlers.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
	public static class Wire
	{
		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

		// ---- Inspector fields ----

		/// <summary>
		/// Fills inspector fields (public or [SerializeField]) by name: Set(c, "a", 1, "b", x).
		/// The field is looked up on the type and its bases; a missing field, a field the inspector
		/// doesn't show or a value of the wrong type throws.
		/// </summary>
		public static void Set(object target, params object[] namesAndValues)
		{
			if (target == null || namesAndValues.Length % 2 != 0)
			{
				throw new ArgumentException("Set needs a target and name/value pairs.");
			}
			for (int i = 0; i < namesAndValues.Length; i += 2)
			{
				string name = (string)namesAndValues[i];
				object value = namesAndValues[i + 1];
				FieldInfo f = FindField(target.GetType(), name);
				if (f == null)
				{
					throw new MissingFieldException(target.GetType().Name + " has no field '" + name + "'.");
				}
				if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true))
				{
					throw new InvalidOperationException(target.GetType().Name + "." + name + " is not an inspector field.");
				}
				f.SetValue(target, Convert(value, f.FieldType, target.GetType().Name + "." + name));
			}
		}

		static FieldInfo FindField(Type t, string name)
		{
			for (; t != null && t != typeof(object); t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, Declared);
				if (f != null)
				{
					return f;
				}
			}
			return null;
		}

		static object Convert(object value, Type type, string what)
		{
			if (value == null)
			{
				if (type.IsValueType)
				{
					throw new ArgumentException(what + " can't be null.");
				}
				return null;
			}
			if (type.IsInstanceOfType(value))
			{
				return value;
			}
			if (type.IsArray && value is System.Collections.IList)
			{
				System.Collections.IList list = (System.Collections.IList)value;
				Array array = Array.CreateInstance(type.GetElementType(), list.Count);
				for (int i = 0; i < list.Count; i++)
				{
					array.SetValue(Convert(list[i], type.GetElementType(), what + "[" + i + "]"), i);
				}
				return array;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) && value is System.Collections.IEnumerable)
			{
				System.Collections.IList list = (System.Collections.IList)Activator.CreateInstance(type);
				foreach (object item in (System.Collections.IEnumerable)value)
				{
					list.Add(Convert(item, type.GetGenericArguments()[0], what));
				}
				return list;
			}
			if ((type == typeof(float) || type == typeof(double) || type == typeof(int)) && value is IConvertible && !(value is string))
			{
				return System.Convert.ChangeType(value, type);
			}
			if (type == typeof(LayerMask) && value is int)
			{
				return (LayerMask)(int)value;
			}
			throw new ArgumentException(what + " is a " + type.Name + ", not a " + value.GetType().Name + ".");
		}

		// ---- Objects ----

		/// <summary>
		/// A UI object (with a RectTransform) under the parent, at a local place and size.
		/// </summary>
		public static GameObject Ui(string name, Transform parent, float x = 0f, float y = 0f, float w = 100f, float h = 100f, bool active = true)
		{
			GameObject go = new GameObject(name, typeof(RectTransform));
			RectTransform rt = (RectTransform)go.transform;
			if (parent != null)
			{
				rt.SetParent(parent, false);
			}
			rt.localPosition = new Vector3(x, y, 0f);
			rt.sizeDelta = new Vector2(w, h);
			go.SetActive(active);
			return go;
		}

		/// <summary>
		/// A plain (non-UI) object under the parent.
		/// </summary>
		public static GameObject Plain(string name, Transform parent, float x = 0f, float y = 0f, bool active = true)
		{
			GameObject go = new GameObject(name);
			if (parent != null)
			{
				go.transform.SetParent(parent, false);
			}
			go.transform.localPosition = new Vector3(x, y, 0f);
			go.SetActive(active);
			return go;
		}

		public static T Add<T>(this GameObject go) where T : Component
		{
			return go.AddComponent<T>();
		}

		public static Text Label(string name, Transform parent, string text = "", float x = 0f, float y = 0f, float w = 300f, float h = 60f)
		{
			Text t = Ui(name, parent, x, y, w, h).Add<Text>();
			t.text = text;
			return t;
		}

		public static Image Img(string name, Transform parent, float x = 0f, float y = 0f, float w = 100f, float h = 100f, bool active = true)
		{
			Image img = Ui(name, parent, x, y, w, h, active).Add<Image>();
			img.sprite = Art(name);
			return img;
		}

		/// <summary>
		/// A button with an image and, when text is given, a "Label" child; handlers are wired with
		/// On or Call.
		/// </summary>
		public static Button Btn(string name, Transform parent, float x = 0f, float y = 0f, string text = null, float w = 200f, float h = 100f, bool active = true)
		{
			Image img = Img(name, parent, x, y, w, h, active);
			Button b = img.gameObject.Add<Button>();
			b.targetGraphic = img;
			if (text != null)
			{
				Label("Label", img.transform, text, 0f, 0f, w, h);
			}
			return b;
		}

		/// <summary>
		/// The placeholder sprite of that name: blank, one per name.
		/// </summary>
		public static Sprite Art(string name)
		{
			Sprite s;
			if (!sprites.TryGetValue(name, out s))
			{
				s = Sprite.Placeholder(name);
				sprites[name] = s;
			}
			return s;
		}

		public static Sprite[] Arts(string prefix, int count)
		{
			Sprite[] all = new Sprite[count];
			for (int i = 0; i < count; i++)
			{
				all[i] = Art(prefix + i);
			}
			return all;
		}

		// ---- Wiring ----

		/// <summary>
		/// A scene button's handler (scene objects are never copied, so any delegate will do).
		/// </summary>
		public static Button On(this Button b, UnityAction handler)
		{
			b.onClick.AddListener(handler);
			return b;
		}

		/// <summary>
		/// A handler kept as Unity keeps a persistent call: target object, method name and
		/// argument. It lives on the button's object, so a prefab's copy calls the copy's target;
		/// use it for handlers with arguments inside prefabs. The method must exist.
		/// </summary>
		public static Button Call(this Button b, UnityEngine.Object target, string method, params object[] args)
		{
			PersistentCall call = b.gameObject.Add<PersistentCall>();
			call.Setup(target, method, args);
			b.onClick.AddListener(call.Invoke);
			return b;
		}

		/// <summary>
		/// An EventTrigger entry: the callback runs on that pointer event.
		/// </summary>
		public static void OnEvent(EventTrigger trigger, EventTriggerType type, UnityAction handler)
		{
			EventTrigger.Entry entry = new EventTrigger.Entry();
			entry.eventID = type;
			entry.callback.AddListener(data => handler());
			trigger.triggers.Add(entry);
		}
	}

	/// <summary>
	/// Unity's persistent call: a method of a target component, found by name, with at most one
	/// argument, all kept in serialized fields so that Instantiate points a copy at the copy's
	/// target.
	/// </summary>
	public class PersistentCall : MonoBehaviour
	{
		[SerializeField] private UnityEngine.Object target;
		[SerializeField] private string methodName;
		[SerializeField] private int argumentCount;
		[SerializeField] private UnityEngine.Object objectArgument;
		[SerializeField] private int intArgument;
		[SerializeField] private float floatArgument;
		[SerializeField] private bool boolArgument;
		[SerializeField] private string stringArgument;

		public void Setup(UnityEngine.Object callTarget, string method, object[] args)
		{
			if (args.Length > 1)
			{
				throw new ArgumentException("A persistent call takes at most one argument.");
			}
			target = callTarget;
			methodName = method;
			argumentCount = args.Length;
			if (args.Length == 1)
			{
				object a = args[0];
				if (a is UnityEngine.Object) objectArgument = (UnityEngine.Object)a;
				else if (a is int) intArgument = (int)a;
				else if (a is float) floatArgument = (float)a;
				else if (a is bool) boolArgument = (bool)a;
				else if (a is string) stringArgument = (string)a;
				else throw new ArgumentException("Unsupported argument " + a);
			}
			if (Method() == null)
			{
				throw new MissingMethodException(callTarget.GetType().Name + " has no public method " + method + " taking " + argumentCount + " argument(s).");
			}
		}

		private MethodInfo Method()
		{
			foreach (MethodInfo m in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
			{
				if (m.Name == methodName && m.GetParameters().Length == argumentCount)
				{
					return m;
				}
			}
			return null;
		}

		private object Argument(Type type)
		{
			if (type == typeof(int)) return intArgument;
			if (type == typeof(float)) return floatArgument;
			if (type == typeof(bool)) return boolArgument;
			if (type == typeof(string)) return stringArgument;
			return objectArgument;
		}

		public void Invoke()
		{
			MethodInfo m = Method();
			object[] args = argumentCount == 0 ? null : new object[] { Argument(m.GetParameters()[0].ParameterType) };
			try
			{
				m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException ?? e).Throw();
			}
		}
	}
}

namespace Host
{
	/// <summary>
	/// The engine stand-in has no 3D physics, so this does the part the scene needs: while the
	/// watched object's position is inside this box (size, centred on this object) the watched
	/// object gets OnTriggerEnter, and OnTriggerExit once it leaves, with this object's Collider.
	/// </summary>
	public class TriggerArea : MonoBehaviour
	{
		[SerializeField] private GameObject watched;
		[SerializeField] private Vector2 size = Vector2.one;

		private bool inside;

		private void LateUpdate()
		{
			if (watched == null || !watched.activeInHierarchy)
			{
				return;
			}
			Vector3 d = watched.transform.position - transform.position;
			bool now = Mathf.Abs(d.x) <= size.x / 2f && Mathf.Abs(d.y) <= size.y / 2f;
			if (now != inside)
			{
				inside = now;
				watched.SendMessage(now ? "OnTriggerEnter" : "OnTriggerExit", GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
