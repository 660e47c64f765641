/*
 * Drives the user main panel by turning network replies into follow-up actions. Before a request,
 * the view sets click flags for change info, train, check or change plan. When the people-info
 * reply arrives, OnPeopelInfoSuc reads those flags, clears the one it handles, and then does one
 * of these: opens a panel, sends a training-info or start-train request, begins a check, or shows
 * a tip. When the player has no training plan yet, it asks for training info, and
 * OnPeopleTrainInfoOver finishes the flow once the plan arrives. Player data is shared through
 * UserManager, which the list reply fills and both handlers read.
 */
using UnityEngine;

namespace MyopiaControl.Scripts
{
	public class UserMainLogic : BasePanelLogic
	{
		public static E_LogicSceneType LogicType => E_LogicSceneType.Hall;

		public UserMainLogic() : base(E_LogicName.UserMainLogic)
        {
            
        }

        public override void Active()
        {
			base.Active();
            // Shows the main view with no parameter.
            mView = UIPanelManager.ShowPanel(this, "PANEL_USERMAIN_VIEW",null);

        }

        public override void Init()
        {
            base.Init();
            PanelEventsCenter.sNotifier.Regist("PANEL_USERMAIN_OPEN", OnOpen);
            PanelEventsCenter.sNotifier.Regist("PANEL_USERMAIN_CLOSE", OnClose); ;
        }

        public override void Remove()
        {
            base.Remove();
            PanelEventsCenter.sNotifier.Remove("PANEL_USERMAIN_OPEN", OnOpen);
            PanelEventsCenter.sNotifier.Remove("PANEL_USERMAIN_CLOSE", OnClose); ;
        }

        public override void InitEvent()
        {
			base.InitEvent();

            // The refresh command is registered alongside the network handlers, so it is only
            // handled between InitEvent and RemoveEvent.
            PanelEventsCenter.sNotifier.Regist("PANEL_USERMAIN_REFRESH", OnRefresh);

            SQSingleton<InnerNetBridge>.Instance.Regist(NetProtocols.cmd_peopleinfo_suc, OnPeopelInfoSuc);
            SQSingleton<InnerNetBridge>.Instance.Regist(NetProtocols.cmd_peoplelist_over, OnPeopelListOver);
            SQSingleton<InnerNetBridge>.Instance.Regist(NetProtocols.cmd_peopletraininfo_over, OnPeopleTrainInfoOver);
        }

        public override void RemoveEvent()
        {
            base.RemoveEvent();

            PanelEventsCenter.sNotifier.Remove("PANEL_USERMAIN_REFRESH", OnRefresh);

            SQSingleton<InnerNetBridge>.Instance.Remove(NetProtocols.cmd_peopleinfo_suc, OnPeopelInfoSuc);
            SQSingleton<InnerNetBridge>.Instance.Remove(NetProtocols.cmd_peoplelist_over, OnPeopelListOver);
            SQSingleton<InnerNetBridge>.Instance.Remove(NetProtocols.cmd_peopletraininfo_over, OnPeopleTrainInfoOver);
        }


        private void OnOpen (ref EventArguments e)
        {
            Active();
        }

        private void OnClose(ref EventArguments e)
        {
            // Hides the view through UIPanelManager instead of destroying it.
            UIPanelManager.HidePanel(mView, true);
        }

        private void OnRefresh(ref EventArguments e)
        {
            if (mView != null)
            {
                (mView as UserMainView).RefreshView();
            }
        }

        private void OnPeopelListOver (Resp resp)
        {
            // A null model is ignored without logging. Otherwise the players are merged into
            // UserManager before the view redraws its list.
            var model = resp.model as Model_cmd_peoplelist_over;

            if(model==null)
            {
                return;
            }

            UserManager.AddPlayer(model);

            if (mView != null)
            {
                (mView as UserMainView).RefreshList();
            }
        }

