/*
 * After base.GetData, GetData reads PeopleId, CheckState and CheckDays as three ReadInt32 values
 * in that order and returns itself. The same trio opens the layout of Model_cmd_peoplecheck_upsuc.
 */
#pragma warning disable 1591
#region using
using System;
#endregion
namespace MyopiaControl.Scripts
{
	public class Model_cmd_peoplecheckend_suc : TcpModelCmd
	{
		public System.UInt32 PeopleId {get;private set;}
		public System.UInt32 CheckState {get;private set;}
		public System.UInt32 CheckDays {get;private set;}

		public override IModel_cmd GetData( DataStream reader )
		{
			base.GetData( reader );
			this.PeopleId = reader.ReadInt32();
			this.CheckState = reader.ReadInt32();
			this.CheckDays = reader.ReadInt32();

			return this;
		}
	}
}
