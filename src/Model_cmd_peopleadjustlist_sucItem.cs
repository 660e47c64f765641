/*
 * Six ReadInt32 calls fill userid, peopleid, createtime, exam_period, eyeside and optotypesize, in
 * that order. Model_cmd_peopleeyelist_sucItem reads the same sequence without exam_period, so the
 * two layouts are not interchangeable.
 */
#pragma warning disable 1591
#region using
using System;
#endregion
namespace MyopiaControl.Scripts
{
	[Serializable]
	public class Model_cmd_peopleadjustlist_sucItem : IModel_cmd_item
	{

		public System.UInt32 userid {get;private set;}
		public System.UInt32 peopleid {get;private set;}
		public System.UInt32 createtime {get;private set;}
		public System.UInt32 exam_period {get;private set;}
		public System.UInt32 eyeside {get;private set;}
		public System.UInt32 optotypesize {get;private set;}

		public Model_cmd_peopleadjustlist_sucItem( DataStream reader )
		{

			userid = reader.ReadInt32();
			peopleid = reader.ReadInt32();
			createtime = reader.ReadInt32();
			exam_period = reader.ReadInt32();
			eyeside = reader.ReadInt32();
			optotypesize = reader.ReadInt32();

		}

	}
}
