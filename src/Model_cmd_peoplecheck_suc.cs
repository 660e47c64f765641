/*
 * GetData decodes one large record in a fixed sequence: base.GetData first, then 27 ReadInt32
 * values, one ReadString32 into sort, and a final ReadInt32 into checkIndex. Every property has a
 * private setter, so within the shown code the values change only through GetData, which returns
 * the same instance. The order of the reads, not the order of the declarations, defines the
 * layout, and nothing in the stream labels the values.
 */
#pragma warning disable 1591
#region using
using System;
#endregion

namespace MyopiaControl.Scripts
{
	public class Model_cmd_peoplecheck_suc : TcpModelCmd
	{

		public System.UInt32 peopleid {get;private set;}
		public System.UInt32 tjpicsize {get;private set;}
		/// <summary>
		/// 左眼正镜数
		/// </summary>
		public System.UInt32 leftposmirror {get;private set;}
		/// <summary>
		/// 左眼负镜数
		/// </summary>
		public System.UInt32 leftnegmirror {get;private set;}
		/// <summary>
		/// 右眼正镜数
		/// </summary>
		public System.UInt32 rightposmirror {get;private set;}
		/// <summary>
		/// 右眼负镜数
		/// </summary>
		public System.UInt32 rightnegmirror {get;private set;}
		/// <summary>
		/// 检查日期
		/// </summary>
		public System.UInt32 tjchecktime {get;private set;}
		public System.UInt32 rhpicsize {get;private set;}
		public System.UInt32 speed {get;private set;}
		public System.UInt32 checkstate {get;private set;}
		public System.UInt32 checkdays {get;private set;}


		/// <summary>
		/// 人眼调节结果
		/// </summary>
		public System.UInt32 adjust_check {get;private set;}
		/// <summary>
		/// 同视时检查结果
		/// </summary>
		public System.UInt32 simultaneousvision_check {get;private set;}
		/// <summary>
		/// 融合检查结果
		/// </summary>
		public System.UInt32 fusion_check {get;private set;}
		/// <summary>
		/// 立体视检查结果
		/// </summary>
		public System.UInt32 stereopsis_check {get;private set;}
		/// <summary>
		///  NRA PRA偏移检查结果
		/// </summary>
		public System.UInt32 nra_pra_check {get;private set;}

		public System.UInt32 exam_leftSightParam {get;private set;}
		public System.UInt32 exam_rightSightParam {get;private set;}
		public System.UInt32 exam_eyeSightParam {get;private set;}
		public System.UInt32 eyepos_check {get;private set;}
		/// <summary>
		/// 右眼检查项目
		/// </summary>
		public System.UInt32 rightsort {get;private set;}
		/// <summary>
		/// 左眼检查项目
		/// </summary>
		public System.UInt32 leftsort {get;private set;}
		/// <summary>
		/// 双眼检查项目
		/// </summary>
		public System.UInt32 eyesort {get;private set;}

		public System.UInt32 adjusttime {get;private set;}
		public System.UInt32 is_horizontal {get;private set;}
		public System.UInt32 is_vertical {get;private set;}
		public System.UInt32 nra_pra_picsize {get;private set;}
		public System.String sort {get;private set;}
		public System.UInt32 checkIndex {get;private set;}


		public override IModel_cmd GetData( DataStream reader )
		{
			// base.GetData runs before any field read, so anything it consumes sits ahead of
			// peopleid in the stream.
			base.GetData( reader );

			this.peopleid = reader.ReadInt32();
			this.tjpicsize = reader.ReadInt32();
			this.leftposmirror = reader.ReadInt32();
			this.leftnegmirror = reader.ReadInt32();
			this.rightposmirror = reader.ReadInt32();
			this.rightnegmirror = reader.ReadInt32();
			this.tjchecktime = reader.ReadInt32();
			this.rhpicsize = reader.ReadInt32();
			this.speed = reader.ReadInt32();
			this.checkstate = reader.ReadInt32();
			// The five *_check results are read as one consecutive block between checkstate and
			// checkdays.
			this.adjust_check = reader.ReadInt32();
			this.simultaneousvision_check = reader.ReadInt32();
			this.fusion_check = reader.ReadInt32();
			this.stereopsis_check = reader.ReadInt32();
			this.nra_pra_check = reader.ReadInt32();
			// checkdays is read here, after nra_pra_check, even though it is declared next to
			// checkstate; the stream layout follows these reads.
			this.checkdays = reader.ReadInt32();
			this.exam_leftSightParam = reader.ReadInt32();
			this.exam_rightSightParam = reader.ReadInt32();
			this.exam_eyeSightParam = reader.ReadInt32();
			this.eyepos_check = reader.ReadInt32();
			// The three sort values come right, left, then eye, unlike the left, right, eye order
			// of the exam_*SightParam reads above.
			this.rightsort = reader.ReadInt32();
			this.leftsort = reader.ReadInt32();
			this.eyesort = reader.ReadInt32();
			this.adjusttime = reader.ReadInt32();
			this.is_horizontal = reader.ReadInt32();
			this.is_vertical = reader.ReadInt32();
			this.nra_pra_picsize = reader.ReadInt32();
			// sort is the only string in this reply and sits between nra_pra_picsize and
			// checkIndex, so any change to how it is read would shift checkIndex.
			this.sort = reader.ReadString32();
			this.checkIndex = reader.ReadInt32();

			// Returns the instance itself rather than a new object.
			return this;
		}
	}
}
