// Part of the backend server stand-in: the personal centre's changes to a staff account
// (nickname, password, avatar, phone, interaction control) and its log-upload flag.
using System;
using System.Linq;

namespace Server
{
    public partial class Staff
    {
        /// <summary>Sent as is_msg at login: not 0 offers the log upload in the personal centre.</summary>
        public uint IsMsg { get; set; }
    }

    public partial class Store
    {
        /// <summary>Applies the change to the account, if there is one.</summary>
        public void ChangeStaff(uint id, Action<Staff> change)
        {
            lock (Lock)
            {
                var staff = mStaff.FirstOrDefault(s => s.Id == id);
                if (staff == null)
                    return;
                change(staff);
                staff.UpdateTime = Now;
            }
        }

        /// <summary>Sets the new password only when the old one is the account's; false otherwise.</summary>
        public bool ChangeOwnPassword(uint id, string oldPassword, string newPassword)
        {
            lock (Lock)
            {
                var staff = mStaff.FirstOrDefault(s => s.Id == id);
                if (staff == null || staff.Password != oldPassword)
                    return false;
                staff.Password = newPassword;
                staff.UpdateTime = Now;
                return true;
            }
        }
    }
}
