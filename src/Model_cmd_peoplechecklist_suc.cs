/*
 * GetData reads Model_cmd_peoplechecklist_sucItem records back to back until reader.IsEnd. Each
 * item mixes integers and strings, so the loop relies on every item consuming exactly its own
 * data. Exceptions end parsing silently.
 */
#pragma warning disable 1591
#region using
using System;
using System.Collections.Generic;
#endregion
namespace MyopiaControl.Scripts
{
	[Serializable]
	public class Model_cmd_peoplechecklist_suc : AModel_cmd , IModel_cmd
	{
		public IModel_cmd GetData( DataStream reader )
		{
			try
			{
				while( !reader.IsEnd )
				{
					this.itemList.Add( new Model_cmd_peoplechecklist_sucItem( reader ) );
				}
			}
			catch( Exception )
			{
				
			}
			return this;
		}
		[UnityEngine.SerializeField]
		public List<Model_cmd_peoplechecklist_sucItem> itemList = new List<Model_cmd_peoplechecklist_sucItem>();
	}
}
