/*
 * GetData reads only err, a ReadString32 value, without calling base.GetData, then returns itself.
 */
#pragma warning disable 1591
#region using
using System;
#endregion

namespace MyopiaControl.Scripts
{
	public class Model_cmd_peoplecheck_err : TcpModelCmd
	{

		public System.String err {get;private set;}
		public override IModel_cmd GetData( DataStream reader )
		{
			this.err = reader.ReadString32();
			
			return this;
		}
	}
}
