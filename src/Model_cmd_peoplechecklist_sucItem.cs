/*
 * Each item is built straight from the reader: thirteen ReadInt32 calls, then levelpos and
 * verticalpos via ReadString32. Records sit back to back, so each constructor must consume exactly
 * one.
 */
#pragma warning disable 1591
#region using
using System;
#endregion
namespace MyopiaControl.Scripts
{
	[Serializable]
	public class Model_cmd_peoplechecklist_sucItem : IModel_cmd_item
	{

		public System.UInt32 userid {get;private set;}
		public System.UInt32 peopleid {get;private set;}
		public System.UInt32 createtime {get;private set;}
		public System.UInt32 id {get;private set;}
		public System.UInt32 exam_leftperiod {get;private set;}
		public System.UInt32 exam_rightperiod {get;private set;}
		public System.UInt32 exam_eyesperiod {get;private set;}
		public System.UInt32 exam_tongshishi {get;private set;}
		public System.UInt32 exam_rh_fucou {get;private set;}
		public System.UInt32 exam_rh_divide {get;private set;}
		public System.UInt32 exam_stere {get;private set;}
		public System.UInt32 exam_nra {get;private set;}
		public System.UInt32 exam_pra {get;private set;}
		public System.String levelpos {get;private set;}
		public System.String verticalpos {get;private set;}

		public Model_cmd_peoplechecklist_sucItem( DataStream reader )
		{

			userid = reader.ReadInt32();
			peopleid = reader.ReadInt32();
			// id is read before createtime, the reverse of their declaration order; the stream
			// layout follows these reads.
			id = reader.ReadInt32();
			createtime = reader.ReadInt32();
			// Nine exam values follow in order: the three period values (left, right, eyes), then
			// tongshishi, rh_fucou, rh_divide, stere, nra and pra.
			exam_leftperiod = reader.ReadInt32();
			exam_rightperiod = reader.ReadInt32();
			exam_eyesperiod = reader.ReadInt32();
			exam_tongshishi = reader.ReadInt32();
			exam_rh_fucou = reader.ReadInt32();
			exam_rh_divide = reader.ReadInt32();
			exam_stere = reader.ReadInt32();
			exam_nra = reader.ReadInt32();
			exam_pra = reader.ReadInt32();
			levelpos = reader.ReadString32();
			verticalpos = reader.ReadString32();
		}

	}
}
