/*
 * Decodes server replies into typed message objects, each class filling its properties from a
 * DataStream passed to GetData, which then returns the object itself. Fixed-shape replies read
 * their fields once, in declaration order of the reads, and classes with no fields read nothing at
 * all. List replies come in pairs: a "_suc" class that keeps constructing "_sucItem" records from
 * the stream until reader.IsEnd, and an "_over" class that reads only a count such as totalnum
 * (plus peopleid for some). Each item constructor consumes exactly one record, so the order of its
 * reads is the wire layout and must match the sender byte for byte.
 */
namespace MyopiaControl.Scripts
{
    /// <summary>
    /// List reply whose GetData turns the whole remaining stream into
    /// Model_cmd_peoplelitishilist_sucItem records; it implements IModel_cmd directly rather than
    /// overriding TcpModelCmd.GetData.
    /// </summary>
    [System.Serializable]
    public class Model_cmd_peoplelitishilist_suc : AModel_cmd, IModel_cmd
    {
        /// <summary>
        /// Appends to itemList rather than replacing it, so calling GetData twice on one instance
        /// accumulates records from both streams.
        /// </summary>
        public IModel_cmd GetData(DataStream reader)
        {
            try
            {
                // An empty stream skips the loop entirely and leaves itemList empty; otherwise
                // each pass consumes one four-field record until IsEnd reports no more data.
                while (!reader.IsEnd)
                {
                    // The item is added only after its constructor finishes, so a read that throws
                    // partway through a record leaves that record out of the list.
                    itemList.Add(new Model_cmd_peoplelitishilist_sucItem(reader));
                }
            }
            catch (System.Exception e)
            {
            }
            // Reached both on normal end of stream and after a swallowed exception, so callers get
            // whatever records were parsed before the failure with no sign that decoding stopped
            // early.
            return this;
        }

        /// <summary>
        /// A public field marked SerializeField, so Unity's serializer stores it; the items'
        /// auto-properties are not fields and are not picked up the same way.
        /// </summary>
        [UnityEngine.SerializeField] public System.Collections.Generic.List<Model_cmd_peoplelitishilist_sucItem> itemList = new System.Collections.Generic.List<Model_cmd_peoplelitishilist_sucItem>();
    }

    /// <summary>
    /// One record of the list above: four values read with ReadInt32 into uint properties, in a
    /// fixed order.
    /// </summary>
    [System.Serializable]
    public class Model_cmd_peoplelitishilist_sucItem : IModel_cmd_item
    {
        public uint userid { get; private set; }

        public uint peopleid { get; private set; }

        public uint createtime { get; private set; }

        public uint exam_stere { get; private set; }

        /// <summary>
        /// Field order here is the record layout; swapping two reads would silently assign each
        /// value to the wrong property because all four share the same width and type.
        /// </summary>
        public Model_cmd_peoplelitishilist_sucItem(DataStream reader)
        {
            userid = reader.ReadInt32();
            peopleid = reader.ReadInt32();
            createtime = reader.ReadInt32();
            exam_stere = reader.ReadInt32();
        }
    }
}
namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Carries no payload: GetData reads nothing from the reader and returns the instance
    /// unchanged.
    /// </summary>
    public class Model_cmd_peoplepausetrain_suc : TcpModelCmd
    {
        public override IModel_cmd GetData(DataStream reader)
        {
            return this;
        }
    }
}
namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Closing message for the recharge list; GetData reads a single value into totalnum.
    /// </summary>
    public class Model_cmd_peoplerechargelist_over : AModel_cmd, IModel_cmd
    {
        public uint totalnum { get; private set; }

        public IModel_cmd GetData(DataStream reader)
        {
            // Only one ReadInt32 happens here, so any bytes after it in the stream are left unread
            // by this method.
            totalnum = reader.ReadInt32();
            return this;
        }

        [UnityEngine.SerializeField] public System.Collections.Generic.List<Model_cmd_peoplerechargelist_sucItem> itemList = new System.Collections.Generic.List<Model_cmd_peoplerechargelist_sucItem>();
    }
}
namespace MyopiaControl.Scripts
{
    /// <summary>
    /// List reply that collects Model_cmd_peoplerechargelist_sucItem records until the stream ends.
    /// </summary>
    [System.Serializable]
    public class Model_cmd_peoplerechargelist_suc : AModel_cmd, IModel_cmd
    {
        /// <summary>
        /// Same loop shape as the other list replies, but a failure is logged instead of silently
        /// dropped; the method still returns this with the records parsed so far.
        /// </summary>
        public IModel_cmd GetData(DataStream reader)
        {
            try
            {
                while (!reader.IsEnd)
                {
                    itemList.Add(new Model_cmd_peoplerechargelist_sucItem(reader));
                }
            }
            catch (System.Exception e)
            {
                // Logs the exception text through Logger.Log, then falls through to the return
                // below.
                Logger.Log(e.ToString());
            }
            return this;
        }

