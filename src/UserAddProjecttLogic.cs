/*
 * Runs the add-or-change training project panel in the hall scene. Init wires the panel open and
 * close events, and InitEvent wires the network success command. Opening stores the view model and
 * shows the panel with it. A success reply for a known player records the plan, shows a tip, and
 * on confirmation hides the panel and asks the change-project list to refresh.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    public class UserAddProjecttLogic : BasePanelLogic
    {
        public static E_LogicSceneType LogicType { get { return E_LogicSceneType.Hall; } }
        private UserAddProjectViewMod mParam;

        public UserAddProjecttLogic() : base(E_LogicName.UserAddProjecttLogic) { }

        public override void Active()
        {
            base.Active();
            // mView from the latest show is what OnClose and the tip callback hide.
            mView = UIPanelManager.ShowPanel(this, "PANEL_ADDPROJECT_VIEW", mParam);
        }

        public override void Init()
        {
            base.Init();
            PanelEventsCenter.sNotifier.Regist("PANEL_ADDPROJECT_OPEN", OnOpen);
            PanelEventsCenter.sNotifier.Regist("PANEL_ADDPROJECT_CLOSE", OnClose);
        }



        public override void Remove()
        {
            base.Remove();
            PanelEventsCenter.sNotifier.Remove("PANEL_ADDPROJECT_OPEN", OnOpen);
            PanelEventsCenter.sNotifier.Remove("PANEL_ADDPROJECT_CLOSE", OnClose);
        }

        public override void InitEvent()
        {
            base.InitEvent();
            SQSingleton<InnerNetBridge>.Instance.Regist(NetProtocols.cmd_peopletrainchange_suc, OnPeopleTrainChangeSuc);
        }

        public override void RemoveEvent()
        {
            base.RemoveEvent();
            SQSingleton<InnerNetBridge>.Instance.Remove(NetProtocols.cmd_peopletrainchange_suc, OnPeopleTrainChangeSuc);
        }

        private void OnPeopleTrainChangeSuc(Resp resp)
        {
            Model_cmd_peopletrainchange_suc model = resp.model as Model_cmd_peopletrainchange_suc;
            uint uid = model.peopleid;
            // Replies for a player not in PlayerDic are dropped without any tip.
            if(UserManager.PlayerDic.ContainsKey(uid))
            {
                // The returned flag picks the message: true shows the added text, false the
                // modified text.
                bool isadd = UserManager.PlayerDic[uid].AddChangeTrainPlan(model);
                string tips = isadd ? "训练项目添加成功!!" : "训练项目修改成功!!";
                // Hiding and the refresh happen only after the user confirms the tip.
                TipPanelParam param = TipPanelParam.Get().Init("提示", tips, "确认", () => { UIPanelManager.HidePanel(mView, true);
                    PanelEventsCenter.sNotifier.DispatchCmd("PANEL_USERCHANGEPROJECT_REFRESH", null);
                });
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", param);
            }
        }

        private void OnOpen(ref EventArguments e)
        {
            // A parameter of another type leaves mParam null, and the panel is still shown.
            mParam = e.param as UserAddProjectViewMod;
            Active();
        }

        private void OnClose(ref EventArguments e)
        {
            UIPanelManager.HidePanel(mView, true);
        }

    }
}
