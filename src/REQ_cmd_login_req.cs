/*
 * Packs an account, a password and the DeviceInf string into a login request. It derives from
 * TcpRequest, whereas the other server requests here derive from TcpUserRequest.
 */
namespace MyopiaControl.Scripts {
    public class REQ_cmd_login_req : TcpRequest {
        public string Account {
            get;
            private set;
        }
        public string SzPassword {
            get;
            private set;
        }
        public string DeviceInf {
            get;
            private set;
        }

        public override ushort GetProtocol() {
            return 10001;
        }

        public REQ_cmd_login_req(string account, string szPassword, string deviceInf) {
            Account = account;
            SzPassword = szPassword;
            DeviceInf = deviceInf;
        }

        public override void Serialize(DataStream writer) {
            // The base fields come first, then account, password and DeviceInf, in the same order
            // as the constructor arguments.
            base.Serialize(writer);
            writer.WriteString32(Account);
            writer.WriteString32(SzPassword);
            writer.WriteString32(DeviceInf);
        }
    }
}
