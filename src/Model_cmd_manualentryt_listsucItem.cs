/*
 * Each item is built straight from the stream by four ReadInt32 calls, in the order userid,
 * peopleid, id, createtime. Changing that order would misassign every value.
 */
#pragma warning disable 1591
#region using
using System;
#endregion
namespace MyopiaControl.Scripts
{
	[Serializable]
	public class Model_cmd_manualentryt_listsucItem : IModel_cmd_item
	{

		public System.UInt32 userid {get;private set;}
		public System.UInt32 peopleid {get;private set;}
		public System.UInt32 id {get;private set;}
		public System.UInt32 createtime {get;private set;}

		public Model_cmd_manualentryt_listsucItem( DataStream reader )
		{

			userid = reader.ReadInt32();
			peopleid = reader.ReadInt32();
			id = reader.ReadInt32();
			createtime = reader.ReadInt32();

		}

	}
}
