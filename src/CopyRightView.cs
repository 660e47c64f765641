using UnityEngine;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
	public class CopyRightView : BasePanelAdapter
	{
		public Button BackBt;

        public static string PanelName
        {
            get
            {
                return "PANEL_COPYRIGHT_VIEW";
            }
        }

        public CopyRightView()
		{
			this.panelType = EPanelType.Content;
			this.panelLevel = 1;
			SetPanelPrefabPath("UI/PresonUI/CopyRightPanel");
		}

		public override void Init()
		{
			// InitEvent adds a listener to this button, so Init has to run before InitEvent or
			// BackBt is still null there.
			BackBt = GameObjectTool.GetChildUIScript<Button>(Root, "TitleImg/BackBt");
		}

		public override void InitEvent()
		{
			base.InitEvent();
			BackBt.onClick.AddListener(OnBackBt);
		}

		public override void OnShow()
		{
			base.OnShow();
            
		}

		public override void OnBack()
		{
			base.OnBack();
		}

		public override void OnHide()
		{
			base.OnHide();
		}

		//OnDone is called when panel move out or close, clean up
		public override void OnDestroy()
		{
			base.OnDestroy();
		}

		//Dispose be called when user remove this panel from PanelManager.RemovePanel.
		public override void Dispose()
		{
			base.Dispose();

		}
		private void OnBackBt()
		{
            SourceManager.Instance.PlayButtonAudio();
            UIPanelManager.DestroyPanel(this);
		}

	}
}
