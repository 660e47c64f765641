/*
 * Numbers every message exchanged with the B device and the server as ushort constants. These
 * values are the first header field of a packet and the keys of ProtoManager and the bridge
 * callback tables. Outgoing B messages use 24998 and 25000–25030, and incoming B messages use
 * 15000–15029 plus 19998 and 19999. Server requests use 10001–10451 and server replies use
 * 20001–20452. Many replies share their last four digits with their request. A reply that carries
 * a list usually arrives as _suc item messages, followed by an _over message one number higher.
 */
namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Holds only const fields, so each value can serve as a case label, as
    /// ProtoManager.TryDeserialize does with cmd_heart and cmd_resp_bt_heart.
    /// </summary>
    public class NetProtocols
    {
        #region 发给B机的

        /// <summary>
        /// Value 0 is also used by cmd_heart, so any table keyed by protocol number treats the two
        /// names as one entry.
        /// </summary>
        public const ushort cmd_req_bt_ = 0;
        /// <summary>
        /// The outgoing heartbeat is 24998, while its incoming counterpart cmd_resp_bt_heart is
        /// 19998; the two sit in different ranges.
        /// </summary>
        public const ushort cmd_req_bt_heart = 24998; //给B机的心跳包

        /// <summary>
        /// Outgoing B requests count up from here. Many have a B reply exactly 10000 lower, for
        /// example 25000 with 15000 and 25006 with cmd_resp_bt_running_state at 15006.
        /// </summary>
        public const ushort cmd_req_bt_connected_confirmed = 25000;    //发送给单片机的时间参数（共11位-确认连接成功）收

        /// <summary>
        /// The number 10000 lower, 15001, is cmd_resp_bt_after_setparams_serial, so the offset
        /// holds by number even where the names differ.
        /// </summary>
        public const ushort cmd_req_bt_training_params = 25001;        //发送给单片机的时间参数（共11位-确认设置B机参数）发
        public const ushort cmd_req_bt_begin_training_confirmed = 25002;   //发送给单片机的时间参数（共4位-确认开始训练）


        public const ushort cmd_req_bt_e_orientation = 25003;          //发送给单片机的时间参数（共7位-调节眼球朝向）

        public const ushort cmd_req_bt_e_identify_results = 25004;     //发送给单片机的时间参数（共7位-识别眼球）

        public const ushort cmd_req_bt_training_results = 25005;       //发送给单片机的时间参数（共7位-发送训练结果）

        public const ushort cmd_req_bt_running_state = 25006;          //发送给单片机的时间参数（共4位-运行状态）

        public const ushort cmd_req_bt_change_devicename = 25007;          //发送给单片机的时间参数（共11位-修改名称）


        /// <summary>
        /// 25008 to 25011 form one consecutive block; 15008, 15009 and 15011 sit 10000 below three
        /// of them.
        /// </summary>
        public const ushort cmd_req_bt_is_need_update = 25008;         //是否需要更新apk c->

        public const ushort cmd_req_bt_update_apk_begin = 25009;       //更新apk开始 c->

        public const ushort cmd_req_bt_update_apking = 25010;      //更新apk中g c->

        public const ushort cmd_req_bt_update_apk_end = 25011;         //更新apk结束 c->


        public const ushort cmd_req_bt_A_recognition_result = 25012;   //发送给单片机的时间参数（共4位-A偏移量的识别结果）

        public const ushort cmd_req_bt_up_param = 25013;   //发送给单片机的时间参数（共24位-微调参数）
        public const ushort cmd_req_bt_begin_check = 25014;    //发送给单片机的时间参数（共4位-开始药物训练）

        public const ushort cmd_req_bt_blend_state_change = 25015; //发送给单片机的时间参数（共4位--眼球近点融合状态改变下放）
        public const ushort cmd_req_bt_request_training_param = 25016; //发送给单片机的时间参数（共4位--b获得当前训练参数）

        public const ushort cmd_req_bt_please_wait_seconds = 25017;    //发送给单片机的时间参数（共5位--b获得正在矫正视差提示）

        public const ushort cmd_req_bt_up_sound = 25018;   //发送给单片机的时间参数（共6位--b运行过程中的上调百分比）
        public const ushort cmd_req_bt_get_sound = 25019;  //发送给单片机的时间参数（共4位--b获得当前上调幅度大小）
        public const ushort cmd_req_bt_changeinputcontrol = 25020; //发送给单片机的时间参数（共4位--修改手机 座椅 位置同步 开关）

        public const ushort cmd_req_bt_changeYSY = 25021; //发送给单片机的时间参数（共4位--修改同视差器 摘取 佩戴 开关）

        public const ushort cmd_req_bt_blend_move_self = 25022; //发送给单片机的时间参数（共4位--修改用户进行调整拉开融合 是否进行中）

        public const ushort cmd_req_bt_blend_rest = 25023; //发送给单片机的时间参数（共4位--暂时休息一下）

        public const ushort cmd_req_bt_eye_pos = 25024; //发送给单片机的时间参数（共8位--B暂停时移动电机）

        public const ushort cmd_req_bt_eye_pos_sure = 25025; //发送给单片机的时间参数（共4位--B暂停时移动电机确认）

        public const ushort cmd_req_bt_stereo_ckeck_end = 25026; //发送给单片机的时间参数（共4位--完成始动性集合功能检查）

        public const ushort cmd_req_bt_adjust_check = 25027; //发送给单片机的时间参数（共4位--完成正负融合力检查）

        public const ushort cmd_req_bt_your_need_send_log = 25028; //发送给单片机的时间参数（共4位--让B获得自己的信息）

        public const ushort cmd_req_bt_pranra_check = 25029; //发送给单片机的时间参数（共4位--远近点检查）

        /// <summary>
        /// 25030 is the highest outgoing B number.
        /// </summary>
        public const ushort cmd_req_bt_check_end_to_b = 25030; // 通知B设备，检查完成

        #endregion

        #region 发给服务器的

        /// <summary>
        /// Server requests sit in the 10000s. Most have a reply at the same number plus 10000, for
        /// example cmd_peopleinfo_req 10121 and cmd_peopleinfo_suc 20121. Login is an exception:
        /// its outcome comes back as 20002 or 20005, while 20001 is a separate message.
        /// </summary>
        public const ushort cmd_login_req = 10001;    //登录
        public const ushort cmd_register_req = 10011;     //注册
        public const ushort cmd_telphonecode_req = 10021;     //发送手机验证码
        public const ushort cmd_newtelphonecode_req = 10022;      //发送更改手机验证码
        public const ushort cmd_changepwd_req = 10031;        //修改密码
        public const ushort cmd_userinfo_req = 10041;         //请求个人信息
        public const ushort cmd_updateusername_req = 10051;  //个人信息修改昵称
        public const ushort cmd_updateuserpwd_req = 10061;       //个人信息修改密码
        public const ushort cmd_updateuserface_req = 10071;       //个人信息修改头像
        public const ushort cmd_updateusertel_req = 10081;        //个人信息修改手机
        /// <summary>
        /// List requests like this one are answered by item messages at +10000 and a closing
        /// message one higher, here 20091 and then 20092.
        /// </summary>
        public const ushort cmd_peoplelist_req = 10091;          //设备信息列表
        public const ushort cmd_newpeople_req = 10101;      //添加设备
        public const ushort cmd_peopleupdate_req = 10111;     //修改设备
        public const ushort cmd_peopleinfo_req = 10121;       //请求设备详细信息
        public const ushort cmd_peopletrainchange_req = 10131;        //新的游戏参数配置
        /// <summary>
        /// 10135 sits between 10131 and 10141, and its reply 20135 keeps the +10000 rule.
        /// </summary>
        public const ushort cmd_peopletraindel_req = 10135;//重置训练参数
        public const ushort cmd_peopletraininfo_req = 10141;      //查看设备训练数据
        public const ushort cmd_peopletrainoldinfo_req = 10145;   //查看历史训练数据

        public const ushort cmd_peopleronghelist_req = 10171;    //查看融合弹性信息列表
        public const ushort cmd_peoplelitishilist_req = 10181;    //查看集合弹性信息列表
        public const ushort cmd_peopletrainlist_req = 10191;      //设备使用次数列表
        /// <summary>
        /// Placed here by topic but numbered 10351; only the values matter, not the order of the
        /// lines. Its replies are 20351 and 20352.
        /// </summary>
        public const ushort cmd_peoplechecklist_req = 10351;      //设备检查查看记录

        public const ushort cmd_peoplerechargelist_req = 10201;	 //设备充值列表
        public const ushort cmd_peoplerecharge_req = 10211;      //设备充值
        public const ushort cmd_peopletrainup_req = 10221;       //设备时间计划参数上调
        public const ushort cmd_peoplestarttrain_req = 10231;    //设备开始训练通知
        public const ushort cmd_peopleendtrain_req = 10241;      //设备停止训练通知
        public const ushort cmd_peoplepausetrain_req = 10251;    //设备暂停训练通知
        public const ushort cmd_userapparatus_req = 10261;       //用户购买的机器信息
        public const ushort cmd_userapparatusdel_req = 10271;    //设备解除绑定
        public const ushort cmd_peoplearg_req = 10281;

        public const ushort cmd_peoplesome_req = 10301;      //扫码绑定
        public const ushort cmd_peoplesomebind_req = 10311;   //扫码绑定
        public const ushort cmd_peopledel_req = 10321;       //扫码解绑
        public const ushort cmd_peopleexam_req = 10331;      //训练考试
        public const ushort cmd_peoplechecking_req = 10335;      //训练考试
        public const ushort cmd_peoplecheck_up = 10342;       //发送检测数据
        public const ushort cmd_peoplecheckend_req = 10345;      //训练考试
        public const ushort cmd_peoplecheckid_req = 10355;       //检查数据详细

        public const ushort cmd_peopleadjustlist_req = 10361; //同视差列表查看
        public const ushort cmd_peopleadjusteyelist_req = 10365; //调整参数列表查看

        public const ushort cmd_peoplechangejp_req = 10371;       //训练改为集合训练
        public const ushort cmd_peoplechangedomeye_req = 10381;//训练改为单眼训练
        public const ushort cmd_peoplechangecontrol_req = 10391;//控件给B机的开关

        public const ushort cmd_manualentry_req = 10401;///< 手动录入检查数据
        public const ushort cmd_manualentryt_listreq = 10411;//手动录入检查列表
        public const ushort cmd_manualentryt_idreq = 10421;/*!< 手动录入检查数据记录条*/
        public const ushort cmd_gameinfo_req = 10431;



        /// <summary>
        /// 10441 and 10451 continue the +10000 scheme, with replies 20441 and 20451 and the closing
        /// message 20452.
        /// </summary>
        public const ushort cmd_peopletrainrestart_req = 10441; //重新训练
        public const ushort cmd_peopletraininginfo_req = 10451;

        #endregion

        #region 接收B机的

        /// <summary>
        /// 19999 and 19998 fall inside the 15000–19999 range that ProtoManager.TryDeserialize uses
        /// to copy a packet's version into NetConfig.B_VERSION_ID, so serial-error and heartbeat
        /// packets update it too.
        /// </summary>
        public const ushort cmd_resp_bt_serial_error = 19999;          //串口数据校验错误
        /// <summary>
        /// InnerNetBridge.Invoke compares against this value to skip its JSON log, and
        /// ProtoManager.TryDeserialize skips one log line for it.
        /// </summary>
        public const ushort cmd_resp_bt_heart = 19998;//给B机的心跳包

        /// <summary>
        /// Lower bound of that version-copy range; incoming B replies count up from here to 15029.
        /// </summary>
        public const ushort cmd_resp_bt_connected_confirmed = 15000;    //接收单片机确认收到连接
        public const ushort cmd_resp_bt_after_setparams_serial = 15001; //设置好参数 接受新的获取流水信号
        public const ushort cmd_resp_bt_begin_training_confirmed = 15002;   //给单片机开始确认信号
        public const ushort cmd_resp_bt_e_orientation = 15003;         //接收单片机回复的眼睛当前朝向
        public const ushort cmd_resp_bt_e_identify_results = 15004;    //接收单片机回复的眼睛识别结果
        public const ushort cmd_resp_bt_training_results = 15005;      //接收单片机回复的训练数据
        public const ushort cmd_resp_bt_running_state = 15006;         //接收单片机回复状态
        public const ushort cmd_resp_bt_change_devicename = 15007;         //接收单片机回复修改名称


        public const ushort cmd_resp_bt_is_need_update = 15008;//apk更新crc32错误 收

        public const ushort cmd_resp_bt_update_apk_errorcrc32 = 15009; //更新crc32错误 c->

        public const ushort cmd_resp_bt_confirm_update_apk = 15011; //单片机确认更新调 发

        public const ushort cmd_resp_bt_change_gametype = 15012; //修改训练方式 收
        public const ushort cmd_resp_bt_sys_check_result = 15013; //检查系统正确性结果 发
        public const ushort cmd_resp_bt_sys_check_last_result = 15014; //检查系统正确性的最近一次的结果 发

        public const ushort cmd_resp_bt_sys_blend_init_param = 15015; // 发送单片机的升级数据 收
        public const ushort cmd_resp_bt_blend_confirm = 15016; // 矫正视差 c->

        public const ushort cmd_resp_bt_sys_cur_param = 15017; // 当前训练的参数 发
        public const ushort cmd_resp_bt_sys_loading_state = 15018; // 单片机开机过程中的状态

        public const ushort cmd_resp_bt_change_jp_complete = 15019; // 更改为集合完成
        public const ushort cmd_resp_bt_response_training_param = 15020; // 获取当前训练参数给C
        public const ushort cmd_resp_bt_change_sound_complete = 15021; // 更改音量大小完成
        public const ushort cmd_resp_bt_get_sound_complete = 15022; // 获取音量大小完成
        public const ushort cmd_resp_bt_blend_move_self_process = 15023; //  用戶正在調整雙眼看到的圖片是否可以融合中
        /// <summary>
        /// Written before 15024, but only the values matter; 15023 to 15026 are all distinct.
        /// </summary>
        public const ushort cmd_resp_bt_step_to_check = 15025; // 让C跳转到训练前检查页面
        public const ushort cmd_resp_bt_eye_pos = 15024; // B暂停状态，反馈当前位置
        public const ushort cmd_resp_bt_b_receive_over = 15026; // 训练参数已经反馈到电机结束检查页面，需要更新结束界面

        public const ushort cmd_resp_bt_sys_b_other_info = 15027; // B发送当日随机到的电压值到C
        public const ushort cmd_resp_bt_sys_b_log = 15028;
        /// <summary>
        /// 15029 is the highest incoming B number apart from 19998 and 19999.
        /// </summary>
        public const ushort cmd_resp_bt_motor_error = 15029; // B发送电机故障

        #endregion

        #region 接收服务器的

        /// <summary>
        /// Zero is below the 20000 test in InnerNetBridge.Invoke, so a response reporting protocol
        /// 0 removes no request delay entry, and ProtoManager.TryDeserialize leaves it out of one
        /// log line.
        /// </summary>
        public const ushort cmd_heart = 0;//心跳包
        /// <summary>
        /// Every constant from here to the end of this region is at least 20001. This puts all of
        /// them above the 20000 threshold that InnerNetBridge.Invoke uses to remove the matching
        /// request's delay entry.
        /// </summary>
        public const ushort cmd_logoned_squeeze = 20001;       //其它设备登录
        public const ushort cmd_login_scuess = 20002;       //登录成功
        public const ushort cmd_msg_sent = 20003;         //已经发送短信
        public const ushort cmd_userdata_finish = 20004;       //用户数据发送完成
        /// <summary>
        /// Login failure is 20005, while the login request is 10001.
        /// </summary>
        public const ushort cmd_login_fialed = 20005;       //账号或密码错误
        public const ushort cmd_register_suc = 20011;       //注册成功
        /// <summary>
        /// Failure codes are often the success code plus one, as with 20011/20012 and 20101/20102.
        /// </summary>
        public const ushort cmd_register_err = 20012;       //注册失败
        public const ushort cmd_telphonecode_suc = 20021;     //验证码发送成功
        public const ushort cmd_newtelphonecode_suc = 20022;      //验证码发送成功
        public const ushort cmd_changepwd_suc = 20031;       //修改密码成功
        public const ushort cmd_userinfo_suc = 20041;        //返回用户信息
        public const ushort cmd_updateusername_suc = 20051; //修改昵称成功及头像
        public const ushort cmd_updateuserpwd_suc = 20061;       //修改密码成功
        public const ushort cmd_updateuserpwd_err = 20062;      //修改密码结果验证失败
        public const ushort cmd_updateuserface_suc = 20071;       //修改头像成功
        public const ushort cmd_updateusertel_suc = 20081;       //修改手机成功
        /// <summary>
        /// Together with 20092, this is the kind of pair that ProtoManager.AddProtocol&lt;T, K&gt;
        /// registers. ProtoFuncData buffers the items of each 20091 message and hands them over
        /// when 20092 arrives.
        /// </summary>
        public const ushort cmd_peoplelist_suc = 20091;        //返回设备列表条
        public const ushort cmd_peoplelist_over = 20092;      //设备信息列表完成
        public const ushort cmd_newpeople_suc = 20101;     //添加设备成功
        public const ushort cmd_newpeople_err = 20102;     //添加设备失败
        public const ushort cmd_peopleupdate_suc = 20111;    //修改记录成功
        public const ushort cmd_peopleupdate_err = 20112;    //修改记录失败
        public const ushort cmd_peopleinfo_suc = 20121;       //返回设备详细信息
        public const ushort cmd_peopletrainchange_suc = 20131;      //新的游戏参数配置  
        public const ushort cmd_peopletraindel_suc = 20135;      //新的游戏参数配置  
        /// <summary>
        /// 20141/20142 and 20145/20146 are two separate item/closing pairs, so each pair needs its
        /// own ProtoFuncData registration.
        /// </summary>
        public const ushort cmd_peopletraininfo_suc = 20141;     //返回设备训练数据条
        public const ushort cmd_peopletraininfo_over = 20142;     //返回设备训练数据条结束
        public const ushort cmd_peopletrainoldinfo_suc = 20145;  //返回设备最近历史训练数据条
        public const ushort cmd_peopletrainoldinfo_over = 20146;  //返回设备最近历史训练数据条结束

        /// <summary>
        /// 20171/20172 and 20181/20182 follow the same item-then-closing pattern, answering 10171
        /// and 10181.
        /// </summary>
        public const ushort cmd_peopleronghelist_suc = 20171;     //查看融合弹性信息列表
        public const ushort cmd_peopleronghelist_over = 20172;     //查看融合弹性信息列表
        public const ushort cmd_peoplelitishilist_suc = 20181;     //查看集合弹性信息列表
        public const ushort cmd_peoplelitishilist_over = 20182;     //查看集合弹性信息列表
        public const ushort cmd_peopletrainlist_suc = 20191;       //设备使用次数列表
        public const ushort cmd_peopletrainlist_over = 20192;      //设备使用次数列表结束
        public const ushort cmd_peoplechecklist_suc = 20351;          //设备检查查看记录
        public const ushort cmd_peoplechecklist_over = 20352;        //设备检查查看记录结束


        /// <summary>
        /// 20201 carries list items and 20202 closes the list, while 20211 answers the single
        /// recharge request 10211.
        /// </summary>
        public const ushort cmd_peoplerechargelist_suc = 20201;   //设备充值成功
        public const ushort cmd_peoplerechargelist_over = 20202;      //返回充值列表结束
        public const ushort cmd_peoplerecharge_suc = 20211;   //设备充值成功

        public const ushort cmd_peopletrainup_suc = 20221;        //返回设备时间计划参数上调
        public const ushort cmd_peoplestarttrain_suc = 20231;     //返回设备开始训练状态
        public const ushort cmd_peopleendtrain_suc = 20241;       //返回设备停止训练状态
        /// <summary>
        /// Numbered 20242, one above the stop reply 20241 rather than one above the start reply
        /// 20231.
        /// </summary>
        public const ushort cmd_peoplestarttrain_err = 20242;      //开始训练失败
        public const ushort cmd_peoplepausetrain_suc = 20251;     //返回设备暂停训练状态
        public const ushort cmd_userapparatus_suc = 20261;        //返回用户购买的机器信息
        public const ushort cmd_userapparatusdel_suc = 20271;     //返回设备解除绑定
        public const ushort cmd_peoplesome_suc = 20301;       //扫码查询成功
        public const ushort cmd_peoplesome_err = 20302;      //扫码查询成功但无此用户
        public const ushort cmd_peoplesomebind_suc = 20311;       //扫码绑定
        public const ushort cmd_peoplesomebind_err = 20312;    //扫码绑定
        public const ushort cmd_peopledel_suc = 20321;        //扫码解绑
        public const ushort cmd_peoplecheck_suc = 20331;        //检查成功
        public const ushort cmd_peoplecheck_err = 20332;      //检查失败
        public const ushort cmd_peoplechecking_suc = 20335;       //数据获取检查
        public const ushort cmd_peoplecheck_upsuc = 20341;       //发送检测数据
        public const ushort cmd_peoplecheckend_suc = 20345;       //检查成功更改状态

        /// <summary>
        /// Follows the +10000 rule from cmd_peoplecheckid_req 10355.
        /// </summary>
        public const ushort cmd_peoplecheckid_suc = 20355;//检查数据详细

        /// <summary>
        /// 20361/20362 and 20365/20366 answer requests 10361 and 10365. No request in this class is
        /// numbered 10363, the number that 20363/20364 would pair with.
        /// </summary>
        public const ushort cmd_peopleadjustlist_suc = 20361; //同视差成功
        public const ushort cmd_peopleadjustlist_over = 20362;//同视差结束

        public const ushort cmd_peopleeyelist_suc = 20363; //调整参数成功
        public const ushort cmd_peopleeyelist_over = 20364;//调整参数结束
        public const ushort cmd_peopleadjusteyelist_suc = 20365; //调整参数成功
        public const ushort cmd_peopleadjusteyelist_over = 20366;//调整参数结束


        public const ushort cmd_peoplechangejp_suc = 20371; //训练改为集合训练


        public const ushort cmd_peoplechangedomeye_suc = 20381; //训练改为单眼训练
        public const ushort cmd_peoplechangecontrol_suc = 20391;//控件给B机的开关

        public const ushort cmd_manualentryt_suc = 20401;///< 手动录入检查数据成功
        public const ushort cmd_manualentryt_listsuc = 20411;//手动录入检查列表
        public const ushort cmd_manualentryt_listover = 20412;//手动录入检查列表
        public const ushort cmd_manualentryt_idsuc = 20421;///< 手动录入检查数据记录条
        /// <summary>
        /// 20431/20432 form a list pair for request 10431, and ProtoFuncData buffers them like the
        /// others.
        /// </summary>
        public const ushort cmd_gameinfo_suc = 20431;
        public const ushort cmd_gameinfo_over = 20432;

        public const ushort cmd_peopletrainrestart_suc = 20441; //重新训练
        /// <summary>
        /// 20451/20452 is the highest list pair and answers request 10451.
        /// </summary>
        public const ushort cmd_peopletraininginfo_suc = 20451;    //返回设备训练数据条
        public const ushort cmd_peopletraininginfo_over = 20452;    //返回设备训练数据条结束
        #endregion
    }

}
