/*
 * Drives a hall-scene panel for adding or editing a user: a notifier command carrying a
 * UserParamViewMod opens it, and server replies for person lookup, creation, update, deletion and
 * manual entry are turned into tip, search or no-result panel commands. Init and Remove pair the
 * notifier open and close handlers, while InitEvent and RemoveEvent pair the network handlers with
 * the same delegates. OnOpen stores mParam before calling Active, so ShowPanel receives it, and
 * the returned mView is what later handlers hide. Every success reply shares one handler that
 * closes the panel and refreshes the user main panel once the tip is confirmed.
 */
namespace MyopiaControl.Scripts
{
    public class UserAddParameLogic : BasePanelLogic
    {
        public static E_LogicSceneType LogicType
        {
            get
            {
                return E_LogicSceneType.Hall;
            }
        }
        /// <summary>
        /// Assigned by OnOpen just before Active; it becomes null when the event argument is not a
        /// UserParamViewMod.
        /// </summary>
        public UserParamViewMod mParam;
        public UserAddParameLogic() : base(E_LogicName.UserAddParameLogic)
        {
        }
        public override void Active()
        {
            base.Active();
            // The shown panel is kept in mView so that OnClose and the success tip callback can
            // hide the same instance.
            mView = UIPanelManager.ShowPanel(this, "PANEL_USERADDPARAME_VIEW", mParam);
        }

        public override void Init()
        {
            base.Init();
            PanelEventsCenter.sNotifier.Regist("PANEL_USERADDPARAME_OPEN", OnOpen);
            PanelEventsCenter.sNotifier.Regist("PANEL_USERADDPARAME_CLOSE", OnClose);

        }
        public override void Remove()
        {
            PanelEventsCenter.sNotifier.Remove("PANEL_USERADDPARAME_OPEN", OnOpen);
            PanelEventsCenter.sNotifier.Remove("PANEL_USERADDPARAME_CLOSE", OnClose);
        }

        public override void InitEvent()
        {
            base.InitEvent();
            // Each registration here has a matching Remove in RemoveEvent with the same protocol
            // and delegate.
            SQSingleton<InnerNetBridge>.Instance.Regist(NetProtocols.cmd_peoplesome_suc, OnPeoplesomeSuc);
            SQSingleton<InnerNetBridge>.Instance.Regist(NetProtocols.cmd_peoplesome_err, OnPeoplesomeErr);
            SQSingleton<InnerNetBridge>.Instance.Regist(NetProtocols.cmd_newpeople_suc, OnNewPeopleSuc);
            SQSingleton<InnerNetBridge>.Instance.Regist(NetProtocols.cmd_newpeople_err, OnNewPeopleErr);
            // Update, delete and manual-entry successes reuse OnNewPeopleSuc, which picks its
            // message by checking the protocol code.
            SQSingleton<InnerNetBridge>.Instance.Regist(NetProtocols.cmd_peopleupdate_suc, OnNewPeopleSuc);
            SQSingleton<InnerNetBridge>.Instance.Regist(NetProtocols.cmd_peopleupdate_err, OnUpPeopleErr);
            SQSingleton<InnerNetBridge>.Instance.Regist(NetProtocols.cmd_peopledel_suc, OnNewPeopleSuc);
            SQSingleton<InnerNetBridge>.Instance.Regist(NetProtocols.cmd_manualentryt_suc, OnNewPeopleSuc);

        }
        public override void RemoveEvent()
        {
            base.RemoveEvent();
            SQSingleton<InnerNetBridge>.Instance.Remove(NetProtocols.cmd_peoplesome_suc, OnPeoplesomeSuc);
            SQSingleton<InnerNetBridge>.Instance.Remove(NetProtocols.cmd_peoplesome_err, OnPeoplesomeErr);
            SQSingleton<InnerNetBridge>.Instance.Remove(NetProtocols.cmd_newpeople_suc, OnNewPeopleSuc);
            SQSingleton<InnerNetBridge>.Instance.Remove(NetProtocols.cmd_newpeople_err, OnNewPeopleErr);
            SQSingleton<InnerNetBridge>.Instance.Remove(NetProtocols.cmd_peopleupdate_suc, OnNewPeopleSuc);
            SQSingleton<InnerNetBridge>.Instance.Remove(NetProtocols.cmd_peopleupdate_err, OnUpPeopleErr);
            SQSingleton<InnerNetBridge>.Instance.Remove(NetProtocols.cmd_peopledel_suc, OnNewPeopleSuc);
            SQSingleton<InnerNetBridge>.Instance.Remove(NetProtocols.cmd_manualentryt_suc, OnNewPeopleSuc);
        }


