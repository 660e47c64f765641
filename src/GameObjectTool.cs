/*
 * Extension helpers for Unity scene objects. They set local or anchored positions, using NaN to
 * mean "leave this axis alone". Other helpers toggle activity, text and interactivity with null
 * guards, find children by name or path, and get or add components. AddChild and SetParentAndReset
 * instantiate and reparent objects with a reset local transform, and ApplyLayer assigns layers
 * recursively with exclusions. Some helpers build on others: AddChild places its copy through
 * SetParentAndReset, ApplyChildrenLayer runs ApplyLayer on each direct child, and
 * SetNativeSizeSelf toggles the object through SetActiveSelf.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    public static class GameObjectTool
    {
        /// <summary>
        /// A null parent keeps the current parent, so the method can simply move an element in
        /// place. Each coordinate left at NaN keeps its current value, so NaN itself can never be
        /// assigned. For example, anchoredPosition (10, 20) with x = 5 and y omitted becomes (5,
        /// 20).
        /// </summary>
        public static void SetUILocation(this RectTransform source, Transform parent, float x = float.NaN, float y = float.NaN)
        {
            if (parent != null)
            {
                // Passing false keeps the local anchored values unchanged instead of adjusting
                // them to hold the world position, so the element can appear to jump when it moves
                // to a new parent.
                source.SetParent(parent, false);
            }

            // Vector2 is a struct, so this is a copy; the edited copy must be assigned back at the
            // end or nothing changes.
            Vector2 pos = source.anchoredPosition;
            if (!float.IsNaN(x))
            {
                pos.x = x;
            }

            if (!float.IsNaN(y))
            {
                pos.y = y;
            }

            source.anchoredPosition = pos;
        }


        /// <summary>
        /// Unlike SetUILocation, the parent is always applied, so passing null detaches the
        /// transform to the scene root. The local coordinates are kept (worldPositionStays false)
        /// and then overridden per axis by the overload below.
        /// </summary>
        public static void SetLocation(this Transform source, Transform parent, float x = float.NaN, float y = float.NaN,
            float z = float.NaN)
        {
            source.SetParent(parent, false);

            SetLocation(source, x, y, z);
        }

        /// <summary>
        /// 注意！！只能设置自身的相关属性没有矩阵计算所以
        /// 根据ugui中的算法设置物体的相关属性，自身物体设置，没有父物体影响
        /// 从引用传递出可见对物体是有计算影响的，因为有可能你设置了一个父物体，但是世界相关资讯不明
        /// 所以setParent然后SetLocation其实是计算过矩阵的，但是你装作不知道。。。你们理解
        /// //我需要一个物体去另个父容器中去mask，但是，不改transform属性这个物体不显示，changeparent后所有物体不显示
        /// 个人认为这个方法不好，很容易出现理解上的问题，不符合unity规则
        /// </summary>
        public static void SetLocation(this Transform source, float x = float.NaN, float y = float.NaN,
            float z = float.NaN)
        {
            // Same NaN rule as SetUILocation, applied to the local position. For example, a local
            // position of (1, 2, 3) with only z = 0 given becomes (1, 2, 0). Vector3 is a struct,
            // so the copy is written back at the end.
            Vector3 localPos = source.localPosition;
            if (!float.IsNaN(x))
            {
                localPos.x = x;
            }

            if (!float.IsNaN(y))
            {
                localPos.y = y;
            }

            if (!float.IsNaN(z))
            {
                localPos.z = z;
            }

            source.localPosition = localPos;
        }

        /// <summary>
        /// The check reads activeInHierarchy but SetActive changes activeSelf. Under an inactive
        /// parent, a true call still sets activeSelf without making the object visible, and a false
        /// call does nothing and leaves activeSelf true. A null object only logs an error.
        /// </summary>
        public static void SetActiveSelf(this GameObject go, bool isVisible)
        {
            if (go == null)
            {
                Debug.LogError("go == null");
                return;
            }

            if (isVisible)
            {
                if (go.activeInHierarchy == false)
                {
                    go.SetActive(true);
                }
            }
            else
            {
                if (go.activeInHierarchy)
                {
                    go.SetActive(false);
                }
            }
        }

        public static void SetText(this Text note, string content)
        {
            if (note != null && note.gameObject != null)
            {
                note.text = content;
            }
        }

        /// <summary>
        /// Not an extension method, so it must be called as GameObjectTool.SetText(note, text). The
        /// cast makes overload resolution pick the non-generic Text overload, which is preferred
        /// over this generic one, so the call does not recurse.
        /// </summary>
        public static void SetText<T>(T note, string content) where T : Text
        {
            SetText((Text)note, content);
        }

        public static void SetButtonEnable(this Button btn, bool enable)
        {
            // Both flags always get the same value, so the button is never left enabled but
            // non-interactable through this method.
            if (btn != null && btn.gameObject != null)
            {
                btn.enabled = enable;
                btn.interactable = enable;
            }
        }

        public static void SetToggleEnable(this Toggle tg, bool enable)
        {
            // Mirrors SetButtonEnable: the component's enabled flag and interactable are set
            // together, and a null toggle is ignored.
            if (tg != null && tg.gameObject != null)
            {
                tg.enabled = enable;
                tg.interactable = enable;
            }
        }

        /// <summary>
        /// The name may be a slash-separated path, as Transform.Find allows. The result is the
        /// found child's transform or null. Unlike FindChildObj, there is no null check, so uiObj
        /// must not be null.
        /// </summary>
        public static Transform FindChildTran(this GameObject uiObj, string name)
        {
            Transform child = uiObj.transform.Find(name);
            GameObject go = child != null ? child.gameObject : null;
            return go != null ? go.transform : null;
        }


        public static GameObject FindChildObj(this GameObject uiObj, string name)
        {
            // A null object returns null instead of throwing, and so does a missing child.
            if (null == uiObj)
            {
                return null;
            }

            Transform t = uiObj.transform.Find(name);
            if (t == null)
            {
                return null;
            }

            return t.gameObject;
        }

        public static bool IsActiveInHierarchy(this GameObject obj)
        {
            if (obj == null)
            {
                return false;
            }

            return obj.activeInHierarchy;
        }

        public static T GetOrAddComponent<T>(this GameObject obj) where T : Component
        {
            // Uses Unity's overloaded null comparison, so the component is only added when none of
            // type T exists on this object; an existing one is returned as is.
            T component = obj.GetComponent<T>();
            if (component == null)
            {
                component = obj.AddComponent<T>();
            }

            return component;
        }

        public static Component GetOrAddComponent(this GameObject obj, System.Type type)
        {
            // Runtime-type form of the generic version: existing component first, otherwise a new
            // one of that type.
            Component component = obj.GetComponent(type);
            if (component == null)
            {
                component = obj.AddComponent(type);
            }

            return component;
        }

        public static T GetChildUIScript<T>(this GameObject uiObj, string name)
        {
            if (uiObj != null)
            {
                // A null or empty name targets the object itself rather than a child; a missing
                // child or a null object gives default(T).
                Transform trans = string.IsNullOrEmpty(name) ? uiObj.transform : uiObj.transform.Find(name);
                if (trans != null)
                {
                    return trans.gameObject.GetComponent<T>();
                }
            }

            return default(T);
        }

        /// <summary>
        /// A null obj does nothing. Whichever parent is used, local position, scale and rotation
        /// end up reset, so the object sits at the parent's origin, or the world origin when
        /// detached.
        /// </summary>
        public static void SetParentAndReset(this GameObject obj, GameObject parentObj)
        {
            if (obj != null)
            {
                if (parentObj == null)
                {
                    // Detaches to the scene root, keeping the world pose until the local reset
                    // below overwrites it.
                    obj.transform.parent = null;
                }
                else
                {
                    obj.transform.SetParent(parentObj.transform);
                }

                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                obj.transform.localRotation = Quaternion.identity;
            }
        }

        /// <summary>
        /// An excluded layer or name stops at that object, and none of its descendants are visited,
        /// so the whole subtree keeps its layers. For example, excluding the name "Icon" leaves
        /// Icon and everything under it unchanged. With traverse false, only goParent itself is
        /// considered.
        /// </summary>
        public static void ApplyLayer(this GameObject goParent, int newLayer, int[] excludeLayers = null,
            string[] excludeName = null, bool traverse = true)
        {
            if (goParent == null)
            {
                return;
            }

            if (excludeLayers != null)
            {
                for (int i = 0; i < excludeLayers.Length; i++)
                {
                    if (excludeLayers[i] == goParent.layer)
                    {
                        return;
                    }
                }
            }

            string goName = goParent.name;
            if (excludeName != null)
            {
                for (int i = 0; i < excludeName.Length; i++)
                {
                    if (excludeName[i] == goName)
                    {
                        return;
                    }
                }
            }

            // The layer is set before recursing; recursion depth equals the hierarchy depth below
            // this object.
            goParent.layer = newLayer;

            if (traverse == false)
            {
                return;
            }

            Transform t = goParent.transform;

            for (int i = 0; i < t.transform.childCount; i++)
            {
                ApplyLayer(t.transform.GetChild(i).gameObject, newLayer, excludeLayers, excludeName, traverse);
            }
        }

        /// <summary>
        /// The parent's own layer is never changed, even if it matches no exclusion; each direct
        /// child and its subtree go through ApplyLayer with traversal on.
        /// </summary>
        public static void ApplyChildrenLayer(this GameObject goParent, int newLayer, int[] excludeLayers = null,
            string[] excludeName = null)
        {
            if (goParent == null)
            {
                return;
            }

            Transform t = goParent.transform;

            int childCount = t.transform.childCount;
            for (int i = 0; i < childCount; i++)
            {
                ApplyLayer(t.transform.GetChild(i).gameObject, newLayer, excludeLayers, excludeName, true);
            }
        }

        /// <summary>
        /// Instantiates a copy of item, not item itself, and places it under goParent with a reset
        /// local transform. A null goParent leaves the copy at the scene root, and a null item
        /// returns null without creating anything.
        /// </summary>
        public static GameObject AddChild(this GameObject goParent, GameObject item)
        {
            if (item == null)
            {
                return null;
            }

            GameObject go = Object.Instantiate(item);
            go.SetParentAndReset(goParent);

            return go;
        }

        public static void SetNativeSizeSelf(this Image image)
        {
            if (image == null)
            {
                Logger.LogError("SetNativeSizeSelf image==null");
                return;
            }

            // Deactivates around the size change; the later SetActiveSelf(true) leaves the image
            // active even if it started inactive.
            image.gameObject.SetActiveSelf(false);
            RectTransform rectTransform = image.GetComponent<RectTransform>();
            // The size comes from the sprite's whole texture in pixels, not from the sprite's
            // rect.
            Texture2D texture = image.sprite.texture;
            Vector2 size = new Vector2(texture.width, texture.height);
            Logger.Log($"SetNativeSizeSelf size:{size}");
            // sizeDelta equals the rect size only when the anchors meet at a point; with stretched
            // anchors it is added to the anchor span instead.
            rectTransform.sizeDelta = size;
            image.gameObject.SetActiveSelf(true);
        }
    }
}
