namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Server reply numbers used by the personal-data logics.
    /// </summary>
    public enum ResCode
    {
        CMD_TELPHONECODE_SUC = 20021,   //Model_cmd_telphonecode_suc
        CMD_UPDATEUSERNAME_SUC = 20051, //Model_cmd_updateusername_suc
        CMD_MODIFYFACEID_SUC = 20071,   //Model_cmd_updateuserface_suc
    }
}
