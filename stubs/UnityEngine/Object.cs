// Stand-in for UnityEngine.Object: names, the "destroyed object equals null" comparison,
// deferred Destroy, Instantiate (deep copy of a GameObject tree, blank copy of an asset) and
// DontDestroyOnLoad (a no-op: there is only one scene).
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        private string m_Name = "";
        internal bool m_Destroyed;
        internal bool m_DestroyQueued;
        // Loaded by Resources (a prefab, sprite, texture ...); Destroy refuses it, as Unity does.
        internal bool m_IsAsset;

        public virtual string name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public static bool operator ==(Object x, Object y)
        {
            if (x is null && y is null)
            {
                return true;
            }
            if (y is null)
            {
                return x.m_Destroyed;
            }
            if (x is null)
            {
                return y.m_Destroyed;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public override bool Equals(object other)
        {
            if (other == null)
            {
                return m_Destroyed;
            }
            return other is Object o && this == o;
        }

        public override int GetHashCode()
        {
            return RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        /// <summary>Destroyed at the end of the current frame (PlayerLoop.RunFrame).</summary>
        public static void Destroy(Object obj)
        {
            if (obj is null || obj.m_Destroyed || obj.m_DestroyQueued)
            {
                return;
            }
            if (obj.m_IsAsset)
            {
                Debug.LogError("Destroying assets is not permitted to avoid data loss.");
                return;
            }
            obj.m_DestroyQueued = true;
            Scene.DestroyQueue.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
        }

        /// <summary>
        /// A GameObject (or a component, through its GameObject) is copied with its whole tree and
        /// joins the scene as a root named "name(Clone)"; a placeholder's copy is a placeholder.
        /// Any other object (sprite, material ...) comes back as a blank copy of the same type.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            if (original is GameObject go)
            {
                return (T)(Object)CloneGameObject(go, out _);
            }
            if (original is Component comp)
            {
                CloneGameObject(comp.gameObject, out Dictionary<Object, Object> map);
                return (T)map[comp];
            }
            // MemberwiseClone copies field values as they stand, so reference-typed fields of the
            // copy share their objects with the original. Unity's copy of an asset such as a
            // material or ScriptableObject duplicates its serialized data instead.
            Object copy = (Object)original.MemberwiseClone();
            copy.m_IsAsset = false;
            copy.name = original.name + "(Clone)";
            return (T)copy;
        }

        private static GameObject CloneGameObject(GameObject original, out Dictionary<Object, Object> map)
        {
            map = new Dictionary<Object, Object>();
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject copy = CloneTree(original, null, map, pairs);
            copy.name = original.name + "(Clone)";
            Scene.AddRoot(copy);

            Dictionary<Object, Object> lookup = map;
            Func<Object, Object> remap = o =>
            {
                if (o is null)
                {
                    return null;
                }
                return lookup.TryGetValue(o, out Object mapped) ? mapped : o;
            };
            foreach (var pair in pairs)
            {
                if (pair.Key is Behaviour from && pair.Value is Behaviour to)
                {
                    to.enabled = from.enabled;
                }
                pair.Value.CopyWidgetState(pair.Key, remap);
            }
            foreach (var pair in pairs)
            {
                Scene.ComponentAdded(pair.Value);
            }
            return copy;
        }

        private static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map,
            List<KeyValuePair<Component, Component>> pairs)
        {
            var go = new GameObject(src.name, src.transform is RectTransform);
            go.m_Placeholder = src.m_Placeholder;
            go.layer = src.layer;
            go.m_ActiveSelf = src.activeSelf;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.CopyWidgetState(src.transform, null);
            if (parent != null)
            {
                go.transform.m_Parent = parent;
                parent.m_Children.Add(go.transform);
            }
            foreach (Component c in src.m_Components)
            {
                if (c is Transform)
                {
                    continue;
                }
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.m_GameObject = go;
                go.m_Components.Add(nc);
                map[c] = nc;
                pairs.Add(new KeyValuePair<Component, Component>(c, nc));
            }
            foreach (Transform child in src.transform.m_Children)
            {
                CloneTree(child.gameObject, go.transform, map, pairs);
            }
            return go;
        }
    }
}
