/*
 * Turns the Bluetooth replies a device sends into typed objects, one class per reply kind, each
 * reading a DataStream field by field. Every reply class derives from BluetoothIModelCmd, whose
 * GetData reads the device MAC string first. Each override calls base.GetData before reading its
 * own fields, so every payload is read as the MAC followed by that reply's fields, in the order
 * its override reads them. Some replies carry a JSON string that Unity's JsonUtility turns into a
 * parameter or result object, whose concrete type is picked from a game type number read just
 * before the JSON. GetData returns the same instance, so parsing and use can share one expression.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace MyopiaControl.Scripts
{
    //--------------------基础类 面向蓝牙自己对接时使用 start --------------------
    public class BluetoothIModelCmd : IModel_cmd
    {
        /// <summary>
        /// Set only by GetData, so it stays null on an instance that has not parsed a reply.
        /// </summary>
        public string Mac { get; private set; }

        /// <summary>
        /// Virtual so each reply can extend it. A derived class must call it before its own reads;
        /// otherwise its first read would land on the MAC string and every later field would be
        /// read from the wrong bytes.
        /// </summary>
        public virtual IModel_cmd GetData(DataStream reader)
        {
            Mac = reader.ReadString32();
            return this;
        }
    }
    //--------------------基础类 面向蓝牙自己对接时使用 end ----------------------

    
    ////////////////////////////////////////////////////////////////////
    //当前isError的返回值为0
    public class Model_cmd_resp_bt_after_setparams_serial : BluetoothIModelCmd
    {
        /// <summary>
        /// Held as a ushort, so its range is 0 to 65535.
        /// </summary>
        public ushort State { get; private set; }
        public override IModel_cmd GetData(DataStream reader)
        {
            // Consumes the MAC, so the State read below starts at the reply's own data.
            base.GetData(reader);

            State = reader.ReadInt16();
            return this;
        }
    }

    //---
    public class Model_cmd_resp_bt_begin_training_confirmed : BluetoothIModelCmd
    {
        public override IModel_cmd GetData(DataStream reader)
        {
            // No fields follow the MAC, so receiving this reply type is the whole message.
            base.GetData(reader);

            return this;
        }
    }

    //---
    public class Model_cmd_resp_bt_blend_confirm : BluetoothIModelCmd
    {
        /// <summary>
        /// These are public writable fields, unlike the private-set properties of most replies
        /// here, so other code can change them after parsing.
        /// </summary>
        public ushort State;
        public uint CurState;

        //比例
        //V5改为 模式index
        public int ModeIndex;

        //距离
        public float JSLMD;
        public override IModel_cmd GetData(DataStream reader)
        {
            base.GetData(reader);

            // Wire order is State (ushort), CurState (uint), ModeIndex (int), then JSLMD (float).
            State = reader.ReadInt16();
            CurState = reader.ReadInt32();

            // The only signed integer read in this file, via ReadSInt32, so ModeIndex can hold
            // negative values where the uint fields cannot.
            ModeIndex = reader.ReadSInt32();
            JSLMD = reader.ReadFloat();
            return this;
        }
    }

    //---
    internal class Model_cmd_resp_bt_blend_move_self_process : BluetoothIModelCmd
    {
        /// <summary>
        /// Every property is filled once by GetData and cannot be changed from outside afterwards.
        /// </summary>
        public uint State { get; private set; }
        public float MoveTime { get; private set; }
        public float RedBeginX { get; private set; }
        public float RedEndX { get; private set; }
        public float BlueBeginX { get; private set; }
        public float BlueEndX { get; private set; }

        public override IModel_cmd GetData(DataStream reader)
        {
            base.GetData(reader);
            // Read order is State, then MoveTime, then red begin and end X, then blue begin and
            // end X. The last five are all floats, so swapping two reads would swap their values
            // without any error.
            State = reader.ReadInt32();
            MoveTime = reader.ReadFloat();
            RedBeginX = reader.ReadFloat();
            RedEndX = reader.ReadFloat();
            BlueBeginX = reader.ReadFloat();
            BlueEndX = reader.ReadFloat();
            return this;
        }
    }

    //---
    public class Model_cmd_resp_bt_b_receive_over : BluetoothIModelCmd
    {
        public override IModel_cmd GetData(DataStream reader)
        {
            // Reads only the MAC; the reply type itself is the signal.
            base.GetData(reader);

            return this;
        }
    }

    //---
    public class Model_cmd_resp_bt_change_devicename : BluetoothIModelCmd
    {
        public string Name { get; private set; }

        public override IModel_cmd GetData(DataStream reader)
        {
            base.GetData(reader);
            // The new name string comes directly after the MAC.
            Name = reader.ReadString32();
            return this;
        }
    }

    //---
    public class Model_cmd_resp_bt_change_gametype : BluetoothIModelCmd
    {
        public ushort GameType { get; private set; }
        public ushort GameId { get; private set; }

        public override IModel_cmd GetData(DataStream reader)
        {
            base.GetData(reader);

            // GameType is read before GameId, and both are ushort.
            GameType = reader.ReadInt16();
            GameId = reader.ReadInt16();
            return this;
        }
    }

    //---检查结束再开始训练指令下发后 训练仪设置检查 返回0
    public class Model_cmd_resp_bt_change_jp_complete : BluetoothIModelCmd
    {
        public ushort State { get; private set; }

        public override IModel_cmd GetData(DataStream reader)
        {
            base.GetData(reader);

            // A single ushort follows the MAC.
            State = reader.ReadInt16();
            return this;
        }
    }

    public class Model_cmd_resp_bt_change_sound_complete : BluetoothIModelCmd
    {
        public ushort State { get; private set; }

        public override IModel_cmd GetData(DataStream reader)
        {
            base.GetData(reader);

            // Same layout as the previous reply: the MAC, then one ushort state.
            State = reader.ReadInt16();
            return this;
        }
    }

    //---
    public class Model_cmd_resp_bt_confirm_update_apk : BluetoothIModelCmd
    {
        public override IModel_cmd GetData(DataStream reader)
        {
            // Reads only the MAC and nothing else.
            base.GetData(reader);
            return this;
        }
    }

    public class Model_cmd_resp_bt_connected_confirmed : BluetoothIModelCmd
    {
        public string Name { get; private set; }
        public override IModel_cmd GetData(DataStream reader)
        {
            base.GetData(reader);

            // The name string follows the MAC, the same layout as the device name change reply.
            Name = reader.ReadString32();
            return this;

        }
    }

    //---
    public class Model_cmd_resp_bt_eye_pos : BluetoothIModelCmd
    {
        //需要把recvdata.eyeinfo.xpos 和 recvdata.eyeinfo.ypos正数的部分相加除以2 视为是指针中心点
        //检查次数
        public uint CheckCount;

        //眼位指针x坐标
        public float PosX;
        //眼位指针y坐标
        public float PosY;

        /// <summary>
        /// No averaging happens here: PosX and PosY hold the raw floats as read, and CheckCount is
        /// read first as a uint.
        /// </summary>
        public override IModel_cmd GetData(DataStream reader)
        {
            base.GetData(reader);

            CheckCount = reader.ReadInt32();
            PosX = reader.ReadFloat();
            PosY = reader.ReadFloat();
            return this;
        }
    }

    //---
    public class Model_cmd_resp_bt_e_identify_results : BluetoothIModelCmd
    {
        //视标序号
        public ushort Index { get; private set; }
        //识别的方向
        public string Orientation { get; private set; }

        public override IModel_cmd GetData(DataStream reader)
        {
            base.GetData(reader);

            // Index (ushort) comes before the Orientation string.
            Index = reader.ReadInt16();
            Orientation = reader.ReadString32();
            return this;
        }
    }

    //--
    public class Model_cmd_resp_bt_e_orientation : BluetoothIModelCmd
    {
        //视标序号
        public ushort Index { get; private set; }
        //训练类型
        public ushort GameType { get; private set; }
        //游戏id
        public ushort GameID { get; private set; }
        //视标方向
        public string Orientation { get; private set; }

        public override IModel_cmd GetData(DataStream reader)
        {
            base.GetData(reader);

            // Order: Index, GameType, GameID as three ushorts, then the Orientation string.
            Index = reader.ReadInt16();
            GameType = reader.ReadInt16();
            GameID = reader.ReadInt16();
            Orientation = reader.ReadString32();
            return this;
        }
    }

    //--
    public class Model_cmd_resp_bt_get_sound_complete : BluetoothIModelCmd
    {
        //音乐播放
        public ushort soundValue { get; private set; }
        //音效播放
        public ushort effectSound { get; private set; }

        public override IModel_cmd GetData(DataStream reader)
        {
            base.GetData(reader);

            // soundValue is read before effectSound. Both are ushort, so swapping the two reads
            // would swap music and effect settings without any error.
            soundValue = reader.ReadInt16();
            effectSound = reader.ReadInt16();
            return this;
        }
    }

    public class Model_cmd_resp_bt_heart : BluetoothIModelCmd
    {
        public override IModel_cmd GetData(DataStream reader)
        {
            // Reads only the MAC, so the payload of this reply is nothing but the sender's
            // address.
            base.GetData(reader);

            return this;
        }
    }

    public class Model_cmd_resp_bt_is_need_update : BluetoothIModelCmd
    {
        public string Version { get; private set; }
        public override IModel_cmd GetData(DataStream reader)
        {
            base.GetData(reader);
            // The version string follows the MAC as raw text and is not parsed further.
            Version = reader.ReadString32();
            return this;
        }
    }

    //---
    public class Model_cmd_resp_bt_motor_error : BluetoothIModelCmd
    {
        //错误码
        public ushort ErrorCode { get; private set; }

        public override IModel_cmd GetData(DataStream reader)
        {
            base.GetData(reader);

            // The error code is a single ushort after the MAC.
            ErrorCode = reader.ReadInt16();
            return this;
        }
    }

    //---
    public class Model_cmd_resp_bt_response_training_param : BluetoothIModelCmd
    {
        //训练类型
        public ushort GameType { get; private set; }
        //json内容
        public string Content { get; private set; }

        //配置参数 V5使用此字段
        public SubGameSysARequestBaseData GameParam { get; private set; }

        public override IModel_cmd GetData(DataStream reader)
        {
            base.GetData(reader);

            // Content is read whatever the game type is, so the stream position after this method
            // does not depend on GameType.
            GameType = reader.ReadInt16();
            Content = reader.ReadString32();

            //V5自己使用 游戏类型是6的话 则是调节训练参数数据
            if (GameType == 6)
            {
                // Deserialized as SubGameSysARequestBlendData but held through its base type, so
                // callers must cast to reach the subclass fields.
                GameParam = JsonUtility.FromJson<SubGameSysARequestBlendData>(Content);
            }

            return this;
        }
    }

    //----
    public class Model_cmd_resp_bt_running_state : BluetoothIModelCmd
    {
        public ushort State { get; private set; }
        public override IModel_cmd GetData(DataStream reader)
        {
            base.GetData(reader);
            // One ushort state follows the MAC.
            State = reader.ReadInt16();

            return this;
        }
    }

    //----
    public class Model_cmd_resp_bt_serial_error : BluetoothIModelCmd
    {
        public string ErrorMsg { get; private set; }

        public override IModel_cmd GetData(DataStream reader)
        {
            base.GetData(reader);

            // The error text is kept exactly as read.
            ErrorMsg = reader.ReadString32();
            return this;
        }
    }

    //进入训练前返回当前检查步骤
    public class Model_cmd_resp_bt_step_to_check : BluetoothIModelCmd
    {
        /// <summary>
        /// 用户id
        /// </summary>
        public uint PeopleID { get; private set; }

        /// <summary>
        /// 步骤索引0：矫正 1：镜像 2：视标 3：同视 4：beng 5：遮盖 7：nlp 8:alt 9：cvt 10：cd 11：stere 15.眼位
        /// </summary>
        public uint Index { get; private set; }

        public override IModel_cmd GetData(DataStream reader)
        {
            base.GetData(reader);

            // PeopleID comes before Index, and both are uint.
            PeopleID = reader.ReadInt32();
            Index = reader.ReadInt32();
            return this;
        }
    }

    //--- 检查场景专用 用于请求加载完成之前游戏所需参数
    public class Model_cmd_resp_bt_sys_blend_init_param : BluetoothIModelCmd
    {
        //移动速度
        public ushort speed { get; private set; }

        //10 正对称
        //11 正负对称
        //20 扇形
        //21 彩虹环
        //30 红绿草丛
        public uint mode { get; private set; }

        //视标显示模式
        public uint choiseMode { get; private set; }

        //图案种类参数
        //1：图片视标
        //2：数字视标
        //3：方向视标
        //4：符号视标  
        //field5: 图片类型，1，2
        public uint pictureType { get; private set; }

        public override IModel_cmd GetData(DataStream reader)
        {
            base.GetData(reader);

            // speed is a ushort, while mode, choiseMode and pictureType are uints, read in that
            // order.
            speed = reader.ReadInt16();
            mode = reader.ReadInt32();
            choiseMode = reader.ReadInt32();
            pictureType = reader.ReadInt32();
            return this;
        }
    }

    //---
    public class Model_cmd_resp_bt_sys_b_log : BluetoothIModelCmd
    {
        public uint LogLevel { get; private set; }

        //日志内容
        public string LogContent { get; private set; }

        public override IModel_cmd GetData(DataStream reader)
        {
            base.GetData(reader);

            // LogContent is read before LogLevel, the reverse of the property order above; only
            // the read order matches the payload.
            LogContent = reader.ReadString32();
            LogLevel = reader.ReadInt32();
            return this;
        }
    }

    //-----其他信息
    public class Model_cmd_resp_bt_sys_b_other_info : BluetoothIModelCmd
    {
        public string OtherInfo { get; private set; }

        public override IModel_cmd GetData(DataStream reader)
        {
            base.GetData(reader);

            // The whole remaining payload of this reply is a single string after the MAC.
            OtherInfo = reader.ReadString32();
            return this;
        }
    }

    //---
    public class Model_cmd_resp_bt_sys_check_last_result : BluetoothIModelCmd
    {
        public uint PeopleID { get; private set; }
        public uint CheckIndex { get; private set; }

        //V5使用这个字段
        public XDictionary<GAME_TYPE_ENUM, SubGameCheckSaveBaseData> CheckSaveDict { get; private set; }

        /// <summary>
        /// Reads PeopleID and CheckIndex, then a count, then that many pairs of game type and JSON
        /// text, turning each pair it recognizes into a result object keyed by its game type.
        /// </summary>
        public override IModel_cmd GetData(DataStream reader)
        {
            base.GetData(reader);

            PeopleID = reader.ReadInt32();
            CheckIndex = reader.ReadInt32();

            //V5训练仪发送检查结果都发送这个
            //先读取Len
            ushort Len = reader.ReadInt16();
            // A Len of 0 leaves the dictionary empty, and the loop below does not run.
            CheckSaveDict = new XDictionary<GAME_TYPE_ENUM, SubGameCheckSaveBaseData>(Len);

            SubGameCheckSaveBaseData subGameCheckSaveBaseData = null;
            for (int i = 0; i < Len; i++)
            {
                // Reset on each pass, so a pair whose type matches no case cannot be added with
                // the object from the pair before it.
                subGameCheckSaveBaseData = null;

                //依次读取 GameType  以及对应的JSON内容
                ushort tempGameType = reader.ReadInt16();
                // The JSON string is read even for a type no case handles, which keeps the stream
                // aligned on the next pair.
                string tempContent = reader.ReadString32();

                // The cast does no range check: any ushort becomes a GAME_TYPE_ENUM, and values no
                // case names fall through the switch.
                GAME_TYPE_ENUM gameType = (GAME_TYPE_ENUM)tempGameType;

                // Example: Len 2 with the pairs ADJUST_CHECK plus its JSON and an unhandled type
                // plus its JSON reads both pairs but stores only the ADJUST_CHECK entry, as a
                // SubGameAdjustCheckSaveData.
                switch (gameType)
                {
                    //调节
                    case GAME_TYPE_ENUM.ADJUST_CHECK:
                        subGameCheckSaveBaseData = JsonUtility.FromJson<SubGameAdjustCheckSaveData>(tempContent);
                        break;
                    //同视
                    case GAME_TYPE_ENUM.SIMULTANEOUSVISION_CHECK:
                        subGameCheckSaveBaseData = JsonUtility.FromJson<SubGameSimultaneousCheckSaveData>(tempContent);
                        break;
                    //眼位
                    case GAME_TYPE_ENUM.EYE_POS_CHECK:
                        // Logs that an eye position result arrived, before the JSON is parsed.
                        Logger.Log("收到眼位检查结果==========================================》");
                        subGameCheckSaveBaseData = JsonUtility.FromJson<SubGameEyePosCheckSaveData>(tempContent);
                        break;
                    //视标
                    case GAME_TYPE_ENUM.BLEND_CHECK:
                        subGameCheckSaveBaseData = JsonUtility.FromJson<SubGameBlendCheckSaveData>(tempContent);
                        break;
                    //立体
                    case GAME_TYPE_ENUM.STEREO_CHECK:
                        subGameCheckSaveBaseData = JsonUtility.FromJson<SubGameStereoCheckSaveData>(tempContent);
                        break;
                    //nra pra
                    case GAME_TYPE_ENUM.NRA_PRA_CHECK:
                        subGameCheckSaveBaseData = JsonUtility.FromJson<SubGameNRAPRACheckSaveData>(tempContent);
                        break;
                }

                // Null here means no case matched this game type, so nothing is stored for it.
                if (subGameCheckSaveBaseData != null)
                {
                    CheckSaveDict.Add(gameType, subGameCheckSaveBaseData);
                }
            }

            return this;
        }
    }

    //下发检查结果
    public class Model_cmd_resp_bt_sys_check_result : BluetoothIModelCmd
    {
        public uint PeopleID { get; private set; }
        public ushort GameType { get; private set; }
        public ushort GameId { get; private set; }
        /// <summary>
        /// 检查结果
        /// </summary>
        public string Content { get; private set; }
        public override IModel_cmd GetData(DataStream reader)
        {
            base.GetData(reader);

            // Order: PeopleID (uint), GameType and GameId (ushort), then Content. Content stays
            // raw text and is not deserialized here.
            PeopleID = reader.ReadInt32();
            GameType = reader.ReadInt16();
            GameId = reader.ReadInt16();
            Content = reader.ReadString32();
            return this;
        }
    }

    //---
    public class Model_cmd_resp_bt_sys_cur_param : BluetoothIModelCmd
    {
        public ushort GameType { get; private set; }

        //V5使用
        public SubGameBaseTrainingParam GameParam { get; private set; }


        public override IModel_cmd GetData(DataStream reader)
        {
            base.GetData(reader);

            GameType = reader.ReadInt16();
            // Content is a local, so only the deserialized GameParam is kept after parsing.
            string Content = reader.ReadString32();

            // The game type chooses the class to deserialize into. SIMULTANEOUSVISION_CHECK,
            // EYE_POS_CHECK, STEREO_CHECK and NRA_PRA_CHECK use the base SubGameBaseTrainingParam,
            // so only its fields are filled. A type with no case leaves GameParam null.
            switch ((GAME_TYPE_ENUM)GameType)
            {
                //调节
                case GAME_TYPE_ENUM.ADJUST: GameParam = JsonUtility.FromJson<SubGameAdjustTrainingParam>(Content); break;
                //双眼平衡(同视）
                case GAME_TYPE_ENUM.SIMULTANEOUSVISION: GameParam = JsonUtility.FromJson<SubGameSimultaneousTrainingParam>(Content); break;
                //视标
                case GAME_TYPE_ENUM.BLEND: GameParam = JsonUtility.FromJson<SubGameExamTrainingParam>(Content); break;
                //立体
                case GAME_TYPE_ENUM.STEREO: GameParam = JsonUtility.FromJson<SubGameStereoTrainingParam>(Content); break;
                //调节检查 预备检查
                case GAME_TYPE_ENUM.ADJUST_CHECK_PRE: GameParam = JsonUtility.FromJson<SubGameAdjustCheckPreParam>(Content); break;
                //调节检查 
                case GAME_TYPE_ENUM.ADJUST_CHECK: GameParam = JsonUtility.FromJson<SubGameAdjustCheckParam>(Content); break;
                //双眼平衡（同视）检查
                case GAME_TYPE_ENUM.SIMULTANEOUSVISION_CHECK: GameParam = JsonUtility.FromJson<SubGameBaseTrainingParam>(Content); break;
                //眼位检查
                case GAME_TYPE_ENUM.EYE_POS_CHECK: GameParam = JsonUtility.FromJson<SubGameBaseTrainingParam>(Content); break;
                //视标检查
                case GAME_TYPE_ENUM.BLEND_CHECK: GameParam = JsonUtility.FromJson<SubGameBlendCheckParam>(Content); break;
                //立体检查
                case GAME_TYPE_ENUM.STEREO_CHECK: GameParam = JsonUtility.FromJson<SubGameBaseTrainingParam>(Content); break;
                //NRAPRA
                case GAME_TYPE_ENUM.NRA_PRA_CHECK: GameParam = JsonUtility.FromJson<SubGameBaseTrainingParam>(Content); break;
            }

            return this;
        }
    }

    public class Model_cmd_resp_bt_sys_loading_state : BluetoothIModelCmd
    {
        public ushort State { get; private set; }

        public string Content { get; private set; }

        public override IModel_cmd GetData(DataStream reader)
        {
            base.GetData(reader);

            // The ushort state comes before the Content string.
            State = reader.ReadInt16();
            Content = reader.ReadString32();
            return this;
        }
    }

    //---终端ota升级
    public class Model_cmd_resp_bt_update_apk_errorcrc32 : BluetoothIModelCmd
    {
        public string Crc32 { get; private set; }
        public override IModel_cmd GetData(DataStream reader)
        {
            base.GetData(reader);

            // The CRC value arrives as a string, not a number, and is stored unchanged.
            Crc32 = reader.ReadString32();
            return this;
        }
    }

    //---
    public class Model_cmd_resp_bt_training_results : BluetoothIModelCmd
    {
        #region 训练通用
        /// <summary>
        ///  用户ID
        /// </summary>
        public uint PeopleId { get; private set; }

        /// <summary>
        /// Declared without a default, unlike most properties below, which start at 999 or an empty
        /// string.
        /// </summary>
        public uint State { get; private set; }

        /// <summary>
        ///  游戏类型
        /// </summary>
        public uint GameType { get; private set; } = 999;

        /// <summary>
        ///  游戏ID
        /// </summary>
        public uint GameId { get; private set; } = 999;

        /// <summary>
        ///  训练时长,分钟
        /// </summary>
        public uint TrainTime { get; private set; } = 999;

        /// <summary>
        ///  总训练时长,分钟
        /// </summary>
        public uint SumTime { get; private set; } = 999;

        /// <summary>
        ///  训练精度,分数
        /// </summary>
        public string Accuracy { get; private set; } = "";

        /// <summary>
        ///  正确次数
        /// </summary>
        public uint CorrectCount { get; private set; } = 999;

        /// <summary>
        ///  错误次数
        /// </summary>
        public uint WrongCount { get; private set; } = 999;

        /// <summary>
        ///  总次数
        /// </summary>
        public uint TotalCount { get; private set; } = 999;

        /// <summary>
        ///  平均反应时间(或调节幅度,立体字段)
        /// </summary>
        public uint AveragePeriod { get; private set; } = 999;

        /// <summary>
        /// （调节和字母表字段）
        ///  P图案原始大小,圆圈大小，字母大小
        /// </summary>
        public uint POriPicSize { get; private set; } = 999;

        /// <summary>
        /// （调节和字母表字段）
        ///  N未知大小
        /// </summary>
        public uint NOriPicSize { get; private set; } = 999;

        /// <summary>
        /// （调节和字母表字段）
        ///  P当前大小
        /// </summary>
        public uint PPicSize { get; private set; } = 999;

        /// <summary>
        /// N当前大小
        /// </summary>
        public uint NPicSize { get; private set; } = 999;

        /// <summary>
        ///  左正镜球扣度数
        /// </summary>
        public uint LeftPosMirror { get; private set; } = 999;

        /// <summary>
        ///  左负镜球扣度数
        /// </summary>
        public uint LeftNegMirror { get; private set; } = 999;

        /// <summary>
        ///  右正镜球扣度数
        /// </summary>
        public uint RightPosMirror { get; private set; } = 999;

        /// <summary>
        ///  右负镜球扣度数
        /// </summary>
        public uint RightNegMirror { get; private set; } = 999;

        /// <summary>
        ///  P正确数
        /// </summary>
        public uint PosCorrectCount { get; private set; } = 999;

        /// <summary>
        ///  P总数
        /// </summary>
        public uint PosTotalCount { get; private set; } = 999;

        /// <summary>
        ///  P训练精度
        /// </summary>
        public string PosAccuracy { get; private set; } = "";

        /// <summary>
        ///  N正确数
        /// </summary>
        public uint NegCorrectCount { get; private set; } = 999;

        /// <summary>
        ///  N总数
        /// </summary>
        public uint NegTotalCount { get; private set; } = 999;

        /// <summary>
        ///  N训练精度
        /// </summary>
        public string NegAccuracy { get; private set; } = "";


        /// <summary>
        ///  调节较松
        /// </summary>
        public string Relax { get; private set; } = "";

        /// <summary>
        ///  调节紧张
        /// </summary>
        public string Nervous { get; private set; } = "";


        /// <summary>
        ///  通视时时长
        /// </summary>
        public uint ExamTongShiShi { get; private set; } = 999;

        /// <summary>
        ///  融合范围
        /// </summary>
        public uint ExamRHFucou { get; private set; } = 999;

        /// <summary>
        ///  分离范围
        /// </summary>
        public uint ExamRHDivide { get; private set; } = 999;

        /// <summary>
        ///  立体视
        /// </summary>
        public uint ExamStere { get; private set; } = 999;


        /// <summary>
        /// 综合分数
        /// </summary>
        public uint Score { get; private set; } = 999;

        /// <summary>
        ///	单筒发散近点共同(ms)
        /// </summary>
        public uint EyeNMT { get; private set; } = 999;

        /// <summary>
        ///	视力残立体视响应时间
        /// </summary>
        public uint TJResponsetime { get; private set; } = 999;

        /// <summary>
        ///	立体视
        /// </summary>
        public uint TJLockSightingMakeSize { get; private set; } = 999;

        /// <summary>
        ///	一个块 几个视标
        /// </summary>
        public uint TJLockGlass { get; private set; } = 999;

        /// <summary>
        ///	视差阈值
        /// </summary>
        public uint TSSStimulatebackground { get; private set; } = 999;

        /// <summary>
        ///	视差增量
        /// </summary>
        public uint TSSAlternateFlashingTime { get; private set; } = 999;

        /// <summary>
        ///	双眼同视融合机能训练method
        /// </summary>
        public uint FusionType { get; private set; } = 999;

        /// <summary>
        ///	双眼同视融合机能训练视标类型
        /// </summary>
        public uint SightingMarkType { get; private set; } = 999;

        /// <summary>
        ///	终端训练速度
        /// </summary>
        public uint speed { get; private set; }

        /// <summary>
        /// 终端水平位置
        /// </summary>
        public string levelpos { get; private set; }

        /// <summary>
        /// 终端垂直位置
        /// </summary>
        public string verticalpos { get; private set; }

        /// <summary>
        /// 终端分离范围
        /// </summary>
        public uint fusiondivide { get; private set; }

        /// <summary>
        /// 终端集合范围
        /// </summary>
        public uint fusionconverge { get; private set; }

        /// <summary>
        /// 终端立体视
        /// </summary>
        public uint stere { get; private set; }

        /// <summary>
        /// 终端视标是否开启闪光
        /// </summary>
        public uint isflash { get; private set; }

        /// <summary>
        /// 终端视标抑制值
        /// </summary>
        public uint inhibitionarg { get; private set; }

        /// <summary>
        /// 终端步跨
        /// </summary>
        public uint stepspan { get; private set; }


        /// <summary>
        ///	图片大小
        /// </summary>
        public uint Picsizetype { get; private set; }

        /// <summary>
        ///	融合训练图片归类，圆圈或者蜜蜂
        /// </summary>
        public uint Fusiontraintype{ get; private set; }
		

        /// <summary>
        /// Each property given a 999 or empty-string default is assigned here, so those defaults
        /// are seen only on an instance whose GetData has not run.
        /// </summary>
        public override IModel_cmd GetData(DataStream reader)
        {
            base.GetData(reader);

            // The read order is fixed by the payload and differs from the declaration order above.
            // For example, PPicSize is read right after AveragePeriod, while POriPicSize,
            // NOriPicSize and NPicSize come only after stepspan.
            PeopleId = reader.ReadInt32();
            GameType = reader.ReadInt32();
            GameId = reader.ReadInt32();
            TrainTime = reader.ReadInt32();
            SumTime = reader.ReadInt32();
            // Accuracy is a string between integer reads, so it must be read with ReadString32 at
            // exactly this position, or the fields after it shift.
            Accuracy = reader.ReadString32();
            CorrectCount = reader.ReadInt32();
            WrongCount = reader.ReadInt32();
            TotalCount = reader.ReadInt32();
            AveragePeriod = reader.ReadInt32();

            //V4新增通用字段
            PPicSize = reader.ReadInt32();
            // The four mirror values come in the order left positive, left negative, right
            // positive, right negative.
            LeftPosMirror = reader.ReadInt32();
            LeftNegMirror = reader.ReadInt32();
            RightPosMirror = reader.ReadInt32();
            RightNegMirror = reader.ReadInt32();
            ExamTongShiShi = reader.ReadInt32();
            ExamRHFucou = reader.ReadInt32();
            ExamRHDivide = reader.ReadInt32();
            ExamStere = reader.ReadInt32();
            Score = reader.ReadInt32();
            EyeNMT = reader.ReadInt32();
            TJResponsetime = reader.ReadInt32();
            TJLockSightingMakeSize = reader.ReadInt32();
            TJLockGlass = reader.ReadInt32();
            TSSStimulatebackground = reader.ReadInt32();
            TSSAlternateFlashingTime = reader.ReadInt32();
            FusionType = reader.ReadInt32();
            SightingMarkType = reader.ReadInt32();
            // speed through stepspan form one block of terminal values, in which levelpos and
            // verticalpos are the only strings.
            speed = reader.ReadInt32();
            levelpos = reader.ReadString32();
            verticalpos = reader.ReadString32();
            fusiondivide = reader.ReadInt32();
            fusionconverge = reader.ReadInt32();
            stere = reader.ReadInt32();
            isflash = reader.ReadInt32();
            inhibitionarg = reader.ReadInt32();
            stepspan = reader.ReadInt32();

            // The P and N size and count group follows the terminal block; PosAccuracy and
            // NegAccuracy are strings placed among its uints.
            POriPicSize = reader.ReadInt32();
            NOriPicSize = reader.ReadInt32();
            NPicSize = reader.ReadInt32();
            PosCorrectCount = reader.ReadInt32();
            PosTotalCount = reader.ReadInt32();
            PosAccuracy = reader.ReadString32();
            NegCorrectCount = reader.ReadInt32();
            NegTotalCount = reader.ReadInt32();
            NegAccuracy = reader.ReadString32();

            // Relax and Nervous are strings, and Picsizetype and Fusiontraintype are the last two
            // uints of the payload.
            Relax = reader.ReadString32();
            Nervous = reader.ReadString32();
            Picsizetype = reader.ReadInt32();
            Fusiontraintype = reader.ReadInt32();
   
            return this;
        }
        #endregion
    }

    /// <summary>
    /// Has no base class and does not touch the stream, so the reader's position is unchanged after
    /// GetData.
    /// </summary>
    public class Model_ : IModel_cmd
    {
        public IModel_cmd GetData(DataStream reader)
        {
            return this;
        }
    }


    /// <summary>
    /// Holds four device description strings. It does not implement IModel_cmd and does no parsing;
    /// values are set through the public setters.
    /// </summary>
    public class DeviceInfo
    {
        /// <summary>
        /// Backing fields for the lower-case properties below, each of which only reads or writes
        /// its own field.
        /// </summary>
        private string platform1;
        private string deviceModel1;
        private string versionInfo1;
        private string configVersionInfo1;

        public string platform { get => platform1; set => platform1 = value; }
        public string deviceModel { get => deviceModel1; set => deviceModel1 = value; }
        public string versionInfo { get => versionInfo1; set => versionInfo1 = value; }
        public string configVersionInfo { get => configVersionInfo1; set => configVersionInfo1 = value; }
    }
}
