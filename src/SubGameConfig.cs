/*
 * Holds static lookup data for the checks and training games. This covers instruction texts built
 * line by line with Unity rich-text bold tags, stage constants, rotations for four directions, and
 * small mappings from indexes or enum values to display strings. The NRA and PRA helpers index
 * into NRAPRA_GLASS_PARAM and treat 999 as "no value". SendCheckDataToTcpServer sends 999 when a
 * result is missing.
 */
using System.Collections.Generic;
using UnityEngine;


namespace MyopiaControl.Scripts
{
    /// <summary>
    /// DescribeStrs holds seven texts read by list position. Each AppendLine ends its line with
    /// Environment.NewLine, and the &lt;b&gt; tags render bold only where rich text is enabled.
    /// </summary>
    public static class SubGameConfig
    {
        /// <summary>
        /// 每一项开始检查之前的描述信息
        /// </summary>
        public static List<string> DescribeStrs = new List<string>
        {
            new System.Text.StringBuilder()
                .AppendLine("<b>操作过程:</b>")
                .AppendLine("1、请仔细观察视标，说出E视标的开口方向。")
                .AppendLine("2、命令词分别为向（上、下、左、右），朝（上、下、左、右）")
                .AppendLine("（上、下、左、右）边，（上、下、左、右）面、（上、下、左、")
                .AppendLine("右）方。")
                .AppendLine("")
                .AppendLine("<b>注意事项：</b>")
                .AppendLine("请使用普通话，尽量口齿清晰和言语标准。")
                .ToString(),
            new System.Text.StringBuilder()
                .AppendLine("<b>操作过程:</b>")
                .AppendLine("请仔细观察视标，说出是（上、下、左、右）哪边的视标离你近")
                .AppendLine("")
                .AppendLine("<b>注意事项：</b>")
                .AppendLine("请使用普通话，尽量口齿清晰和言语标准。")
                .ToString(),
            new System.Text.StringBuilder()
                .AppendLine("<b>操作过程:</b>")
                .AppendLine("点击\"开始\"按钮，先进行散开检查，仔细观察图片，当用户所看到")
                .AppendLine("的图像变成两个的时候，点击\"标记破裂点\"按钮。再次点击\"开始\"")
                .AppendLine("按钮进行集合检查，同上。如需重新开始检查，点击\"重置\"按钮。")
                .AppendLine("")
                .AppendLine("<b>参数设置：</b>")
                .AppendLine("点击\"展开\"可显示参数设置内容，不建议用户自行修改检查参数，")
                .AppendLine("如需修改请在医生指导下进行。聚散灵敏度：是指图片移动的频率")
                .AppendLine("数值越小移动越慢，数值越大移动越快，默认值为0.4°/秒。")
                .ToString(),
            new System.Text.StringBuilder()
                .AppendLine("<b>操作过程:</b>")
                .AppendLine("用语音说出括号内的文字，例如看到两个物体回答“向上”，或者您")
                .AppendLine("把看到的个数告诉医生")
                .AppendLine("")
                .AppendLine("<b>注意事项：</b>")
                .AppendLine("请使用普通话，尽量口齿清晰和言语标准。")
                .ToString(),
            new System.Text.StringBuilder()
                .AppendLine("<b>操作过程:</b>")
                .AppendLine("1、请仔细观察融合后的图形，等待答案出来后，请用语音回答")
                .AppendLine("或者方向键选择您前面看到的图形与方框内哪个方位的图像一致。")
                .AppendLine("2、命令词分别为向（上、下、左、右），朝（上、下、左、右）")
                .AppendLine("（上、下、左、右）边，（上、下、左、右）面、（上、下、左、")
                .AppendLine("右）方。")
                .AppendLine("3、手动模式:按左键扩大范围，按右键回退，按上键进入选择界面")
                .AppendLine("")
                .AppendLine("<b>注意事项：</b>")
                .AppendLine("请使用普通话，尽量口齿清晰和言语标准。")
                .ToString(),
            new System.Text.StringBuilder()
                .AppendLine("<b>操作过程:</b>")
                .AppendLine("水平眼位：使用左右方向键移动线条与圆点重合，按上方向键确定。")
                .AppendLine("垂直眼位：使用上下方向键移动线条与圆点重合，按左方向键确定。")
                .ToString(),
            new System.Text.StringBuilder()
                .AppendLine("<b>操作过程:</b>")
                .AppendLine("请使用左右方向键移动图片，将两个不完整的“E”字拼接完整，")
                .AppendLine("按上方向键确定。")
                .AppendLine("")
                .AppendLine("<b>注意事项：</b>")
                .AppendLine("请使用普通话，尽量口齿清晰和言语标准。")
                .ToString(),
        };

