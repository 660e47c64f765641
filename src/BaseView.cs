/*
 * Base view component for Unity UI roots. Awake runs PreInit, which caches this GameObject as
 * mRoot, stores its name and sets offsets on any RectTransform. Update forwards to OnUpdate and
 * OnDestroy forwards to OnRelease. Init is called by the owner and runs InitView, InitEvent and
 * InitViewData in that order. Show and Hide toggle mRoot's own active flag, and Hide then calls
 * Dispose, which reruns InitViewData to reset the view's data.
 */
using UnityEngine;

namespace MyopiaControl.Scripts
{
    //MVCS中的V
    public class BaseView : MonoBehaviour, IBaseView
    {
        public GameObject mRoot { get; private set; }

        public string mRootName { get; private set; }

        /// <summary>
        /// The name is cleared first, so a subclass whose PreInit override skips the base call
        /// keeps an empty mRootName.
        /// </summary>
        private void Awake()
        {
            mRootName = "";
            PreInit();
        }

        private void Start()
        {

        }

        private void Update()
        {
            OnUpdate();
        }

        private void OnDestroy()
        {
            OnRelease();
        }

        public virtual void PreInit()
        {
            Log("PreInit");
            mRoot = gameObject;
            mRootName = mRoot.name;

            RectTransform rectTransform = mRoot.GetComponent<RectTransform>();
            if (rectTransform != null)
            {
                rectTransform.offsetMin = new Vector2(0, 0);
                rectTransform.offsetMax = new Vector2(1, 1);
            }
        }

        /// <summary>
        /// Unity never calls this itself, and it relies on mRoot having been set by PreInit during
        /// Awake.
        /// </summary>
        public virtual void Init()
        {
            Log("Init");
            InitView();
            InitEvent();
            InitViewData();
        }

        public virtual void InitView()
        {
            Log("InitView");
        }

        public virtual void InitViewData()
        {
            Log("InitViewData");
        }
        public virtual void InitEvent()
        {
            Log("InitEvent");
        }

        public virtual void OnUpdate()
        {

        }

        public virtual void Show()
        {
            GameObjectTool.SetActiveSelf(mRoot, true);
            testMroot(mRoot);
        }
        /// <summary>
        /// Logs upward until it reaches an object whose own flag matches its hierarchy state. For
        /// example, an active child under an inactive parent logs the child and then the parent,
        /// and stops there.
        /// </summary>
        private void testMroot(GameObject t)
        {
            Log(t.name + " " + t.activeSelf + " " + t.activeInHierarchy);
            if (t.activeSelf != t.activeInHierarchy && t.transform.parent != null)
            {
                testMroot(t.transform.parent.gameObject);
            }
        }

        public virtual void Hide()
        {
            GameObjectTool.SetActiveSelf(mRoot, false);
            Log("Hide");
            Dispose();
        }

        public virtual void Dispose()
        {
            InitViewData();
            Log("Dispose");
        }

        /// <summary>
        /// mRoot is this component's own GameObject, so destroying it removes the whole view. The
        /// null check covers a PreInit that never ran.
        /// </summary>
        public virtual void OnRelease()
        {
            if (mRoot != null) Destroy(mRoot);
            Log("OnRelease");
        }

        public virtual void Log(string str)
        {
        }
    }
}