        [UnityEngine.SerializeField] public System.Collections.Generic.List<Model_cmd_peoplerechargelist_sucItem> itemList = new System.Collections.Generic.List<Model_cmd_peoplerechargelist_sucItem>();
    }

    /// <summary>
    /// One recharge record of four ReadInt32 values; the first is exposed as UserId, unlike the
    /// lowercase userid used by the other item types.
    /// </summary>
    [System.Serializable]
    public class Model_cmd_peoplerechargelist_sucItem : IModel_cmd_item
    {
        public uint UserId { get; private set; }

        public uint peopleid { get; private set; }

        public uint createtime { get; private set; }

        public uint paynum { get; private set; }

        /// <summary>
        /// Reads exactly four values per record, so each loop pass in the owning GetData advances
        /// the stream by one such group.
        /// </summary>
        public Model_cmd_peoplerechargelist_sucItem(DataStream reader)
        {
            UserId = reader.ReadInt32();
            peopleid = reader.ReadInt32();
            createtime = reader.ReadInt32();
            paynum = reader.ReadInt32();
        }
    }
}
namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Fixed reply carrying two values, peopleid then traiNnum, read in that order.
    /// </summary>
    public class Model_cmd_peoplerecharge_suc : TcpModelCmd
    {
        public uint peopleid { get; private set; }

        public uint traiNnum { get; private set; }

        /// <summary>
        /// Does not call base.GetData, so any work the base class would do with the reader is
        /// skipped for this message.
        /// </summary>
        public override IModel_cmd GetData(DataStream reader)
        {
            peopleid = reader.ReadInt32();
            traiNnum = reader.ReadInt32();
            return this;
        }
    }
}
namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Closing message for the ronghe list; GetData reads only totalnum.
    /// </summary>
    public class Model_cmd_peopleronghelist_over : AModel_cmd, IModel_cmd
    {
        public uint totalnum { get; private set; }

        public IModel_cmd GetData(DataStream reader)
        {
            // A single read; the list items themselves come through
            // Model_cmd_peopleronghelist_suc.
            totalnum = reader.ReadInt32();
            return this;
        }

        [UnityEngine.SerializeField] public System.Collections.Generic.List<Model_cmd_peopleronghelist_sucItem> itemList = new System.Collections.Generic.List<Model_cmd_peopleronghelist_sucItem>();
    }
}
namespace MyopiaControl.Scripts
{
    /// <summary>
    /// List reply of Model_cmd_peopleronghelist_sucItem records, decoded until reader.IsEnd.
    /// </summary>
    [System.Serializable]
    public class Model_cmd_peopleronghelist_suc : AModel_cmd, IModel_cmd
    {
        /// <summary>
        /// Exceptions inside the loop are caught and discarded with no logging, so a malformed
        /// record just ends the list early.
        /// </summary>
        public IModel_cmd GetData(DataStream reader)
        {
            try
            {
                while (!reader.IsEnd)
                {
                    itemList.Add(new Model_cmd_peopleronghelist_sucItem(reader));
                }
            }
            catch (System.Exception e)
            {
            }
            return this;
        }

        [UnityEngine.SerializeField] public System.Collections.Generic.List<Model_cmd_peopleronghelist_sucItem> itemList = new System.Collections.Generic.List<Model_cmd_peopleronghelist_sucItem>();
    }

    /// <summary>
    /// Record of four unsigned values followed by one signed value.
    /// </summary>
    [System.Serializable]
    public class Model_cmd_peopleronghelist_sucItem : IModel_cmd_item
    {
        public uint userid { get; private set; }

        public uint peopleid { get; private set; }

        public uint createtime { get; private set; }

        public uint exam_rh_fucou { get; private set; }

        /// <summary>
        /// Declared as int because it is the only value in these records read with ReadSInt32, so
        /// it can hold negative values.
        /// </summary>
        public int exam_rh_divide { get; private set; }

