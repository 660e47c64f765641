/*
 * Shows the panel named "PANEL_HOSPITALMIAN_VIEW" when its open event fires and hides it through
 * HidePanel with true on its close event. Init registers the two handlers, and Remove calls the
 * base and then removes the same pair, so each Regist has a matching Remove.
 */
using System.Collections.Generic;

namespace MyopiaControl.Scripts
{
	public class HospitalMianLogic : BasePanelLogic
	{
		public HospitalMianLogic() : base(E_LogicName.HospitalMianLogic)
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
			mView=UIPanelManager.ShowPanel(this,"PANEL_HOSPITALMIAN_VIEW",null);
		}

		public override void Init()
		{
			base.Init();
			PanelEventsCenter.sNotifier.Regist("PANEL_HOSPITALMIAN_OPEN", OnOpen);
			PanelEventsCenter.sNotifier.Regist("PANEL_HOSPITALMIAN_CLOSE", OnClose);
		}

		public override void Remove()
		{
			base.Remove();
			PanelEventsCenter.sNotifier.Remove("PANEL_HOSPITALMIAN_OPEN", OnOpen);
			PanelEventsCenter.sNotifier.Remove("PANEL_HOSPITALMIAN_CLOSE", OnClose);
		}

		#region UIPanelLogic 监听
		private void OnOpen(ref EventArguments e)
		{
			Active();
		}

		private void OnClose(ref EventArguments e)
		{
			UIPanelManager.HidePanel(mView, true);
		}
		#endregion
	}
}
