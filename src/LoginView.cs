/*
 * Runs the login panel. It binds the panel's child widgets, keeps a list of past accounts in an
 * XML file under Application.persistentDataPath, and sends the login request once a socket
 * connection exists. InitEvent wires the buttons and then calls InitLoginInfo, which loads or
 * creates the file and fills the inputs from the list's last entry. Pressing the login button
 * connects if needed; on success OnConnectSuccess records the typed account through
 * SetRememberPassword, rewrites the file and only then sends the request. The loginInfos list runs
 * oldest first, and the methods that reorder it move the chosen account to the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    /// <summary>
    /// One saved account record, written to the file as an element of a serialized
    /// List&lt;LoginInfo&gt;; isRememberPassword decides whether password holds the real password
    /// or an empty string.
    /// </summary>
    [SerializeField]
    public class LoginInfo
    {
        public string account = "";
        public string password = "";
        public bool isRememberPassword = false;

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to rebuild records when
        /// GetLocalLoginInfo reads the file back.
        /// </summary>
        public LoginInfo()
        {
        }
        

        /// <summary>
        /// isRememberPassword keeps its default of false here; SetRememberPassword copies the
        /// toggle state onto the record before it is merged into the list.
        /// </summary>
        public LoginInfo(string account,string password)
        {
            this.account = account;
            this.password = password;
        }
    }

    public class LoginView : BasePanelAdapter
    {
        #region Inspector字段
        [HideInInspector]
        public InputField AccountInput;
        [HideInInspector]
        public InputField PasswordInput;
        [HideInInspector]
        public Button LoginButton;
        [HideInInspector]
        public Dropdown AccountDropdown;
        [HideInInspector]
        public Toggle RememberPassword;

        public Button MissPasswordBt;

        public Button RegisterBt;

        public Text VersionText;
        #endregion

        public static string PanelName
        {
            get { return "PANEL_LOGIN_VIEW"; }
        }
        #region View生命周期

        

        /// <summary>
        /// Only panel metadata and the prefab path are set here; widgets are looked up later in
        /// Init, once Root exists.
        /// </summary>
        public LoginView()
        {
            panelType = EPanelType.Content;
            panelLevel = 1;
            SetPanelPrefabPath("UI/Login/AccountPanel");
        }

        /// <summary>
        /// Each lookup is a child path under Root, so the names must match the prefab's hierarchy.
        /// The register button is hidden here even though InitEvent still attaches its listener.
        /// </summary>
        public override void Init()
        {
            base.Init();
            AccountInput = GameObjectTool.GetChildUIScript<InputField>(Root, "AccountInput");
            PasswordInput = GameObjectTool.GetChildUIScript<InputField>(Root, "PasswordInput");
            LoginButton = GameObjectTool.GetChildUIScript<Button>(Root, "LoginBt");
            AccountDropdown = GameObjectTool.GetChildUIScript<Dropdown>(Root, "AccountDropdown");
            RememberPassword = GameObjectTool.GetChildUIScript<Toggle>(Root, "RememberPasswordTg");
            MissPasswordBt = GameObjectTool.GetChildUIScript<Button>(Root, "MissPasswordBt");
            RegisterBt = GameObjectTool.GetChildUIScript<Button>(Root, "RegisterBt");
            VersionText = GameObjectTool.GetChildUIScript<Text>(Root, "VersionText");
            GameObjectTool.SetActiveSelf(VersionText.gameObject, true);
            GameObjectTool.SetActiveSelf(RegisterBt.gameObject, false);
        }

        /// <summary>
        /// The null check lets this run before Init has bound VersionText.
        /// </summary>
        public void OnUpdateVersion()
        {
            if (VersionText != null)
            {
                GameObjectTool.SetText(VersionText, "Res V:" + VersionCtr.Instance.GetAPKVersion());
            }
            
        }

        /// <summary>
        /// InitLoginInfo comes last because it writes into the input fields, toggle and dropdown
        /// that Init bound.
        /// </summary>
        public override void InitEvent()
        {
            base.InitEvent();
            es = EventSystem.current;
            LoginButton.onClick.AddListener(OnBeginButton);
            MissPasswordBt.onClick.AddListener(OnMissPasswordBt);
            RegisterBt.onClick.AddListener(OnRegisterBt);
            AccountDropdown.onValueChanged.AddListener(OnAccountDropdownChanged);

            InitLoginInfo();
        }

        #region 纯本地登录状态保存/获取
        private EventSystem es;
        /// <summary>
        /// Ordered oldest to newest, so the last element is the most recently used account; stays
        /// null until GetLocalLoginInfo has run.
        /// </summary>
        private List<LoginInfo> loginInfos;

        /// <summary>
        /// Set by OnConnectSuccess and cleared by ClearPreLoginInfo; SetRememberPassword does
        /// nothing while it is null.
        /// </summary>
        private LoginInfo preLoginInfo = null;

        private string loginInfoXml = "welritro.xml";

        /// <summary>
        /// Filled by InitLoginInfo; SetLocalLoginInfo and the recovery branch of GetLocalLoginInfo
        /// both write to it.
        /// </summary>
        string dataFilePath = "";

        /// <summary>
        /// Makes sure the account file exists, loads it, then restores the inputs from the newest
        /// entry. For example, with saved entries [A, B] where B remembers its password, the toggle
        /// is set on, B's account and password fill the inputs, and the dropdown lists B then A.
        /// </summary>
        private void InitLoginInfo()
        {

            
            dataFilePath = Application.persistentDataPath + "/" + loginInfoXml;
            Logger.Log("Application.persistentDataPath============" + Application.persistentDataPath);
            if (System.IO.File.Exists(dataFilePath))
            {
                
                GetLocalLoginInfo();
               
            }
            else
            {

                // An empty list is written first so that GetLocalLoginInfo always has a
                // well-formed file to read.
                string xmlStr = DataSerializer.SerializeObject(new List<LoginInfo>(), typeof(List<LoginInfo>));
                //传入路径创建
                DataSerializer.CreateXML(dataFilePath, xmlStr);

                GetLocalLoginInfo();
            }
            if (loginInfos.Count > 0)
            {
                // Only the newest entry matters: its remember flag decides whether the saved
                // password is restored or the password field is left blank.
                if (loginInfos[loginInfos.Count -1].isRememberPassword)
                {
                    RememberPassword.isOn = true;
                    AccountInput.text = loginInfos[loginInfos.Count - 1].account;
                   
                    PasswordInput.text = loginInfos[loginInfos.Count - 1].password;

                }
                else
                {
                    RememberPassword.isOn = false;
                    AccountInput.text = loginInfos[loginInfos.Count - 1].account;
                   
                    PasswordInput.text = "";

                }
                SetAccountDropdown();
            }
            else
            {
                AccountDropdown.ClearOptions();
            }
            // The version caption starts empty here; OnActive and OnUpdateVersion fill it in
            // later.
            GameObjectTool.SetText(VersionText, "");

        }
        /// <summary>
        /// Rebuilds the options newest first, so with loginInfos [A, B, C] the dropdown shows C, B,
        /// A and index 0 is the most recent account.
        /// </summary>
        private void SetAccountDropdown()
        {
            //下拉清除操作
            AccountDropdown.ClearOptions();
            if (loginInfos.Count == 0)
            {
                return;
            }
            List<string> dataList = new List<string>();

            for (int i = loginInfos.Count - 1; i >= 0; i--)
            {
                dataList.Add(loginInfos[i].account);
            }

            AccountDropdown.AddOptions(dataList);
        }

        /// <summary>
        /// The handler reads the caption text rather than using the index. The chosen account is
        /// moved to the end of the list and the options are rebuilt, so it becomes the first
        /// option: choosing A from [A, B, C] gives [B, C, A] and options A, C, B. The inputs and
        /// toggle are then loaded from that record.
        /// </summary>
        private void OnAccountDropdownChanged(int index)
        {
            string account = AccountDropdown.captionText.text;

            LoginInfo tempLoginInfo = GetLoginInfoByAccount(account);

            if (tempLoginInfo != null)
            {
                loginInfos.Remove(tempLoginInfo);
                loginInfos.Add(tempLoginInfo);
                SetAccountDropdown();
            }
            
            AccountInput.text = tempLoginInfo.account;
            PasswordInput.text = tempLoginInfo.password;
            RememberPassword.isOn = tempLoginInfo.isRememberPassword;

        }

        /// <summary>
        /// 根据登录账号获取LoginInfo类
        /// </summary>
        /// <param name="account"></param>
        /// <returns></returns>
        private LoginInfo GetLoginInfoByAccount(string account)
        {
            // An exact, case-sensitive match; the first matching record is returned, or null when
            // no record has that account.
            for (int i = 0; i < loginInfos.Count; i++)
            {
                if (account == loginInfos[i].account)
                {
                    return loginInfos[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Removes the matching record and rewrites the whole file straight away, so the deletion
        /// lasts across restarts.
        /// </summary>
        public void DeletLoginInfo(string account)
        {

            for (int i = 0; i < loginInfos.Count; i++)
            {
                if (account == loginInfos[i].account)
                {
                    LoginInfo delectLoginInfo = loginInfos[i];
                    //对比列表找到这个账户对应的信息
                    loginInfos.Remove(delectLoginInfo);
                    //清除这个账户信息
                    SetLocalLoginInfo(loginInfos);
                    //重新保存
                }
            }
        }

        /// <summary>
        /// Copies the toggle state onto the pending login record, merges it into loginInfos, and
        /// saves the full list to disk.
        /// </summary>
        public void SetRememberPassword()
        {
            if (preLoginInfo != null)
            {
                preLoginInfo.isRememberPassword = RememberPassword.isOn;
                UpdateLoginInfos(preLoginInfo);

                SetLocalLoginInfo(loginInfos);
            }
        }

        /// <summary>
        /// Merges a login into the list. A known account is moved to the end and gets the new
        /// remember flag, plus the new password or an empty one: logging in as A with [A, B] gives
        /// [B, A]. An unknown account is appended as it is, so the list keeps a reference to the
        /// same object the caller passed.
        /// </summary>
        private void UpdateLoginInfos(LoginInfo loginAccount)
        {
            bool Flag = false;
            for (int i = 0; i < loginInfos.Count; i++)
            {
                if (loginAccount.account == loginInfos[i].account)
                {
                    LoginInfo delectLoginInfo = loginInfos[i];
                    loginInfos.Remove(delectLoginInfo);//移除和当前登录账户匹配账户
                    loginInfos.Add(delectLoginInfo);//将账户数据移至最后
                    loginInfos[loginInfos.Count - 1].isRememberPassword = loginAccount.isRememberPassword;//记住密码状态改为当前状态
                    if (loginAccount.isRememberPassword)
                    {
                        //如果当前状态为记住密码，则保存密码
                        loginInfos[loginInfos.Count - 1].password = loginAccount.password;
                    }
                    else
                    {
                        //如果当前状态为不记住密码，则密码数据清空
                        loginInfos[loginInfos.Count - 1].password = "";
                    }
                    Flag = true;
                }
            }

            if (!Flag) //如果没有查找到当前用户ID的登录记录，则刷新缓存中登录记录
            {
                if (!loginAccount.isRememberPassword)
                {
                    //如果当前状态为不记住密码，则不保存密码
                    loginAccount.password = "";
                }
                loginInfos.Add(loginAccount);
            } 
        }
        /// <summary>
        /// Serializes the entire list and overwrites the file; there is no partial update.
        /// </summary>
        public void SetLocalLoginInfo(List<LoginInfo> loginInfo)
        {
            string xmlStr = DataSerializer.SerializeObject(loginInfo, typeof(List<LoginInfo>));
            DataSerializer.CreateXML(dataFilePath, xmlStr);
        }

        public void ClearPreLoginInfo()
        {
            preLoginInfo = null;
        }

        /// <summary>
        /// XmlSerializer reports unreadable XML as InvalidOperationException. In that case the file
        /// is deleted, an empty list is written in its place, and the method runs again, so
        /// loginInfos ends up as an empty list instead of staying null.
        /// </summary>
        public void GetLocalLoginInfo()
        {
            try
            {
                loginInfos = (List<LoginInfo>)DataSerializer.DeSerializeObject(DataSerializer.LoadXML(Application.persistentDataPath + "/" + loginInfoXml), typeof(List<LoginInfo>));
            }
            catch (InvalidOperationException)
            {
               
                if (System.IO.File.Exists(Application.persistentDataPath + "/" + loginInfoXml))
                {
                    System.IO.File.Delete (Application.persistentDataPath + "/" + loginInfoXml);
                }
                string xmlStr = DataSerializer.SerializeObject(new List<LoginInfo>(), typeof(List<LoginInfo>));
                //传入路径创建
                DataSerializer.CreateXML(dataFilePath, xmlStr);

                // This second pass reads the freshly written empty list.
                GetLocalLoginInfo();
            }
           
        }
        #endregion
        public override void OnShow()
        {
            base.OnShow();
        }

        public override void OnBack()
        {
            base.OnBack();
        }

        /// <summary>
        /// A param of 1 shows the "msk" child and any other value hides it; the version caption is
        /// refreshed either way.
        /// </summary>
        public void OnActive(int param)
        {
            GameObjectTool.FindChildObj(Root, "msk").SetActive(param == 1);
            GameObjectTool.SetText(VersionText, "Res V:"+VersionCtr.Instance.GetAPKVersion());
        }

        public override void OnHide()
        {
            base.OnHide();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void Dispose()
        {
            base.Dispose();
        }
        #endregion
        #region UI通用事件

        /// <summary>
        /// Resetting the failure count on each press gives every press its own chance at the retry
        /// dialog.
        /// </summary>
        private void OnBeginButton()
        {
            mConnectFailedTimes = 0;
            SourceManager.Instance.PlayButtonAudio();

            // If the socket is already connected, the login goes ahead directly without
            // reconnecting.
            if (NetSocketHelper.GetInstance().isConnect())
            {
                OnConnectSuccess();
            }
            else
            {
                NetSocketHelper.GetInstance().Connect(VersionCtr.Instance.LocalVersionConfig.Config.Host, VersionCtr.Instance.LocalVersionConfig.Config.Port, OnConnectSuccess, OnConnectFailed);
            }
           
            
        }

        /// <summary>
        /// Counts connection failures since the last press of the login button; OnConnectFailed
        /// uses it to limit the retry dialog.
        /// </summary>
        private int mConnectFailedTimes=0;
        /// <summary>
        /// The typed credentials are saved locally before the login request is sent, so an account
        /// is recorded even if the server later refuses the login.
        /// </summary>
        private void OnConnectSuccess()
        {
            string account = AccountInput.text;
            string password = PasswordInput.text;
            string device_no = Tool.GetDeviceInfo();

            preLoginInfo = new LoginInfo(account, password);
            SetRememberPassword();
            new REQ_cmd_login_req(account, password, device_no).Send();
        }

        /// <summary>
        /// Only the first failure after a press shows the retry dialog. Press, fail (count 1),
        /// dialog, retry, fail (count 2): this time only the log line is written, until the next
        /// press resets the count to 0.
        /// </summary>
        private void OnConnectFailed()
        {
            mConnectFailedTimes++;
            Logger.Log(string.Format("OnConnectFailed mConnectFailedTimes:{0}", mConnectFailedTimes));
            if (mConnectFailedTimes < 2)
            {
                TipPanelParam param = TipPanelParam.Get().Init("网络异常", "网络连接异常，请检查网络，并尝试再次连接", "确认", TryConnectAgain);
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", param);
            }
        }
        /// <summary>
        /// Uses the same callbacks as OnBeginButton but leaves the failure count as it is.
        /// </summary>
        private void TryConnectAgain()
        {
            NetSocketHelper.GetInstance().Connect(VersionCtr.Instance.LocalVersionConfig.Config.Host, VersionCtr.Instance.LocalVersionConfig.Config.Port, OnConnectSuccess, OnConnectFailed);
        }
        private void OnMissPasswordBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            OnConnectPassword();
        }
        /// <summary>
        /// The panel is hidden before the command is dispatched; PasswordLogic handles
        /// PANEL_PASSWORD_VIEW_OPEN by showing PasswordView.
        /// </summary>
        private void OnConnectPassword()
        {
            UIPanelManager.HidePanel(this);
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_PASSWORD_VIEW_OPEN");
        }
        private void OnRegisterBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            OnConnectRegister();
        }
        /// <summary>
        /// RegisterLogic handles PANEL_REGISTER_VIEW_OPEN by showing RegisterView, after this panel
        /// has been hidden.
        /// </summary>
        private void OnConnectRegister()
        {
            UIPanelManager.HidePanel(this);
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_REGISTER_VIEW_OPEN");
        }
        #endregion

    }

}
