/*
 * GetData adds Model_cmd_peoplelist_sucItem records until reader.IsEnd. Unlike the other list
 * parsers here, it logs an exception through Logger.LogError, then returns with the items already
 * read.
 */
#pragma warning disable 1591
#region using
using System;
using System.Collections.Generic;
#endregion
namespace MyopiaControl.Scripts
{
	[Serializable]
	public class Model_cmd_peoplelist_suc : AModel_cmd , IModel_cmd
	{
		public IModel_cmd GetData( DataStream reader )
		{
			try
			{
				while( !reader.IsEnd )
				{
					this.itemList.Add( new Model_cmd_peoplelist_sucItem( reader ) );
				}
			}
			catch( Exception ex )
			{
				Logger.LogError( ex.ToString() );
			}
			return this;
		}
		[UnityEngine.SerializeField]
		public List<Model_cmd_peoplelist_sucItem> itemList = new List<Model_cmd_peoplelist_sucItem>();
	}
}
