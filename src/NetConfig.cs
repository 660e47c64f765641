/*
 * Holds process-wide packet numbering: an outgoing TCP index, a second index set through
 * SetHadBackTCPIndex, the version that ProtoManager copies from received B packets, and a fixed
 * version constant.
 */
namespace MyopiaControl.Scripts
{
    public static class NetConfig
    {
        public static ushort B_VERSION_ID = 0;
        
        public static ushort TCPIndex
        {
            get;
            private set;
        } = 0;

        public static void SetTCPIndex(ushort index)
        {
            Logger.Log(string.Format("SetTCPIndex new index:{0},old index:{1}", index, TCPIndex));
            TCPIndex = index;
        }

        public static ushort GetAutoIncrementTCPIndex()
        {
            // The ushort increment wraps, so 65535 becomes 0; from the initial 0 the first call
            // returns 1.
            TCPIndex++;
            Logger.Log(string.Format("GetAutoIncrementTCPIndex TCPIndex:{0}", TCPIndex));
            return TCPIndex;
        }

        public static ushort HadBackTCPIndex
        {
            get;
            private set;
        } = 65535;

        public static void SetHadBackTCPIndex(ushort index)
        {
            Logger.Log(string.Format("SetHadBackTCPIndex new index:{0},old index:{1}", index, HadBackTCPIndex));
            HadBackTCPIndex = index;
        }

        public const ushort VERSION_ID = 8;
    }
}
