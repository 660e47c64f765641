/*
 * Builds a user request naming a person id and a training type. Both are stored at construction
 * and written with WriteInt32 after the base request fields.
 */
namespace MyopiaControl.Scripts {
    public class REQ_cmd_gameinfo_req : TcpUserRequest {

        public uint Peopleid {
            get; private set;
        }
        public uint TrainType {
            get; private set;
        }

        public override ushort GetProtocol() {
            return 10431;
        }

        public REQ_cmd_gameinfo_req(uint peopleid, uint traintype) {
            Peopleid = peopleid;
            TrainType = traintype;
        }

        public override void Serialize(DataStream writer) {
            base.Serialize(writer);
            // Peopleid goes out before TrainType, so the reader must expect that order.
            writer.WriteInt32(Peopleid);
            writer.WriteInt32(TrainType);
        }
    }
}