        public Model_cmd_peopleronghelist_sucItem(DataStream reader)
        {
            userid = reader.ReadInt32();
            peopleid = reader.ReadInt32();
            createtime = reader.ReadInt32();
            exam_rh_fucou = reader.ReadInt32();
            // ReadSInt32 rather than ReadInt32: this last field is read as signed, while
            // exam_rh_divide in Model_cmd_peoplestarttrain_suc and
            // Model_cmd_peopletrainlist_sucItem is read with ReadInt32 into a uint.
            exam_rh_divide = reader.ReadSInt32();
        }
    }
}
namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Fixed reply mixing numbers and strings: pid, phone, code, codeId, name.
    /// </summary>
    public class Model_cmd_peoplesome_suc : TcpModelCmd
    {
        public uint pid { get; private set; }

        public string phone { get; private set; }

        public string code { get; private set; }

        public uint codeId { get; private set; }

        public string name { get; private set; }

        /// <summary>
        /// Reads five values in a strict sequence; because strings and integers alternate, a
        /// reordered read would misinterpret string data as numbers or the reverse.
        /// </summary>
        public override IModel_cmd GetData(DataStream reader)
        {
            pid = reader.ReadInt32();
            // phone, code and name are read with ReadString32, and codeId sits between code and
            // name on the wire.
            phone = reader.ReadString32();
            code = reader.ReadString32();
            codeId = reader.ReadInt32();
            name = reader.ReadString32();
            return this;
        }
    }
}
namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Error reply holding a single string read with ReadString32.
    /// </summary>
    public class Model_cmd_peoplestarttrain_err : TcpModelCmd
    {
        public string err { get; private set; }

        public override IModel_cmd GetData(DataStream reader)
        {
            // Only the string is read; nothing else from the stream is consumed.
            err = reader.ReadString32();
            return this;
        }
    }
}
namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Fixed reply of eleven values: an id, a string Mac, four exam values, two position strings
    /// and three further numbers.
    /// </summary>
    public class Model_cmd_peoplestarttrain_suc : TcpModelCmd
    {
        public uint Pid { get; private set; }

        public string Mac { get; private set; }

        public uint exam_tongshishi { get; private set; }

        public uint exam_rh_fucou { get; private set; }

        public uint exam_rh_divide { get; private set; }

        public uint exam_stere { get; private set; }

        public string levelpos { get; private set; }

        public string verticalpos { get; private set; }

        public uint fusiondivide { get; private set; }

        public uint fusionconverge { get; private set; }

        public uint stere { get; private set; }

        /// <summary>
        /// Does not call base.GetData; reading starts directly with Pid.
        /// </summary>
        public override IModel_cmd GetData(DataStream reader)
        {
            Pid = reader.ReadInt32();
            // Mac is the first string in the layout, read right after Pid and before the four exam
            // values.
            Mac = reader.ReadString32();
            exam_tongshishi = reader.ReadInt32();
            exam_rh_fucou = reader.ReadInt32();
            // exam_rh_divide is read with ReadInt32 into a uint here, unlike the signed read in
            // Model_cmd_peopleronghelist_sucItem.
            exam_rh_divide = reader.ReadInt32();
            exam_stere = reader.ReadInt32();
            // levelpos and verticalpos are strings placed between the exam values and the three
            // trailing numbers fusiondivide, fusionconverge and stere.
            levelpos = reader.ReadString32();
            verticalpos = reader.ReadString32();
            fusiondivide = reader.ReadInt32();
            fusionconverge = reader.ReadInt32();
            stere = reader.ReadInt32();
            return this;
        }
    }
}
namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Fixed reply whose 29 fields match Model_cmd_peopletraininfo_sucItem property for property
    /// and in read order, but arrive as a single message rather than a list.
    /// </summary>
    public class Model_cmd_peopletrainchange_suc : TcpModelCmd
    {
        public uint peopleid { get; private set; }

        public uint sort { get; private set; }

        public uint traintype { get; private set; }

        public uint sumtime { get; private set; }

        public uint eyeNMT { get; private set; }

        public uint ppicsize { get; private set; }

        public uint npicsize { get; private set; }

        public uint sightingmarktype { get; private set; }

        public uint lefteyepositive { get; private set; }

        public uint lefteyenegative { get; private set; }

        public uint righteyepositive { get; private set; }

        public uint righteyenegative { get; private set; }

        public uint tj_responsetime { get; private set; }

        public uint tj_locksightingmarksize { get; private set; }

        public uint tj_lockglass { get; private set; }

        public uint stimulatebackground { get; private set; }

        public uint tss_alternateflashingtime { get; private set; }

        public uint fusiontype { get; private set; }

        public uint speed { get; private set; }

        public string levelpos { get; private set; }

        public string verticalpos { get; private set; }

        public uint fusiondivide { get; private set; }

        public uint fusionconverge { get; private set; }

        public uint stere { get; private set; }

        public uint isFlash { get; private set; }

        public uint iinhibitionarg { get; private set; }

        public uint stepspan { get; private set; }

        public uint picsizetype { get; private set; }

        public uint fusiontraintype { get; private set; }

        /// <summary>
        /// Each field is read exactly once, in the order below, after the base class has had the
        /// reader first.
        /// </summary>
        public override IModel_cmd GetData(DataStream reader)
        {
            // Runs the base implementation before any field is read, so whatever it does with the
            // reader happens before peopleid; moving this call after the reads would change which
            // bytes the base sees.
            base.GetData(reader);
            peopleid = reader.ReadInt32();
            sort = reader.ReadInt32();
            traintype = reader.ReadInt32();
            sumtime = reader.ReadInt32();
            eyeNMT = reader.ReadInt32();
            ppicsize = reader.ReadInt32();
            // npicsize is declared after ppicsize but is not read here; on the wire it comes much
            // later, after stepspan.
            sightingmarktype = reader.ReadInt32();
            lefteyepositive = reader.ReadInt32();
            lefteyenegative = reader.ReadInt32();
            righteyepositive = reader.ReadInt32();
            righteyenegative = reader.ReadInt32();
            tj_responsetime = reader.ReadInt32();
            tj_locksightingmarksize = reader.ReadInt32();
            tj_lockglass = reader.ReadInt32();
            stimulatebackground = reader.ReadInt32();
            tss_alternateflashingtime = reader.ReadInt32();
            fusiontype = reader.ReadInt32();
            speed = reader.ReadInt32();
            // The only two strings in this layout, read between speed and fusiondivide.
            levelpos = reader.ReadString32();
            verticalpos = reader.ReadString32();
            fusiondivide = reader.ReadInt32();
            fusionconverge = reader.ReadInt32();
            stere = reader.ReadInt32();
            isFlash = reader.ReadInt32();
            iinhibitionarg = reader.ReadInt32();
            stepspan = reader.ReadInt32();
            // npicsize is read here, between stepspan and picsizetype; keep this position when
            // editing, since it differs from the declaration order.
            npicsize = reader.ReadInt32();
            picsizetype = reader.ReadInt32();
            fusiontraintype = reader.ReadInt32();
            return this;
        }
    }
}
namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Fixed reply of two values, peopleid then traintype.
    /// </summary>
    public class Model_cmd_peopletraindel_suc : TcpModelCmd
    {
        public uint peopleid { get; private set; }

        public uint traintype { get; private set; }

        public override IModel_cmd GetData(DataStream reader)
        {
            // base.GetData runs first, as in Model_cmd_peopletrainchange_suc and
            // Model_cmd_telphonecode_suc; the two field reads follow it.
            base.GetData(reader);
            peopleid = reader.ReadInt32();
            traintype = reader.ReadInt32();
            return this;
        }
    }
}
namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Closing message for the train-info list, carrying totalnum and peopleid.
    /// </summary>
    public class Model_cmd_peopletraininfo_over : AModel_cmd, IModel_cmd
    {
        public uint totalnum { get; private set; }

        public uint peopleid { get; private set; }

        public IModel_cmd GetData(DataStream reader)
        {
            // totalnum is read before peopleid; these two reads are all this method consumes.
            totalnum = reader.ReadInt32();
            peopleid = reader.ReadInt32();
            return this;
        }

        [UnityEngine.SerializeField] public System.Collections.Generic.List<Model_cmd_peopletraininfo_sucItem> itemList = new System.Collections.Generic.List<Model_cmd_peopletraininfo_sucItem>();
    }
}
namespace MyopiaControl.Scripts
{
    /// <summary>
    /// List reply that builds Model_cmd_peopletraininfo_sucItem records until the stream ends.
    /// </summary>
    [System.Serializable]
    public class Model_cmd_peopletraininfo_suc : AModel_cmd, IModel_cmd
    {
        public IModel_cmd GetData(DataStream reader)
        {
            try
            {
                while (!reader.IsEnd)
                {
                    itemList.Add(new Model_cmd_peopletraininfo_sucItem(reader));
                }
            }
            catch (System.Exception e)
            {
                // Failures are logged with Logger.Log and the partly filled list is still
                // returned.
                Logger.Log(e.ToString());
            }
            return this;
        }

