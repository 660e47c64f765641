// Part of the backend server stand-in: the personal centre's requests, each for the account in
// the request's UserId (set at login): nickname 10051, password 10061, avatar 10071, phone 10081
// (its SMS code is 10021, in Session.Account.cs) and interaction control 10391.
namespace Server
{
    public partial class Session
    {
        [Handles(10051)]
        private void OnChangeRealName(Request request)
        {
            string realName = request.Body.Str();
            Store.ChangeStaff(request.UserId, s => s.RealName = realName);
            Log($"nickname of account {request.UserId}: {realName}");
            Reply(request, 20051);
        }

        /// <summary>20062 with szDescribe 1 when the old password is wrong.</summary>
        [Handles(10061)]
        private void OnChangeOwnPassword(Request request)
        {
            string newPassword = request.Body.Str();
            string oldPassword = request.Body.Str();
            bool changed = Store.ChangeOwnPassword(request.UserId, oldPassword, newPassword);
            Log($"password of account {request.UserId}: {(changed ? "changed" : "old password wrong")}");
            if (changed)
                Reply(request, 20061);
            else
                Reply(request, 20062, new Wire.Writer().U32(1));
        }

        [Handles(10071)]
        private void OnChangeFace(Request request)
        {
            uint faceId = request.Body.U32();
            Store.ChangeStaff(request.UserId, s => s.FaceId = faceId);
            Log($"avatar of account {request.UserId}: {faceId}");
            Reply(request, 20071);
        }

        [Handles(10081)]
        private void OnChangePhone(Request request)
        {
            string telphone = request.Body.Str();
            Store.ChangeStaff(request.UserId, s => s.Telphone = telphone);
            Log($"phone of account {request.UserId}: {telphone}");
            Reply(request, 20081);
        }

        [Handles(10391)]
        private void OnChangeInputControl(Request request)
        {
            uint voice = request.Body.U32();
            uint keyboard = request.Body.U32();
            Store.ChangeStaff(request.UserId, s =>
            {
                s.VoiceControl = voice;
                s.KeyboardControl = keyboard;
            });
            Log($"interaction control of account {request.UserId}: voice {voice}, keys {keyboard}");
            Reply(request, 20391, new Wire.Writer().U32(request.UserId).U32(voice).U32(keyboard));
        }
    }
}
