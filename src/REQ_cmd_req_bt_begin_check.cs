/*
 * Builds protocol 0x61B6, which sends a whole check session to a device. After the common header
 * it writes the check index, the number of training entries and the current index. Next comes each
 * training entry as a game type plus JSON, then a count and the same pairs for the saved data.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace MyopiaControl.Scripts
{
    [Serializable]
    public class REQ_cmd_req_bt_begin_check : BluetoothRequest
    {
        public uint CheckIndex;        // 检查序列号（仿照tcp逻辑，一套检查里共用）
        public ushort CheckCount;  // 游戏个数
        public int CurCheckIndex;
        public XDictionary<GAME_TYPE_ENUM, SubGameBaseTrainingParam> CheckDict;
        public XDictionary<GAME_TYPE_ENUM, SubGameCheckSaveBaseData> CheckSaveDict;

        public override ushort GetProtocol()
        {
            return 0x61B6;
        }

        public REQ_cmd_req_bt_begin_check(string mac, uint checkIndex, int curCheckIndex,  XDictionary<GAME_TYPE_ENUM, SubGameBaseTrainingParam> dictTrainingParam, XDictionary<GAME_TYPE_ENUM, SubGameCheckSaveBaseData> dictSave) : base(mac)
        {
            CheckIndex = checkIndex;
            // The explicit cast to ushort truncates a count above 65535. The count is fixed here
            // but prefixes the entries the loop writes, so the dictionary must not change before
            // Serialize.
            CheckCount = (ushort)dictTrainingParam.Count;
            CurCheckIndex = curCheckIndex;
            CheckDict = dictTrainingParam;
            CheckSaveDict = dictSave;
        }
        public override void Serialize(DataStream writer)
        {
            base.Serialize(writer);
            writer.WriteInt32(CheckIndex);
            writer.WriteInt16(CheckCount);

            // 接着写数据
            writer.WriteSInt32(CurCheckIndex);

            SubGameBaseTrainingParam subGame;
            foreach (KeyValuePair<GAME_TYPE_ENUM, SubGameBaseTrainingParam> pair in CheckDict)
            {
                subGame = pair.Value;
                writer.WriteInt16(subGame.GameType);
                // JsonUtility turns the entry's serializable fields into JSON; the receiver reads
                // this string right after the entry's game type.
                writer.WriteString32(JsonUtility.ToJson(subGame));
            }

            writer.WriteInt16((ushort)CheckSaveDict.Count);
            SubGameCheckSaveBaseData subGameCheckSaveBaseData;
            foreach (KeyValuePair<GAME_TYPE_ENUM, SubGameCheckSaveBaseData> pair in CheckSaveDict)
            {
                subGameCheckSaveBaseData = pair.Value;
                writer.WriteInt16(subGameCheckSaveBaseData.GameType);
                writer.WriteString32(JsonUtility.ToJson(subGameCheckSaveBaseData));
            }

        }
    }
}
