/*
 * Drives a personal-profile panel whose buttons mostly play a click sound and send an open command
 * through PanelEventsCenter for another panel to handle. Init looks up the child widgets by path
 * and must run before InitEvent, which uses those fields to attach click handlers and registers
 * the CHANGE_HEAD listener. OnShow fills in the avatar, user name and version text, and OnHide
 * removes the CHANGE_HEAD listener. The version button, when uploads are allowed, asks for
 * confirmation, then closes the logger, uploads the log file over SFTP into a per-user folder and
 * reopens the logger.
 */
using LitJson;
using MyopiaControl.Scripts;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    /// <summary>
    /// The prefab is loaded from the path set in the constructor, and Root is searched relative to
    /// it.
    /// </summary>
    public class PersonMianView : BasePanelAdapter
    {
        #region 成员

        public static string PanelName { get { return "PANEL_PERSONMIAN_VIEW"; } }
        private GameObject GrayBGimg;
        public Button HeadBt;
        /// <summary>
        /// Found at the same child path as HeadBt, so both fields refer to one button; this one is
        /// used for its Image sprite.
        /// </summary>
        public Button HeadImg;
        public Text mName;
        private Button ChangeNameBt;
        private Button ChangePasswordBt;
        private Button ChangeTelePhoneBt;
        private Button BackBt;
        private Button BanQuanBt;
        private Button InputSettingBt;
        private Button mVersionBt;

        /// <summary>
        /// Time of the last upload that returned without throwing; until then it holds DateTime's
        /// default, so the first click always gets the plain prompt.
        /// </summary>
        DateTime mSendLogDateTime;

        private Text mVersionBtText;
        #endregion


        public PersonMianView()
        {
            panelType = EPanelType.Content;
            this.panelLevel = 1;
            SetPanelPrefabPath("UI/PresonUI/PersonMianPanel");
        }

        public override void Init()
        {
            // All lookups are relative to Root, so a renamed or moved child in the prefab leaves
            // its field unset.
            GrayBGimg = GameObjectTool.FindChildObj(Root, "WhiteBgImg/GrayBGimg");
            HeadBt = GameObjectTool.GetChildUIScript<Button>(Root, "WhiteBgImg/GrayBGimg/HeadImg");
            HeadImg = GameObjectTool.GetChildUIScript<Button>(Root, "WhiteBgImg/GrayBGimg/HeadImg");
            ChangeNameBt = GameObjectTool.GetChildUIScript<Button>(Root, "WhiteBgImg/GrayBGimg/ChangeNameBt");
            ChangePasswordBt = GameObjectTool.GetChildUIScript<Button>(Root, "WhiteBgImg/GrayBGimg/ChangePasswordBt");
            ChangeTelePhoneBt = GameObjectTool.GetChildUIScript<Button>(Root, "WhiteBgImg/GrayBGimg/ChangeTelePhoneBt");
            BackBt = GameObjectTool.GetChildUIScript<Button>(Root, "WhiteBgImg/BackBt");
            mName = GameObjectTool.GetChildUIScript<Text>(Root, "WhiteBgImg/GrayBGimg/Name");
            BanQuanBt = GameObjectTool.GetChildUIScript<Button>(Root, "WhiteBgImg/BanQuanBt");
            InputSettingBt = GameObjectTool.GetChildUIScript<Button>(Root, "WhiteBgImg/SettingBt");
            mVersionBt = GameObjectTool.GetChildUIScript<Button>(Root, "WhiteBgImg/VersionBt");
            mVersionBtText = GameObjectTool.GetChildUIScript<Text>(Root, "WhiteBgImg/VersionBt/Text");
        }

        public override void InitEvent()
        {
            base.InitEvent();
            ChangeNameBt.onClick.AddListener(OnChangeNameBt);
            ChangePasswordBt.onClick.AddListener(OnChangePasswordBt);
            ChangeTelePhoneBt.onClick.AddListener(OnChangeTelePhoneBt);
            BackBt.onClick.AddListener(OnBackBt);
            HeadBt.onClick.AddListener(OnHeadBt);
            // Registered here and removed in OnHide, so avatar changes are applied only while the
            // listener is in place.
            PanelEventsCenter.sNotifier.Regist("CHANGE_HEAD", HeadChange);
            BanQuanBt.onClick.AddListener(OnBanQuanBt);

            InputSettingBt.onClick.AddListener(OnInputSettingBt);
            mVersionBt.onClick.AddListener(OnVersionClick);
        }

        private void OnInputSettingBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_INPUTSETTING_OPEN", null);
        }

        private void OnVersionClick()
        {
            // With uploads switched off, the click is ignored with no sound and no dialog.
            if (UserManager.CanUpLog == 0)
            {
                return;
            }
            SourceManager.Instance.PlayButtonAudio();
            string content = "是否提交日志文件？";
            // Example: an upload at 10:00:00 and a click at 10:01:30 gives 90 seconds, which is
            // within 120, so the dialog warns that a log was sent recently.
            if ((DateTime.Now - mSendLogDateTime).TotalSeconds <= 120)
            {
                content = "系统检测到您近期提交了日志，是否继续提交日志文件？";
            }
            TipPanelParam param = TipPanelParam.Get().Init("提示", content, "确定", "取消", () =>
             {
                 try
                 {
                     // The logger is closed before the file is read for upload and reopened
                     // afterwards, in both the success and failure paths.
                     LoggerTool.Close();
                     SourceManager.Instance.PlayButtonAudio();
                     string logFileName = "MyopiaControl_log.log";
                     string logFilePath = string.Empty;

                     // Gives persistentDataPath/Logs/MyopiaControl_log.log.
                     logFilePath = Path.Combine(Path.Combine(Application.persistentDataPath, "Logs/"), logFileName);
                     SendLogFile(logFilePath, logFileName);
                     // Set only when SendLogFile returns without throwing, so a failed upload does
                     // not trigger the recent-upload warning.
                     mSendLogDateTime = DateTime.Now;
                     LoggerTool.Open();
                 }
                 catch (Exception e)
                 {
                     // The log was closed for the upload; a failed upload opens it again.
                     LoggerTool.Open();
                 }
             }, () =>
             {

             });
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", param);
        }

        private void SendLogFile(string logFilePath, string logFileName)
        {
            SFTPHelper sftpHelper = new SFTPHelper("203.0.113.10",
                "145", "root", "<sftp-password>");
            // The folders below are checked and created from the top level down, so each parent is
            // there before its child is made; MakeDir results are not checked.
            sftpHelper.Connect();

            if (!sftpHelper.DirectoryIsExist("/data/download/"))
            {
                bool result = sftpHelper.MakeDir("/data/download/");
            }

            if (!sftpHelper.DirectoryIsExist("/data/download/Log_Software/"))
            {
                bool result = sftpHelper.MakeDir("/data/download/Log_Software");
            }

            if (!sftpHelper.DirectoryIsExist("/data/download/Log_Software/MyopiaControl/"))
            {
                bool result = sftpHelper.MakeDir("/data/download/Log_Software/MyopiaControl");
            }

            if (!sftpHelper.DirectoryIsExist("/data/download/Log_Software/MyopiaControl/" + UserManager.UserName + "/"))
            {
                bool result = sftpHelper.MakeDir("/data/download/Log_Software/MyopiaControl/" + UserManager.UserName + "/");
            }
            // Remote name is the user name, an underscore, a timestamp of date then hours,
            // minutes, seconds and milliseconds joined by underscores, an underscore, then the
            // local file name, so repeated uploads by one user do not collide.
            sftpHelper.Put(logFilePath, "/data/download/Log_Software/MyopiaControl/" + UserManager.UserName + "/" +
                UserManager.UserName + "_" + DateTime.Now.ToString("yyyyMMdd_HH_mm_ss_fff") + "_" + logFileName);
            // Disconnecting is deferred by a timeout of 1f rather than done right after Put
            // returns.
            GlobalFunction.GTimer.SetTimeout((TimeoutInfo f) =>
            {
                sftpHelper.Disconnect();
            }, 1f);
        }

        private void OnBanQuanBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_COPYRIGHT_OPEN", null);
        }

        private void HeadChange(ref EventArguments ea)
        {
            // The event parameter is cast to IntValue and converted to int; that index picks the
            // avatar sprite.
            int Index = (int)(ea.param as IntValue);
            Logger.Log(string.Format("HeadChange index:{0}", Index));
            HeadImg.GetComponent<Image>().sprite = SQSingleton<PChangeHeadParame>.Instance.GetHeadIcon(Index);
        }

        public override void OnShow()
        {
            base.OnShow();
            // Refreshes the avatar from the stored face id each time the panel is shown, covering
            // changes made while the listener was removed.
            HeadImg.GetComponent<Image>().sprite = SQSingleton<PChangeHeadParame>.Instance.GetHeadIcon((int)UserManager.Faceid);
            mName.text = UserManager.UserName;

            // The version label shows the prefix Res V: followed by whatever GetAPKVersion
            // returns.
            GameObjectTool.SetText(mVersionBtText, "Res V:" + VersionCtr.Instance.GetAPKVersion());
        }

        public override void OnHide()
        {
            base.OnHide();
            // Removes the handler added in InitEvent.
            PanelEventsCenter.sNotifier.Remove("CHANGE_HEAD", HeadChange);
        }

        public override void OnDestroy()
        {
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        #region 点击事件

        private void OnChangeNameBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_PCHANGEDATA_OPEN", null);
        }

        /// <summary>
        /// 点击修改密码
        /// </summary>
        private void OnChangePasswordBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_PCHANGEPASSWORD_OPEN", null);
        }

        /// <summary>
        /// 点击修改电话
        /// </summary>
        private void OnChangeTelePhoneBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_PCHANGEPHONE_OPEN", null);
        }

        /// <summary>
        /// 点击返回
        /// </summary>
        private void OnBackBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            // Nothing happens until the user confirms; the cancel callback is empty.
            TipPanelParam param = TipPanelParam.Get().Init("提示", "是否确认退出？", "确认", "取消", () =>
            {
                // On confirm, this panel is hidden first, then the login view is opened, the
                // shared control panel is closed and CHECK_UPDATE_COMPLETE is sent with 0.
                UIPanelManager.HidePanel(this);
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_LOGIN_VIEW_OPEN", null);
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_CONTROLCOMMON_CLOSE", null);
                PanelEventsCenter.sNotifier.DispatchCmdInt("CHECK_UPDATE_COMPLETE", 0);
            }, () =>
            {

            });
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", param);
        }

        /// <summary>
        /// 点击头像
        /// </summary>
        private void OnHeadBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_PCHANGEHEAD_OPEN", null);
        }
        #endregion
    }
}
