/*
 * Holds two unsigned values, a charge count and a training time, which only the constructor
 * assigns and outside code can only read.
 */
namespace MyopiaControl.Scripts {
    public class ChargeRecordUnit {
        public uint Pid           { get; private set; }
        public uint chargeNumTx { get; private set; }
        public uint TrainTimeTx   { get; private set; }


        public ChargeRecordUnit(uint chargeNumTx, uint TrainTimeTx) {
            this.chargeNumTx  = chargeNumTx;
            this.TrainTimeTx = TrainTimeTx;
        }
    }
}
