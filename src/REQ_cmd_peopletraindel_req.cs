/*
 * Deletes one training entry for a person under protocol 10135. Serialize writes the person id,
 * sort, training type and eyeNMT after the base output. These are the first, second, third and
 * fifth values of the training change request.
 */
namespace MyopiaControl.Scripts
{
    public class REQ_cmd_peopletraindel_req : TcpUserRequest
    {
        public uint peopleid { get; private set; }
        public uint sort { get; private set; }
        public uint traintype { get; private set; }
        public uint eyeNMT { get; private set; }


        public override ushort GetProtocol()
        {
            return 10135;
        }

        public REQ_cmd_peopletraindel_req(uint peopleid, uint sort, uint traintype, uint eyeNMT)
        {
            this.peopleid = peopleid;
            this.sort = sort;
            this.traintype = traintype;
            this.eyeNMT = eyeNMT;
        }

        /// <summary>
        /// The four integers follow the base output in constructor order.
        /// </summary>
        public override void Serialize(DataStream writer)
        {
            base.Serialize(writer);
            writer.WriteInt32(this.peopleid);
            writer.WriteInt32(this.sort);
            writer.WriteInt32(this.traintype);
            writer.WriteInt32(this.eyeNMT);
        }
    }
}
