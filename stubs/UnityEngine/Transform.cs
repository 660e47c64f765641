// Stand-in for UnityEngine.Transform, RectTransform and RectTransformUtility. Children are an
// ordered list as in Unity. Positions are plain stored values: position is localPosition added
// up the parents (parent rotation and scale are ignored). On a placeholder, Find and GetChild
// create the missing children.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();

        internal Transform()
        {
        }

        public Vector3 localPosition { get; set; }

        public Quaternion localRotation { get; set; } = Quaternion.identity;

        public Vector3 localScale { get; set; } = Vector3.one;

        /// <summary>
        /// Unlike Unity, whose localEulerAngles can also be read, this stub has only a setter, so
        /// code that reads it does not compile against the stub.
        /// </summary>
        public Vector3 localEulerAngles
        {
            set { localRotation = Quaternion.Euler(value.x, value.y, value.z); }
        }

        public Vector3 position
        {
            get { return m_Parent == null ? localPosition : m_Parent.position + localPosition; }
            set { localPosition = m_Parent == null ? value : value - m_Parent.position; }
        }

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value); }
        }

        public int childCount
        {
            get { return m_Children.Count; }
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        /// <summary>Appends to the new parent's children; a null parent makes a scene root.</summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, m_Parent))
            {
                return;
            }
            Vector3 world = position;
            if (m_Parent != null)
            {
                m_Parent.m_Children.Remove(this);
            }
            else
            {
                Scene.RemoveRoot(gameObject);
            }
            m_Parent = p;
            if (p != null)
            {
                p.m_Children.Add(this);
            }
            else
            {
                Scene.AddRoot(gameObject);
            }
            if (worldPositionStays)
            {
                position = world;
            }
            Coroutines.DropInactive();
        }

        /// <summary>
        /// Slash path from this transform. Inactive children count. On a placeholder a missing
        /// segment is created (active, RectTransform, placeholder); otherwise null.
        /// </summary>
        public Transform Find(string n)
        {
            Transform cur = this;
            foreach (string segment in n.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in cur.m_Children)
                {
                    if (c.gameObject.name == segment)
                    {
                        next = c;
                        break;
                    }
                }
                if (next == null)
                {
                    if (!cur.gameObject.m_Placeholder)
                    {
                        return null;
                    }
                    next = cur.gameObject.CreatePlaceholderChild(segment).transform;
                }
                cur = next;
            }
            return cur;
        }

        /// <summary>On a placeholder, missing children up to index are created, named "Child{i}".</summary>
        public Transform GetChild(int index)
        {
            if (gameObject.m_Placeholder)
            {
                for (int i = m_Children.Count; i <= index; i++)
                {
                    gameObject.CreatePlaceholderChild("Child" + i);
                }
            }
            if (index < 0 || index >= m_Children.Count)
            {
                // Unity throws a UnityException with this message, while this stub throws
                // ArgumentOutOfRangeException, so a catch written for one type does not catch the
                // other.
                throw new ArgumentOutOfRangeException(nameof(index), "Transform child out of bounds");
            }
            return m_Children[index];
        }

        private List<Transform> Siblings()
        {
            if (m_Parent != null)
            {
                return m_Parent.m_Children;
            }
            var roots = new List<Transform>();
            foreach (GameObject go in Scene.Roots)
            {
                roots.Add(go.transform);
            }
            return roots;
        }

        public int GetSiblingIndex()
        {
            return Siblings().IndexOf(this);
        }

        public void SetSiblingIndex(int index)
        {
            if (m_Parent != null)
            {
                List<Transform> list = m_Parent.m_Children;
                list.Remove(this);
                list.Insert(Math.Clamp(index, 0, list.Count), this);
            }
            else if (gameObject.m_IsRoot)
            {
                List<GameObject> roots = Scene.Roots;
                roots.Remove(gameObject);
                roots.Insert(Math.Clamp(index, 0, roots.Count), gameObject);
            }
        }

        public void SetAsLastSibling()
        {
            SetSiblingIndex(int.MaxValue);
        }

        public void Rotate(Vector3 eulers)
        {
            localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            localRotation = q * localRotation;
        }

        public void Translate(Vector3 translation)
        {
            localPosition += localRotation * translation;
        }

        protected internal override void CopyWidgetState(Component source, Func<Object, Object> map)
        {
            var t = (Transform)source;
            localPosition = t.localPosition;
            localRotation = t.localRotation;
            localScale = t.localScale;
        }
    }

    /// <summary>Pivot is fixed at the centre; anchoredPosition is localPosition's x and y.</summary>
    public sealed class RectTransform : Transform
    {
        private static readonly Vector2 s_Pivot = new Vector2(0.5f, 0.5f);

        internal RectTransform()
        {
        }

        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);

        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);

        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);

        // Same arithmetic as Unity: the offsets are views of anchoredPosition and sizeDelta.
        public Vector2 offsetMin
        {
            get { return anchoredPosition - Vector2.Scale(sizeDelta, s_Pivot); }
            set
            {
                Vector2 offset = value - offsetMin;
                sizeDelta -= offset;
                anchoredPosition += Vector2.Scale(offset, Vector2.one - s_Pivot);
            }
        }

        public Vector2 offsetMax
        {
            get { return anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - s_Pivot); }
            set
            {
                Vector2 offset = value - offsetMax;
                sizeDelta += offset;
                anchoredPosition += Vector2.Scale(offset, s_Pivot);
            }
        }

        protected internal override void CopyWidgetState(Component source, Func<Object, Object> map)
        {
            base.CopyWidgetState(source, map);
            var r = (RectTransform)source;
            sizeDelta = r.sizeDelta;
            anchorMin = r.anchorMin;
            anchorMax = r.anchorMax;
        }
    }

    public static class RectTransformUtility
    {
        /// <summary>No cameras here: the rectangle is sizeDelta (times scale) around position.</summary>
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            // Unity tests the point against the rotated rectangle as seen through the camera. This
            // stub ignores rotation. It scales only by the rect's own localScale, not its
            // parents', so a rotated or nested scaled rect can hit differently here.
            Vector3 p = rect.position;
            float halfW = Math.Abs(rect.sizeDelta.x * rect.localScale.x) / 2f;
            float halfH = Math.Abs(rect.sizeDelta.y * rect.localScale.y) / 2f;
            return Math.Abs(screenPoint.x - p.x) <= halfW && Math.Abs(screenPoint.y - p.y) <= halfH;
        }
    }
}