        /// <summary>
        /// Keyed by number rather than by position. Only 0, 6 and 7 have texts, so other keys find
        /// nothing and the indexer throws KeyNotFoundException for them. The text for key 0 matches
        /// the first DescribeStrs entry.
        /// </summary>
        public static Dictionary<ushort, string> Train_Game_DescribeStrs =new Dictionary<ushort, string>
        {
            {0,new System.Text.StringBuilder()
                .AppendLine("<b>操作过程:</b>")
                .AppendLine("1、请仔细观察视标，说出E视标的开口方向。")
                .AppendLine("2、命令词分别为向（上、下、左、右），朝（上、下、左、右）")
                .AppendLine("（上、下、左、右）边，（上、下、左、右）面、（上、下、左、")
                .AppendLine("右）方。")
                .AppendLine("")
                .AppendLine("<b>注意事项：</b>")
                .AppendLine("请使用普通话，尽量口齿清晰和言语标准。")
                .ToString()},
            {7,new System.Text.StringBuilder()
                .AppendLine("<b>操作过程:</b>")
                .AppendLine("请仔细观察E视标的开口方向。")
                .AppendLine("使用语音说出对应的方向，或按下键盘上对应的方向键，使下落方块落在下方缺口处。")
                .ToString()},
            {6,new System.Text.StringBuilder()
                .AppendLine("<b>操作过程:</b>")
                .AppendLine("请仔细观察E字母的开口方向，从左向右依次使用语言说出对应的方向")
                .AppendLine("或按下键盘上对应的方向键")
                .ToString()},
        };

        /// <summary>
        /// 每一项开始检查的相关参数。
        /// </summary>
        public const ushort STAGE_TIME = 300;//一个大项的时间数(单位s)

        public const ushort STAGE_ADJUST_CHANGE_E_SIZE = 90;
        public const float STAGE_ADJUST_CLEARANCE_ACCURACY = 0.8f;
        /// <summary>
        /// Each rotation turns only around Z. Unity treats positive Z as counter-clockwise, so an
        /// object facing right at 0° faces up at 90°, left at 180° and down at 270°.
        /// </summary>
        public static readonly Quaternion LeftQuaternion = Quaternion.Euler(0, 0, 180f);
        public static readonly Quaternion RightQuaternion = Quaternion.Euler(0, 0, 0);
        public static readonly Quaternion UpQuaternion = Quaternion.Euler(0, 0, 90f);
        public static readonly Quaternion DownQuaternion = Quaternion.Euler(0, 0, 270f);

        /// <summary>
        /// 获取调节行索引
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public static uint GetAdjustRealMotorIndex(uint index)
        {
            // Maps 0, 1, 2 and 3 to 0, 3, 5 and 7. Any other index is logged as an error and
            // returns 0, the same result as index 0, so the return value alone cannot tell a bad
            // index from the first one.
            switch (index)
            {
                case 0:
                    return 0;
                case 1:
                    return 3;
                case 2:
                    return 5;
                case 3:
                    return 7;
                default:
                    Logger.LogError(string.Format("GetAdjustRealMotorIndex error index:{0}", index));
                    return 0;
            }
        }
        public static string GetEye(EYES_DONOT yb)
        {
            // The three known values return Chinese labels; anything else returns the English
            // "None".
            switch (yb)
            {
                case EYES_DONOT.LEFT:
                    return "左眼";
                case EYES_DONOT.RIGHT:
                    return "右眼";
                case EYES_DONOT.BOTH:
                    return "双眼";
                default:
                    return "None";
            }
        }

