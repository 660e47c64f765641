/*
 * GetData consumes nothing from the reader and just returns this instance.
 */
#pragma warning disable 1591
#region using
#endregion
namespace MyopiaControl.Scripts
{
	public class Model_cmd_manualentryt_suc : TcpModelCmd
	{
		public override IModel_cmd GetData( DataStream reader )
		{
			return this;
		}
	}
}