        private void OnPeopelInfoSuc (Resp resp)
        {
            // The reply supplies only the person id, and the player's data is looked up in
            // UserManager.PlayerDic.
            uint mPid = (resp.model as Model_cmd_peopleinfo_suc).peopleid;


            if (UserManager.PlayerDic.ContainsKey(mPid)==true)
            {
                PlayerUnit nPlayer = UserManager.PlayerDic[mPid];

                if (mView != null)
                {
                    var view = mView as UserMainView;

                    Logger.Log($"OnPeopelInfoSuc IsChangeInfoClick:{view.IsChangeInfoClick},IsTrainClick:{view.IsTrainClick},IsCheckClick:{view.IsCheckClick}");
                    // The change-info flag is checked first, then train or check, so only one path
                    // runs per reply.
                    if (view.IsChangeInfoClick)
                    {
                        view.IsChangeInfoClick = false;

                        PanelEventsCenter.sNotifier.DispatchCmd("PANEL_USERADDPARAME_OPEN", new UserParamViewMod(1, nPlayer));
                    }
                    else if (view.IsTrainClick || view.IsCheckClick)
                    {
                       

                        // Without a training plan, nothing else is decided here. The flags stay
                        // set, and OnPeopleTrainInfoOver handles them when the plan reply arrives.
                        if (nPlayer.TrainPlan == null)
                        {                        
                            new REQ_cmd_peopletraininfo_req(nPlayer.Pid).Send();
                        }
                        else
                        {
                        // Item1 tells whether a device is bound to the person. Item2 is passed on
                        // to the start-train request and to BeginCheck.
                        var mac = TSingleton<BluetoothDataManager>.Instance.BoundBluetoothDeviceMac(mPid);
                        bool isbind = mac.Item1;
                        var pid = mac.Item2;



                        if (view.IsTrainClick)
                        {
                            // Training may start only when all three state fields are zero. A
                            // bound device with a non-empty plan sends the start request;
                            // otherwise the control page opens for this player.
                            if (nPlayer.TrainState == 0 && nPlayer.SvrCheckState == 0 && nPlayer.SvrTrainState == 0)
                            {
                                if (isbind && nPlayer.TrainPlan != null && nPlayer.TrainPlan.Count > 0)
                                {
                                    //发送监护人宝宝开始训练

                                    new REQ_cmd_peoplestarttrain_req(mPid, pid).Send();
                                }
                                else
                                {

                                    PanelEventsCenter.sNotifier.DispatchCmd("PANEL_CONTROLCOMMON_CHANGE_PAGE", new ControlCommonParame(CONTROL_ENUM.ControlUI, new ControlBaseParame(nPlayer)));

                                }
                            }
                            else
                            {
                                string tipContent;
                                // In the train branch, a nonzero server check state takes priority
                                // when choosing the tip text.
                                if (nPlayer.SvrCheckState != 0)
                                {
                                    tipContent = "当前正在检查中，请耐心等待训练完成再检查";
                                }
                                else
                                {
                                    tipContent = "当前正在训练，请勿重复训练";
                                }

                                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", TipPanelParam.Get().Init("错误", tipContent, "退出", () => { }));
                            }
                            // Cleared on every train path, so a later reply is not treated as a
                            // train click.
                            view.IsTrainClick = false;
                        }
                        else if (view.IsCheckClick)
                        {
                            
                            Logger.Log($"OnPeopelInfoSuc if (view.IsCheckClick)");
                            if (nPlayer.TrainState == 0 && nPlayer.SvrCheckState == 0 && nPlayer.SvrTrainState == 0)
                            {
                                // The non-short-circuit & always calls HadCheckParam. A check
                                // starts directly only when check parameters exist and a device is
                                // bound; otherwise the control page opens.
                                if (SQSingleton<SubGameCheckDataManager>.Instance.HadCheckParam(mPid) & isbind)
                                {
                                    SQSingleton<SubGame>.Instance.BeginCheck(pid, mPid);              
                                }
                                else
                                {
                                    PanelEventsCenter.sNotifier.DispatchCmd("PANEL_CONTROLCOMMON_CHANGE_PAGE", new ControlCommonParame(CONTROL_ENUM.ControlUI, new ControlBaseParame(nPlayer)));

                                }
                            }
                            else
                            {
                                string tipContent;
                                // In the check branch the local training state decides the tip,
                                // while the train branch looks at the server check state first.
                                if (nPlayer.TrainState != 0)
                                {
                                    tipContent = "当前正在训练中，请耐心等待训练完成再检查";
                                }else
                                {
                                    tipContent = "当前正在检查，请勿重复检查";
                                }
                                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", TipPanelParam.Get().Init("错误", tipContent, "退出", () => { }));
                            }
                            view.IsCheckClick = false;
                        }
                        }
                    }
                    else
                    {
                        // A reply with no pending click resets all of the view's click flags.
                        view.InitClickMark();
                    }                  
                }
                else
                {
                    Logger.LogError("OnPeopelInfoSuc mView==null");
                }
            }
            else
            {
                // For an unknown id, a data-error tip is shown and the click flags are reset.
                TipPanelParam czpTip = TipPanelParam.Get().Init("提示", "数据异常", "确认", () => { });
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", czpTip);

                if (mView != null)
                {
                    (mView as UserMainView).InitClickMark();
                }
            }
        }



