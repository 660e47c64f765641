/*
 * Carries a print job to the printer connection panel and drives that panel. PANEL_PRINTER_OPEN
 * stores the job and shows the panel with it as parameter, PANEL_PRINTER_CLOSE destroys the panel,
 * and printer state changes are forwarded to the open view. Open and close are registered in Init
 * and Remove, and the state handler in InitEvent and RemoveEvent.
 */
using UnityEngine;

namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Job handed from a report view to the printer panel; printerType and the JSON body are passed
    /// unchanged to Printer.PrinterContent after connecting.
    /// </summary>
    public class PrinterContentData
    {
        public int printerType;
        public string printerJson;

        public PrinterContentData(int printerType,string printerJson)
        {
            this.printerJson = printerJson;
            this.printerType = printerType;
        }
    }
    public class PrinterContentLogic : BasePanelLogic
    {
        private PrinterContentData mPrinterDataJson;
        public PrinterContentLogic() : base(E_LogicName.PrinterContentLogic)
        {
            
        }
        public static E_LogicSceneType LogicType => E_LogicSceneType.Hall;

        public override void Active()
        {
            base.Active();
            mView = UIPanelManager.ShowPanel(this, "PANEL_PRINTER_VIEW", mPrinterDataJson);
        }

        public override void Init()
        {
            base.Init();
            PanelEventsCenter.sNotifier.Regist("PANEL_PRINTER_OPEN", OnOpen);
            PanelEventsCenter.sNotifier.Regist("PANEL_PRINTER_CLOSE", OnClose);
        }

        public override void InitEvent()
        {
            base.InitEvent();
            PanelEventsCenter.sNotifier.Regist("PANEL_PRINTER_STATE_CHANGE",OnStateChange);
        }

        public override void RemoveEvent()
        {
            base.RemoveEvent();
            PanelEventsCenter.sNotifier.Remove("PANEL_PRINTER_STATE_CHANGE", OnStateChange);
        }

        void OnStateChange(ref EventArguments ea)
        {
            // The event parameter is an IntValue converted to int; the view treats 0 as the signal
            // to print.
            int state= (int)(ea.param as IntValue);
            if (mView != null)
            {
                (mView as PrinterContentView).PrinterStateChange(state);
            }
        }

        public override void Remove()
        {
            base.Remove();
            PanelEventsCenter.sNotifier.Remove("PANEL_PRINTER_OPEN", OnOpen);
            PanelEventsCenter.sNotifier.Remove("PANEL_PRINTER_CLOSE", OnClose);
        }
        void OnOpen(ref EventArguments e)
        {
            mPrinterDataJson = e.param as PrinterContentData;
            Active();
        }

        void OnClose(ref EventArguments e)
        {
            UIPanelManager.DestroyPanel(mView);
        }
    }
}
