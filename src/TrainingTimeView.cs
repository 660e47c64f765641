/*
 * Shows how much of a person's training is done, for the device passed in as the panel parameter.
 * OnShow sends a training-info request, and the reply reaches RefreshTrainTimeView through
 * TrainingTimeLogic. That method totals played and planned time, sets the overall slider and the
 * minute texts, and adds a TrainingItemView row under one of four category grids for each item.
 * JumpToGameView, also called by the logic, destroys this panel and opens the training panel for
 * the same device. Rows are tracked in a list so that OnDestroy and Dispose can destroy their
 * objects.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
	public class TrainingTimeView : BasePanelAdapter
	{
		private BluetoothConnectedDeviceData mBluetoothConnectedDeviceData; //传参数据

		public static string PanelName
		{
			get
			{
				return "PANEL_TRAIN_TIME_VIEW";
			}
		}

		public Button mBackBt;
		private Image mTrainTmSliderImg;
		private Text mTrainSumTmTx, mTrainTmTx, mTrainLeftTmTx;
		private GameObject mTrainTmHit, mAdjustGo, mAdjustGrid, mSimultaneouslyGo, mSimultaneouslyGrid, mBlendGo, mBlendGrid, mStereopsisGo, mStereopsisGrid;

		private List<TrainingItemView> mTrainingItemViewList;
		public TrainingTimeView()
		{
			this.panelType = EPanelType.Content;
			this.panelLevel = 1;
			SetPanelPrefabPath("UI/ControlUI/TrainingTimePanel");
		}

		public override void Init()
		{
			mBackBt = GameObjectTool.GetChildUIScript<Button>(Root, "TitleImg/BackBt");

			mTrainTmSliderImg = GameObjectTool.GetChildUIScript<Image>(Root, "content/time/bg/slider");
			mTrainSumTmTx = GameObjectTool.GetChildUIScript<Text>(Root, "content/time/minute");
			mTrainTmTx = GameObjectTool.GetChildUIScript<Text>(Root, "content/time/TrainTm/minute");
			mTrainLeftTmTx = GameObjectTool.GetChildUIScript<Text>(Root, "content/time/TrainTmLeft/minute");
			mTrainTmHit = GameObjectTool.FindChildObj(Root, "content/time/Text");

			mAdjustGo = GameObjectTool.FindChildObj(Root, "content/trainProject/adjust");
			mAdjustGrid = GameObjectTool.FindChildObj(Root, "content/trainProject/adjust/grid");
			mSimultaneouslyGo = GameObjectTool.FindChildObj(Root, "content/trainProject/simultaneously");
			mSimultaneouslyGrid = GameObjectTool.FindChildObj(Root, "content/trainProject/simultaneously/grid");
			mBlendGo = GameObjectTool.FindChildObj(Root, "content/trainProject/blend");
			mBlendGrid = GameObjectTool.FindChildObj(Root, "content/trainProject/blend/grid");
			mStereopsisGo = GameObjectTool.FindChildObj(Root, "content/trainProject/stereopsis");
			mStereopsisGrid = GameObjectTool.FindChildObj(Root, "content/trainProject/stereopsis/grid");
		}

		public override void InitEvent()
		{
			base.InitEvent();
			mBackBt.onClick.AddListener(OnBackBt);
		}

		public override void OnShow()
		{
			base.OnShow();

			mBluetoothConnectedDeviceData = m_params as BluetoothConnectedDeviceData;

			// The request uses the device's Pid, so the reply describes that person's training.
			var vReq = new REQ_cmd_peopletraininginfo_req(mBluetoothConnectedDeviceData.Pid);
			vReq.Send();
		}

		public void RefreshTrainTimeView(Model_cmd_peopletraininginfo_over model)
		{
			var vList = model.itemList;
			var vSumTm = 0;//所有项目的总时长
			var vTimingTime = 0;//所有项目的总训练时长
			// All four category blocks start hidden and are shown only when at least one item
			// falls into them.
			mAdjustGo.SetActive(false);
			mSimultaneouslyGo.SetActive(false);
			mBlendGo.SetActive(false);
			mStereopsisGo.SetActive(false);

			if (mTrainingItemViewList == null) {
				mTrainingItemViewList = new List<TrainingItemView>();
			}

			foreach (var vItem in vList)
			{
				vTimingTime += (int)vItem.playtime;
				vSumTm += (int)vItem.sumtime; 

				// The category is the training type divided by ten and truncated, so a type of 23
				// falls in category 2. Items that match none of the four categories still count in
				// the totals but get no row.
				var vTrainType = (int)(vItem.traintype / 10);
				if (vTrainType == (int)E_TrainType.TP_Regulation)//调节训练
				{
					mAdjustGo.SetActive(true);
					// Rows are appended to the existing list, which this method does not clear.
					mTrainingItemViewList.Add(new TrainingItemView(mAdjustGrid, vItem));
				}
				else if (vTrainType == (int)E_TrainType.TP_Convergence)//集合训练
				{
					mSimultaneouslyGo.SetActive(true);
					mTrainingItemViewList.Add(new TrainingItemView(mSimultaneouslyGrid, vItem));
				}
				else if (vTrainType == (int)E_TrainType.TP_Merge)//融像训练
				{
					mBlendGo.SetActive(true);
					mTrainingItemViewList.Add(new TrainingItemView(mBlendGrid, vItem));
				}
				else if (vTrainType == (int)E_TrainType.TP_Stereopsis)//立体视训练
				{
					mStereopsisGo.SetActive(true);
					mTrainingItemViewList.Add(new TrainingItemView(mStereopsisGrid, vItem));
				}
			}

			// Progress is played time over planned time, capped at 1. For example, 1800 played of
			// 3600 gives 0.5.
			var vSliderAmount = vTimingTime / (float)vSumTm;
			vSliderAmount = vSliderAmount > 1 ? 1 : vSliderAmount;
			mTrainTmSliderImg.fillAmount = vSliderAmount;

			// Times are shown divided by 60. With 3600 planned and 1800 played, this gives "60",
			// "30" and "30" remaining.
			GameObjectTool.SetText(mTrainSumTmTx, (vSumTm / 60f).ToString());
			GameObjectTool.SetText(mTrainTmTx, (vTimingTime / 60f).ToString());
			GameObjectTool.SetText(mTrainLeftTmTx,  (vSumTm / 60f - vTimingTime / 60f).ToString());
			// The hint stays visible until the slider reaches full.
			mTrainTmHit.SetActive(vSliderAmount < 1f);
		}

		void OnBackBt()
        {
			SourceManager.Instance.PlayButtonAudio();
			UIPanelManager.DestroyPanel(this);
		}

		public override void OnHide()
		{
			base.OnHide();
		}

		//OnDone is called when panel move out or close, clean up
		public override void OnDestroy()
		{
			base.OnDestroy();

			// OnDestroy and Dispose run the same cleanup. If both run, the second finds the list
			// already cleared and does nothing.
			if (mTrainingItemViewList != null && mTrainingItemViewList.Count > 0) {
				foreach (var item in mTrainingItemViewList) {
					GameObject.Destroy(item.Root);
				}
				mTrainingItemViewList.Clear();
			}
		}

		//Dispose be called when user remove this panel from PanelManager.RemovePanel.
		public override void Dispose()
		{
			base.Dispose();

			if (mTrainingItemViewList != null && mTrainingItemViewList.Count > 0) {
				foreach (var item in mTrainingItemViewList) {
					GameObject.Destroy(item.Root);
				}
				mTrainingItemViewList.Clear();
			}
		}

		//训练状态变化了，跳转到训练界面..
		public void JumpToGameView(){
			UIPanelManager.DestroyPanel(this);
			// The stored device is forwarded so the training panel opens for the same device.
			PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TRAINING_OPEN", mBluetoothConnectedDeviceData);
		}
	}
}
