/*
 * Opens tip dialogs by dispatching the "PANEL_TIP_OPEN" command with a TipPanelParam built by
 * Init, in one-button and two-button forms. The shorter overloads fill in the default title,
 * confirm and cancel labels, and empty callbacks when the caller gives none. DataErrTip also
 * writes an error to the Unity log.
 */
using UnityEngine;

namespace MyopiaControl.Scripts
{
	public static class CommonTools
	{
		public static void DataErrTip()
		{
			// The empty lambda gives the confirm button an action that does nothing, rather than
			// null.
			PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", TipPanelParam.Get().Init("<b>提示</b>", "数据异常", "确定", () => { }));
			Debug.LogError("数据异常!!!!!!!!!!!!!");
		}
        
        public static void OneBtnTip(string msg, System.Action act)
        {
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", TipPanelParam.Get().Init("<b>提示</b>", msg, "确定", act));
        }
        public static void OneBtnTip(string msg)
        {
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", TipPanelParam.Get().Init("<b>提示</b>", msg, "确定", () => { }));
        }
        public static void OneBtnTip(string title, string msg, string sureBtnStr, System.Action act)
        {
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", TipPanelParam.Get().Init(title, msg, sureBtnStr, act));
        }
        

        public static void TwoBtnTip(string msg, System.Action sureAct, System.Action cancelAct)
        {
            // Both callbacks come from the caller; only the title and button labels are defaulted.
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", TipPanelParam.Get().Init("<b>提示</b>", msg, "确定", "取消", sureAct, cancelAct));
        }

        public static void TwoBtnTip(string msg, System.Action sureAct)
        {
            // Only the cancel callback is defaulted to an empty action here.
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", TipPanelParam.Get().Init("<b>提示</b>", msg, "确定", "取消", sureAct, () => { }));
        }
        
        /// <summary>
        /// Unlike the two shorter overloads, cancelAct defaults to null here and is passed through
        /// unchanged.
        /// </summary>
        public static void TwoBtnTip(string title, string msg, string sureBtnStr, string cancelBtnStr, System.Action sureAct, System.Action cancelAct = null)
        {
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", TipPanelParam.Get().Init(title, msg, sureBtnStr, cancelBtnStr, sureAct, cancelAct));
        }
    }
}