        [UnityEngine.SerializeField] public System.Collections.Generic.List<Model_cmd_peopletraininfo_sucItem> itemList = new System.Collections.Generic.List<Model_cmd_peopletraininfo_sucItem>();
    }

    /// <summary>
    /// One training-settings record of 29 values, 27 numbers and 2 strings, with the same layout as
    /// Model_cmd_peopletrainchange_suc.
    /// </summary>
    [System.Serializable]
    public class Model_cmd_peopletraininfo_sucItem : IModel_cmd_item
    {
        public uint peopleid { get; private set; }

        public uint sort { get; private set; }

        public uint traintype { get; private set; }

        public uint sumtime { get; private set; }

        public uint eyeNMT { get; private set; }

        public uint ppicsize { get; private set; }

        public uint npicsize { get; private set; }

        public uint sightingmarktype { get; private set; }

        public uint lefteyepositive { get; private set; }

        public uint lefteyenegative { get; private set; }

        public uint righteyepositive { get; private set; }

        public uint righteyenegative { get; private set; }

        public uint tj_responsetime { get; private set; }

        public uint tj_locksightingmarksize { get; private set; }

        public uint tj_lockglass { get; private set; }

        public uint stimulatebackground { get; private set; }

        public uint tss_alternateflashingtime { get; private set; }

        public uint fusiontype { get; private set; }

        public uint speed { get; private set; }

        public string levelpos { get; private set; }

        public string verticalpos { get; private set; }

        public uint fusiondivide { get; private set; }

        public uint fusionconverge { get; private set; }

        public uint stere { get; private set; }

        public uint isFlash { get; private set; }

        public uint iinhibitionarg { get; private set; }

        public uint stepspan { get; private set; }

        public uint picsizetype { get; private set; }

        public uint fusiontraintype { get; private set; }

