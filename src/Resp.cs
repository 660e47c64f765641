
/*
 * Abstract base for incoming messages. DispatcherEvent passes the response to the InnerNetBridge
 * handlers registered for its protocol, and subclasses expose their data through model.
 */
namespace MyopiaControl.Scripts
{
	public abstract class Resp
	{
		public IModel_cmd model;

		public virtual int GetProtocol()
		{
			Logger.Log("can't get Protocol");
			return 0;
		}

		public virtual ushort GetMatchReqProtocol()
		{
			Logger.Log_Red("can't get Match Req Protocol");
			return 0;
		}

		public virtual int GetSubProtocol()
		{
			Logger.Log("can't get Protocol");
			return 0;
		}

		public virtual void Serialize(DataStream writer)
		{
		}

		public virtual void Deserialize(DataStream reader)
		{
		}

		public virtual void DispatcherEvent()
		{
			int protocol = this.GetProtocol();
			// The base GetProtocol returns 0, so a subclass that does not override it is never
			// dispatched.
			if (protocol <= 0)
			{
				return;
			}
			SQSingleton<InnerNetBridge>.Instance.Invoke(protocol, this);
		}
	}
}
