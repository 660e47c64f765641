/*
 * After base.GetData, GetData reads Voicecontrol and then Keyboardcontrol as two ReadInt32 values
 * and returns itself. Swapping the two lines would swap the decoded values.
 */
#pragma warning disable 1591
#region using
using System;
#endregion
namespace MyopiaControl.Scripts
{
	public class Model_cmd_peoplechangecontrol_suc : TcpModelCmd
	{
		public System.UInt32 Voicecontrol {get;private set;}
		public System.UInt32 Keyboardcontrol {get;private set;}
		public override IModel_cmd GetData( DataStream reader )
		{
			base.GetData( reader );
			this.Voicecontrol = reader.ReadInt32();
			this.Keyboardcontrol = reader.ReadInt32();

			return this;
		}
	}
}
