using UnityEngine;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
	public class HospitalMianView : BasePanelAdapter
	{
		public static string PanelName
		{
			get
			{
				return "PANEL_HOSPITALMIAN_VIEW";
			}
		}
		
		private GameObject GrayBGimg;//下面灰色背景
		public Image HeadImg;//用户头像
		private Button ChangeNameBt;//修改用户名按钮
		private Button ChangePasswordBt;//修改密码按钮
		private Button ChangeTelePhoneBt;//修改电话号码
		private Button BackBt;//返回按钮
		private Button RechargeBt;//充值按钮
		private Button BanQuanBt;//版权声明
		private Button InputSettingBt;//输入设置

		public HospitalMianView()
		{
			this.panelType = EPanelType.Content;
			this.panelLevel = 1;
			SetPanelPrefabPath("UI/PresonUI/HospitalMianPanel");
		}

		public override void Init()
		{
			GrayBGimg = GameObjectTool.FindChildObj(Root, "WhiteBgImg/GrayBGimg");
			HeadImg = GameObjectTool.GetChildUIScript<Image>(Root, "WhiteBgImg/GrayBGimg/HeadImg");

			ChangeNameBt = GameObjectTool.GetChildUIScript<Button>(Root, "WhiteBgImg/GrayBGimg/ChangeNameBt");
			ChangePasswordBt = GameObjectTool.GetChildUIScript<Button>(Root, "WhiteBgImg/GrayBGimg/ChangePasswordBt");
			ChangeTelePhoneBt = GameObjectTool.GetChildUIScript<Button>(Root, "WhiteBgImg/GrayBGimg/ChangeTelePhoneBt");

			BackBt = GameObjectTool.GetChildUIScript<Button>(Root, "WhiteBgImg/BackBt");

			RechargeBt = GameObjectTool.GetChildUIScript<Button>(Root, "WhiteBgImg/RechargeBt");
			BanQuanBt = GameObjectTool.GetChildUIScript<Button>(Root, "WhiteBgImg/BanQuanBt");
			InputSettingBt = GameObjectTool.GetChildUIScript<Button>(Root, "WhiteBgImg/SettingBt");

		}

		public override void InitEvent()
		{
			base.InitEvent();
			ChangeNameBt.onClick.AddListener(OnChangeNameBt);
			ChangePasswordBt.onClick.AddListener(OnChangePasswordBt);
			ChangeTelePhoneBt.onClick.AddListener(OnChangeTelePhoneBt);

			BackBt.onClick.AddListener(OnBackBt);

			RechargeBt.onClick.AddListener(OnRechargeBt);
			BanQuanBt.onClick.AddListener(OnBanQuanBt);
			InputSettingBt.onClick.AddListener(OnInputSettingBt);
		}

		void OnBanQuanBt()
		{
			SourceManager.Instance.PlayButtonAudio();
			PanelEventsCenter.sNotifier.DispatchCmd("PANEL_COPYRIGHT_OPEN", null);
		}

		void OnInputSettingBt()
		{
			SourceManager.Instance.PlayButtonAudio();
			// InputControlLogic.Init subscribes to "PANEL_INPUTSETTING_OPEN", so this shows the
			// "PANEL_INPUTCONTROL_VIEW" panel.
			PanelEventsCenter.sNotifier.DispatchCmd("PANEL_INPUTSETTING_OPEN", null);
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

		private void OnChangeNameBt()//用户名修改按钮点击事件
		{
			SourceManager.Instance.PlayButtonAudio();
		}

		private void OnChangePasswordBt()//修改密码按钮点击事件
		{
			SourceManager.Instance.PlayButtonAudio();
		}

		private void OnChangeTelePhoneBt()//修改电话号码按钮点击事件
		{
			SourceManager.Instance.PlayButtonAudio();
		}

		private void OnRechargeBt()//充值按钮点击事件
		{
			SourceManager.Instance.PlayButtonAudio();
		}

		private void OnBackBt()//返回按钮点击事件
		{
			SourceManager.Instance.PlayButtonAudio();
		}
	}
}
