/*
 * Shows a training panel whose content comes from a view picked by game type. OnShow reads the
 * device data passed as panel parameters and asks TypeBaseViewFactory for a view from its game
 * type and game id. It then records the device MAC with SubGameDataManager, hands the data to the
 * view and shows that view under this panel's transform. The public Sys and Receive methods pass
 * incoming device messages on to that view. OnHide clears the MAC, hides and drops the view, and
 * dispatches a tip-close command.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace MyopiaControl.Scripts
{	
	public class TrainingPanelView : BasePanelAdapter
	{
        public static string PanelName { get { return "PANEL_TRAINING_VIEW"; } }

        //训练模式主体
        private TrainningTypeBaseView mTrainningTypeBaseView;
        //训练参数
        private BluetoothConnectedDeviceData mBluetoothConnectedDeviceData;

        public TrainingPanelView() 
		{
			panelType = EPanelType.Content;
			panelLevel = 1;
			SetPanelPrefabPath("UI/M_Prefabs/TrainingPanel");
		}

		public override void Init()
		{
			base.Init();
		}

		public override void InitEvent()
		{
			base.InitEvent();
		}

		public override void OnShow()
		{
            mBluetoothConnectedDeviceData = this.m_params as BluetoothConnectedDeviceData;

            // GameType is a ushort cast to GAME_TYPE_ENUM, so a value with no matching case
            // reaches the factory's fallback and gets the plain base view instead of failing.
            ushort gameType = mBluetoothConnectedDeviceData.GameType;
            Logger.Log(string.Format("gameType:{0},gameID:{1}", gameType, mBluetoothConnectedDeviceData.GameId));
            mTrainningTypeBaseView = TypeBaseViewFactory.Instance.Create((GAME_TYPE_ENUM)gameType, mBluetoothConnectedDeviceData.GameId);

            //为了应付游戏结束后上传在BT设备移除前
            SubGameDataManager.Instance.SetCurOpenTrainViewMac(mBluetoothConnectedDeviceData.Mac);
            // SetParams comes before ShowPanel so the view already holds its device data when it
            // is shown.
            mTrainningTypeBaseView.SetParams(mBluetoothConnectedDeviceData);
            mTrainningTypeBaseView.ShowPanel(Transf);
        }

        public void OnReceiveBOtherInfo(string json)
		{
            mTrainningTypeBaseView.ReceiveBOtherInfo(json);
        }
		
		public void SysYSY(float v)
        {
            mTrainningTypeBaseView.UpdateYSY(v);
        }
		
		public void ReceiveBeginConfirmed()
		{
			// The view is null before the first OnShow and after OnHide, so messages that arrive
			// in those windows are dropped here.
			if(mTrainningTypeBaseView != null)
			{
				mTrainningTypeBaseView.ReceiveBeginConfirmed();
			}
		}

		public void SysSpeechRecognize(Model_cmd_resp_bt_e_identify_results model)
		{
			if(mTrainningTypeBaseView != null)
			{
				mTrainningTypeBaseView.SysSpeechRecognize(model);
			}
		}

        public override void OnHide()
        {
            base.OnHide();
			//为了应付游戏结束后上传在BT设备移除前
            SubGameDataManager.Instance.SetCurOpenTrainViewMac(string.Empty);

            if(mTrainningTypeBaseView != null)
            {
                mTrainningTypeBaseView.HidePanel();
                // Nulling the field turns later messages into no-ops in the checked methods until
                // the next OnShow builds a new view.
                mTrainningTypeBaseView = null;
            }
			PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_CLOSE", null);
        }

        public void SysGameInfo()
        {
            if(mTrainningTypeBaseView != null )
            {
                mTrainningTypeBaseView.SysGameInfo();
            }
        }
        
    }

    /// <summary>
    /// 构造类
    /// </summary>
    public class TypeBaseViewFactory : SQSingleton<TypeBaseViewFactory>
    {
        /// <summary>
        /// Maps each training and check game type to a new view instance, and splits ADJUST further
        /// by game id through CreateAdjust. Any other type returns a plain TrainningTypeBaseView
        /// without logging. Each call returns a fresh object, so no view is shared between openings
        /// of the panel.
        /// </summary>
        public TrainningTypeBaseView Create(GAME_TYPE_ENUM gameType, ushort gameID)
        {
            switch (gameType)
            {
                case GAME_TYPE_ENUM.ADJUST:
                    return CreateAdjust(gameID);
                case GAME_TYPE_ENUM.STEREO:
                    return new StereoTrainingView();
                case GAME_TYPE_ENUM.SIMULTANEOUSVISION:
                    return new SimultaneousTrainingView();
                case GAME_TYPE_ENUM.BLEND:
                    return new BlendTrainingView();
                case GAME_TYPE_ENUM.ADJUST_CHECK_PRE:
                    return new AdjustCheckPreView();
                case GAME_TYPE_ENUM.ADJUST_CHECK:
                    return new AdjustCheckView();
                case GAME_TYPE_ENUM.STEREO_CHECK:
                    return new StereoCheckView();
                case GAME_TYPE_ENUM.SIMULTANEOUSVISION_CHECK:
                    return new SimultaneousCheckView();
                case GAME_TYPE_ENUM.BLEND_CHECK:
                    return new BlendCheckView();
                case GAME_TYPE_ENUM.NRA_PRA_CHECK:
                    return new NRAPRACheckView();
                case GAME_TYPE_ENUM.EYE_POS_CHECK:
                    return new EyePosCheckView();
            }

            return new TrainningTypeBaseView();

        }


        /// <summary>
        /// Casts the id to TRAINING_GAME_ID; for example, the SHOPPING id yields a
        /// Train_ShoppingView. An id with no case is logged as an error and gets the base view, so
        /// the caller never receives null.
        /// </summary>
        private TrainningTypeBaseView CreateAdjust(ushort gameID)
        {
            switch ((TRAINING_GAME_ID)gameID)
            {
                case TRAINING_GAME_ID.E:
                    return new AdjustTrainingView();
                case TRAINING_GAME_ID.MICE_EAT_COOKIES:
                    return new Train_MiceEatCookiesView();
                case TRAINING_GAME_ID.RINGTOSS:
                    return new Train_RingtossView();
                case TRAINING_GAME_ID.SHOOT_TARGET:
                    return new Train_ShootTargetView();
                case TRAINING_GAME_ID.SHOPPING:
                    return new Train_ShoppingView();
                case TRAINING_GAME_ID.BOMB_DISPOSAL_EXPERT:
                    return new Train_BombDisposalExpertView();
                case TRAINING_GAME_ID.CUBE:
                    return new Train_CubeGameView();
            }
            Logger.LogError(string.Format("GameViewFactory CreateAdjust return Error gameID:{0}", gameID));
            return new TrainningTypeBaseView();
        }
    }

}
