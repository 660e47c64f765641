/*
 * Runs the lifecycle of a prefab-based UI panel. ShowPanel loads the prefab on first use, or
 * reuses the loaded root on later calls. InitObj stretches the root to fill its parent and runs
 * Init and InitEvent once. ShowObject then raises canvas sorting, activates the root, moves it to
 * the last sibling and calls OnShow. HidePanel deactivates the panel, may restore the shared
 * sorting counter, calls OnHide and dispatches PANEL_CLOSE_NOTIFY. MaxCanvasPanelOrder and
 * LastPanel are static, so every panel shares them.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace MyopiaControl.Scripts
{
	public abstract class BasePanel : IPanel, IDisposable
	{
		public BasePanelLogic mLogic;
		
		public string PanelClassName;
		[NonSerialized]
		protected GameObject Root;
		[NonSerialized]
		protected RectTransform Transf;
		[NonSerialized]
		protected Canvas SelfCanvas;
		[NonSerialized]
		protected object m_params;

		/// <summary>
		/// Set by subclasses, for example 3 in ComponentPanel, and read through GetPanelLevel.
		/// </summary>
		protected int panelLevel = 0;
		/// <summary>
		/// Shared by all panels: the highest canvas sorting order handed out so far.
		/// </summary>
		public static int MaxCanvasPanelOrder = 1;
        
		public GameObject GetGameObject
		{
			get { return Root; }
		}
		public Transform GetTransform
		{
			get { return Transf; }
		}

		public abstract void Init();
		public abstract void InitEvent();
		public abstract void OnShow();
		public abstract void OnHide();
		public abstract void OnBack();
		public abstract void OnDestroy();

		private bool mPreloaded;
		private bool mIsOpen;
		private bool mIsInited;
		private string mPrefabPath;

		public bool IsOpen()
		{
			return mIsOpen;
		}

		public bool IsInited()
		{
			return mIsInited;
		}

		public int GetPanelLevel()
		{
			return panelLevel;
		}

		protected EPanelType panelType = EPanelType.Component;

		public virtual EPanelType PanelType
		{
			get
			{
				return panelType;
			}

			set
			{
				panelType = value;
			}
		}

		/// <summary>
		/// Static, so it cannot be overridden and GetPanelName always returns this null.
		/// </summary>
		public static string PanelName
		{
			get
			{
				return null;
			}
		}

		public string GetPanelName()
		{
			return PanelName;
		}
		public void SetPanelPrefabPath(string path)
		{
			mPrefabPath = path;
		}

		public virtual void SetParams<T>(T @params) where T : class
		{
			m_params = @params;
		}

		public void SetAsLastSibling()
		{
			Root.transform.SetAsLastSibling();
		}

		/// <summary>
		/// The one panel, across all instances, that most recently ran SetUISenderOrder; its
		/// IsLastPanel flag is the only one left true.
		/// </summary>
		private static BasePanel LastPanel = null;
		private bool IsLastPanel = false;

		private BasePanel mParentPanel;

		private Transform mParentTransform;

		public void ShowPanel(Transform parent = null, bool addMask = false, Action onShow = null)
		{
			// A given parent is remembered, so a later call with null reuses it.
			if (parent != null)
			{
				mParentTransform = parent;
			}
			else if (mParentTransform != null)
			{
				parent = mParentTransform;
			}
			else
			{
				Logger.LogError("这个面板没有父级Transform");
			}
			// mPreloaded becomes true in InitObj, so later shows skip loading and skip Init and
			// InitEvent.
			if (mPreloaded)
			{                
				ShowObject(parent, onShow);
				
			}
			else
			{
				if (Root == null)
				{
					Logger.Log("Load mPrefabPath:" + mPrefabPath);
					GameObject obj = ResTool.Load<GameObject>(mPrefabPath);
					if (obj != null)
					{
						Root = obj;
						Transf = Root.GetComponent<RectTransform>();
						InitObj(parent, onShow);
					}
					else
					{
						Logger.LogError("BasePanel.ShowPanel----Path Not Found：" + mPrefabPath);
					}
				}
				else
				{
					InitObj(parent, onShow);
				}

			}
			// Runs on every show, so the root and all its children take the parent's layer.
			if (parent != null)
			{
				int layerInt = parent.gameObject.layer;
				GameObjectTool.ApplyLayer(Root, layerInt);
				GameObjectTool.ApplyChildrenLayer(Root, layerInt);
			}
		}

		public void HidePanel()
		{
			// Makes repeated hides a no-op, so OnHide and the close notification fire once per
			// open.
			if (!mIsOpen || Root == null)
			{
				return;
			}
			SetActive(false);
			Logger.Log("HidePanel " + GetPanelName() + "," + PanelClassName);

			// Only the last sorted panel rolls the counter back. For example, if the counter is 1
			// and showing this panel raises it to 6, hiding the panel returns it to 1.
			if (null != SelfCanvas && IsLastPanel)
			{
				MaxCanvasPanelOrder = mMaxCanvasPanelOrderBeforeThis;
			}
			OnHide();
			PanelEventsCenter.sNotifier.DispatchCmd("PANEL_CLOSE_NOTIFY", this);
		}

		public virtual void CloseManually()
		{
			HidePanel();
		}

		/// <summary>
		/// The value MaxCanvasPanelOrder had just before this panel raised it.
		/// </summary>
		int mMaxCanvasPanelOrderBeforeThis = 1;

		/// <summary>
		/// Requires SelfCanvas to be set. Example: with the counter at 10, the root canvas gets 15.
		/// A child canvas gets 16, and a canvas nested in that child gets 17, which becomes the new
		/// counter.
		/// </summary>
		public void SetAsLastOrder()
		{
			mMaxCanvasPanelOrderBeforeThis = MaxCanvasPanelOrder;
			MaxCanvasPanelOrder = MaxCanvasPanelOrder + 5;
			SelfCanvas.overrideSorting = true;
			SelfCanvas.sortingOrder = MaxCanvasPanelOrder;
			Canvas[] childCanvass = Root.GetComponentsInChildren<Canvas>(true);
			for (int i = 0; i < childCanvass.Length; i++)
			{
				Canvas canvas = childCanvass[i];
				// The root's own canvas is part of the result and already has its order.
				if (canvas.gameObject != Root)
				{
					canvas.overrideSorting = true;
					// The nearest ancestor canvas comes earlier in the depth-first result, so its
					// order is already final and the child lands one above it.
					Canvas parentCanvas = GetParentCanvas(canvas.transform);
					canvas.sortingOrder = parentCanvas.sortingOrder + 1;
					MaxCanvasPanelOrder = canvas.sortingOrder;
				}
			}
		}
		public void SetActive(bool isActive)
		{
			mIsOpen = isActive;
			// Keeps mIsOpen in step with the root's active state.
			GameObjectTool.SetActiveSelf(Root, isActive);
		}

		public bool GetIsLastPanel()
		{
			return IsLastPanel;
		}

		public virtual void Dispose()
		{
            
			if (Root != null)
			{
				Logger.Log("Dispose PanelClassName:" + PanelClassName + ",PanelName:" + PanelName + ",name:" + Root.name);
			}
            
            
			mPreloaded = false;
			if (Root != null)
			{
				GameObject.Destroy(Root);
			}
			Root = Root.TryDispose();
			Transf = Transf.TryDispose();
			m_params = m_params.TryDispose();
			SelfCanvas = SelfCanvas.TryDispose();
			mParentPanel = mParentPanel.TryDispose();
            mLogic = null;
		}

		public virtual bool Update()
		{
			return false;
		}

		private void SetUISenderOrder()
		{
			if (null == Root) return;
			SelfCanvas = Root.GetComponent<Canvas>();
			if (null != SelfCanvas)
			{
				SetAsLastOrder();
			}
			SetAsLastCanvas(this);
		}

		private Canvas GetParentCanvas(Transform tr)
		{
			if (tr.parent == null)
			{
				return null;
			}
			Canvas canvas = tr.parent.GetComponent<Canvas>();
			if (canvas == null)
			{
				canvas = GetParentCanvas(tr.parent);
			}
			return canvas;
		}

		private void InitObj(Transform parent, Action onShow = null)
		{
			mPreloaded = true;
			mIsInited = true;
			// Anchors 0 to 1 with zero offsets make the panel fill its parent at unit scale.
			RectTransform rectTransform = Root.GetComponent<RectTransform>();
			GameObjectTool.SetUILocation(rectTransform, parent);
			rectTransform.localScale = new Vector3(1f, 1f, 1f);
			rectTransform.offsetMin = new Vector2(0, 0);
			rectTransform.offsetMax = new Vector2(0, 0);
			rectTransform.anchorMin = new Vector2(0, 0);
			rectTransform.anchorMax = new Vector2(1f, 1f);
			Init();
			InitEvent();
			ShowObject(parent, onShow);
		}

		private void ShowObject(Transform parent, Action onShowCallback = null)
		{
			// Sorting runs before activation and reparenting, and OnShow runs before the caller's
			// callback.
			SetUISenderOrder();
			SetActive(true);
			RectTransform rectTransform = Root.GetComponent<RectTransform>();
			GameObjectTool.SetUILocation(rectTransform, parent);
            rectTransform.SetAsLastSibling();

			OnShow();
			if(onShowCallback != null)
			{
				onShowCallback.Invoke();
			}
		}

		static void SetAsLastCanvas(BasePanel panel)
		{
			if (LastPanel != null)
			{
				LastPanel.IsLastPanel = false;
			}
			LastPanel = panel;
			LastPanel.IsLastPanel = true;
		}
	}

}
