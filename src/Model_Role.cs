namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Model name the personal-data logics cast their reply to (the replies themselves carry
    /// Model_cmd_updateusername_suc / Model_cmd_updateuserface_suc); the result is not read.
    /// </summary>
    public class Model_Role
    {
    }
}
