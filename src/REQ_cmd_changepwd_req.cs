/*
 * Carries a new password to the server as a user request, written after the base request fields.
 */
namespace MyopiaControl.Scripts {
    public class REQ_cmd_changepwd_req : TcpUserRequest {
        public string SzPassword {
            get; private set;
        }

        public override ushort GetProtocol() {
            return 10031;
        }

        public REQ_cmd_changepwd_req(string szPassword) {
            SzPassword = szPassword;
        }

        public override void Serialize(DataStream  writer) {
            base.Serialize(writer);
            // The password is sent exactly as passed in; this class makes no check on it.
            writer.WriteString32(SzPassword);
        }
    }
}
