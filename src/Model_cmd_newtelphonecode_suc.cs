/*
 * After base.GetData, GetData reads code with ReadString32 and then codeid with ReadInt32, so the
 * string precedes the number in the stream.
 */
#pragma warning disable 1591
#region using
using System;
#endregion
namespace MyopiaControl.Scripts
{
	public class Model_cmd_newtelphonecode_suc : TcpModelCmd
	{
		public System.String code {get;private set;}
		public System.UInt32 codeid {get;private set;}
		public override IModel_cmd GetData( DataStream reader )
		{
			base.GetData( reader );
			this.code = reader.ReadString32();
			this.codeid = reader.ReadInt32();
			return this;
		}
	}
}