        /// <summary>
        /// Record layout: peopleid, sort, traintype, sumtime, eyeNMT, ppicsize, then the sighting,
        /// eye, tj_, background, flash-time, fusiontype and speed values, the two strings, and the
        /// trailing numbers.
        /// </summary>
        public Model_cmd_peopletraininfo_sucItem(DataStream reader)
        {
            peopleid = reader.ReadInt32();
            sort = reader.ReadInt32();
            traintype = reader.ReadInt32();
            sumtime = reader.ReadInt32();
            eyeNMT = reader.ReadInt32();
            ppicsize = reader.ReadInt32();
            sightingmarktype = reader.ReadInt32();
            lefteyepositive = reader.ReadInt32();
            lefteyenegative = reader.ReadInt32();
            righteyepositive = reader.ReadInt32();
            righteyenegative = reader.ReadInt32();
            tj_responsetime = reader.ReadInt32();
            tj_locksightingmarksize = reader.ReadInt32();
            tj_lockglass = reader.ReadInt32();
            stimulatebackground = reader.ReadInt32();
            tss_alternateflashingtime = reader.ReadInt32();
            fusiontype = reader.ReadInt32();
            speed = reader.ReadInt32();
            levelpos = reader.ReadString32();
            verticalpos = reader.ReadString32();
            fusiondivide = reader.ReadInt32();
            fusionconverge = reader.ReadInt32();
            stere = reader.ReadInt32();
            isFlash = reader.ReadInt32();
            iinhibitionarg = reader.ReadInt32();
            stepspan = reader.ReadInt32();
            // As in Model_cmd_peopletrainchange_suc, npicsize is read here, after stepspan, not
            // next to ppicsize where it is declared.
            npicsize = reader.ReadInt32();
            picsizetype = reader.ReadInt32();
            fusiontraintype = reader.ReadInt32();
        }
    }
}
namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Closing message for the training-info list, carrying totalnum then peopleid.
    /// </summary>
    public class Model_cmd_peopletraininginfo_over : AModel_cmd, IModel_cmd
    {
        public uint totalnum { get; private set; }

        public uint peopleid { get; private set; }

        public IModel_cmd GetData(DataStream reader)
        {
            // Two reads only; the records come through Model_cmd_peopletraininginfo_suc.
            totalnum = reader.ReadInt32();
            peopleid = reader.ReadInt32();
            return this;
        }

        [UnityEngine.SerializeField] public System.Collections.Generic.List<Model_cmd_peopletraininginfo_sucItem> itemList = new System.Collections.Generic.List<Model_cmd_peopletraininginfo_sucItem>();
    }
}
namespace MyopiaControl.Scripts
{
    /// <summary>
    /// List reply of short six-field Model_cmd_peopletraininginfo_sucItem records, read until the
    /// stream ends.
    /// </summary>
    [System.Serializable]
    public class Model_cmd_peopletraininginfo_suc : AModel_cmd, IModel_cmd
    {
        public IModel_cmd GetData(DataStream reader)
        {
            try
            {
                while (!reader.IsEnd)
                {
                    itemList.Add(new Model_cmd_peopletraininginfo_sucItem(reader));
                }
            }
            catch (System.Exception e)
            {
                // Logs the exception via Logger.Log and keeps the records already added.
                Logger.Log(e.ToString());
            }
            return this;
        }

        [UnityEngine.SerializeField] public System.Collections.Generic.List<Model_cmd_peopletraininginfo_sucItem> itemList = new System.Collections.Generic.List<Model_cmd_peopletraininginfo_sucItem>();
    }

    /// <summary>
    /// Six-value record; it shares its first five fields with the train-info record but ends with
    /// playtime instead of the image and fusion settings.
    /// </summary>
    [System.Serializable]
    public class Model_cmd_peopletraininginfo_sucItem : IModel_cmd_item
    {
        public uint peopleid { get; private set; }

        public uint sort { get; private set; }

        public uint traintype { get; private set; }

        public uint sumtime { get; private set; }

        public uint eyeNMT { get; private set; }

        public uint playtime { get; private set; }

        /// <summary>
        /// Consumes exactly six ReadInt32 values per record, so each loop pass in the owning
        /// GetData advances by that fixed amount.
        /// </summary>
        public Model_cmd_peopletraininginfo_sucItem(DataStream reader)
        {
            peopleid = reader.ReadInt32();
            sort = reader.ReadInt32();
            traintype = reader.ReadInt32();
            sumtime = reader.ReadInt32();
            eyeNMT = reader.ReadInt32();
            playtime = reader.ReadInt32();
        }
    }
}
namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Closing message for the training-list reply; GetData reads only totalnum.
    /// </summary>
    public class Model_cmd_peopletrainlist_over : AModel_cmd, IModel_cmd
    {
        public uint totalnum { get; private set; }

        public IModel_cmd GetData(DataStream reader)
        {
            // A single read; no peopleid follows here, unlike the train-info and training-info
            // closing messages.
            totalnum = reader.ReadInt32();
            return this;
        }

        [UnityEngine.SerializeField] public System.Collections.Generic.List<Model_cmd_peopletrainlist_sucItem> itemList = new System.Collections.Generic.List<Model_cmd_peopletrainlist_sucItem>();
    }
}
namespace MyopiaControl.Scripts
{
    /// <summary>
    /// List reply collecting Model_cmd_peopletrainlist_sucItem records, the largest record type in
    /// this group.
    /// </summary>
    [System.Serializable]
    public class Model_cmd_peopletrainlist_suc : AModel_cmd, IModel_cmd
    {
        public IModel_cmd GetData(DataStream reader)
        {
            try
            {
                while (!reader.IsEnd)
                {
                    // Exceptions here are swallowed without logging; a record that fails partway
                    // is dropped and the loop ends.
                    itemList.Add(new Model_cmd_peopletrainlist_sucItem(reader));
                }
            }
            catch (System.Exception e)
            {
            }
            return this;
        }

