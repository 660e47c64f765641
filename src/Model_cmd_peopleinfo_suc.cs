/*
 * GetData decodes one record in a fixed sequence: base.GetData, then 40 reads, 25 with ReadInt32
 * and 15 with ReadString32, before returning the same instance. The values are assigned in the
 * same order the properties are declared. Nothing in the stream labels the values, so each read
 * depends on every earlier one having consumed exactly its share.
 */
#pragma warning disable 1591
#region using
using System;
#endregion
namespace MyopiaControl.Scripts
{
	public class Model_cmd_peopleinfo_suc : TcpModelCmd
	{
		public System.UInt32 peopleid {get;private set;}
		public System.String telphone {get;private set;}
		public System.UInt32 trainnum {get;private set;}
		public System.UInt32 comtimees {get;private set;}
		public System.String realname {get;private set;}
		public System.String sex {get;private set;}
		public System.UInt32 birthday {get;private set;}
		public System.String lrighteye {get;private set;}
		public System.String llefteye {get;private set;}
		public System.String jrighteye {get;private set;}
		public System.String jlefteye {get;private set;}
		public System.String ldc {get;private set;}
		public System.String lds {get;private set;}
		public System.String lquguang {get;private set;}
		public System.String rquguang {get;private set;}
		public System.String rdc {get;private set;}
		public System.String rds {get;private set;}
		public System.UInt32 jawdis {get;private set;}
		public System.UInt32 pupillarydis {get;private set;}
		public System.UInt32 trainstatus {get;private set;}
		public System.UInt32 checkdays {get;private set;}
		public System.UInt32 checkstatus {get;private set;}
		public System.UInt32 exam_tongshishi {get;private set;}
		public System.UInt32 exam_rh_fucou {get;private set;}
		public System.UInt32 exam_rh_divide {get;private set;}
		public System.UInt32 exam_stere {get;private set;}
		public System.UInt32 exam_leftSightParam {get;private set;}
		public System.UInt32 exam_rightSightParam {get;private set;}
		public System.UInt32 exam_eyeSightParam {get;private set;}
		public System.UInt32 dominanteye {get;private set;}
		public System.String levelpos {get;private set;}
		public System.String verticalpos {get;private set;}
		public System.UInt32 rightsort {get;private set;}
		public System.UInt32 leftsort {get;private set;}
		public System.UInt32 eyesort {get;private set;}
		public System.UInt32 adjusttime {get;private set;}
		public System.UInt32 is_horizontal {get;private set;}
		public System.UInt32 is_vertical {get;private set;}
		public System.UInt32 nra_pra_picsize {get;private set;}
		public System.UInt32 intervalbreaktime {get;private set;}

		public override IModel_cmd GetData( DataStream reader )
		{
			// base.GetData runs first, so peopleid starts wherever the base leaves the reader.
			base.GetData( reader );

			this.peopleid = reader.ReadInt32();
			// telphone comes second here, before realname and sex, unlike
			// Model_cmd_peoplecheckid_suc, where it follows them.
			this.telphone = reader.ReadString32();
			this.trainnum = reader.ReadInt32();
			this.comtimees = reader.ReadInt32();
			this.realname = reader.ReadString32();
			this.sex = reader.ReadString32();
			this.birthday = reader.ReadInt32();
			// The next ten strings, lrighteye to rds, are read in the same order as in
			// Model_cmd_peoplecheckid_suc.
			this.lrighteye = reader.ReadString32();
			this.llefteye = reader.ReadString32();
			this.jrighteye = reader.ReadString32();
			this.jlefteye = reader.ReadString32();
			this.ldc = reader.ReadString32();
			this.lds = reader.ReadString32();
			this.lquguang = reader.ReadString32();
			this.rquguang = reader.ReadString32();
			this.rdc = reader.ReadString32();
			this.rds = reader.ReadString32();
			// jawdis precedes pupillarydis, the same order Model_cmd_peoplechangejp_suc uses for
			// Jawdis and Pupillarydis.
			this.jawdis = reader.ReadInt32();
			this.pupillarydis = reader.ReadInt32();
			this.trainstatus = reader.ReadInt32();
			this.checkdays = reader.ReadInt32();
			this.checkstatus = reader.ReadInt32();
			// Only four exam values appear here: tongshishi, rh_fucou, rh_divide and stere. This
			// reply carries no exam_nra or exam_pra.
			this.exam_tongshishi = reader.ReadInt32();
			this.exam_rh_fucou = reader.ReadInt32();
			this.exam_rh_divide = reader.ReadInt32();
			this.exam_stere = reader.ReadInt32();
			// The three SightParam values come left, right, eye. The property is named
			// exam_eyeSightParam here, as in Model_cmd_peoplecheck_suc, not exam_eyesSightParam.
			this.exam_leftSightParam = reader.ReadInt32();
			this.exam_rightSightParam = reader.ReadInt32();
			this.exam_eyeSightParam = reader.ReadInt32();
			// dominanteye sits between the SightParam values and the two position strings.
			this.dominanteye = reader.ReadInt32();
			this.levelpos = reader.ReadString32();
			this.verticalpos = reader.ReadString32();
			// The sort values are read right, left, then eye.
			this.rightsort = reader.ReadInt32();
			this.leftsort = reader.ReadInt32();
			this.eyesort = reader.ReadInt32();
			// adjusttime, is_horizontal, is_vertical and nra_pra_picsize repeat the block read by
			// Model_cmd_peoplecheck_suc and Model_cmd_peoplecheckid_suc. intervalbreaktime is the
			// final value and must stay last.
			this.adjusttime = reader.ReadInt32();
			this.is_horizontal = reader.ReadInt32();
			this.is_vertical = reader.ReadInt32();
			this.nra_pra_picsize = reader.ReadInt32();
			this.intervalbreaktime = reader.ReadInt32();
			return this;
		}
	}
}
