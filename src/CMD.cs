namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Server reply numbers used by the recharge and record logics.
    /// </summary>
    public enum CMD
    {
        PEOPLEINFO_SUC = 20121,         //Model_cmd_peopleinfo_suc
        /// <summary>
        /// The list's "over" packet (20202): its handler reads Model_cmd_peoplerechargelist_over,
        /// and list items are dispatched only with the over packet.
        /// </summary>
        PEOPLERECHARGELIST_SUC = 20202,
        PEOPLERECHARGE_SUC = 20211,     //Model_cmd_peoplerecharge_suc
    }
}
