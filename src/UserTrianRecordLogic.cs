/*
 * Opens and closes the customer training-record panel when panel events arrive, and routes each
 * training-list reply from the network to that panel. An open event stores the PlayerUnit it
 * carries, and Active passes it to UIPanelManager as the panel's parameter. A close event destroys
 * the panel. Init and Remove pair the panel-event subscriptions, and InitEvent and RemoveEvent
 * pair the network one, so each Regist needs its matching Remove.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    /// <summary>
    /// 客户-训练记录
    /// </summary>
    public class UserTrianRecordLogic : BasePanelLogic
    {
        /// <summary>
        /// Player from the last open event, handed to the view on every Active call. An open event
        /// without a parameter therefore shows the panel with null.
        /// </summary>
        private PlayerUnit mPlayerUnit;

        public UserTrianRecordLogic() : base(E_LogicName.UserTrianRecordLogic)
        {
        }

        /// <summary>
        /// Hides the base static with new and places this logic in the Hall scene.
        /// </summary>
        public static new E_LogicSceneType LogicType
        {
            get { return E_LogicSceneType.Hall; }
        }

        public override void Active()
        {
            base.Active();
            mView = UIPanelManager.ShowPanel(this, UserTrianRecordView.PanelName, mPlayerUnit);
        }

        public override void Init()
        {
            base.Init();

            PanelEventsCenter.sNotifier.Regist("PANEL_USERTRIANRECORD_OPEN", OnOpen);
            PanelEventsCenter.sNotifier.Regist("PANEL_USERTRIANRECORD_CLOSE", OnClose);
        }

        public override void Remove()
        {
            base.Remove();
            PanelEventsCenter.sNotifier.Remove("PANEL_USERTRIANRECORD_OPEN", OnOpen);
            PanelEventsCenter.sNotifier.Remove("PANEL_USERTRIANRECORD_CLOSE", OnClose);
        }

        public override void InitEvent()
        {
            base.InitEvent();
            SQSingleton<InnerNetBridge>.Instance.Regist(NetProtocols.cmd_peopletrainlist_over, OnPeopleTrainList);
        }

        public override void RemoveEvent()
        {
            base.RemoveEvent();
            SQSingleton<InnerNetBridge>.Instance.Remove(NetProtocols.cmd_peopletrainlist_over, OnPeopleTrainList);
        }

        /// <summary>
        /// One reply type serves three uses, chosen by the view's flags. isPrint wins over isSave,
        /// and the list is refreshed only when neither is set. The flag is cleared after use so the
        /// next reply goes back to the list. Replies of another model type, or arriving with no
        /// view, are dropped.
        /// </summary>
        private void OnPeopleTrainList(Resp obj)
        {
            Model_cmd_peopletrainlist_over mod = obj.model as Model_cmd_peopletrainlist_over;
            if (mod == null)
            {
                return;
            }

            if (mView != null)
            {
                UserTrianRecordView view = mView as UserTrianRecordView;
                if (view.isPrint)
                {
                    view.PrintTrainRecord(true, mod);
                    view.isPrint = false;
                }
                else if (view.isSave)
                {
                    view.PrintTrainRecord(false, mod);
                    view.isSave = false;
                }
                else
                {
                    view.RefreshList(mod);
                }
            }
        }

        private void OnOpen(ref EventArguments e)
        {
            if (e.param != null)
            {
                mPlayerUnit = e.param as PlayerUnit;
            }
            else
            {
                mPlayerUnit = null;
            }

            Active();
        }

        private void OnClose(ref EventArguments e)
        {
            UIPanelManager.DestroyPanel(mView);
        }
    }
}