        private void OnPeopleTrainInfoOver(Resp resp)
        {
            var model = resp.model as Model_cmd_peopletraininfo_over;
            uint pid = (model).peopleid;

            // An unknown person is created from this reply and added to UserManager before the
            // lookup below.
            if (!UserManager.PlayerDic.ContainsKey(pid))
            {
                var czpp = new PlayerUnit(pid);
                czpp.InitTrainPlan(model);
                UserManager.AddPlayer(czpp);

            }

            if (UserManager.PlayerDic.ContainsKey(pid) == true)
            {
                PlayerUnit player = UserManager.PlayerDic[pid];
                
                // An existing player's plan is loaded from this reply only while TrainingPlan is
                // still null.
                if (player.TrainingPlan == null)
                {
                    player.InitTrainPlan(model);
                }

                if (mView != null)
                {

                    var view = mView as UserMainView;
                    // Change-plan is checked first, then check, then train. Each branch clears its
                    // own flag.
                    if (view.IsChangePlanClick)
                    {
                        view.IsChangePlanClick = false;
                        PanelEventsCenter.sNotifier.DispatchCmd("PANEL_USERCHANGEPROJECT_OPEN", player);
                    }
                    else if (view.IsCheckClick)
                    {
                        Logger.Log($"OnPeopelInfoSuc if (view.IsCheckClick)");
                        // A check from here opens the control page when all three states are zero.
                        // It skips the device and check-parameter test used in OnPeopelInfoSuc.
                        if (player.TrainState == 0 && player.SvrCheckState == 0 && player.SvrTrainState == 0)
                        {
                            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_CONTROLCOMMON_CHANGE_PAGE", new ControlCommonParame(CONTROL_ENUM.ControlUI, new ControlBaseParame(player)));
                        }
                        else
                        {
                            string tipContent;
                            if (player.TrainState != 0)
                            {
                                tipContent = "当前正在训练中，请耐心等待训练完成再检查";
                            }
                            else
                            {
                                tipContent = "当前正在检查，请勿重复检查";
                            }
                            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", TipPanelParam.Get().Init("错误", tipContent, "退出", () => { }));
                        }
                        view.IsCheckClick = false;
                    }
                    else if (view.IsTrainClick)
                    {
                        // An empty plan shows a tip. Its confirm action sets the change-plan flag
                        // and requests training info again, so the next reply opens the
                        // change-plan panel.
                        if (player.TrainPlan.Count == 0)
                        {
                            TipPanelParam tip = TipPanelParam.Get().Init("提示", "请先配置训练方案！！", "确认", () => { view.IsChangePlanClick = true; new REQ_cmd_peopletraininfo_req(pid).Send(); });
                            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", tip);
                        }
                        else
                        {
                            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_CONTROLCOMMON_CHANGE_PAGE", new ControlCommonParame(CONTROL_ENUM.ControlUI, new ControlBaseParame(player)));                           
                            
                        }
                        view.IsTrainClick = false;
                    }
                    else
                    {
                        view.InitClickMark();
                    }
                }

            }
            else
            {
                // Reached only if the person is still missing from PlayerDic after the add above.
                TipPanelParam czpTip = TipPanelParam.Get().Init("提示", "数据异常", "确认", () => { });
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", czpTip);

                if (mView != null)
                {
                    (mView as UserMainView).InitClickMark();
                }
            }         
        }

        
    }
}
