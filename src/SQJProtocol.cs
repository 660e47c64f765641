namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Server reply numbers used by the device control panel.
    /// </summary>
    public enum SQJProtocol
    {
        CMD_RESP_PEOPLEINFO_SUC = 20121,        //Model_cmd_peopleinfo_suc
        CMD_RESP_PEOPLETRAIN_UPDATE = 20142,    //Model_cmd_peopletraininfo_over
    }
}
