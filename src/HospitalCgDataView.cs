/*
 * Panel with a user-name input, a name-used hint, and confirm and back buttons. Init finds all of
 * them and InitEvent wires the two buttons. In this code both button handlers only play the button
 * sound, and the input and hint are looked up but never read or written. Most lookups are relative
 * to the "HospitalCgDataGo" child, while the back button sits under the root's title bar.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
	public class HospitalCgDataView : BasePanelAdapter
	{
		public static string PanelName
		{
			get
			{
				return "PANEL_HOSPITALCGDATA_VIEW";
			}
		}

		private GameObject HospitalCgDataGo;

		public InputField UserNameInput;//输入用户名字

		private Button ConfirmBt;//确认按钮
		private Button BackBt;//返回按钮

		private Text NameUsedTx;//用户名是否被使用提示

		public HospitalCgDataView()
		{
			this.panelType = EPanelType.Content;
			this.panelLevel = 1;
			SetPanelPrefabPath("UI/PresonUI/HospitalCgDataPanel");
		}

		public override void Init()
		{
			// HospitalCgDataGo is fetched first because the input, the confirm button and the hint
			// are all searched for beneath it.
			HospitalCgDataGo = GameObjectTool.FindChildObj(Root, "HospitalCgDataGo");
			UserNameInput = GameObjectTool.GetChildUIScript<InputField>(HospitalCgDataGo, "UserNameInput");
			ConfirmBt = GameObjectTool.GetChildUIScript<Button>(HospitalCgDataGo,"ConfirmBt");
			BackBt = GameObjectTool.GetChildUIScript<Button>(Root, "TitleImg/BackBt");
			NameUsedTx = GameObjectTool.GetChildUIScript<Text>(HospitalCgDataGo,"NameUsedTx");
		}

		public override void InitEvent()
		{
			base.InitEvent();
			ConfirmBt.onClick.AddListener(OnConfirmBt);
			BackBt.onClick.AddListener(OnBackBt);
		}

		public override void OnHide()
		{
			base.OnHide();
		}

		//OnDone is called when panel move out or close, clean up
		public override void OnDestroy()
		{
		}

		//Dispose be called when user remove this panel from PanelManager.RemovePanel.
		public override void Dispose()
		{
			base.Dispose();
		}

		private void OnConfirmBt()//确定按钮被按下 
		{
            SourceManager.Instance.PlayButtonAudio();
		}

		private void OnBackBt()//返回按钮事件接口
		{
			SourceManager.Instance.PlayButtonAudio();
		}
	}
}