        [UnityEngine.SerializeField] public System.Collections.Generic.List<Model_cmd_peopletrainlist_sucItem> itemList = new System.Collections.Generic.List<Model_cmd_peopletrainlist_sucItem>();
    }

    /// <summary>
    /// Training-result record of 37 values mixing numbers and strings; every field is read once, in
    /// declaration order.
    /// </summary>
    [System.Serializable]
    public class Model_cmd_peopletrainlist_sucItem : IModel_cmd_item
    {
        public uint userid { get; private set; }

        public uint peopleid { get; private set; }

        public uint createtime { get; private set; }

        public uint traintype { get; private set; }

        public uint traintime { get; private set; }

        public uint sumtime { get; private set; }

        public uint eyeNMT { get; private set; }

        public uint picsize { get; private set; }

        public uint lefteyepositive { get; private set; }

        public uint lefteyenegative { get; private set; }

        public uint righteyepositive { get; private set; }

        public uint righteyenegative { get; private set; }

        public uint averageperiod { get; private set; }

        public uint exam_tongshishi { get; private set; }

        public uint exam_rh_fucou { get; private set; }

        public uint exam_rh_divide { get; private set; }

        public uint exam_stere { get; private set; }

        public string accuracy { get; private set; }

        public uint score { get; private set; }

        public string levelpos { get; private set; }

        public string verticalpos { get; private set; }

        public uint fusiondivide { get; private set; }

        public uint fusionconverge { get; private set; }

        public uint stere { get; private set; }

        public uint POriPicSize { get; private set; }

        public uint NOriPicSize { get; private set; }

        public uint NPicSize { get; private set; }

        public uint PosCorrectCount { get; private set; }

        public uint PosTotalCount { get; private set; }

        public string PosAccuracy { get; private set; }

        public uint NegCorrectCount { get; private set; }

        public uint NegTotalCount { get; private set; }

        public string NegAccuracy { get; private set; }

        public string Relax { get; private set; }

        public string Nervous { get; private set; }

        public uint PicsizeType { get; private set; }

        public uint FusionTrainType { get; private set; }

        /// <summary>
        /// Reads follow the property declaration order exactly, so a new field must be added at the
        /// matching position in both places to keep later values aligned.
        /// </summary>
        public Model_cmd_peopletrainlist_sucItem(DataStream reader)
        {
            userid = reader.ReadInt32();
            peopleid = reader.ReadInt32();
            createtime = reader.ReadInt32();
            traintype = reader.ReadInt32();
            traintime = reader.ReadInt32();
            sumtime = reader.ReadInt32();
            eyeNMT = reader.ReadInt32();
            picsize = reader.ReadInt32();
            lefteyepositive = reader.ReadInt32();
            lefteyenegative = reader.ReadInt32();
            righteyepositive = reader.ReadInt32();
            righteyenegative = reader.ReadInt32();
            averageperiod = reader.ReadInt32();
            exam_tongshishi = reader.ReadInt32();
            exam_rh_fucou = reader.ReadInt32();
            exam_rh_divide = reader.ReadInt32();
            exam_stere = reader.ReadInt32();
            // accuracy is a string sitting between exam_stere and score, so the numeric run is
            // broken here.
            accuracy = reader.ReadString32();
            score = reader.ReadInt32();
            levelpos = reader.ReadString32();
            verticalpos = reader.ReadString32();
            fusiondivide = reader.ReadInt32();
            fusionconverge = reader.ReadInt32();
            stere = reader.ReadInt32();
            POriPicSize = reader.ReadInt32();
            NOriPicSize = reader.ReadInt32();
            NPicSize = reader.ReadInt32();
            PosCorrectCount = reader.ReadInt32();
            PosTotalCount = reader.ReadInt32();
            // PosAccuracy and NegAccuracy each follow their own correct and total counts as
            // strings.
            PosAccuracy = reader.ReadString32();
            NegCorrectCount = reader.ReadInt32();
            NegTotalCount = reader.ReadInt32();
            NegAccuracy = reader.ReadString32();
            Relax = reader.ReadString32();
            Nervous = reader.ReadString32();
            PicsizeType = reader.ReadInt32();
            // FusionTrainType is the last value; after it the stream is expected to be at the next
            // record or at its end.
            FusionTrainType = reader.ReadInt32();
        }
    }
}
namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Closing message for the old train-info list, carrying totalnum then peopleid.
    /// </summary>
    public class Model_cmd_peopletrainoldinfo_over : AModel_cmd, IModel_cmd
    {
        public uint totalnum { get; private set; }

        public uint peopleid { get; private set; }

        public IModel_cmd GetData(DataStream reader)
        {
            // Reads only these two values, in this order.
            totalnum = reader.ReadInt32();
            peopleid = reader.ReadInt32();
            return this;
        }

        [UnityEngine.SerializeField] public System.Collections.Generic.List<Model_cmd_peopletrainoldinfo_sucItem> itemList = new System.Collections.Generic.List<Model_cmd_peopletrainoldinfo_sucItem>();
    }
}
namespace MyopiaControl.Scripts
{
    /// <summary>
    /// List reply of Model_cmd_peopletrainoldinfo_sucItem records, read until the stream ends.
    /// </summary>
    [System.Serializable]
    public class Model_cmd_peopletrainoldinfo_suc : AModel_cmd, IModel_cmd
    {
        public IModel_cmd GetData(DataStream reader)
        {
            try
            {
                while (!reader.IsEnd)
                {
                    itemList.Add(new Model_cmd_peopletrainoldinfo_sucItem(reader));
                }
            }
            catch (System.Exception e)
            {
                // Uses Logger.LogError, where the other logging list replies use Logger.Log; the
                // partial list is still returned.
                Logger.LogError(e.ToString());
            }
            return this;
        }

