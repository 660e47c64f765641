// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour. Message methods (Awake, Start,
// Update, OnDestroy, OnApplicationQuit) are found by name through reflection; see Messages.
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject
        {
            get { return m_GameObject; }
        }

        public Transform transform
        {
            get { return m_GameObject.transform; }
        }

        public override string name
        {
            get { return m_GameObject.name; }
            set { m_GameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return m_GameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return m_GameObject.GetComponentsInChildren<T>(false);
        }

        /// <summary>
        /// Stand-in only: Instantiate copies a widget's state (text, value, sprite ...) into the
        /// new instance with this. Events are never copied. map turns a reference into the source
        /// tree into the matching reference in the copy.
        /// </summary>
        protected internal virtual void CopyWidgetState(Component source, Func<Object, Object> map)
        {
        }

        /// <summary>Stand-in only: called after GetComponent created this on a placeholder.</summary>
        protected internal virtual void OnCreatedOnPlaceholder()
        {
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;

        public bool isActiveAndEnabled
        {
            get { return enabled && gameObject.activeInHierarchy; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_Started;

        /// <summary>Runs the routine now up to its first yield; later steps run in PlayerLoop.RunFrame.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return Coroutines.Start(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            routine.m_Done = true;
        }
    }
}
