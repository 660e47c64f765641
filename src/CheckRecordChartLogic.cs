/*
 * Connects the check-record chart panel to panel events and network responses. An open event
 * stores the chosen PlayerUnit and shows the panel through Active, and a close event hides it.
 * InitEvent subscribes one handler per response command. Each handler casts the response model to
 * its type and passes it to the matching refresh method on the view, but only once a view has been
 * shown. Init and Remove, and InitEvent and RemoveEvent, register and unregister the same name and
 * delegate pairs.
 */
using System.Collections.Generic;

		
namespace MyopiaControl.Scripts
{
    /// <summary>
    /// CheckRecordChartLogic逻辑
    /// </summary>
	public class CheckRecordChartLogic : BasePanelLogic
	{
	    /// <summary>
	    /// Binds this logic to its E_LogicName entry through the base constructor.
	    /// </summary>
	    public CheckRecordChartLogic() : base(E_LogicName.CheckRecordChartLogic) { }

	    public static E_LogicSceneType LogicType { get { return E_LogicSceneType.Hall; } }

	    /// <summary>
	    /// Player chosen by the last open event; it is handed to ShowPanel as the panel parameter,
	    /// which the view reads in OnShow.
	    /// </summary>
	    PlayerUnit mParam;
	    public override void Active() 
	    {
	        base.Active();

			// ShowPanel's return value becomes mView, which every network handler below checks
			// before casting it to CheckRecordChartView.
			mView = UIPanelManager.ShowPanel(this,CheckRecordChartView.PanelName, mParam);
	    }

	    /// <summary>
	    /// 逻辑初始化
	    /// </summary>
	    public override void Init()
	    {
	        base.Init();

            // Unregistering only works with the same event name and delegate, so Remove repeats
            // these exact pairs.
            PanelEventsCenter.sNotifier.Regist("PANEL_CHECKRECORDCHART_OPEN", OnOpen);
            PanelEventsCenter.sNotifier.Regist("PANEL_CHECKRECORDCHART_CLOSE", OnClose);
        }

        public override void Remove()
        {
            base.Remove();
            PanelEventsCenter.sNotifier.Remove("PANEL_CHECKRECORDCHART_OPEN", OnOpen);
            PanelEventsCenter.sNotifier.Remove("PANEL_CHECKRECORDCHART_CLOSE", OnClose);
        }

        /// <summary>
        /// 事件添加(如果从C端收到服务器的回包,经常要用到此处的添加事件)
        /// </summary>
        public override void InitEvent()
        {
            base.InitEvent();

            // Each response command is bound to one handler here, and RemoveEvent removes the same
            // five pairs so no handler outlives the event phase.
            SQSingleton<InnerNetBridge>.Instance.Regist(NetProtocols.cmd_peopleadjustlist_over, OnPeopleAdjustListOver);
            SQSingleton<InnerNetBridge>.Instance.Regist(NetProtocols.cmd_peopleadjusteyelist_over, OnPeopleAdjustEyeListOver);
            SQSingleton<InnerNetBridge>.Instance.Regist(NetProtocols.cmd_peopleronghelist_over, OnPeopleRongheOver);
            SQSingleton<InnerNetBridge>.Instance.Regist(NetProtocols.cmd_peopleeyelist_over, OnPeopleEyeListOver);
            SQSingleton<InnerNetBridge>.Instance.Regist(NetProtocols.cmd_peoplelitishilist_over, OnPeopleLitishiOver);
        }

        public override void RemoveEvent()
        {
            base.RemoveEvent();

            SQSingleton<InnerNetBridge>.Instance.Remove(NetProtocols.cmd_peopleadjustlist_over, OnPeopleAdjustListOver);
            SQSingleton<InnerNetBridge>.Instance.Remove(NetProtocols.cmd_peopleadjusteyelist_over, OnPeopleAdjustEyeListOver);
            SQSingleton<InnerNetBridge>.Instance.Remove(NetProtocols.cmd_peopleronghelist_over, OnPeopleRongheOver);
            SQSingleton<InnerNetBridge>.Instance.Remove(NetProtocols.cmd_peoplelitishilist_over, OnPeopleLitishiOver);
            SQSingleton<InnerNetBridge>.Instance.Remove(NetProtocols.cmd_peopleeyelist_over, OnPeopleEyeListOver);
        }

        private void OnPeopleAdjustListOver(Resp resp)
        {
        }

        private void OnPeopleAdjustEyeListOver(Resp resp)
        {
            // The response model is cast with as, so a model of another type arrives at the view
            // as null.
            Model_cmd_peopleadjusteyelist_over mod = resp.model as Model_cmd_peopleadjusteyelist_over;

            if (mView != null)
            {
                ((CheckRecordChartView)mView).RefreshAdjust(mod);
            }
        }

        private void OnPeopleEyeListOver(Resp resp)
        {
            // The eye list goes to the RefreshAdjust overload that rebuilds the eye-side and
            // optotype dropdowns and then sends its own filtered record request.
            Model_cmd_peopleeyelist_over mod = resp.model as Model_cmd_peopleeyelist_over;
            if (mView != null)
            {
                ((CheckRecordChartView)mView).RefreshAdjust(mod);
            }
        }

        private void OnPeopleRongheOver(Resp resp)
        {
            // Fusion records feed the two-series chart on the second tab.
            Model_cmd_peopleronghelist_over mod = resp.model as Model_cmd_peopleronghelist_over;

            if (mView != null)
            {
                ((CheckRecordChartView)mView).RefreshMixEye(mod);
            }
        }

        private void OnPeopleLitishiOver(Resp resp)
        {
            // Stereopsis records feed the chart on the third tab.
            Model_cmd_peoplelitishilist_over mod = resp.model as Model_cmd_peoplelitishilist_over;

            if (mView != null)
            {
                ((CheckRecordChartView)mView).Refresh3DEye(mod);
            }
        }

        /// <summary>
        /// 请求打开界面
        /// </summary>
        /// <param name="e"></param>
        private void OnOpen(ref EventArguments e)
        {
            // mParam is set before Active so ShowPanel receives the player from this event.
            mParam = e.param as PlayerUnit;
            Active();
        }

        /// <summary>
        /// 请求关闭界面
        /// </summary>
        /// <param name="e"></param>
        private void OnClose(ref EventArguments e)
        {
            // Hides whatever view the last Active stored in mView.
            UIPanelManager.HidePanel(mView);
        }
    }
}
