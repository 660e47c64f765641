// Part of the backend server stand-in: the account requests (log in 10001, register 10011, SMS
// codes 10021/10022, new password 10031). SMS codes are random and printed on the console as the
// SMS would read; the app itself compares them.
using System;
using System.Text.Json;
using System.Threading;

namespace Server
{
    public partial class Session
    {
        private static int sCodeId;

        [Handles(10001, UserId = false)]
        private void OnLogin(Request request)
        {
            string account = request.Body.Str();
            string password = request.Body.Str();
            string deviceInf = request.Body.Str();
            string appVersion = JsonDocument.Parse(deviceInf).RootElement.GetProperty("versionInfo").GetString();
            var result = Store.Login(account, password, Ip, appVersion, out var staff);
            Log($"login {account}: {result}");
            if (result != LoginResult.Ok)
            {
                // szDescribe "1": no such account; any other number: wrong password.
                Reply(request, 20005, new Wire.Writer().Str(result == LoginResult.NoAccount ? "1" : "2"));
                return;
            }
            foreach (var other in mHost.SessionsOf(staff.Id))
            {
                if (other != this)
                {
                    other.User = null;
                    other.Send(20001, 0);
                }
            }
            User = staff;
            Reply(request, 20002, new Wire.Writer()
                .U32(staff.Id).U32(staff.LoginTime).U32(staff.FaceId).U32(staff.UserState).U32(staff.UserType).U32(staff.UpdateTime)
                .Str(staff.HospitalName).Str(staff.RealName).Str(staff.Telphone).Str(staff.UpdateVersion).Str(staff.LastLoginIp)
                .Str(staff.Account).Str(staff.Password)
                .U32(staff.VoiceControl).U32(staff.KeyboardControl).U32(staff.ManualEntry)
                .U32(staff.IsMsg) // is_msg: not 0 offers the log upload
                .U32(staff.FuzzyPoint));
        }

        [Handles(10011, UserId = false)]
        private void OnRegister(Request request)
        {
            string account = request.Body.Str();
            string realName = request.Body.Str();
            string password = request.Body.Str();
            string telphone = request.Body.Str();
            var result = Store.Register(account, realName, password, telphone);
            Log($"register {account} {telphone}: {result}");
            if (result == RegisterResult.Ok)
                Reply(request, 20011);
            else
                Reply(request, 20012, new Wire.Writer().U32(result == RegisterResult.PhoneTaken ? 1 : 2));
        }

        /// <summary>
        /// A code for an account's phone (forgotten password), or for the logged-in account's new
        /// phone. The reply's userid is the account the code is for.
        /// </summary>
        [Handles(10021)]
        private void OnTelphoneCode(Request request)
        {
            string telphone = request.Body.Str();
            var staff = Store.FindStaffByPhone(telphone) ?? User;
            if (staff == null)
            {
                Reply(request, 20021, new Wire.Writer().U32(0).Str("").U32(0), TipPhoneNotRegistered);
                return;
            }
            Reply(request, 20021, new Wire.Writer().U32(staff.Id).Str(SendSms(telphone)).U32(Interlocked.Increment(ref sCodeId)));
        }

        /// <summary>A code for a phone about to be registered.</summary>
        [Handles(10022)]
        private void OnNewTelphoneCode(Request request)
        {
            string telphone = request.Body.Str();
            Reply(request, 20022, new Wire.Writer().U32(0).Str(SendSms(telphone)).U32(Interlocked.Increment(ref sCodeId)));
        }

        /// <summary>The new password for the account in the request's UserId (set from 20021's userid).</summary>
        [Handles(10031)]
        private void OnChangePassword(Request request)
        {
            string password = request.Body.Str();
            bool changed = Store.ChangePassword(request.UserId, password);
            Log($"new password for account {request.UserId}: {(changed ? "changed" : "no such account")}");
            Reply(request, 20031, null, changed ? (ushort)0 : TipPhoneNotRegistered);
        }

        private string SendSms(string telphone)
        {
            string code = Random.Shared.Next(1000000).ToString("D6");
            mHost.Log($"SMS to {telphone}: 您的验证码是 {code}");
            return code;
        }
    }
}
