/*
 * Event names for panel opening, closing and refreshing, login, settings, training and update
 * progress, defined as string constants whose values match their identifiers. PanelEventsCenter
 * keeps one static Notifier shared by all code that uses it. Since senders and listeners refer to
 * the same constants, renaming a constant's value changes the event name for everyone that uses
 * it, while renaming the identifier alone does not.
 */
using UnityEngine;

namespace MyopiaControl.Scripts
{
    /// <summary>
    /// 全局界面事件
    /// </summary>
    public class PanelEvents
    {
        /// <summary>登录界面打开</summary>
        public const string PANEL_LOGIN_VIEW_OPEN = "PANEL_LOGIN_VIEW_OPEN";
        /// <summary>登录界面关闭</summary>
        public const string PANEL_LOGIN_VIEW_CLOSE = "PANEL_LOGIN_VIEW_CLOSE";
        /// <summary>忘记密码界面打开</summary>
        public const string PANEL_PASSWORD_VIEW_OPEN = "PANEL_PASSWORD_VIEW_OPEN";
        /// <summary>忘记密码界面关闭</summary>
        public const string PANEL_PASSWORD_VIEW_CLOSE = "PANEL_PASSWORD_VIEW_CLOSE";
        /// <summary>再次修改密码界面打开</summary>
        public const string PANEL_AGAINPASSWORD_VIEW_OPEN = "PANEL_AGAINPASSWORD_VIEW_OPEN";
        /// <summary>再次修改密码界面关闭</summary>
        public const string PANEL_AGAINPASSWORD_VIEW_CLOSE = "PANEL_AGAINPASSWORD_VIEW_CLOSE";
        /// <summary>修改密码成功界面打开</summary>
        public const string PANEL_SUCCSEPASSWORD_VIEW_OPEN = "PANEL_SUCCSEPASSWORD_VIEW_OPEN";
        /// <summary>修改密码成功界面关闭</summary>
        public const string PANEL_SUCCSEPASSWORD_VIEW_CLOSE = "PANEL_SUCCSEPASSWORD_VIEW_CLOSE";
        /// <summary>注册界面打开</summary>
        public const string PANEL_REGISTER_VIEW_OPEN = "PANEL_REGISTER_VIEW_OPEN";
        /// <summary>注册界面关闭</summary>
        public const string PANEL_REGISTER_VIEW_CLOSE = "PANEL_REGISTER_VIEW_CLOSE";
        /// <summary>检查更新完成</summary>
        public const string CHECK_UPDATE_COMPLETE = "CHECK_UPDATE_COMPLETE";
        /// <summary>控制通用界面打开</summary>
        public const string PANEL_CONTROLCOMMON_OPEN = "PANEL_CONTROLCOMMON_OPEN";
        /// <summary>控制通用界面关闭</summary>
        public const string PANEL_CONTROLCOMMON_CLOSE = "PANEL_CONTROLCOMMON_CLOSE";
        /// <summary>控制通用界面转换页面</summary>
        public const string PANEL_CONTROLCOMMON_CHANGE_PAGE = "PANEL_CONTROLCOMMON_CHANGE_PAGE";
        /// <summary>控制_用户界面打开</summary>
        public const string PANEL_USERCONTROL_OPEN = "PANEL_USERCONTROL_OPEN";
        /// <summary>控制_用户界面关闭</summary>
        public const string PANEL_USERCONTROL_CLOSE = "PANEL_USERCONTROL_CLOSE";
        /// <summary>控制_用户刷新界面</summary>
        public const string PANEL_USERCONTROL_REFRESH = "PANEL_USERCONTROL_REFRESH";
        /// <summary>控制绑定界面打开</summary>
        public const string PANEL_CONTROLBIND_OPEN = "PANEL_CONTROLBIND_OPEN";
        /// <summary>控制绑定界面关闭</summary>
        public const string PANEL_CONTROLBIND_CLOSE = "PANEL_CONTROLBIND_CLOSE";
        /// <summary>控制操作完成界面打开</summary>
        public const string PANEL_CONTROLOPRETE_OPEN = "PANEL_CONTROLOPRETE_OPEN";
        /// <summary>控制操作完成界面关闭</summary>
        public const string PANEL_CONTROLOPRETE_CLOSE = "PANEL_CONTROLOPRETE_CLOSE";
        /// <summary>公用Loading打开</summary>
        public const string PANEL_LOADING_OPEN = "PANEL_LOADING_OPEN";
        /// <summary>公用Loading关闭</summary>
        public const string PANEL_LOADING_CLOSE = "PANEL_LOADING_CLOSE";
        /// <summary>公用Loading变化</summary>
        public const string PANEL_LOADING_CHANGE = "PANEL_LOADING_CHANGE";
        /// <summary>个人界面打开</summary>
        public const string PANEL_PERSONMIAN_OPEN = "PANEL_PERSONMIAN_OPEN";
        /// <summary>个人界面关闭</summary>
        public const string PANEL_PERSONMIAN_CLOSE = "PANEL_PERSONMIAN_CLOSE";
        /// <summary>公司界面打开</summary>
        public const string PANEL_COPYRIGHT_OPEN = "PANEL_COPYRIGHT_OPEN";
        /// <summary>公司界面关闭</summary>
        public const string PANEL_COPYRIGHT_CLOSE = "PANEL_COPYRIGHT_CLOSE";
        /// <summary>输入设置界面打开</summary>
        public const string PANEL_INPUTSETTING_OPEN = "PANEL_INPUTSETTING_OPEN";
        /// <summary>输入设置界面关闭</summary>
        public const string PANEL_INPUTSETTING_CLOSE = "PANEL_INPUTSETTING_CLOSE";
        /// <summary>个人，权限修改界面打开 </summary>
        public const string PANEL_HOSPITALCGDATA_OPEN = "PANEL_HOSPITALCGDATA_OPEN";
        /// <summary>个人，权限修改界面关闭</summary>
        public const string PANEL_HOSPITALCGDATA_CLOSE = "PANEL_HOSPITALCGDATA_CLOSE";
        /// <summary>医院主界面打开 </summary>
        public const string PANEL_HOSPITALMIAN_OPEN = "PANEL_HOSPITALMIAN_OPEN";
        /// <summary>医院主界面关闭</summary>
        public const string PANEL_HOSPITALMIAN_CLOSE = "PANEL_HOSPITALMIAN_CLOSE";
        /// <summary>个人，个人信息修改界面打开 </summary>
        public const string PANEL_PCHANGEDATA_OPEN = "PANEL_PCHANGEDATA_OPEN";
        /// <summary>个人，个人信息修改界面关闭</summary>
        public const string PANEL_PCHANGEDATA_CLOSE = "PANEL_PCHANGEDATA_CLOSE";
        /// <summary>个人，个人，头像修改界面打开 </summary>
        public const string PANEL_PCHANGEHEAD_OPEN = "PANEL_PCHANGEHEAD_OPEN";
        /// <summary>个人，个人，头像修改界面关闭</summary>
        public const string PANEL_PCHANGEHEAD_CLOSE = "PANEL_PCHANGEHEAD_CLOSE";
        /// <summary>个人，个人，密码修改界面打开 </summary>
        public const string PANEL_PCHANGEPASSWORD_OPEN = "PANEL_PCHANGEPASSWORD_OPEN";
        /// <summary>个人，个人，密码修改界面关闭</summary>
        public const string PANEL_PCHANGEPASSWORD_CLOSE = "PANEL_PCHANGEPASSWORD_CLOSE";
        /// <summary>个人，个人，手机号修改界面打开 </summary>
        public const string PANEL_PCHANGEPHONE_OPEN = "PANEL_PCHANGEPHONE_OPEN";
        /// <summary>个人，个人，手机号修改界面关闭</summary>
        public const string PANEL_PCHANGEPHONE_CLOSE = "PANEL_PCHANGEPHONE_CLOSE";
        /// <summary>个人，个人，'更换手机号界面打开 </summary>
        public const string PANEL_PCHANGENEWPHONE_OPEN = "PANEL_PCHANGENEWPHONE_OPEN";
        /// <summary>个人，个人，'更换手机号界面关闭</summary>
        public const string PANEL_PCHANGENEWPHONE_CLOSE = "PANEL_PCHANGENEWPHONE_CLOSE";
        /// <summary>个人，个人，充值记录界面打开 </summary>
        public const string PANEL_PRECHARGERECORD_OPEN = "PANEL_PRECHARGERECORD_OPEN";
        /// <summary>个人，个人，充值记录界面关闭</summary>
        public const string PANEL_PRECHARGERECORD_CLOSE = "PANEL_PRECHARGERECORD_CLOSE";
        /// <summary>个人，个人，更换手机成功记录界面打开 </summary>
        public const string PANEL_PSUCCSEPHONE_OPEN = "PANEL_PSUCCSEPHONE_OPEN";
        /// <summary>个人，个人，更换手机成功记录界面关闭</summary>
        public const string PANEL_PSUCCSEPHONE_CLOSE = "PANEL_PSUCCSEPHONE_CLOSE";
        /// <summary>个人，个人，昵称名称设置成功功记录界面打开 </summary>
        public const string UPDATENAME_PERSON = "UPDATENAME_PERSON";
        /// <summary>工具主界面打开 </summary>
        public const string PANEL_TOOLMAIN_OPEN = "PANEL_TOOLMAIN_OPEN";
        /// <summary>工具主界面关闭</summary>
        public const string PANEL_TOOLMAIN_CLOSE = "PANEL_TOOLMAIN_CLOSE";
        /// <summary>工具主界面刷新 </summary>
        public const string PANEL_TOOLMAIN_REFRESH = "PANEL_TOOLMAIN_REFRESH";
        /// <summary>工具蓝牙连接界面打开 </summary>
        public const string PANEL_TOOLBTCONNECT_OPEN = "PANEL_TOOLBTCONNECT_OPEN";
        /// <summary>工具蓝牙连接界面关闭</summary>
        public const string PANEL_TOOLBTCONNECT_CLOSE = "PANEL_TOOLBTCONNECT_CLOSE";
        /// <summary>工具修改名称界面打开 </summary>
        public const string PANEL_TOOLCHANGENAME_OPEN = "PANEL_TOOLCHANGENAME_OPEN";
        /// <summary>工具修改名称界面关闭</summary>
        public const string PANEL_TOOLCHANGENAME_CLOSE = "PANEL_TOOLCHANGENAME_CLOSE";
        /// <summary>工具刪除界面打开 </summary>
        public const string PANEL_TOOLDELETE_OPEN = "PANEL_TOOLDELETE_OPEN";
        /// <summary>工具刪除界面关闭</summary>
        public const string PANEL_TOOLDELETE_CLOSE = "PANEL_TOOLDELETE_CLOSE";
        /// <summary>工具解除IP界面打开 </summary>
        public const string PANEL_TOOLIPCONNECT_OPEN = "PANEL_TOOLIPCONNECT_OPEN";
        /// <summary>工具解除IP界面关闭</summary>
        public const string PANEL_TOOLIPCONNECT_CLOSE = "PANEL_TOOLIPCONNECT_CLOSE";
        /// <summary>归零校正时间打开</summary>
        public const string PANEL_TRAIN_TIME_OPEN = "PANEL_TRAIN_TIME_OPEN";
        /// <summary>归零校正时间关闭</summary>
        public const string PANEL_TRAIN_TIME_CLOSE = "PANEL_TRAIN_TIME_CLOSE";
        /// <summary>用户主界面打开 </summary>
        public const string PANEL_USERMAIN_OPEN = "PANEL_USERMAIN_OPEN";
        /// <summary>用户主界面关闭</summary>
        public const string PANEL_USERMAIN_CLOSE = "PANEL_USERMAIN_CLOSE";
        /// <summary>用户主界面刷新 </summary>
        public const string PANEL_USERMAIN_REFRESH = "PANEL_USERMAIN_REFRESH";
        /// <summary>新增参数界面打开 </summary>
        public const string PANEL_USERADDPARAME_OPEN = "PANEL_USERADDPARAME_OPEN";
        /// <summary>新增参数界面关闭</summary>
        public const string PANEL_USERADDPARAME_CLOSE = "PANEL_USERADDPARAME_CLOSE";
        /// <summary>更换项目界面打开 </summary>
        public const string PANEL_USERCHANGEPROJECT_OPEN = "PANEL_USERCHANGEPROJECT_OPEN";
        /// <summary>更换项目界面更新 </summary>
        public const string PANEL_USERCHANGEPROJECT_REFRESH = "PANEL_USERCHANGEPROJECT_REFRESH";
        /// <summary>更换项目界面关闭</summary>
        public const string PANEL_USERCHANGEPROJECT_CLOSE = "PANEL_USERCHANGEPROJECT_CLOSE";
        /// <summary>新建项目界面打开 </summary>
        public const string PANEL_ADDPROJECT_OPEN = "PANEL_ADDPROJECT_OPEN";
        /// <summary>新建项目界面关闭</summary>
        public const string PANEL_ADDPROJECT_CLOSE = "PANEL_ADDPROJECT_CLOSE";
        /// <summary>无搜名字界面打开 </summary>
        public const string PANEL_USERNOSEARCHING_OPEN = "PANEL_USERNOSEARCHING_OPEN";
        /// <summary>无搜名字界面关闭 </summary>
        public const string PANEL_USERNOSEARCHING_CLOSE = "PANEL_USERNOSEARCHING_CLOSE";
        /// <summary>搜名字界面打开 </summary>
        public const string PANEL_USERSEARCHING_OPEN = "PANEL_USERSEARCHING_OPEN";
        /// <summary>搜名字界面关闭 </summary>
        public const string PANEL_USERSEARCHING_CLOSE = "PANEL_USERSEARCHING_CLOSE";
        /// <summary>记录界面打开 </summary>
        public const string PANEL_USERRECORD_OPEN = "PANEL_USERRECORD_OPEN";
        /// <summary>记录界面关闭</summary>
        public const string PANEL_USERRECORD_CLOSE = "PANEL_USERRECORD_CLOSE";
        /// <summary>训练记录界面打开 </summary>
        public const string PANEL_USERTRIANRECORD_OPEN = "PANEL_USERTRIANRECORD_OPEN";
        /// <summary>训练记录界面关闭</summary>
        public const string PANEL_USERTRIANRECORD_CLOSE = "PANEL_USERTRIANRECORD_CLOSE";
        /// <summary>检查记录界面打开 </summary>
        public const string PANEL_USERCHECKRECORD_OPEN = "PANEL_USERCHECKRECORD_OPEN";
        /// <summary>检查记录界面关闭</summary>
        public const string PANEL_USERCHECKRECORD_CLOSE = "PANEL_USERCHECKRECORD_CLOSE";
        /// <summary>检查数据界面打开 </summary>
        public const string PANEL_CHECKRECORDINFO_OPEN = "PANEL_CHECKRECORDINFO_OPEN";
        /// <summary>检查数据界面关闭</summary>
        public const string PANEL_CHECKRECORDINFO_CLOSE = "PANEL_CHECKRECORDINFO_CLOSE";
        /// <summary>检查数据自己数据界面打开 </summary>
        public const string PANEL_CHECKSELFRECORDINFO_OPEN = "PANEL_CHECKSELFRECORDINFO_OPEN";
        /// <summary>检查数据自己数据界面关闭</summary>
        public const string PANEL_CHECKSELFRECORDINFO_CLOSE = "PANEL_CHECKSELFRECORDINFO_CLOSE";
        /// <summary>检查数据图数据界面打开 </summary>
        public const string PANEL_CHECKRECORDCHART_OPEN = "PANEL_CHECKRECORDCHART_OPEN";
        /// <summary>检查数据图数据界面关闭</summary>
        public const string PANEL_CHECKRECORDCHART_CLOSE = "PANEL_CHECKRECORDCHART_CLOSE";
        /// <summary>充值记录数据界面打开 </summary>
        public const string PANEL_RECHARGERECORD_OPEN = "PANEL_RECHARGERECORD_OPEN";
        /// <summary>充值记录数据界面关闭</summary>
        public const string PANEL_RECHARGERECORD_CLOSE = "PANEL_RECHARGERECORD_CLOSE";
        /// <summary>充值记录界面刷新 </summary>
        public const string PANEL_RECHARGERECORD_REFRESH = "PANEL_RECHARGERECORD_REFRESH";
        /// <summary>充值选择界面打开 </summary>
        public const string PANEL_RECHARGENUM_OPEN = "PANEL_RECHARGENUM_OPEN";
        /// <summary>充值选择界面关闭</summary>
        public const string PANEL_RECHARGENUM_CLOSE = "PANEL_RECHARGENUM_CLOSE";
        /// <summary>左右眼对比界面打开 </summary>
        public const string PANEL_IMPROVELIST_OPEN = "PANEL_IMPROVELIST_OPEN";
        /// <summary>左右眼对比界面关闭</summary>
        public const string PANEL_IMPROVELIST_CLOSE = "PANEL_IMPROVELIST_CLOSE";
        /// <summary>配置选择界面打开 </summary>
        public const string PANEL_CHECK_CHOISE_OPEN = "PANEL_CHECK_CHOISE_OPEN";
        /// <summary>配置选择界面关闭</summary>
        public const string PANEL_CHECK_CHOISE_CLOSE = "PANEL_CHECK_CHOISE_CLOSE";
        /// <summary>登录成功</summary>
        public const string LOGIN_SUCCESS = "LOGIN_SUCCESS";
        /// <summary>登录失败</summary>
        public const string LOGIN_FAILED = "LOGIN_FAILED";
        /// <summary>更换头像</summary>
        public const string CHANGE_HEAD = "CHANGE_HEAD";
        /// <summary>训练项界面打开</summary>
        public const string PANEL_GAMEITEM_OPEN = "PANEL_GAMEITEM_OPEN";
        /// <summary>训练项界面关闭</summary>
        public const string PANEL_GAMEITEM_CLOSE = "PANEL_GAMEITEM_CLOSE";
        /// <summary>训练进行中将项隐藏掉</summary>
        public const string PANEL_GAMEITEM_DOING_HIDE = "PANEL_GAMEITEM_DOING_HIDE";
        /// <summary>训练界面打开</summary>
        public const string PANEL_GAME_OPEN = "PANEL_GAME_OPEN";
        /// <summary>切换系统环境数据</summary>
        public const string CHANGE_GAME_SYS_INFO = "CHANGE_GAME_SYS_INFO";
        /// <summary> 通用设置界面打开</summary>
        public const string PANEL_PJSETTING_OPEN = "PANEL_PJSETTING_OPEN";
        /// <summary>通用设置界面关闭</summary>
        public const string PANEL_PJSETTING_CLOSE = "PANEL_PJSETTING_CLOSE";
        /// <summary> 打印机界面打开</summary>
        public const string PANEL_PRINTER_OPEN = "PANEL_PRINTER_OPEN";
        /// <summary>打印机界面关闭</summary>
        public const string PANEL_PRINTER_CLOSE = "PANEL_PRINTER_CLOSE";
        /// <summary>打印机界面状态改变</summary>
        public const string PANEL_PRINTER_STATE_CHANGE = "PANEL_PRINTER_STATE_CHANGE";
        /// <summary> 音量弹框界面打开</summary>
        public const string PANEL_SOUNDSETTING_OPEN = "PANEL_SOUNDSETTING_OPEN";
        /// <summary>音量弹框界面关闭</summary>
        public const string PANEL_SOUNDSETTING_CLOSE = "PANEL_SOUNDSETTING_CLOSE";
        /// <summary> 系统自带键盘界面关闭</summary>
        public const string SYSTEM_KEYBOARD_HIDE = "SYSTEM_KEYBOARD_HIDE";
        /// <summary> 系统自带键盘界面打开</summary>
        public const string SYSTEM_KEYBOARD_SHOW = "SYSTEM_KEYBOARD_SHOW";
        /// <summary>接收到B端确认开始测量</summary>
        public const string RECEIVE_B_BEGIN_CONFIRMED = "RECEIVE_B_BEGIN_CONFIRMED";

