/*
 * Abstract base for outgoing messages. Subclasses override the protocol, sub-protocol, request
 * type and Serialize, and Send puts the object on SocketHelper's send queue, where it is later
 * serialized, framed and routed by GetReqType.
 */
namespace MyopiaControl.Scripts
{
	public abstract class Request
	{
		public enum REQ_TYPE
		{
			REQ_NOME,
			REQ_BLUETOOTH,
			REQ_SERVER_TCP,
			REQ_INNER_TCP
		}

		public virtual Request.REQ_TYPE GetReqType()
		{
			return Request.REQ_TYPE.REQ_NOME;
		}

		public virtual ushort GetProtocol()
		{
			Logger.Log("can't get Protocol");
			return 0;
		}

		public virtual ushort GetSubProtocol()
		{
			return 0;
		}

		public virtual string GetData()
		{
			return "";
		}

		public virtual void Serialize(DataStream writer)
		{
			// The base header is three 16-bit fields, and the last one is always 8.
			writer.WriteInt16(this.GetProtocol());
			writer.WriteInt16(this.GetSubProtocol());
			writer.WriteInt16(8);
		}

		public void AddEndBytes(DataStream writer)
		{
			// 13 and 10 are CR and LF, which SocketHelper.Send appends after the body.
			byte[] value = new byte[]
			{
				13,
				10
			};
			writer.WriteBytes(value);
		}

		public virtual void Deserialize(DataStream reader)
		{
		}

		public void Send()
		{
			// Protocol 0 and protocol 24998 are queued without this log line.
			if (this.GetProtocol() > 0 && this.GetProtocol() != 24998)
			{
				Logger.Log(string.Format("Request Send protocol:{0},subprotocol:{1},data:{2},{3}", new object[]
				{
					this.GetProtocol(),
					this.GetSubProtocol(),
					this,
					Newtonsoft.Json.JsonConvert.SerializeObject(this)
				}));
			}
			TSingleton<SocketHelper>.Instance.AddToSendQueue(this);
		}
	}
}
