namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Printer connection state passed with PANEL_PRINTER_STATE_CHANGE; PrinterContentView
    /// prints on 0.
    /// </summary>
    public enum C2_EPrinterState
    {
        ConnectSucc = 0,    //连接成功
    }
}
