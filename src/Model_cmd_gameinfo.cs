/*
 * Parses game list replies: the _suc reply reads game items until the stream ends, each item
 * reading its own fields in its constructor, while the _over reply reads only a total count.
 */
using System.Collections.Generic;
using UnityEngine;
namespace MyopiaControl.Scripts
{
    public class Model_cmd_gameinfo_over : AModel_cmd, IModel_cmd
    {
        [SerializeField]
        public List<Model_cmd_gameinfo_sucItem> itemList = new List<Model_cmd_gameinfo_sucItem>();

        public uint totalnum { get; private set; }

        /// <summary>
        /// Reads one uint into totalnum and leaves the rest of the stream unread.
        /// </summary>
        public IModel_cmd GetData(DataStream reader)
        {
            //先解析
            this.totalnum = reader.ReadInt32();
            return this;
        }
    }

    public class Model_cmd_gameinfo_suc : AModel_cmd, IModel_cmd
    {
        [SerializeField]
        public List<Model_cmd_gameinfo_sucItem> itemList = new List<Model_cmd_gameinfo_sucItem>();

        public IModel_cmd GetData(DataStream reader)
        {
            try
            {
                // Loops on IsEnd. If a read inside an item throws, the catch ends the loop, the
                // partial item is not added, and items completed before it stay in itemList.
                while (!reader.IsEnd)
                {
                    this.itemList.Add(new Model_cmd_gameinfo_sucItem(reader));
                }
            }
            catch (System.Exception)
            {
            }

            return this;
        }
    }

    [System.Serializable]
    public class Model_cmd_gameinfo_sucItem : IModel_cmd_item
    {
        /// <summary>
        /// Reads userid, peopleid, gameid and type as uints, then the gamename string, so each item
        /// consumes four uints and one string.
        /// </summary>
        public Model_cmd_gameinfo_sucItem(DataStream reader)
        {
            this.userid = reader.ReadInt32();
            this.peopleid = reader.ReadInt32();
            this.gameid = reader.ReadInt32();
            this.type = reader.ReadInt32();
            this.gamename = reader.ReadString32();
        }

        public uint userid { get; private set; }
        public uint peopleid { get; private set; }
        public uint gameid { get; private set; }
        public uint type { get; private set; }
        public string gamename { get; private set; }
    }
}