        [UnityEngine.SerializeField] public System.Collections.Generic.List<Model_cmd_peopletrainoldinfo_sucItem> itemList = new System.Collections.Generic.List<Model_cmd_peopletrainoldinfo_sucItem>();
    }

    /// <summary>
    /// Record with the same 29 fields and read order as Model_cmd_peopletraininfo_sucItem.
    /// </summary>
    [System.Serializable]
    public class Model_cmd_peopletrainoldinfo_sucItem : IModel_cmd_item
    {
        public uint peopleid { get; private set; }

        public uint sort { get; private set; }

        public uint traintype { get; private set; }

        public uint sumtime { get; private set; }

        public uint eyeNMT { get; private set; }

        public uint ppicsize { get; private set; }

        public uint npicsize { get; private set; }

        public uint sightingmarktype { get; private set; }

        public uint lefteyepositive { get; private set; }

        public uint lefteyenegative { get; private set; }

        public uint righteyepositive { get; private set; }

        public uint righteyenegative { get; private set; }

        public uint tj_responsetime { get; private set; }

        public uint tj_locksightingmarksize { get; private set; }

        public uint tj_lockglass { get; private set; }

        public uint stimulatebackground { get; private set; }

        public uint tss_alternateflashingtime { get; private set; }

        public uint fusiontype { get; private set; }

        public uint speed { get; private set; }

        public string levelpos { get; private set; }

        public string verticalpos { get; private set; }

        public uint fusiondivide { get; private set; }

        public uint fusionconverge { get; private set; }

        public uint stere { get; private set; }

        public uint isFlash { get; private set; }

        public uint iinhibitionarg { get; private set; }

        public uint stepspan { get; private set; }

        public uint picsizetype { get; private set; }

        public uint fusiontraintype { get; private set; }