        /// <summary>
        /// Holds 24 labels, indexed 0 to 23 by the nra and pra values. Both helpers below index it
        /// directly, so any value of 24 or more other than 999 throws IndexOutOfRangeException.
        /// </summary>
        public static readonly string[] NRAPRA_GLASS_PARAM = new string[] { "遮挡", "红蓝", "<-1.25D", "+1.00D", 
            "-1.25D", "+1.25D", "-1.50D", "+1.75D", "-2.00D", "+2.25D", 
            "-2.50D", "-3.00D", "<-1.25D", "<+1.25D", "<-1.50D", "+1.25D",
            "-1.50D", "+1.50D", "-1.75D", "+2.00D", "-2.25D", "+2.50D",
            "-2.75D", ">-3.00D"}; 

        public static string GetGameTypeName(GAME_TYPE_ENUM gameType)
        {
            // Unlisted values fall back to the enum member name via ToString.
            switch (gameType)
            {
                case GAME_TYPE_ENUM.ADJUST:
                    return "调节";
                case GAME_TYPE_ENUM.ADJUST_CHECK_PRE:
                    return "调节检查引导";
                case GAME_TYPE_ENUM.ADJUST_CHECK:
                    return "调节检查";
                case GAME_TYPE_ENUM.BLEND:
                    return "融合";
                case GAME_TYPE_ENUM.BLEND_CHECK:
                    return "融合检查";
                case GAME_TYPE_ENUM.NRA_PRA_CHECK:
                    return "正负相对调节检查";
                case GAME_TYPE_ENUM.SIMULTANEOUSVISION:
                    return "同时视";
                case GAME_TYPE_ENUM.EYE_POS_CHECK:
                    return "眼位检查";
                case GAME_TYPE_ENUM.SIMULTANEOUSVISION_CHECK:
                    return "同时视检查";
                case GAME_TYPE_ENUM.STEREO:
                    return "立体视";
                case GAME_TYPE_ENUM.STEREO_CHECK:
                    return "立体视检查";
                default:
                    return gameType.ToString();
            }
        }

        /// <summary>
        /// 负相对的文字显示---界面专用
        /// </summary>
        /// <param name="nra"></param>
        /// <returns></returns>
        public static string GetNRAContent(uint nra, bool isNeedArrow = false)
        {
            // 999 is what SendCheckDataToTcpServer uploads when there is no NRA or PRA result, and
            // it is shown as "-".
            if (nra == 999)
            {
                return "-";
            }
            var content = SubGameConfig.NRAPRA_GLASS_PARAM[nra];
            // The arrow is added only for indexes 3, 5, 13, 15 and 17. Example: nra 3 with
            // isNeedArrow gives "+1.00D↓", while nra 4 gives "-1.25D" either way.
            if (isNeedArrow)
            {
                switch (nra)
                {
                    case 3:
                    case 5:
                    case 13:
                    case 15:
                    case 17:
                        content += "↓";
                        break;
                }
            }
            return content;
        }

        /// <summary>
        /// 正相对的文字显示---界面专用
        /// </summary>
        /// <param name="pra"></param>
        /// <returns></returns>
        public static string GetPRAContent(uint pra, bool isNeedArrow = false)
        {
            if (pra == 999)
            {
                return "-";
            }
            var content = SubGameConfig.NRAPRA_GLASS_PARAM[pra];
            if (isNeedArrow)
            {
                // The PRA arrow rule differs from the NRA one: it covers every index below 10,
                // plus 12, 14, 16 and 18. Example: pra 12 gives "<-1.25D↓", and pra 11 gives
                // "-3.00D" with no arrow.
                if (pra < 10 || pra == 12 || pra == 14 || pra == 16 || pra == 18)
                {
                    content += "↓";
                }
            }
            return content;
        }
    }
}
