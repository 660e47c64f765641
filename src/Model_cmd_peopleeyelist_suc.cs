/*
 * GetData appends a Model_cmd_peopleeyelist_sucItem on each pass until reader.IsEnd. An exception
 * ends the loop without logging, dropping only the item being built.
 */
#pragma warning disable 1591
#region using
using System;
using System.Collections.Generic;
#endregion
namespace MyopiaControl.Scripts
{
	public class Model_cmd_peopleeyelist_suc : AModel_cmd , IModel_cmd
	{
		public IModel_cmd GetData( DataStream reader )
		{
			try
			{
				while( !reader.IsEnd )
				{
					this.itemList.Add( new Model_cmd_peopleeyelist_sucItem( reader ) );
				}
			}
			catch( Exception )
			{
				
			}
			return this;
		}
		[UnityEngine.SerializeField]
		public List<Model_cmd_peopleeyelist_sucItem> itemList = new List<Model_cmd_peopleeyelist_sucItem>();
	}
}
