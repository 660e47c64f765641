using System.Collections.Generic;

namespace MyopiaControl.Scripts
{
	/// <summary>
	/// Opens and closes the hospital-data panel in response to panel events.
	/// </summary>
	public class HospitalCgDataLogic : BasePanelLogic
	{
		public HospitalCgDataLogic() : base(E_LogicName.HospitalCgDataLogic)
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
			// Shown with no parameter.
			mView=UIPanelManager.ShowPanel(this,"PANEL_HOSPITALCGDATA_VIEW",null);
		}

		public override void Init()
		{
			base.Init();
			PanelEventsCenter.sNotifier.Regist("PANEL_HOSPITALCGDATA_OPEN", OnOpen);
			PanelEventsCenter.sNotifier.Regist("PANEL_HOSPITALCGDATA_CLOSE", OnClose);
		}

		public override void Remove()
		{
			// Handlers are removed with the same delegates used when they were registered.
			base.Remove();
			PanelEventsCenter.sNotifier.Remove("PANEL_HOSPITALCGDATA_OPEN", OnOpen);
			PanelEventsCenter.sNotifier.Remove("PANEL_HOSPITALCGDATA_CLOSE", OnClose);
		}

		#region UIPanelLogic 监听
		private void OnOpen(ref EventArguments e)
		{
			Active();
		}

		private void OnClose(ref EventArguments e)
		{
			// Closing hides the panel, keeping it for the next open.
			UIPanelManager.HidePanel(mView, true);
		}
		#endregion
	}
}
