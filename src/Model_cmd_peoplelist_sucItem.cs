/*
 * Each item reads uid and peopleid, then telphone and realname as strings, then seven ReadInt32
 * values from traiNnum to lasttraintime. Every item consumes its own strings, so a list of them
 * parses back to back.
 */
#pragma warning disable 1591
#region using
using System;
#endregion
namespace MyopiaControl.Scripts
{
	[Serializable]
	public class Model_cmd_peoplelist_sucItem : IModel_cmd_item
	{

		public System.UInt32 uid {get;private set;}
		public System.UInt32 peopleid {get;private set;}
		public System.String realname {get;private set;}
		public System.String telphone {get;private set;}
		public System.UInt32 traiNnum {get;private set;}
		public System.UInt32 comtimees {get;private set;}
		public System.UInt32 trainstatus {get;private set;}
		public System.UInt32 checkdays {get;private set;}
		public System.UInt32 checkstatus {get;private set;}
		public System.UInt32 intervalbreaktime {get;private set;}
		public System.UInt32 lasttraintime {get;private set;}

		public Model_cmd_peoplelist_sucItem( DataStream reader )
		{

			uid = reader.ReadInt32();
			peopleid = reader.ReadInt32();
			// telphone is read before realname, although realname is declared first; the reads set
			// the stream layout.
			telphone = reader.ReadString32();
			realname = reader.ReadString32();
			traiNnum = reader.ReadInt32();
			comtimees = reader.ReadInt32();
			trainstatus = reader.ReadInt32();
			checkdays = reader.ReadInt32();
			checkstatus = reader.ReadInt32();
			intervalbreaktime = reader.ReadInt32();
			lasttraintime = reader.ReadInt32();

		}

	}
}
