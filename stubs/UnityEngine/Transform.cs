// Stand-in for the Unity engine API, written for this project: Transform and RectTransform.
// World values are composed through the parents: world = parent.position + parent.rotation *
// (parent.lossyScale * local); setting a world value converts it back to a local one.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Vector3 lpos;
		internal Quaternion lrot = Quaternion.identity;
		internal Vector3 lscale = Vector3.one;
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();

		internal Transform()
		{
		}

		// ---- Local values ----

		public Vector3 localPosition
		{
			get { return lpos; }
			set { lpos = value; }
		}

		/// <summary>
		/// Only a setter exists here, unlike Unity, where localRotation can also be read.
		/// </summary>
		public Quaternion localRotation
		{
			set { lrot = value; }
		}

		public Vector3 localEulerAngles
		{
			get { return lrot.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public Vector3 localScale
		{
			get { return lscale; }
			set { lscale = value; }
		}

		// ---- World values ----

		public Vector3 position
		{
			get { return parentT == null ? lpos : parentT.TransformPoint(lpos); }
			set { localPosition = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentT == null ? lrot : parentT.rotation * lrot; }
			set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 lossyScale
		{
			get { return parentT == null ? lscale : Vector3.Scale(parentT.lossyScale, lscale); }
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			return position + rotation * Vector3.Scale(lossyScale, p);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			return DivideScale(Quaternion.Inverse(rotation) * (p - position), lossyScale);
		}

		public Vector3 TransformDirection(Vector3 d)
		{
			return rotation * d;
		}

		static Vector3 DivideScale(Vector3 v, Vector3 s)
		{
			return new Vector3(s.x != 0f ? v.x / s.x : 0f, s.y != 0f ? v.y / s.y : 0f, s.z != 0f ? v.z / s.z : 0f);
		}

		// ---- Moving ----

		public void Translate(Vector3 translation)
		{
			Translate(translation, Space.Self);
		}

		public void Translate(Vector3 translation, Space relativeTo)
		{
			if (relativeTo == Space.World)
			{
				position += translation;
			}
			else
			{
				position += TransformDirection(translation);
			}
		}

		public void Translate(float x, float y, float z)
		{
			Translate(new Vector3(x, y, z), Space.Self);
		}

		public void Rotate(Vector3 eulers)
		{
			Rotate(eulers, Space.Self);
		}

		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self)
			{
				localRotation = lrot * q;
			}
			else
			{
				rotation = q * rotation;
			}
		}

		// ---- Hierarchy ----

		public Transform parent
		{
			get { return parentT; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (ReferenceEquals(p, parentT))
			{
				return;
			}
			if (!ReferenceEquals(p, null) && p.IsChildOf(this))
			{
				Debug.LogError("Cannot make a transform a child of itself or of one of its children.");
				return;
			}
			GameObject go = owner;
			bool wasActive = go.activeInHierarchy;
			Vector3 wp = position;
			Quaternion wr = rotation;
			Vector3 ws = lossyScale;
			if (parentT != null)
			{
				parentT.children.Remove(this);
			}
			parentT = p;
			if (!ReferenceEquals(p, null))
			{
				p.children.Add(this);
			}
			if (worldPositionStays)
			{
				position = wp;
				rotation = wr;
				localScale = ReferenceEquals(p, null) ? ws : DivideScale(ws, p.lossyScale);
			}
			bool nowActive = go.activeInHierarchy;
			if (wasActive != nowActive)
			{
				EngineHost.HierarchyActiveChanged(go, nowActive);
			}
		}

		public Transform root
		{
			get
			{
				Transform t = this;
				while (t.parentT != null)
				{
					t = t.parentT;
				}
				return t;
			}
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			if (index < 0 || index >= children.Count)
			{
				throw new UnityException("Transform child out of bounds");
			}
			return children[index];
		}

		// A direct child by name, or a path "Child/Grandchild".
		public Transform Find(string n)
		{
			if (n == null)
			{
				return null;
			}
			Transform current = this;
			foreach (string part in n.Split('/'))
			{
				if (part.Length == 0)
				{
					continue;
				}
				Transform next = null;
				foreach (Transform child in current.children)
				{
					if (child.owner.name == part)
					{
						next = child;
						break;
					}
				}
				if (next == null)
				{
					return null;
				}
				current = next;
			}
			return current;
		}

		public bool IsChildOf(Transform p)
		{
			for (Transform t = this; t != null; t = t.parentT)
			{
				if (ReferenceEquals(t, p))
				{
					return true;
				}
			}
			return false;
		}

		// Enumerates the children as they are when the loop starts.
		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}
	}

	public sealed class RectTransform : Transform
	{
		public enum Axis
		{
			Horizontal = 0,
			Vertical = 1
		}

		internal Vector2 aMin = new Vector2(0.5f, 0.5f);
		internal Vector2 aMax = new Vector2(0.5f, 0.5f);
		internal Vector2 piv = new Vector2(0.5f, 0.5f);
		internal Vector2 sizeD = new Vector2(100f, 100f);

		internal RectTransform()
		{
		}

		/// <summary>
		/// These four anchor and size properties only have setters in this stub, unlike Unity,
		/// where they can also be read.
		/// </summary>
		public Vector2 anchorMin
		{
			set { aMin = value; }
		}

		public Vector2 anchorMax
		{
			set { aMax = value; }
		}

		public Vector2 pivot
		{
			set { piv = value; }
		}

		public Vector2 sizeDelta
		{
			set { sizeD = value; }
		}

		Vector2 ParentSize()
		{
			RectTransform p = parentT as RectTransform;
			if (p != null)
			{
				return p.rect.size;
			}
			return Vector2.zero;
		}

		// Where anchoredPosition is measured from, in the parent's space.
		Vector2 AnchorReference()
		{
			RectTransform p = parentT as RectTransform;
			if (p == null)
			{
				return Vector2.zero;
			}
			Rect r = p.rect;
			Vector2 at = aMin + Vector2.Scale(aMax - aMin, piv);
			return r.min + Vector2.Scale(r.size, at);
		}

		public Vector2 anchoredPosition
		{
			get
			{
				Vector2 reference = AnchorReference();
				return new Vector2(lpos.x - reference.x, lpos.y - reference.y);
			}
			set
			{
				Vector2 reference = AnchorReference();
				localPosition = new Vector3(value.x + reference.x, value.y + reference.y, lpos.z);
			}
		}

		public Rect rect
		{
			get
			{
				Vector2 size;
				if (parentT == null && owner != null && owner.GetComponent<Canvas>() != null)
				{
					// A parentless object with a Canvas takes the full screen size here. Unity
					// divides that size by the canvas's scale factor, which this stub never
					// applies.
					size = new Vector2(Screen.width, Screen.height);
				}
				else
				{
					size = sizeD + Vector2.Scale(ParentSize(), aMax - aMin);
				}
				return new Rect(-piv.x * size.x, -piv.y * size.y, size.x, size.y);
			}
		}

		public void SetSizeWithCurrentAnchors(Axis axis, float size)
		{
			int i = (int)axis;
			Vector2 s = sizeD;
			s[i] = size - ParentSize()[i] * (aMax[i] - aMin[i]);
			sizeD = s;
		}
	}

	public class UnityException : Exception
	{
		public UnityException(string message)
			: base(message)
		{
		}
	}
}
