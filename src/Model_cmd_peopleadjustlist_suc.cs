/*
 * GetData keeps constructing Model_cmd_peopleadjustlist_sucItem from the reader until IsEnd is
 * true. The list is not cleared first, so a second call appends, and any exception silently stops
 * parsing.
 */
#pragma warning disable 1591
#region using
using System;
using System.Collections.Generic;
#endregion
namespace MyopiaControl.Scripts
{
	[Serializable]
	public class Model_cmd_peopleadjustlist_suc : AModel_cmd , IModel_cmd
	{
		public IModel_cmd GetData( DataStream reader )
		{
			try
			{
				while( !reader.IsEnd )
				{
					this.itemList.Add( new Model_cmd_peopleadjustlist_sucItem( reader ) );
				}
			}
			catch( Exception )
			{
				
			}
			return this;
		}
		[UnityEngine.SerializeField]
		public List<Model_cmd_peopleadjustlist_sucItem> itemList = new List<Model_cmd_peopleadjustlist_sucItem>();
	}
}
