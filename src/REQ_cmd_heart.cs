/*
 * Builds a request with no payload of its own that reports protocol 0, sub-protocol 1 and request
 * type REQ_SERVER_TCP.
 */
namespace MyopiaControl.Scripts {
    public class REQ_cmd_heart : TcpRequest {

        public override ushort GetProtocol() {
            return 0;
        }

        /// <summary>
        /// Among the requests here, only this one overrides the sub-protocol and the request type.
        /// </summary>
        public override ushort GetSubProtocol() {
            return 1;
        }

        public override REQ_TYPE GetReqType() {
            return REQ_TYPE.REQ_SERVER_TCP;
        }

        public REQ_cmd_heart() {
        }

        public override void Serialize(DataStream writer) {
            base.Serialize(writer);
        }
    }
}
