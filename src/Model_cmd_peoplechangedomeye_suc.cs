/*
 * GetData calls base.GetData, then reads peopleid followed by dominanteye, each with ReadInt32,
 * and returns the same instance.
 */
#pragma warning disable 1591
#region using
using System;
#endregion
namespace MyopiaControl.Scripts
{
	public class Model_cmd_peoplechangedomeye_suc : TcpModelCmd
	{
		public System.UInt32 peopleid {get;private set;}
		public System.UInt32 dominanteye {get;private set;}

		public override IModel_cmd GetData( DataStream reader )
		{
			base.GetData( reader );
			this.peopleid = reader.ReadInt32();
			this.dominanteye = reader.ReadInt32();
			return this;
		}
	}
}
