using System.Collections.Generic;
using UnityEngine;

namespace MyopiaControl.Scripts
{
	public class CopyRightLogic : BasePanelLogic
	{
        private PersonMianView mPersonMianView;
		public CopyRightLogic() : base(E_LogicName.CopyRightLogic)
		{

		}

		public static E_LogicSceneType LogicType
		{
			get
			{
				return E_LogicSceneType.Hall;
			}
		}

		public override void Active()
		{
			base.Active();
			// Shown with no parameter; the cast below yields null unless the shown panel is a
			// PersonMianView.
			mView = UIPanelManager.ShowPanel(this, "PANEL_COPYRIGHT_VIEW",null);
            mPersonMianView = mView as PersonMianView;
		}

		public override void Init()
		{
			base.Init();

			PanelEventsCenter.sNotifier.Regist("PANEL_COPYRIGHT_OPEN", OnOpen);
			PanelEventsCenter.sNotifier.Regist("PANEL_COPYRIGHT_CLOSE", OnClose);
		}

		/// <summary>
		/// Unregisters the open and close handlers; base.Remove is not called here.
		/// </summary>
		public override void Remove()
		{
			PanelEventsCenter.sNotifier.Remove("PANEL_COPYRIGHT_OPEN", OnOpen);
			PanelEventsCenter.sNotifier.Remove("PANEL_COPYRIGHT_CLOSE", OnClose);
		}

		#region UIPanelLogic 监听
		void OnOpen(ref EventArguments e)
		{
			Active();
		}

		void OnClose(ref EventArguments e)
		{
			// Closing destroys the panel instead of hiding it.
			UIPanelManager.DestroyPanel(mView);
		}
		#endregion
	}
}
