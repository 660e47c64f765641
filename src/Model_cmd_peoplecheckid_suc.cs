/*
 * GetData decodes one large record: it calls base.GetData, then makes 63 sequential reads, 35 with
 * ReadInt32 and 28 with ReadString32. Each read is assigned to a property with a private setter,
 * so GetData is the only shown code that sets them, and it returns the same instance. Nothing in
 * the stream tags which value is which, so the layout is defined solely by the order of these
 * reads. Adding or moving a field means changing the reads in exactly the order the stream carries
 * them.
 */
#pragma warning disable 1591
#region using
using System;
#endregion
namespace MyopiaControl.Scripts
{
	public class Model_cmd_peoplecheckid_suc : TcpModelCmd
	{

		public System.UInt32 peopleid {get;private set;}
		public System.UInt32 createtime {get;private set;}
		public System.String realname {get;private set;}
		public System.String sex {get;private set;}
		public System.UInt32 birthday {get;private set;}
		public System.String telphone {get;private set;}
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

		public System.UInt32 exam_leftSightParam {get;private set;}
		public System.UInt32 exam_rightSightParam {get;private set;}
		public System.UInt32 exam_eyesSightParam {get;private set;}
		public System.UInt32 exam_leftperiod {get;private set;}
		public System.UInt32 exam_rightperiod {get;private set;}
		public System.UInt32 exam_eyesperiod {get;private set;}
		public System.UInt32 exam_leftposcorrectnum {get;private set;}
		public System.UInt32 exam_leftnegcorrectnum {get;private set;}
		public System.UInt32 exam_rightposcorrectnum {get;private set;}
		public System.UInt32 exam_rightnegcorrectnum {get;private set;}
		public System.UInt32 exam_eyesposcorrectnum {get;private set;}
		public System.UInt32 exam_eyesnegcorrectnum {get;private set;}
		public System.UInt32 exam_tongshishi {get;private set;}
		public System.UInt32 exam_rh_fucou {get;private set;}
		public System.UInt32 exam_rh_divide {get;private set;}
		public System.UInt32 exam_rh_fuzzyfucou {get;private set;}
		public System.UInt32 exam_rh_fuzzydivide {get;private set;}
		public System.UInt32 exam_rh_restorefucou {get;private set;}
		public System.UInt32 exam_rh_restoredivide {get;private set;}
		public System.UInt32 exam_stere {get;private set;}
		public System.UInt32 exam_nra {get;private set;}
		public System.UInt32 exam_pra {get;private set;}
		public System.UInt32 LeftDifficultlens {get;private set;}
		public System.UInt32 RightDifficultlens {get;private set;}
		public System.UInt32 EyesDifficultlens {get;private set;}



		public System.String levelpos {get;private set;}
		public System.String verticalpos {get;private set;}

		public System.UInt32 rightsort {get;private set;}
		public System.UInt32 leftsort {get;private set;}
		public System.UInt32 eyesort {get;private set;}



		public System.String checkladjuststr {get;private set;}
		public System.String checkradjuststr {get;private set;}
		public System.String checkbadjuststr {get;private set;}
		public System.String checkfusionstr {get;private set;}
		public System.String checksterestr {get;private set;}
		public System.String checktssrestr {get;private set;}
		public System.String checkeyeposlstr {get;private set;}
		public System.String checkeyeposvstr {get;private set;}
		public System.String checknrastr {get;private set;}
		public System.String checkprastr {get;private set;}
		public System.UInt32 adjusttime {get;private set;}
		public System.UInt32 is_horizontal {get;private set;}
		public System.UInt32 is_vertical {get;private set;}
		public System.UInt32 nra_pra_picsize {get;private set;}

		public System.String leftEye {get;private set;}
		public System.String rightEye {get;private set;}
		public System.String bothEyes {get;private set;}




