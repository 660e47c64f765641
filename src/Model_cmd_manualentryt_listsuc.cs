/*
 * GetData appends one Model_cmd_manualentryt_listsucItem per pass until reader.IsEnd, so an empty
 * stream leaves itemList empty. Any exception stops the loop silently, and only items that were
 * fully built are kept.
 */
#pragma warning disable 1591
#region using
using System;
using System.Collections.Generic;
#endregion
namespace MyopiaControl.Scripts
{
	public class Model_cmd_manualentryt_listsuc : AModel_cmd , IModel_cmd
	{
		public IModel_cmd GetData( DataStream reader )
		{
			try
			{
				while( !reader.IsEnd )
				{
					this.itemList.Add( new Model_cmd_manualentryt_listsucItem( reader ) );
				}
			}
			catch( Exception )
			{
				
			}
			return this;
		}
		[UnityEngine.SerializeField]
		public List<Model_cmd_manualentryt_listsucItem> itemList = new List<Model_cmd_manualentryt_listsucItem>();
	}
}
