/*
 * GetData reads nothing from the reader and returns itself.
 */
#pragma warning disable 1591
#region using
#endregion
namespace MyopiaControl.Scripts
{
	public class Model_cmd_peopledel_suc : TcpModelCmd
	{
		public override IModel_cmd GetData( DataStream reader )
		{
			return this;
		}
	}
}
