/*
 * Five ReadInt32 calls fill userid, peopleid, createtime, eyeside and optotypesize in that order.
 * This is the layout of Model_cmd_peopleadjustlist_sucItem without exam_period between createtime
 * and eyeside.
 */
#pragma warning disable 1591
#region using
using System;
#endregion
namespace MyopiaControl.Scripts
{
	[Serializable]
	public class Model_cmd_peopleeyelist_sucItem : IModel_cmd_item
	{

		public System.UInt32 userid {get;private set;}
		public System.UInt32 peopleid {get;private set;}
		public System.UInt32 createtime {get;private set;}
		public System.UInt32 eyeside {get;private set;}
		public System.UInt32 optotypesize {get;private set;}

		public Model_cmd_peopleeyelist_sucItem( DataStream reader )
		{

			userid = reader.ReadInt32();
			peopleid = reader.ReadInt32();
			createtime = reader.ReadInt32();
			eyeside = reader.ReadInt32();
			optotypesize = reader.ReadInt32();

		}

	}
}
