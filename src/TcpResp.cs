/*
 * Base of the RESP_ classes shown. It reads a fixed header after Resp's fields, logs it, and
 * passes the code to Error.DealWithTCPCode with the subclass's matched request.
 */
using System;
using System.Net.Sockets;

namespace MyopiaControl.Scripts {
    public class TcpResp : Resp {
        public ushort Index { get; private set; }

        public uint Timestamp { get; private set; }

        public ushort Code { get; private set; }

        /// <summary>
        /// The order is fixed: 16-bit index, 32-bit timestamp, 16-bit code. Subclasses calling this
        /// first therefore start their model at the body.
        /// </summary>
        public override void Deserialize(DataStream reader) {
            base.Deserialize(reader);
            this.Index = reader.ReadInt16();
            this.Timestamp = reader.ReadInt32();
            this.Code = reader.ReadInt16();
            Logger.Log(
                $"protocol:{GetProtocol()},index:{Index},Server timestamp:{Timestamp},Curt:{GameTool.GetCurrentTimestamp()},Diff:{GameTool.GetCurrentTimestamp() - Timestamp},code:{Code}");
            // The code is handled before any subclass model exists.
            Error.DealWithTCPCode(Code, GetMatchReqProtocol());
        }
    }
}
