/*
 * GetData runs base.GetData first, then reads createtime with ReadInt32 and msg with ReadString32,
 * in that stream order, and returns itself.
 */
#pragma warning disable 1591
#region using
using System;
#endregion
namespace MyopiaControl.Scripts
{
	public class Model_cmd_msg_sent : TcpModelCmd
	{
		public System.UInt32 createtime {get;private set;}
		public System.String msg {get;private set;}
		public override IModel_cmd GetData( DataStream reader )
		{
			base.GetData( reader );
			this.createtime = reader.ReadInt32();
			this.msg = reader.ReadString32();
			return this;
		}
	}
}
