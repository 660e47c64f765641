/*
 * Logic side of a panel, linked to its view through mView. Active re-registers events, Update
 * forwards to the view, and ShutDown hides the view. Dispose calls Remove and then OnDestroy,
 * which hides, destroys and releases the view.
 */
using System;
using UnityEngine;


namespace MyopiaControl.Scripts
{
	public abstract class BasePanelLogic : IDisposable
	{
		private bool mDisposed;
		public BasePanel mView;
		public E_LogicName LogicName
		{
			get; private set;
		}
		public bool IsNeedUpdate
		{
			get; private set;
		}


		public void SetIsNeedUpdate(bool isNeed)
		{
			IsNeedUpdate = isNeed;
		}
		public static E_LogicSceneType LogicType
		{
			get
			{
				return E_LogicSceneType.All;
			}
		}
		public BasePanelLogic(E_LogicName logicName)
		{
			this.LogicName = logicName;
			// Runs before the derived constructor body, so an override of Init cannot rely on
			// values set there.
			Init();
		}
		public virtual void Active()
		{
			Logger.Log(string.Format("LogicName:{0},Active", LogicName));
			// Removing before adding means repeated activation does not stack handlers.
			RemoveEvent();
			InitEvent();
		}

		public virtual void Init()
		{
		}
		public virtual void InitEvent()
		{
		}
		public virtual void Remove()
		{
		}

		public virtual void RemoveEvent()
		{
			Logger.Log(string.Format("LogicName:{0},RemoveEvent", LogicName));
		}

		public virtual bool Update()
		{
			// Returns true when there is no view; otherwise it returns whatever the view's Update
			// returns.
			return null == mView || mView.Update();
		}

		public virtual void ShutDown()
		{
			RemoveEvent();
			if (null != mView)
			{
				mView.HidePanel();
			}
		}
		public virtual void OnDestroy()
		{
			RemoveEvent();
			if (null != mView)
			{
				mView.HidePanel();
				mView.OnDestroy();
				mView = mView.TryDispose();
			}
		}
		public virtual void Dispose()
		{
			Remove();
			OnDestroy();
		}
	}
}
