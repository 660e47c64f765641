/*
 * Turns received packets into response objects. ProtoManager reads three 16-bit header fields
 * (protocol, sub-protocol, version) and looks the protocol up first in a table of single-message
 * decoders. If that misses, it searches a list of ProtoFuncData pairs for replies sent as many
 * item messages followed by one closing message. A ProtoFuncData buffers the items until the
 * closing message arrives, then appends them to that message's itemList and dispatches it. Init
 * creates both tables, so it must run before AddProtocol or TryDeserialize.
 */
using System;
using System.Collections.Generic;

namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Pairs an item protocol with its closing protocol and carries a decoder for each. mList is
    /// shared by the two handlers, so items wait there until a closing message is handled.
    /// </summary>
    public class ProtoFuncData
    {
        public int protocol
        {
            get;
            private set;
        }

        public int completeProtocol
        {
            get;
            private set;
        }

        public Func<DataStream, Resp> func
        {
            get;
            private set;
        }

        public Func<DataStream, Resp> funcComplete
        {
            get;
            private set;
        }

        public List<Resp> protocolList
        {
            get;
            private set;
        } = new List<Resp>();

        /// <summary>
        /// Typed as IModel_cmd_item so every item kind fits. Only dealWithCompleteProtocol empties
        /// it.
        /// </summary>
        private List<IModel_cmd_item> mList = new List<IModel_cmd_item>();

        public ProtoFuncData(int protocol, int completeProtocol, Func<DataStream, Resp> func, Func<DataStream, Resp> funcComplete)
        {
            this.protocol = protocol;
            this.completeProtocol = completeProtocol;
            this.func = func;
            this.funcComplete = funcComplete;
        }

        /// <summary>
        /// Tests ret.model against each item-message model type and appends that model's itemList
        /// to mList. A null model or an unlisted type adds nothing. Example: two 20091 messages
        /// with 3 and 2 items leave 5 items buffered.
        /// </summary>
        public void dealWithProtocol(Resp ret)
        {
            var d = ret.model;
            if (d is Model_cmd_peoplelist_suc)
            {
                var model= d as Model_cmd_peoplelist_suc;
                mList.AddRange(model.itemList);
            }
            else if (d is Model_cmd_peopletraininfo_suc)
            {
                var model= d as Model_cmd_peopletraininfo_suc;
                mList.AddRange(model.itemList);
            }
            else if (d is Model_cmd_peopletrainoldinfo_suc)
            {
                var model= d as Model_cmd_peopletrainoldinfo_suc;
                mList.AddRange(model.itemList);
            }
            else if (d is Model_cmd_peopleadjustlist_suc)
            {
                var model= d as Model_cmd_peopleadjustlist_suc;
                mList.AddRange(model.itemList);
            }

            else if (d is Model_cmd_peoplelitishilist_suc)
            {
                var model= d as Model_cmd_peoplelitishilist_suc;
                mList.AddRange(model.itemList);
            }
            else if (d is Model_cmd_peoplerechargelist_suc)
            {
                var model= d as Model_cmd_peoplerechargelist_suc;
                mList.AddRange(model.itemList);
            }
            else if (d is Model_cmd_peopleronghelist_suc)
            {
                var model= d as Model_cmd_peopleronghelist_suc;
                mList.AddRange(model.itemList);
            }

            else if (d is Model_cmd_peopletrainlist_suc)
            {
                var model= d as Model_cmd_peopletrainlist_suc;
                mList.AddRange(model.itemList);
            }
            else if (d is Model_cmd_peoplechecklist_suc)
            {
                var model= d as Model_cmd_peoplechecklist_suc;
                mList.AddRange(model.itemList);
            }
            else if (d is Model_cmd_peopleeyelist_suc)
            {
                var model= d as Model_cmd_peopleeyelist_suc;
                mList.AddRange(model.itemList);
            }
            
            else if (d is Model_cmd_peopleadjusteyelist_suc)
            {
                var model= d as Model_cmd_peopleadjusteyelist_suc;
                mList.AddRange(model.itemList);
            }
            else if (d is Model_cmd_manualentryt_listsuc)
            {
                var model= d as Model_cmd_manualentryt_listsuc;
                mList.AddRange(model.itemList);
            }
            
            else if (d is Model_cmd_gameinfo_suc)
            {
                var model= d as Model_cmd_gameinfo_suc;
                mList.AddRange(model.itemList);
            }
            else if (d is Model_cmd_peopletraininginfo_suc)
            {
                var model= d as Model_cmd_peopletraininginfo_suc;
                mList.AddRange(model.itemList);
            }
        }

        /// <summary>
        /// Casts each buffered item to the closing model's item type and appends it in arrival
        /// order. Because as yields null on a type mismatch, a mismatched item becomes a null
        /// entry. The model's own items stay ahead of the appended ones.
        /// </summary>
        public void dealWithCompleteProtocol(Resp ret)
        {
            var data = ret.model;
            if (data is Model_cmd_peoplelist_over)
            {
                var model= data as Model_cmd_peoplelist_over;
                for (int i = 0, imax = mList.Count; i < imax; i++)
                {
                    model.itemList.Add(mList[i] as Model_cmd_peoplelist_sucItem);
                }
            }
            else if (data is Model_cmd_peopletraininfo_over)
            {
                var model= data as Model_cmd_peopletraininfo_over;
                for (int i = 0, imax = mList.Count; i < imax; i++)
                {
                    model.itemList.Add(mList[i] as Model_cmd_peopletraininfo_sucItem);
                }
            }
            else if (data is Model_cmd_peopletrainoldinfo_over)
            {
                var model= data as Model_cmd_peopletrainoldinfo_over;
                for (int i = 0, imax = mList.Count; i < imax; i++)
                {
                    model.itemList.Add(mList[i] as Model_cmd_peopletrainoldinfo_sucItem);
                }
            }
            else if (data is Model_cmd_peopleadjustlist_over)
            {
                var model= data as Model_cmd_peopleadjustlist_over;
                for (int i = 0, imax = mList.Count; i < imax; i++)
                {
                    model.itemList.Add(mList[i] as Model_cmd_peopleadjustlist_sucItem);
                }
            }

            else if (data is Model_cmd_peoplelitishilist_over)
            {
                var model= data as Model_cmd_peoplelitishilist_over;
                for (int i = 0, imax = mList.Count; i < imax; i++)
                {
                    model.itemList.Add(mList[i] as Model_cmd_peoplelitishilist_sucItem);
                }
            }
            else if (data is Model_cmd_peoplerechargelist_over)
            {
                var model= data as Model_cmd_peoplerechargelist_over;
                for (int i = 0, imax = mList.Count; i < imax; i++)
                {
                    model.itemList.Add(mList[i] as Model_cmd_peoplerechargelist_sucItem);
                }
            }
            else if (data is Model_cmd_peopleronghelist_over)
            {
                var model= data as Model_cmd_peopleronghelist_over;
                for (int i = 0, imax = mList.Count; i < imax; i++)
                {
                    model.itemList.Add(mList[i] as Model_cmd_peopleronghelist_sucItem);
                }
            }

            else if (data is Model_cmd_peopletrainlist_over)
            {
                var model= data as Model_cmd_peopletrainlist_over;
                for (int i = 0, imax = mList.Count; i < imax; i++)
                {
                    model.itemList.Add(mList[i] as Model_cmd_peopletrainlist_sucItem);
                }
            }
            else if (data is Model_cmd_peoplechecklist_over)
            {
                var model= data as Model_cmd_peoplechecklist_over;
                for (int i = 0, imax = mList.Count; i < imax; i++)
                {
                    model.itemList.Add(mList[i] as Model_cmd_peoplechecklist_sucItem);
                }
            }
            else if (data is Model_cmd_peopleeyelist_over)
            {
                var model= data as Model_cmd_peopleeyelist_over;
                for (int i = 0, imax = mList.Count; i < imax; i++)
                {
                    model.itemList.Add(mList[i] as Model_cmd_peopleeyelist_sucItem);
                }
            }
            
            else if (data is Model_cmd_peopleadjusteyelist_over)
            {
                var model= data as Model_cmd_peopleadjusteyelist_over;
                for (int i = 0, imax = mList.Count; i < imax; i++)
                {
                    model.itemList.Add(mList[i] as Model_cmd_peopleadjustlist_sucItem);
                }
            }
            else if (data is Model_cmd_manualentryt_listover)
            {
                var model= data as Model_cmd_manualentryt_listover;
                for (int i = 0, imax = mList.Count; i < imax; i++)
                {
                    model.itemList.Add(mList[i] as Model_cmd_manualentryt_listsucItem);
                }
            }
            
            else if (data is Model_cmd_gameinfo_over)
            {
                var model= data as Model_cmd_gameinfo_over;
                for (int i = 0, imax = mList.Count; i < imax; i++)
                {
                    model.itemList.Add(mList[i] as Model_cmd_gameinfo_sucItem);
                }
            }
            else if (data is Model_cmd_peopletraininginfo_over)
            {
                var model= data as Model_cmd_peopletraininginfo_over;
                for (int i = 0, imax = mList.Count; i < imax; i++)
                {
                    model.itemList.Add(mList[i] as Model_cmd_peopletraininginfo_sucItem);
                }
            }

            // Runs whatever the model type is, so even an unmatched closing message drops the
            // buffer and the next list starts empty.
            mList.Clear();
        }
    }

    public class ProtoManager : TSingleton<ProtoManager>
    {
        /// <summary>
        /// Single-message decoders; each one dispatches its response as soon as it is decoded.
        /// </summary>
        private Dictionary<ushort, Func<DataStream, Resp>> mProtocolMapping;

        /// <summary>
        /// Item/closing pairs, searched in list order only after mProtocolMapping misses.
        /// </summary>
        private List<ProtoFuncData> mProtocolListing;


        #region base

        public override void Init()
        {
            base.Init();
            mProtocolMapping = new Dictionary<ushort, Func<DataStream, Resp>>();
            mProtocolListing = new List<ProtoFuncData>();
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        public void AddProtocol<T>(ushort protocol) where T : Resp, new()
        {
            // Registering a number again replaces its decoder, so the last AddProtocol<T> call for
            // that number wins.
            if (mProtocolMapping.ContainsKey(protocol))
            {
                mProtocolMapping.Remove(protocol);
            }

            // The decoder always returns the new object, even when Deserialize throws. In that
            // case the error is logged and DispatcherEvent is skipped, because both calls sit in
            // the same try.
            mProtocolMapping.Add(protocol, (stream) =>
            {
                T obj = new T();
                try
                {
                    obj.Deserialize(stream);
                    obj.DispatcherEvent();
                }
                catch (Exception e)
                {
                    Logger.LogError("c#读取来自服务器的byte错误e：" + e);
                }
                return obj;
            });
        }

        /// <summary>
        /// Numbers are int here but are compared with the received ushort, so a value above 65535
        /// can never match.
        /// </summary>
        public void AddProtocol<T, K>(int protocol, int completeProtocol) where T : Resp, new()
            where K : Resp, new()
        {
            ProtoFuncData pfd = new ProtoFuncData(protocol, completeProtocol,
                (stream) =>
                {
                    T obj = new T();
                    try
                    {
                        obj.Deserialize(stream);
                    }
                    catch (Exception e)
                    {
                        Logger.Log("c#读取来自服务器的byte错误e：" + e);
                    }

                    return obj;
                }, (stream) =>
                {
                    K obj = new K();
                    try
                    {
                        obj.Deserialize(stream);
                    }
                    catch (Exception e)
                    {
                        Logger.Log("c#读取来自服务器的byte错误e：" + e);
                    }

                    return obj;
                });

            if (mProtocolListing.Contains(pfd))
            {
                mProtocolListing.Remove(pfd);
            }

            mProtocolListing.Add(pfd);
        }

        /// <summary>
        /// Header fields come from SocketPackingData, and no hex dump is logged, unlike the byte[]
        /// overload.
        /// </summary>
        public Resp TryDeserialize(string json)
        {
            var d = new SocketPackingData(json);
            return TryDeserialize(d.Protocol, d.SubProtocol, d.Version, d.DataDS);
        }

        public Resp TryDeserialize(byte[] buffer)
        {
            #region 处理数据并派发消息

            DataStream stream = new DataStream(buffer, true);

            // The three header fields are read in this order, and the payload decoders continue
            // from the stream position left after them.
            ushort protocol = stream.ReadInt16();
            var protocolSub = stream.ReadInt16();
            var version = stream.ReadInt16();

            // This range covers every incoming B number in NetProtocols, so each B packet
            // overwrites NetConfig.B_VERSION_ID with its version field.
            if (protocol >= NetProtocols.cmd_resp_bt_connected_confirmed &&
                protocol <= NetProtocols.cmd_resp_bt_serial_error)
            {
                NetConfig.B_VERSION_ID = version;
            }
            
            Logger.Log($"TryDeserialize protocol:{protocol}");

            // Logs the whole packet, header included, as lowercase two-digit hex after "<====";
            // bytes 0x4E 0x20 give "<==== 4e 20".
            System.Text.StringBuilder tx = new System.Text.StringBuilder();
            tx.Append("<====");
            for (int i = 0; i < buffer.Length; i++)
            {
                tx.Append(" ");
                tx.Append(buffer[i].ToString("x2"));
            }

            Logger.Log(tx);

            return TryDeserialize(protocol, protocolSub, version, stream);

            #endregion
        }

        /// <summary>
        /// 将protocol 对应的消息反序列化给新指定对象并返回
        /// </summary>
        /// <param name="protocol"></param>
        /// <param name="stream"></param>
        /// <returns></returns>
        public Resp TryDeserialize(ushort protocol, ushort protocolSub, ushort version, DataStream stream)
        {
            // Only the two heartbeat protocols are kept out of this log line.
            switch (protocol)
            {
                case NetProtocols.cmd_heart:
                    break;
                case NetProtocols.cmd_resp_bt_heart:
                    break;
                default:
                    Logger.Log($"{protocol},{protocolSub}");
                    break;
            }

            Resp ret = null;
            // A number present in both tables is served only by mProtocolMapping.
            if (mProtocolMapping.ContainsKey(protocol))
            {
                ret = mProtocolMapping[protocol](stream);
            }
            else
            {
                foreach (var item in mProtocolListing)
                {
                    // The loop stops at the first pair whose item or closing number matches. The
                    // item branch does not call DispatcherEvent, so through this path listeners
                    // receive only the filled closing response.
                    if (item.protocol == protocol)
                    {
                        ret = item.func(stream);
                        item.dealWithProtocol(ret);
                        break;
                    }
                    if (item.completeProtocol == protocol)
                    {
                        ret = item.funcComplete(stream);
                        item.dealWithCompleteProtocol(ret);
                        // Dispatch comes after dealWithCompleteProtocol so listeners see the
                        // complete itemList.
                        ret.DispatcherEvent();
                        break;
                    }
                }
            }

            // Decoders built here never return null, so null means neither table held the
            // protocol.
            if (ret == null)
            {
                Logger.Log("no register protocol : " + protocol + "!please reg to RegisterResp.");
            }

            return ret;
        }

        #endregion
    }
}
