/*
 * Wraps the Android printer bridge in a singleton that turns failures into a user-facing tip. Init
 * must run before any other call, because it creates the AndroidPrinter that the others use. Each
 * call passes the bridge's result through; on an exception it shows the error text in a tip panel
 * and returns false. Two public callbacks forward Bluetooth connection results to the UI as panel
 * events.
 */
using System;

namespace MyopiaControl.Scripts
{
    public class Printer : SQSingleton<Printer>
    {
        /// <summary>
        /// Null until Init. A call made earlier raises NullReferenceException inside its try block,
        /// which is reported like any other failure.
        /// </summary>
        AndroidPrinter mAndroidPrinter;
        public bool Init()
        {
            // Each Init creates a fresh bridge, replacing any earlier one.
            mAndroidPrinter = new AndroidPrinter();
            try
            {
                return mAndroidPrinter.Init();
            }
            catch (Exception e)
            {
                Error(e.ToString());
            }
            return false;
        }
        public bool HadPrinterConnected()
        {
            try
            {
                return mAndroidPrinter.HadPrinterConnected();
            }
            catch (Exception e)
            {
                Error(e.ToString());
            }
            return false;
        }
        public bool ConnectPrinter(string mac)
        {
            try
            {
                return mAndroidPrinter.ConnectPrinter(mac);
            }
            catch (Exception e)
            {
                Error(e.ToString());
            }
            return false;
        }
        public bool DisconnectedPrinter()
        {
            try
            {
                return mAndroidPrinter.DisconnectedPrinter();
            }
            catch (Exception e)
            {
                Error(e.ToString());
            }
            return false;
        }
        public bool PrinterContent(int printType, string jsonPD)
        {
            try
            {
                return mAndroidPrinter.PrinterContent(printType, jsonPD);
            }
            catch (Exception e)
            {
                Error(e.ToString());
            }
            return false;
        }
        private void Error(string content, Action callback = null)
        {
            // Opens the tip panel titled 失败 (failed), with the exception text as its body and 退出
            // as its button, and runs callback when one is given.
            var param = TipPanelParam.Get().Init("失败", content, "退出", callback);
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", param);
        }

        //蓝牙连接成功回调
        public void ConnectedSucc()
        {
            PanelEventsCenter.sNotifier.DispatchCmdInt("PANEL_PRINTER_STATE_CHANGE", (int)C2_EPrinterState.ConnectSucc);
        }
        //蓝牙连接失败回调
        public void ConnectedFail()
        {
            // A failed connection only closes the loading panel; no state-change event is sent.
            PanelEventsCenter.sNotifier.DispatchCmdInt("PANEL_LOADING_CLOSE", 1);
        }

    }
    [Serializable]
    public class PrinterBaseData
    {
        //打印类型 0:全部 ,1:只打印训练单 ,2:只打印回执联 
        public int PrintType;
    }
}
