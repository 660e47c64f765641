/*
 * GetData reads peopleid, checkstate, checkdays, repeatSend and checkindex as five ReadInt32
 * values, then mac with ReadString32. It starts at the reader's current position without calling
 * base.GetData, and returns itself.
 */
#pragma warning disable 1591
#region using
using System;
#endregion
namespace MyopiaControl.Scripts
{
	public class Model_cmd_peoplecheck_upsuc : TcpModelCmd
	{
		public System.UInt32 peopleid {get;private set;}
		public System.UInt32 checkstate {get;private set;}
		public System.UInt32 checkdays {get;private set;}
		public System.UInt32 repeatSend {get;private set;}
		public System.UInt32 checkindex {get;private set;}
		public System.String mac {get;private set;}

		public override IModel_cmd GetData( DataStream reader )
		{
			this.peopleid = reader.ReadInt32();
			this.checkstate = reader.ReadInt32();
			this.checkdays = reader.ReadInt32();
			this.repeatSend = reader.ReadInt32();
			this.checkindex = reader.ReadInt32();
			this.mac = reader.ReadString32();
			return this;
		}
	}
}
