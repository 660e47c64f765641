/*
 * GetData reads szDescribe as a single ReadInt32 value, without calling base.GetData, and returns
 * itself.
 */
#pragma warning disable 1591
#region using
using System;
#endregion

namespace MyopiaControl.Scripts
{
	public class Model_cmd_newpeople_err : TcpModelCmd
	{

		public System.UInt32 szDescribe {get;private set;}
		public override IModel_cmd GetData( DataStream reader )
		{
			this.szDescribe = reader.ReadInt32();

			return this;
		}
	}
}