        /// <summary>panel界面移除时，需要对外发送通知</summary>
        public const string PANEL_CLOSE_NOTIFY = "PANEL_CLOSE_NOTIFY";
        /// <summary> panel界面创建时，需要对外发送通知</summary>
        public const string PANEL_OPEN_NOTIFY = "PANEL_OPEN_NOTIFY";

        //=======整合2.0 start=============

        /// <summary>等待连接界面打开 </summary>
        public const string PANEL_WAITING_CONNECT_OPEN = "PANEL_WAITING_CONNECT_OPEN";
        /// <summary>等待连接界面关闭</summary>
        public const string PANEL_WAITING_CONNECT_CLOSE = "PANEL_WAITING_CONNECT_CLOSE";
        /// <summary>训练设参界面打开 </summary>
        public const string PANEL_TRAIN_PARAMEING_OPEN = "PANEL_TRAIN_PARAMEING_OPEN";
        /// <summary>训练设参界面关闭</summary>
        public const string PANEL_TRAIN_PARAMEING_CLOSE = "PANEL_TRAIN_PARAMEING_CLOSE";

        /// <summary>提示语界面打开</summary>
        public const string PANEL_TIP_OPEN = "PANEL_TIP_OPEN";
        /// <summary>提示语界面关闭</summary>
        public const string PANEL_TIP_CLOSE = "PANEL_TIP_CLOSE";