        void OnPeoplesomeSuc(Resp resp)
        {
            Model_cmd_peoplesome_suc mod = resp.model as Model_cmd_peoplesome_suc;
            // A lookup hit forwards pid, codeId, phone and name into a new UserSearchViewMod for
            // the search panel.
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_USERSEARCHING_OPEN", new UserSearchViewMod(mod.pid, mod.codeId, mod.phone, mod.name));
        }
        void OnPeoplesomeErr(Resp resp)
        {
            // A lookup miss opens the no-result panel and passes no argument.
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_USERNOSEARCHING_OPEN", null);
        }
        private void OnOpen(ref EventArguments e)
        {
            mParam = e.param as UserParamViewMod;
            this.Active();
        }

        void OnNewPeopleErr(Resp resp)
        {
            //已经在数据库中，用户已经存在
            //弹窗

            Model_cmd_newpeople_err err = resp.model as Model_cmd_newpeople_err;
            // The confirm callback is empty, so this tip only informs and leaves the add panel
            // open.
            TipPanelParam param = TipPanelParam.Get().Init("提示", $"已存在该手机号码用户，请使用检索导入数据", "确认", () =>
            {
            });
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", param);
        }
        void OnUpPeopleErr(Resp resp)
        {
            Model_cmd_peopleupdate_err err = resp.model as Model_cmd_peopleupdate_err;
            if (err != null)
            {
                Logger.Log($"OnUpPeopleErr {err.ErrorCode}");
                string content = "";
                // Only error code 1 gets a message; any other code is just logged, and no tip
                // appears because content stays empty.
                if (err.ErrorCode == 1)//手机号已使用
                {
                    content = "修改的电话号码已存在";
                }
                if (!string.IsNullOrWhiteSpace(content))
                {
                    TipPanelParam param = TipPanelParam.Get().Init("失败", content, "确认", () =>
                    {
                    });
                    PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", param);
                }
            }

        }


        void OnNewPeopleSuc(Resp resp)
        {
            string content = "";
            // For example, protocol 20321 selects the deletion message; a code not listed here
            // leaves content empty, yet the tip is still shown.
            if (resp.GetProtocol() == 20101)
            {
                content = "添加用户成功";
            }
            else if (resp.GetProtocol() == 20111)//信息修改成功
            {
                content = "用户信息修改成功";
            }
            else if (resp.GetProtocol() == 20401)//录入检查数据
            {
                content = "录入检查数据修改成功";
            }
            else if (resp.GetProtocol() == 20321)
            {
                content = "用户删除成功";
            }

            TipPanelParam param;
            param = TipPanelParam.Get().Init("提示", content, "确认", () =>
            {
                // Hiding and refreshing run only after the user confirms the tip, so the panel
                // stays visible until then.
                UIPanelManager.HidePanel(mView, true);
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_USERMAIN_REFRESH", null);


            });
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", param);

        }
        void OnManualEntrytSuc(Resp resp)
        {

        }

        private void OnClose(ref EventArguments e)
        {
            // Hides the panel instance that Active stored in mView.
            UIPanelManager.HidePanel(mView, true);
        }


    }
}
