/*
 * GetData reads Pid with ReadInt32, then Mac with ReadString32, without calling base.GetData, and
 * returns itself.
 */
#pragma warning disable 1591
#region using
using System;
#endregion
namespace MyopiaControl.Scripts
{
	public class Model_cmd_peopleendtrain_suc : TcpModelCmd
	{
		public System.UInt32 Pid { get; private set; }
		public System.String Mac { get; private set; }
		public override IModel_cmd GetData( DataStream reader )
		{
			this.Pid = reader.ReadInt32();
			this.Mac = reader.ReadString32();

			return this;
		}
	}
}