        /// <summary>检查更新界面打开</summary>
        public const string PANEL_UPDATE_OPEN = "PANEL_UPDATE_OPEN";
        /// <summary>检查更新界面关闭</summary>
        public const string PANEL_UPDATE_CLOSE = "PANEL_UPDATE_CLOSE";
        /// <summary>检查更新刷新进度条</summary>
        public const string PANEL_UPDATE_SLIDER = "PANEL_UPDATE_SLIDER";
        /// <summary>检查更新刷新进度条消息</summary>
        public const string PANEL_UPDATE_MSG = "PANEL_UPDATE_MSG";
        
        /// <summary>训练进度界面打开</summary>
        public const string PANEL_TRAIN_LOADING_OPEN = "PANEL_TRAIN_LOADING_OPEN";
        /// <summary>训练进度界面关闭</summary>
        public const string PANEL_TRAIN_LOADING_CLOSE = "PANEL_TRAIN_LOADING_CLOSE";
        /// <summary>训练中界面打开</summary>
        public const string PANEL_TRAINING_OPEN = "PANEL_TRAINING_OPEN";
        /// <summary>训练中界面关闭</summary>
        public const string PANEL_TRAINING_CLOSE = "PANEL_TRAINING_CLOSE";
        /// <summary>发送训练矫正角度值</summary>
        public const string EVENT_MCORRCTNUM = "EVENT_MCORRCTNUM";
        /// <summary>发送训练矫正时间值</summary>
        public const string EVENT_MTRIANTIME = "EVENT_MTRIANTIME";
        /// <summary>接受训练参数</summary>
        public const string EVENT_RECEIVE_TRAIN_PARAMS = "EVENT_RECEIVE_TRAIN_PARAMS";
        /// <summary>接受纠偏值改变成功</summary>
        public const string EVENT_CHANGE_JP_SUCC = "EVENT_CHANGE_JP_SUCC";
        /// <summary> 采样频率改变成功 </summary>
        public const string EVENT_CHANGE_SOUND_SUCC = "EVENT_CHANGE_SOUND_SUCC";

        /// <summary>修改本地版本号</summary>
        public const string UPDATE_LOCAL_VERSION = "UPDATE_LOCAL_VERSION";

        /// <summary>颜色饱和度发送改变</summary>
        public const string PANEL_YSY_VALUE_CHANGE = "PANEL_YSY_VALUE_CHANGE";
        //=======整合2.0 end=============
    }

    /// <summary>
    /// 世界事件中心
    /// </summary>
    public class PanelEventsCenter
    {
        /// <summary>
        /// Created once when the type is first used and shared through this static field. Because
        /// it is public and not readonly, any code can replace the instance, and code holding the
        /// old reference would then keep using the old one.
        /// </summary>
        public static Notifier sNotifier = new Notifier();
    }
}
