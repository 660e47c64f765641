/*
 * After base.GetData, three ReadInt32 calls fill PeopleId, Jawdis and Pupillarydis in that order,
 * the same jawdis-then-pupillarydis order Model_cmd_peopleinfo_suc reads. GetData returns itself.
 */
#pragma warning disable 1591
#region using
using System;
#endregion
namespace MyopiaControl.Scripts
{
	public class Model_cmd_peoplechangejp_suc : TcpModelCmd
	{
		public System.UInt32 PeopleId {get;private set;}
		public System.UInt32 Jawdis {get;private set;}
		public System.UInt32 Pupillarydis {get;private set;}
		public override IModel_cmd GetData( DataStream reader )
		{
			base.GetData( reader );
			this.PeopleId = reader.ReadInt32();
			this.Jawdis = reader.ReadInt32();
			this.Pupillarydis = reader.ReadInt32();

			return this;
		}
	}
}
