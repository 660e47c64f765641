/*
 * Carries a state change to a Bluetooth device: a 16-bit State, an unsigned CurState, three signed
 * ints and a float, written after the base fields.
 */
namespace MyopiaControl.Scripts {
    public class REQ_cmd_req_bt_blend_state_change : BluetoothRequest  {
        /// <summary>
        /// These fields are public and writable, so edits made after construction are what
        /// Serialize sends.
        /// </summary>
        public ushort State;
        public uint CurState;
        public int ModeIndex;
        public float JSLMD;
        public int PictureType;
        public int A_BStartJihe;

        public override ushort GetProtocol() {
            return 25015;
        }

        public REQ_cmd_req_bt_blend_state_change(string mac, ushort state,uint curState, int modeIndex,float jslmd,int pictureType,int A_BStartJihe) : base(mac) {
            this.State = state;
            this.CurState = curState;
            this.ModeIndex = modeIndex;
            this.JSLMD = jslmd;
            this.PictureType = pictureType;
            // The this. prefix is required because the parameter A_BStartJihe shadows the field of
            // the same name; without it, the field would stay zero.
            this.A_BStartJihe = A_BStartJihe;
        }

        public override void Serialize(DataStream  writer) {
            base.Serialize(writer);
            writer.WriteInt16( State );
            writer.WriteInt32( CurState );
            writer.WriteSInt32( ModeIndex );
            writer.WriteFloat( JSLMD );
            writer.WriteSInt32( PictureType );
            writer.WriteSInt32( A_BStartJihe );
        }
    }
}
