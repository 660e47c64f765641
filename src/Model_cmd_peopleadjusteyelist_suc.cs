/*
 * GetData loops until reader.IsEnd, adding a Model_cmd_peopleadjustlist_sucItem on each pass. An
 * exception ends the loop with no log; an item that failed partway is never added, and earlier
 * items stay.
 */
#pragma warning disable 1591
#region using
using System;
using System.Collections.Generic;
#endregion
namespace MyopiaControl.Scripts
{
	public class Model_cmd_peopleadjusteyelist_suc : AModel_cmd , IModel_cmd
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