        /// <summary>
        /// Reads one full record; the owning loop calls this once per record until reader.IsEnd.
        /// </summary>
        public Model_cmd_peopletrainoldinfo_sucItem(DataStream reader)
        {
            peopleid = reader.ReadInt32();
            sort = reader.ReadInt32();
            traintype = reader.ReadInt32();
            sumtime = reader.ReadInt32();
            eyeNMT = reader.ReadInt32();
            ppicsize = reader.ReadInt32();
            sightingmarktype = reader.ReadInt32();
            lefteyepositive = reader.ReadInt32();
            lefteyenegative = reader.ReadInt32();
            righteyepositive = reader.ReadInt32();
            righteyenegative = reader.ReadInt32();
            tj_responsetime = reader.ReadInt32();
            tj_locksightingmarksize = reader.ReadInt32();
            tj_lockglass = reader.ReadInt32();
            stimulatebackground = reader.ReadInt32();
            tss_alternateflashingtime = reader.ReadInt32();
            fusiontype = reader.ReadInt32();
            speed = reader.ReadInt32();
            levelpos = reader.ReadString32();
            verticalpos = reader.ReadString32();
            fusiondivide = reader.ReadInt32();
            fusionconverge = reader.ReadInt32();
            stere = reader.ReadInt32();
            isFlash = reader.ReadInt32();
            iinhibitionarg = reader.ReadInt32();
            stepspan = reader.ReadInt32();
            // npicsize is read after stepspan here too, matching the other two records with this
            // layout.
            npicsize = reader.ReadInt32();
            picsizetype = reader.ReadInt32();
            fusiontraintype = reader.ReadInt32();
        }
    }
}
namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Fixed reply of Pid followed by the string Mac, the same first two fields as
    /// Model_cmd_peoplestarttrain_suc.
    /// </summary>
    public class Model_cmd_peopletrainup_suc : TcpModelCmd
    {
        public uint Pid { get; private set; }

        public string Mac { get; private set; }

        public override IModel_cmd GetData(DataStream reader)
        {
            // Pid must be read before Mac; the two reads are the whole payload.
            Pid = reader.ReadInt32();
            Mac = reader.ReadString32();
            return this;
        }
    }
}
namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Error reply carrying one numeric ErrorCode.
    /// </summary>
    public class Model_cmd_peopleupdate_err : TcpModelCmd
    {
        public uint ErrorCode { get; private set; }

        public override IModel_cmd GetData(DataStream reader)
        {
            // A single ReadInt32 stored as uint.
            ErrorCode = reader.ReadInt32();
            return this;
        }
    }
}
namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Carries no payload; GetData returns the instance without reading.
    /// </summary>
    public class Model_cmd_peopleupdate_suc : TcpModelCmd
    {
        public override IModel_cmd GetData(DataStream reader)
        {
            return this;
        }
    }
}
namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Error reply holding one value read with ReadInt32 into szDescribe.
    /// </summary>
    public class Model_cmd_register_err : TcpModelCmd
    {
        public uint szDescribe { get; private set; }

        public override IModel_cmd GetData(DataStream reader)
        {
            // Despite being declared like the string fields elsewhere by name, this value is read
            // and stored as a uint.
            szDescribe = reader.ReadInt32();
            return this;
        }
    }
}
namespace MyopiaControl.Scripts
{
    /// <summary>
    /// No payload; GetData reads nothing.
    /// </summary>
    public class Model_cmd_register_suc : TcpModelCmd
    {
        public override IModel_cmd GetData(DataStream reader)
        {
            return this;
        }
    }
}
namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Reply carrying a string code followed by a numeric codeid.
    /// </summary>
    public class Model_cmd_telphonecode_suc : TcpModelCmd
    {
        public string code { get; private set; }

        public uint codeid { get; private set; }

        public override IModel_cmd GetData(DataStream reader)
        {
            // The base implementation runs before code and codeid are read, so it sees the reader
            // first.
            base.GetData(reader);
            code = reader.ReadString32();
            codeid = reader.ReadInt32();
            return this;
        }
    }
}
namespace MyopiaControl.Scripts
{
    /// <summary>
    /// No payload; GetData returns the instance as is.
    /// </summary>
    public class Model_cmd_updateuserface_suc : TcpModelCmd
    {
        public override IModel_cmd GetData(DataStream reader)
        {
            return this;
        }
    }
}
namespace MyopiaControl.Scripts
{
    /// <summary>
    /// No payload; GetData returns the instance as is.
    /// </summary>
    public class Model_cmd_updateusername_suc : TcpModelCmd
    {
        public override IModel_cmd GetData(DataStream reader)
        {
            return this;
        }
    }
}
namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Error reply with one uint szDescribe read via ReadInt32, the same shape as
    /// Model_cmd_register_err.
    /// </summary>
    public class Model_cmd_updateuserpwd_err : TcpModelCmd
    {
        public uint szDescribe { get; private set; }

        public override IModel_cmd GetData(DataStream reader)
        {
            szDescribe = reader.ReadInt32();
            return this;
        }
    }
}
namespace MyopiaControl.Scripts
{
    /// <summary>
    /// No payload; GetData returns the instance as is.
    /// </summary>
    public class Model_cmd_updateuserpwd_suc : TcpModelCmd
    {
        public override IModel_cmd GetData(DataStream reader)
        {
            return this;
        }
    }
}
namespace MyopiaControl.Scripts
{
    /// <summary>
    /// No payload; GetData returns the instance as is.
    /// </summary>
    public class Model_cmd_updateusertel_suc : TcpModelCmd
    {
        public override IModel_cmd GetData(DataStream reader)
        {
            return this;
        }
    }
}
namespace MyopiaControl.Scripts
{
    /// <summary>
    /// No payload; GetData returns the instance as is.
    /// </summary>
    public class Model_cmd_userapparatusdel_suc : TcpModelCmd
    {
        public override IModel_cmd GetData(DataStream reader)
        {
            return this;
        }
    }
}
namespace MyopiaControl.Scripts
{
    /// <summary>
    /// No payload; GetData returns the instance as is.
    /// </summary>
    public class Model_cmd_userapparatus_suc : TcpModelCmd
    {
        public override IModel_cmd GetData(DataStream reader)
        {
            return this;
        }
    }
}
namespace MyopiaControl.Scripts
{
    /// <summary>
    /// No payload; GetData reads nothing from the reader and returns the instance.
    /// </summary>
    public class Model_cmd_userdata_finish : TcpModelCmd
    {
        public override IModel_cmd GetData(DataStream reader)
        {
            return this;
        }
    }
}
