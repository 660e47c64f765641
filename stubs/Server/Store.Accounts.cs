// Part of the backend server stand-in: staff accounts (log in, register, reset a password) and the
// changes made to them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace Server
{
    /// <summary>A staff account. Other domains hang their data off it in their own partial files.</summary>
    public partial class Staff
    {
        public uint Id { get; set; }
        public string Account { get; set; }
        public string Password { get; set; }
        public string RealName { get; set; }
        public string Telphone { get; set; }
        public string HospitalName { get; set; }
        /// <summary>0 opens the personal centre (PersonMianView), any other the hospital centre.</summary>
        public uint UserType { get; set; }
        public uint UserState { get; set; }
        public uint FaceId { get; set; }
        public uint VoiceControl { get; set; }
        public uint KeyboardControl { get; set; }
        public uint ManualEntry { get; set; }
        /// <summary>Bits 0-2 enable the blend check's fuzzy, break and recovery points.</summary>
        public uint FuzzyPoint { get; set; }
        public uint UpdateTime { get; set; }
        public uint LoginTime { get; set; }
        public string LastLoginIp { get; set; } = "";
        public string UpdateVersion { get; set; } = "";
    }

    public enum LoginResult { Ok, NoAccount, WrongPassword }

    public enum RegisterResult { Ok, PhoneTaken, AccountTaken }

    public partial class Store
    {
        private List<Staff> mStaff = new List<Staff>();

        private void LoadAccounts(string path)
        {
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };
            mStaff = JsonSerializer.Deserialize<List<Staff>>(File.ReadAllText(path), options);
        }

        public static uint Now => (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();

        public Staff GetStaff(uint id)
        {
            lock (Lock)
                return mStaff.FirstOrDefault(s => s.Id == id);
        }

        public Staff FindStaffByPhone(string telphone)
        {
            lock (Lock)
                return mStaff.FirstOrDefault(s => s.Telphone == telphone);
        }

        /// <summary>Checks the account and password; on success records the login's time, ip and app version.</summary>
        public LoginResult Login(string account, string password, string ip, string appVersion, out Staff staff)
        {
            lock (Lock)
            {
                staff = mStaff.FirstOrDefault(s => s.Account == account);
                if (staff == null)
                    return LoginResult.NoAccount;
                if (staff.Password != password)
                    return LoginResult.WrongPassword;
                staff.LoginTime = Now;
                staff.LastLoginIp = ip;
                staff.UpdateVersion = appVersion;
                return LoginResult.Ok;
            }
        }

        public RegisterResult Register(string account, string realName, string password, string telphone)
        {
            lock (Lock)
            {
                if (mStaff.Any(s => s.Telphone == telphone))
                    return RegisterResult.PhoneTaken;
                if (mStaff.Any(s => s.Account == account))
                    return RegisterResult.AccountTaken;
                mStaff.Add(new Staff
                {
                    Id = mStaff.Count == 0 ? 1 : mStaff.Max(s => s.Id) + 1,
                    Account = account,
                    RealName = realName,
                    Password = password,
                    Telphone = telphone,
                    HospitalName = "",
                    UpdateTime = Now,
                });
                return RegisterResult.Ok;
            }
        }

        /// <summary>Applies the change to the account and stamps its UpdateTime; false if there is no such account.</summary>
        public bool ChangeStaff(uint id, Action<Staff> change)
        {
            lock (Lock)
            {
                var staff = GetStaff(id);
                if (staff == null)
                    return false;
                change(staff);
                staff.UpdateTime = Now;
                return true;
            }
        }

        public bool ChangePassword(uint id, string password)
        {
            return ChangeStaff(id, s => s.Password = password);
        }
    }
}