		public override IModel_cmd GetData( DataStream reader )
		{
			// base.GetData consumes its part first; peopleid is the first value this class reads.
			base.GetData( reader );

			this.peopleid = reader.ReadInt32();
			this.createtime = reader.ReadInt32();
			// realname and sex are read before telphone here, whereas Model_cmd_peopleinfo_suc
			// reads telphone first, so the two layouts differ.
			this.realname = reader.ReadString32();
			this.sex = reader.ReadString32();
			this.birthday = reader.ReadInt32();
			this.telphone = reader.ReadString32();
			// Ten consecutive ReadString32 calls cover lrighteye through rds. Their order must
			// match the sender exactly, because values are matched by position alone.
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
			// Twelve ReadInt32 calls follow in groups: the three SightParam values, the three
			// period values, then six correctnum values. Each group runs left, right, eyes, and
			// pos comes before neg within the correctnum group.
			this.exam_leftSightParam = reader.ReadInt32();
			this.exam_rightSightParam = reader.ReadInt32();
			this.exam_eyesSightParam = reader.ReadInt32();
			this.exam_leftperiod = reader.ReadInt32();
			this.exam_rightperiod = reader.ReadInt32();
			this.exam_eyesperiod = reader.ReadInt32();
			this.exam_leftposcorrectnum = reader.ReadInt32();
			this.exam_leftnegcorrectnum = reader.ReadInt32();
			this.exam_rightposcorrectnum = reader.ReadInt32();
			this.exam_rightnegcorrectnum = reader.ReadInt32();
			this.exam_eyesposcorrectnum = reader.ReadInt32();
			this.exam_eyesnegcorrectnum = reader.ReadInt32();
			// Only exam_rh_fucou and exam_rh_divide of the exam_rh_* set are read in this block,
			// between exam_tongshishi and exam_stere.
			this.exam_tongshishi = reader.ReadInt32();
			this.exam_rh_fucou = reader.ReadInt32();
			this.exam_rh_divide = reader.ReadInt32();
			this.exam_stere = reader.ReadInt32();
			this.exam_nra = reader.ReadInt32();
			this.exam_pra = reader.ReadInt32();
			// The three Difficultlens values follow exam_pra directly, ordered Left, Right, Eyes.
			this.LeftDifficultlens = reader.ReadInt32();
			this.RightDifficultlens = reader.ReadInt32();
			this.EyesDifficultlens = reader.ReadInt32();
			// levelpos and verticalpos are read as strings, as they are in
			// Model_cmd_peopleinfo_suc and Model_cmd_peoplechecklist_sucItem.
			this.levelpos = reader.ReadString32();
			this.verticalpos = reader.ReadString32();
			// The sort values are read right, left, then eye, the reverse of the SightParam and
			// period groups.
			this.rightsort = reader.ReadInt32();
			this.leftsort = reader.ReadInt32();
			this.eyesort = reader.ReadInt32();
			// Ten result strings follow in the order ladjust, radjust, badjust, fusion, stere,
			// tssre, eyeposl, eyeposv, nra, pra, matching their declaration order.
			this.checkladjuststr = reader.ReadString32();
			this.checkradjuststr = reader.ReadString32();
			this.checkbadjuststr = reader.ReadString32();
			this.checkfusionstr = reader.ReadString32();
			this.checksterestr = reader.ReadString32();
			this.checktssrestr = reader.ReadString32();
			this.checkeyeposlstr = reader.ReadString32();
			this.checkeyeposvstr = reader.ReadString32();
			this.checknrastr = reader.ReadString32();
			this.checkprastr = reader.ReadString32();
			// These four integers match, in order, the last four integers
			// Model_cmd_peoplecheck_suc reads before its sort string.
			this.adjusttime = reader.ReadInt32();
			this.is_horizontal = reader.ReadInt32();
			this.is_vertical = reader.ReadInt32();
			this.nra_pra_picsize = reader.ReadInt32();
			// The fuzzy and restore values are read here, after nra_pra_picsize, although they are
			// declared next to exam_rh_divide. Moving these reads would misassign every value from
			// this point on.
			this.exam_rh_fuzzyfucou = reader.ReadInt32();
			this.exam_rh_fuzzydivide = reader.ReadInt32();
			this.exam_rh_restorefucou = reader.ReadInt32();
			this.exam_rh_restoredivide = reader.ReadInt32();
			// Three trailing strings close the record, so leftEye, rightEye and bothEyes must stay
			// last.
			this.leftEye = reader.ReadString32();
			this.rightEye = reader.ReadString32();
			this.bothEyes = reader.ReadString32();

			return this;
		}
	}
}
