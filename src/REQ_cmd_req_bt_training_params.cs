/*
 * Sends a game type and two JSON strings to a Bluetooth device: a 16-bit GameType, then
 * JsonContent, then GameInfoJsonContent.
 */
namespace MyopiaControl.Scripts {
    public class REQ_cmd_req_bt_training_params : BluetoothRequest {
        public ushort GameType {
            get; private set;
        }
        public string JsonContent {
            get; private set;
        }
        public string GameInfoJsonContent {
            get; private set;
        }
        public override ushort GetProtocol() {
            return 25001;
        }

        /// <summary>
        /// Both strings are stored as passed, without parsing, so callers must produce the JSON
        /// text. The argument order is the wire order.
        /// </summary>
        public REQ_cmd_req_bt_training_params(string mac, ushort gametype, string json,string gameInfoJson) : base(mac) {
            GameType = gametype;
            JsonContent = json;
            GameInfoJsonContent = gameInfoJson;
        }

        public override void Serialize(DataStream writer) {
            base.Serialize(writer);
            writer.WriteInt16(GameType);
            writer.WriteString32(JsonContent);
            writer.WriteString32(GameInfoJsonContent);
        }
    }
}
