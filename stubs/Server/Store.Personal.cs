// Part of the backend server stand-in: the personal centre's password change (its other changes
// go through ChangeStaff) and the account's log-upload flag.
namespace Server
{
    public partial class Staff
    {
        /// <summary>Sent as is_msg at login: not 0 offers the log upload in the personal centre.</summary>
        public uint IsMsg { get; set; }
    }

    public partial class Store
    {
        /// <summary>Sets the new password only when the old one is the account's; false otherwise.</summary>
        public bool ChangeOwnPassword(uint id, string oldPassword, string newPassword)
        {
            lock (Lock)
            {
                var staff = GetStaff(id);
                if (staff == null || staff.Password != oldPassword)
                    return false;
                return ChangePassword(id, newPassword);
            }
        }
    }
}
