/*
 * Controls the training-time panel for one Bluetooth device. The open event carries the device,
 * which is stored and passed to ShowPanel so the view can request that person's training data. Two
 * network callbacks link replies to the view: the training-info reply refreshes it, and a
 * Running-state message for the same device can make the view jump to the training panel. The
 * close event destroys the panel.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MyopiaControl.Scripts
{
	public class TrainingTimeLogic : BasePanelLogic
	{
		private BluetoothConnectedDeviceData mBluetoothConnectedDeviceData; //传参数据

		public TrainingTimeLogic() : base(E_LogicName.TrainingTimeLogic)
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
			mView = UIPanelManager.ShowPanel(this, "PANEL_TRAIN_TIME_VIEW", mBluetoothConnectedDeviceData);
		}

		public override void Init()
		{
			base.Init();

			PanelEventsCenter.sNotifier.Regist("PANEL_TRAIN_TIME_OPEN", OnOpen);
			PanelEventsCenter.sNotifier.Regist("PANEL_TRAIN_TIME_CLOSE", OnClose);
		}

		public override void Remove()
		{
			base.Remove();

			PanelEventsCenter.sNotifier.Remove("PANEL_TRAIN_TIME_OPEN", OnOpen);
			PanelEventsCenter.sNotifier.Remove("PANEL_TRAIN_TIME_CLOSE", OnClose);

		}

		public override void InitEvent()
		{
			base.InitEvent();

			//注册网络收消息的回调
			SQSingleton<InnerNetBridge>.Instance.Regist(NetProtocols.cmd_peopletraininginfo_over, OnPeopleTrainingInfoOver); //总训练信息

			SQSingleton<InnerNetBridge>.Instance.Regist(NetProtocols.cmd_resp_bt_running_state, OnBtRunStateChange);//运行状态
		}

		public override void RemoveEvent()
		{
			base.RemoveEvent();

			SQSingleton<InnerNetBridge>.Instance.Remove(NetProtocols.cmd_peopletraininginfo_over, OnPeopleTrainingInfoOver);
			SQSingleton<InnerNetBridge>.Instance.Remove(NetProtocols.cmd_resp_bt_running_state, OnBtRunStateChange);
		}

		private void OnPeopleTrainingInfoOver(Resp resp)
		{
			var m = resp.model as Model_cmd_peopletraininginfo_over;
			// The reply is ignored while no view is shown.
			if (mView != null)
			{
				var vTrainingTimeView = mView as TrainingTimeView;
				vTrainingTimeView.RefreshTrainTimeView(m);
			}
		}

		private void OnBtRunStateChange(Resp obj){
			Model_cmd_resp_bt_running_state m = obj.model as Model_cmd_resp_bt_running_state;
			if (m == null) {
				return;
			}

			string mac = m.Mac;
			// Messages for other devices are dropped. The comparison uses the device stored by the
			// last OnOpen.
			if (mac != mBluetoothConnectedDeviceData.Mac) {
				return; //非本设备数据
			}

			//当前设备运行状态变化..
			BluetoothConnectedDeviceData bd = BluetoothDataManager.Instance.GetBluetoothConnectedData(mac);
			// All three conditions must hold: the stored device has a player unit, that player is
			// known to UserManager, and the reported state is Running.
			if (bd.HadPlayerUnit() && UserManager.GetPlayerUnit(bd.Pid) != null && m.State == (int)E_BTRunState.Running) {
				if (mView != null) {
					var vtrainintTimeView = mView as TrainingTimeView;
					vtrainintTimeView.JumpToGameView ();
				}
			}
		}

		#region UIPanelLogic 监听
		void OnOpen(ref EventArguments e)
		{
			// Stored before Active because Active passes it to ShowPanel as the panel parameter.
			mBluetoothConnectedDeviceData = e.param as BluetoothConnectedDeviceData;
			Active();
		}

		void OnClose(ref EventArguments e)
		{
			UIPanelManager.DestroyPanel(mView);
		}
		#endregion
	}
}
