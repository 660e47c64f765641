/*
 * Sets up the UI layer. UICanvasManager locates the scene's canvases and cameras one frame after
 * Awake. UILogicController creates panel logic objects by reflection for a scene type and ticks
 * those that ask for updates. UIPanelManager maps names to BasePanel types found by reflection,
 * creates panels lazily, and caches them in one dictionary for the main canvas and one for the top
 * canvas. Main-canvas panels also go on a back stack. UIPanelManager.Init must run before panels
 * are shown, and ShowPanel and PopTopPanel read UICanvasManager.Instance.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using UnityEngine.EventSystems;
using System.Linq;
using Newtonsoft.Json;
using MyopiaControl.Scripts;

namespace MyopiaControl.Scripts
{
    public class UICanvasManager : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so the component whose Awake runs last becomes Instance; it stays null
        /// until some Awake runs.
        /// </summary>
        protected static UICanvasManager sInstance;
        /// <summary>
        /// Copied from the two cameras' culling masks in InitCameraMaskLayer, and left at 0 when a
        /// camera is missing.
        /// </summary>
        private LayerMask mCanvasLayerMask = 0;
        private LayerMask mPopCameraLayerMask = 0;
        private GameObject mCanvas;
        private GameObject mTopCanvas;
        private GameObject mEventSystem;
        private GameObject mGameRoot;
        private Camera mCameraCanvas;
        private Camera mCameraTopCanvas;
        private GameObject mBg;
        public static UICanvasManager Instance
        {
            get { return sInstance; }
        }
        public GameObject Canvas
        {
            get { return mCanvas; }
        }
        public GameObject TopCanvas
        {
            get { return mTopCanvas; }
        }
        public Camera CameraCanvas
        {
            get { return mCameraCanvas; }
        }
        public Camera CameraTopCanvas
        {
            get { return mCameraTopCanvas; }
        }

        /// <summary>
        /// The object persists across scene loads. The canvas lookup is deferred, so Canvas and
        /// TopCanvas are null until the end of the first frame.
        /// </summary>
        void Awake()
        {
            sInstance = this;
            DontDestroyOnLoad(gameObject);
            StartCoroutine(StartCreateUICanvas());
        }

        IEnumerator StartCreateUICanvas()
        {
            // Waiting for the end of the frame lets the other scene objects finish their own setup
            // before the lookup.
            yield return new WaitForEndOfFrame();
            GetUICanvas();
        }

        /// <summary>
        /// GameObject.Find matches only active objects. "Canvas", "TopCanvas" and "EventSystem"
        /// must exist and be active, because their results are used without a null check.
        /// "Canvas/Bg" may be absent.
        /// </summary>
        public void GetUICanvas()
        {
            mCanvas = GameObject.Find("Canvas");
            mCameraCanvas = mCanvas.GetComponentInChildren<Camera>();
            mBg = GameObject.Find("Canvas/Bg");

            mTopCanvas = GameObject.Find("TopCanvas");
            mCameraTopCanvas = mTopCanvas.GetComponentInChildren<Camera>();
            EventSystem evsys = GameObject.Find("EventSystem").GetComponent<EventSystem>();
            // Turns off keyboard and gamepad navigation events. A press must move 8 pixels before
            // it counts as a drag, so small finger movement still registers as a click.
            evsys.sendNavigationEvents = false;
            evsys.pixelDragThreshold = 8;
            InitCameraMaskLayer();
        }

        void InitCameraMaskLayer()
        {
            if (mCameraCanvas != null)
            {
                mCanvasLayerMask = mCameraCanvas.cullingMask;
            }

            if (mCameraTopCanvas != null)
            {
                mPopCameraLayerMask = mCameraTopCanvas.cullingMask;
            }
        }

        /// <summary>
        /// Does nothing when no Bg object was found.
        /// </summary>
        public void SetBGVisble(bool isVisble)
        {
            if (mBg != null)
            {
                GameObjectTool.SetActiveSelf(mBg, isVisble);
            }
        }
    }
    /// <summary>
    /// Its constructor hooks OnUpdate into the global timer, so logic is ticked from the moment the
    /// singleton is first created.
    /// </summary>
    public class UILogicController : SQSingleton<UILogicController>
    {
        private XDictionary<E_LogicName, BasePanelLogic> mPanelLogicDict = new XDictionary<E_LogicName, BasePanelLogic>(16);
        public UILogicController()
        {
            GlobalFunction.GTimer.AddUpdateHandler(OnUpdate);
        }

        private bool OnUpdate(float arg)
        {
            UpdateLogic();
            return false;
        }

        /// <summary>
        /// Only logic with IsNeedUpdate set is ticked, and the value Update returns becomes the
        /// flag for the next tick. A logic whose Update returns false stops being ticked until
        /// something sets the flag again.
        /// </summary>
        private void UpdateLogic()
        {
            var logicList = mPanelLogicDict.GetList();
            int index = 0;
            // The count is read once, before the loop.
            for (int max = logicList.Count; index < max; index++)
            {
                var o = logicList[index];
                BasePanelLogic logic = o.Value;
                // 检查是否需要更新中
                if (logic.IsNeedUpdate)
                {
                    // 调用Update，返回是否仍然需要执行Update
                    logic.SetIsNeedUpdate(logic.Update());
                }
            }
        }

        /// <summary>
        /// Replaces the whole set. The old dictionary is dropped here without Dispose being called
        /// on its entries.
        /// </summary>
        public void Init(E_LogicSceneType TargetScene)
        {
            mPanelLogicDict = CreateLogic(TargetScene);
        }

        /// <summary>
        /// Returns null for a logic that was not created for the current scene type.
        /// </summary>
        public BasePanelLogic GetPanelLogic(E_LogicName nameType)
        {
            BasePanelLogic logic;
            if (mPanelLogicDict.TryGetValue(nameType, out logic))
            {
                return logic;
            }
            return null;
        }

        public override void Dispose()
        {
            var pairList = mPanelLogicDict.GetList();
            var maxCount = pairList.Count;
            for (int i = 0; i < maxCount; i++)
            {
                var pair = pairList[i];
                BasePanelLogic logic = pair.Value;
                if (logic != null)
                {
                    logic.Dispose();
                }
            }
            mPanelLogicDict.Clear();
        }

        /// <summary>
        /// Finds every concrete subclass of BasePanelLogic and reads its public static LogicType
        /// property. A class without that property counts as All. Each match is built with its
        /// parameterless constructor and keyed by its instance LogicName.
        /// </summary>
        private XDictionary<E_LogicName, BasePanelLogic> CreateLogic(E_LogicSceneType logicType)
        {
            var dictPanelLogic = new XDictionary<E_LogicName, BasePanelLogic>();
            var type = typeof(BasePanelLogic);
            var allSubType = TypeExt.SubTypes(type);
            for (int i = 0, max = allSubType.Count; i < max; i++)
            {
                type = allSubType[i];
                if (!type.IsAbstract)
                {
                    E_LogicSceneType scene = E_LogicSceneType.None;
                    var staticPub = BindingFlags.Public | BindingFlags.Static;
                    var fieldInfo = allSubType[i].GetProperty("LogicType", staticPub);
                    if (fieldInfo != null)
                    {
                        scene = (E_LogicSceneType)fieldInfo.GetValue(null, null);
                    }
                    else
                    {
                        scene = E_LogicSceneType.All;
                    }
                    if (IsNeedCreate(logicType, scene))
                    {
                        var panelLogic = Activator.CreateInstance(type) as BasePanelLogic;
                        var nameType = panelLogic.LogicName;
                        dictPanelLogic.Add(nameType, panelLogic);
                    }
                }
            }
            return dictPanelLogic;
        }
        /// <summary>
        /// None on either side always excludes, and it is checked before All, so a panel marked All
        /// is still skipped for a None target. Otherwise All on either side includes. The remaining
        /// case needs a shared flag bit: a panel flagged A|B is created for target B, but not for
        /// target C.
        /// </summary>
        private static bool IsNeedCreate(E_LogicSceneType target, E_LogicSceneType panel)
        {
            if (target == E_LogicSceneType.None
                || panel == E_LogicSceneType.None)
            {
                return false;
            }

            if (target == E_LogicSceneType.All
                || panel == E_LogicSceneType.All)
            {
                return true;
            }

            return (panel & target) != 0;
        }

    }
    public static class UIPanelManager
    {
        //已经打开的
        private static XDictionary<string, BasePanel> mPanelDict = new XDictionary<string, BasePanel>();
        /// <summary>
        /// Panels shown on the top canvas through PopTopPanel; they are never pushed on the back
        /// stack.
        /// </summary>
        private static XDictionary<string, BasePanel> mTopPanelDict = new XDictionary<string, BasePanel>();
        //当前打开的栈中的
        private static Stack<BasePanel> mStackPanel = new Stack<BasePanel>();
        //所有的
        private static Dictionary<string, Type> mAllPanelDict = new Dictionary<string, Type>();
        /// <summary>
        /// Written in ShowPanel and BackPanel.
        /// </summary>
        private static BasePanel mCurShowPanel;

        /// <summary>
        /// InitData does not reset mAllPanelDict, so calling Init again logs every name as a
        /// duplicate and keeps the first registrations.
        /// </summary>
        public static void Init()
        {
            InitData();
            InitPanels();
        }

        /// <summary>
        /// 打开的接口(默认情况下加载到栈管理)
        /// </summary>
        /// <param name="panelName"></param>
        /// <returns></returns>
        public static BasePanel ShowPanel(BasePanelLogic logic, string panelName, object param = null)
        {
            BasePanel panel = null;
            // 检查panelDic中是否已经存在要被打开的UI，是 -> 更新UI的显示层级
            // 单例的建立“逻辑UI名称”和其“UI实例对象”的关联，便于访问
            if (!mPanelDict.TryGetValue(panelName, out panel))
            {
                // panelDic中不存在该已缓存的panel，根据输入的panelName创建对应的UI，并初始化
                panel = CreatePanelByName(panelName);
                mPanelDict.Add(panelName, panel);
                panel.PanelClassName = panelName;
            }
            panel.mLogic = logic;

            GameObject root = UICanvasManager.Instance.Canvas;

            // An already-open panel gets its new params, is shown again and is moved to the last
            // sibling so it draws on top. The stack, mCurShowPanel and the open notification are
            // left untouched.
            if (panel.IsOpen())
            {
                panel.SetParams(param);
                if (null != root)
                    panel.ShowPanel(root.transform, false);
                panel.SetAsLastSibling();
                return panel;
            }

            // Only newly opened panels become current and go through PushStack, which may hide and
            // pop other panels first.
            mCurShowPanel = panel;
            PushStack(panel);

            panel.SetParams(param);
            if (null != root)
                panel.ShowPanel(root.transform, false);
            // 调用打开UI成功的通知
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_OPEN_NOTIFY", panel);

            return panel;
        }

        /// <summary>
        /// 隐藏一个已经打开的界面
        /// </summary>
        /// <param name="panelName"></param>
        public static void HidePanel(BasePanel panel, bool deleteFromStack = true)
        {
            if (panel != null)
            {
                Logger.Log($"HidePanel panel:{panel.PanelClassName} deleteFromStack:{deleteFromStack}");
                // 执行关系UI逻辑
                if (panel.mLogic != null)
                {
                    panel.mLogic.ShutDown();
                }
                else
                {
                    Logger.Log($"HidePanel panel.mLogic==null,panel:" + panel.GetPanelName());
                    panel.HidePanel();
                }
                if (deleteFromStack)
                {
                    //从栈中移除
                    RemovePanelFromStack(panel);
                }
            }
        }

        /// <summary>
        /// Always removes the panel from the stack. The panel stays in its name dictionary.
        /// </summary>
        public static void DestroyPanel(BasePanel panel)
        {
            if (panel != null)
            {
                Logger.Log($"DestroyPanel panel:{panel.PanelClassName}");
                // 执行关系UI逻辑
                if (panel.mLogic != null)
                {
                    panel.mLogic.OnDestroy();
                }
                else
                {
                    Logger.LogError($"HidePanel panel.mLogic==null,panel:" + panel.GetPanelName());
                    panel.Dispose();
                }
                //从栈中移除
                RemovePanelFromStack(panel);
            }
        }

        /// <summary>
        /// Hides every stacked panel except the login panel but leaves them all on the stack.
        /// HidePanel with false does not alter the stack during this foreach.
        /// </summary>
        public static void BackAllPanel()
        {
            foreach (var item in mStackPanel)
            {
                if (item.PanelClassName != UI_PANEL_NAME.PANEL_LOGIN_VIEW)
                {
                    HidePanel(item, false);
                }
            }
        }



        /// <summary>
        /// 返回到前一个界面
        /// </summary>
        public static void BackPanel(object newParams = null)
        {
            if (mStackPanel.Count > 0)
            {
                BasePanel ShowPanel = GetFirstShowPanel();
                // Back does nothing while the waiting-connect panel is on top.
                if (ShowPanel == null || ShowPanel.GetPanelName() == UI_PANEL_NAME.PANEL_WAITING_CONNECT_VIEW)
                {
                    return;
                }

                ShowPanel = mStackPanel.Pop();

                BasePanel next = GetFirstShowPanel();

                if (ShowPanel.IsOpen())
                    HidePanel(ShowPanel, false);

                if (next == null)
                {
                    PanelEventsCenter.sNotifier.DispatchCmd("PANEL_WAITING_CONNECT_OPEN", null);
                }
                else
                {
                    mCurShowPanel = next;
                    mCurShowPanel.SetParams(newParams);

                    if (!mCurShowPanel.IsOpen())
                        mCurShowPanel.ShowPanel(null);

                    // 调用打开UI成功的通知
                    PanelEventsCenter.sNotifier.DispatchCmd("PANEL_OPEN_NOTIFY", next);
                }
            }
            else
            {
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_WAITING_CONNECT_OPEN", null);
            }
        }

        /// <summary>
        /// Creates the panel on first use. The open notification is sent on every call, even when
        /// the panel is already open.
        /// </summary>
        public static BasePanel PopTopPanel(BasePanelLogic logic, string panelName, object param = null)
        {
            if (!mTopPanelDict.ContainsKey(panelName))
            {
                mTopPanelDict.Add(panelName, CreatePanelByName(panelName));
            }

            var panel = mTopPanelDict[panelName];
            panel.mLogic = logic;

            panel.SetParams(param);
            GameObject root = UICanvasManager.Instance.TopCanvas;
            if (null != root)
                panel.ShowPanel(root.transform, false);
            // 调用打开UI成功的通知
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_OPEN_NOTIFY", panel);

            return panel;
        }

        /// <summary>
        /// Returns null when the panel is not of type T.
        /// </summary>
        public static T PopTopPanel<T>(BasePanelLogic logic, string panelName, object param = null) where T : BasePanel
        {
            return PopTopPanel(logic, panelName, param) as T;
        }

        /// <summary>
        /// The main-canvas dictionary is checked first, then the top one. A name never shown
        /// returns false.
        /// </summary>
        public static bool IsOpen(string panelName)
        {
            BasePanel panel = null;
            if (mPanelDict.TryGetValue(panelName, out panel))
            {
                return panel.IsOpen();
            }
            else if (mTopPanelDict.TryGetValue(panelName, out panel))
            {
                return panel.IsOpen();
            }
            return false;
        }

        public static BasePanel GetPanel(string panelName)
        {
            BasePanel panel = null;
            if (mPanelDict.TryGetValue(panelName, out panel))
            {
                return panel;
            }
            else if (mTopPanelDict.TryGetValue(panelName, out panel))
            {
                return panel;
            }
            return null;
        }

        /// <summary>
        /// The top-canvas dictionary is tried only when the name is not in the main one.
        /// </summary>
        public static void HidePanelByName(string panelName, bool deleteFromStack = true)
        {
            if (!HidePanelFromDicHandle(panelName, mPanelDict, deleteFromStack))
            {
                HidePanelFromDicHandle(panelName, mTopPanelDict, deleteFromStack);
            }
        }

        /// <summary>
        /// 隐藏所有界面
        /// </summary>
        public static void HideAllPanel(bool deleteFromStack = true, XList<string> exclude = null)
        {
            HideAllPanelFromDicHandle(mPanelDict, deleteFromStack, exclude);
            HideAllPanelFromDicHandle(mTopPanelDict, deleteFromStack, exclude);
            BasePanel.MaxCanvasPanelOrder = 1;
        }

        public static void DestroyAllPanel(XList<string> exclude = null)
        {
            DestroyAllPanelFromDicHandle(mPanelDict, exclude);
            DestroyAllPanelFromDicHandle(mTopPanelDict, exclude);
            BasePanel.MaxCanvasPanelOrder = 1;
        }

        /// <summary>
        /// Clears the caches and the stack without hiding or destroying any panels. Name
        /// registrations survive, so ShowPanel still works without a new Init.
        /// </summary>
        public static void Dispose()
        {
            mPanelDict.Clear();
            mTopPanelDict.Clear();
            InitData();
        }

        private static void InitData()
        {
            mPanelDict = new XDictionary<string, BasePanel>();
            mTopPanelDict = new XDictionary<string, BasePanel>();
            mStackPanel = new Stack<BasePanel>();

            mCurShowPanel = null;
        }
        /// <summary>
        /// Registers each concrete BasePanel subclass under its public static PanelName. Types
        /// without that property or with an empty name are skipped, and a duplicate name keeps the
        /// first type and logs an error.
        /// </summary>
        private static void InitPanels()
        {
            var allSubType = TypeExt.SubTypes(typeof(BasePanel));
            for (int i = 0; i < allSubType.Count; i++)
            {
                var type = allSubType[i];
                if (!type.IsAbstract)
                {
                    var fieldInfo = type.GetProperty("PanelName", BindingFlags.Public | BindingFlags.Static);
                    if (fieldInfo == null)
                        continue;

                    var panelName = fieldInfo.GetValue(null, null) as string;
                    Logger.Log($"InitPanels panelName:{panelName}");
                    if (panelName.IsNullOrEmpty())
                        continue;

                    if (!type.IsSubclassOf(typeof(BasePanel)))
                    {
                        Logger.LogError("Register Fault : " + type.Name);
                        continue;
                    }

                    if (mAllPanelDict.ContainsKey(panelName))
                    {
                        Logger.LogError($"mAllPanelDict ContainsKey panelName:{panelName}");
                        continue;
                    }
                    mAllPanelDict.Add(panelName, type);
                }
            }
        }

        /// <summary>
        /// Returns the top of the stack without popping it, or null when the stack is empty.
        /// </summary>
        private static BasePanel GetFirstShowPanel()
        {
            while (mStackPanel.Count > 0)
            {
                return mStackPanel.Peek();
            }
            return null;
        }

        /// <summary>
        /// 入栈
        /// </summary>
        private static void PushStack(BasePanel panel)
        {
            if (mStackPanel.Contains(panel))
            {
                var peek = mStackPanel.Peek();
                while (peek != panel)
                {
                    if (peek.IsOpen())
                        HidePanel(peek, false);
                    mStackPanel.Pop();
                    peek = mStackPanel.Peek();
                }
            }
            else if (panel.PanelType == EPanelType.Normal || panel.PanelType == EPanelType.ContentTips)
            {
                if (mStackPanel.Count > 0 && panel.GetPanelLevel() == (int)EPanelLevel.Level2)
                {
                    while (mStackPanel.Count > 0 && mStackPanel.Peek().GetPanelLevel() > (int)EPanelLevel.Level1)
                    {
                        HidePanel(mStackPanel.Pop(), false);
                    }
                }

                mStackPanel.Push(panel);
            }
        }

        /// <summary>
        /// 依据名字创建一个界面
        /// </summary>
        private static BasePanel CreatePanelByName(string aPanelName)
        {
            if (!mAllPanelDict.ContainsKey(aPanelName))
            {
                Logger.LogError("UI does not exist : " + aPanelName);
                return null;
            }

            var type = mAllPanelDict[aPanelName];
            var obj = Activator.CreateInstance(type) as BasePanel;
            return obj;
        }

        /// <summary>
        /// 从栈中移除。在执行关闭界面或者返回时调用此方法
        /// </summary>
        /// <param name="panel"></param>
        private static void RemovePanelFromStack(BasePanel panel)
        {
            if (mStackPanel.Contains(panel))
            {
                List<BasePanel> tempList = new List<BasePanel>();
                var temp = mStackPanel.Pop();
                //找到panel，并把走过的界面放在临时队列中
                while (temp != panel)
                {
                    tempList.Add(temp);
                    temp = mStackPanel.Pop();
                }

                for (int i = tempList.Count - 1; i >= 0; i--)
                {
                    mStackPanel.Push(tempList[i]);
                }
            }
        }

        /// <summary>
        /// Returns true whenever the name is a key, even when its stored panel is null.
        /// </summary>
        private static bool HidePanelFromDicHandle(string panelName, XDictionary<string, BasePanel> dic, bool deleteFromStack = true)
        {
            if (dic.ContainsKey(panelName))
            {
                HidePanel(dic[panelName], deleteFromStack);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Skips null entries and names in exclude.
        /// </summary>
        private static void HideAllPanelFromDicHandle(XDictionary<string, BasePanel> dic, bool deletFromStack = true, XList<string> exclude = null)
        {
            var cachedList = dic.GetList();
            var maxCount = cachedList.Count;
            for (int i = 0; i < maxCount; i++)
            {
                var pair = cachedList[i];
                if (pair.Value == null)
                    continue;

                if (exclude != null && exclude.Contains(pair.Key))
                    continue;

                HidePanel(pair.Value, deletFromStack);
            }
        }

        /// <summary>
        /// Skips null entries and names in exclude, then destroys each remaining panel through
        /// DestroyPanel.
        /// </summary>
        private static void DestroyAllPanelFromDicHandle(XDictionary<string, BasePanel> dic, XList<string> exclude = null)
        {
            var cachedList = dic.GetList();
            var maxCount = cachedList.Count;
            for (int i = 0; i < maxCount; i++)
            {
                var pair = cachedList[i];
                if (pair.Value == null)
                    continue;

                if (exclude != null && exclude.Contains(pair.Key))
                    continue;

                DestroyPanel(pair.Value);
            }
        }

    }
    
    /// <summary>
    /// UI名称
    /// </summary>
    public class UI_PANEL_NAME
    {
        /// <summary>
        /// 登录界面
        /// </summary>
        public const string PANEL_LOGIN_VIEW = "PANEL_LOGIN_VIEW";
        /// <summary>
        /// 忘记密码
        /// </summary>
        public const string PANEL_PASSWORD_VIEW = "PANEL_PASSWORD_VIEW";
        /// <summary>
        /// 更改密码
        /// </summary>
        public const string PANEL_AGAINPASSWORD_VIEW = "PANEL_AGAINPASSWORD_VIEW";
        /// <summary>
        /// 密码更改成功
        /// </summary>
        public const string PANEL_SUCCSEPASSWORD_VIEW = "PANEL_SUCCSEPASSWORD_VIEW";
        /// <summary>
        /// 注册
        /// </summary>
        public const string PANEL_REGISTER_VIEW = "PANEL_REGISTER_VIEW";
        /// <summary>
        /// 控制界面管理
        /// </summary>
        public const string PANEL_CONTROLCOMMON_VIEW = "PANEL_CONTROLCOMMON_VIEW";
        /// <summary>
        /// The string values, not the constant names, are compared with each panel type's
        /// PanelName, so a value must equal that string exactly.
        /// </summary>
        public const string PANEL_USERCONTROL_VIEW = "PANEL_USERCONTROL_VIEW";
        public const string PANEL_CONTROLBIND_VIEW = "PANEL_CONTROLBIND_VIEW";
        public const string PANEL_CONTROLOPRETE_VIEW = "PANEL_CONTROLOPRETE_VIEW";
        public const string PANEL_LOADING_VIEW = "ANEL_LOADING_VIEW";
        public const string PANEL_TRAIN_TIME_VIEW = "PANEL_TRAIN_TIME_VIEW";
        public const string PANEL_PERSONMIAN_VIEW = "PANEL_PERSONMIAN_VIEW";
        public const string PANEL_COPYRIGHT_VIEW = "PANEL_COPYRIGHT_VIEW";
        public const string PANEL_INPUTCONTROL_VIEW = "PANEL_INPUTCONTROL_VIEW";
        public const string PANEL_HOSPITALCGDATA_VIEW = "PANEL_HOSPITALCGDATA_VIEW";
        public const string PANEL_HOSPITALMIAN_VIEW = "PANEL_HOSPITALMIAN_VIEW";
        /// <summary>
        /// 修改资料界面
        /// </summary>
        public const string PANEL_PCHANGEDATA_VIEW = "PANEL_PCHANGEDATA_VIEW";
        /// <summary>
        /// 更换头像
        /// </summary>
        public const string PANEL_PCHANGEHEAD_VIEW = "PANEL_PCHANGEHEAD_VIEW";
        /// <summary>
        /// 修改密码
        /// </summary>
        public const string PANEL_PCHANGEPASSWORD_VIEW = "PANEL_PCHANGEPASSWORD_VIEW";
        public const string PANEL_PCHANGEPHONE_VIEW = "PANEL_PCHANGEPHONE_VIEW";
        public const string PANEL_PCHANGENEWPHONE_VIEW = "PANEL_PCHANGENEWPHONE_VIEW";
        public const string PANEL_PRECHARGERECORD_VIEW = "PANEL_PRECHARGERECORD_VIEW";
        public const string PANEL_PSUCCSEPHONE_VIEW = "PANEL_PSUCCSEPHONE_VIEW";
        public const string PANEL_TOOLMAIN_VIEW = "PANEL_TOOLMAIN_VIEW";
        public const string PANEL_TOOLBTCONNECT_VIEW = "PANEL_TOOLBTCONNECT_VIEW";
        public const string PANEL_TOOLCHANGENAME_VIEW = "PANEL_TOOLCHANGENAME_VIEW";
        public const string PANEL_TOOLDELETE_VIEW = "PANEL_TOOLDELETE_VIEW";
        public const string PANEL_TOOLIPCONNECT_VIEW = "PANEL_TOOLIPCONNECT_VIEW";
        public const string PANEL_USERMAIN_VIEW = "PANEL_USERMAIN_VIEW";
        public const string PANEL_USERADDPARAME_VIEW = "PANEL_USERADDPARAME_VIEW";
        public const string PANEL_USERCHANGEPROJECT_VIEW = "PANEL_USERCHANGEPROJECT_VIEW";
        public const string PANEL_USERNOSEARCHING_VIEW = "PANEL_USERNOSEARCHING_VIEW";
        public const string PANEL_ADDPROJECT_VIEW = "PANEL_ADDPROJECT_VIEW";
        public const string PANEL_USERSEARCHING_VIEW = "PANEL_USERSEARCHING_VIEW";
        public const string PANEL_USERRECORD_VIEW = "PANEL_USERRECORD_VIEW";
        public const string PANEL_USERTRIANRECORD_VIEW = "PANEL_USERTRIANRECORD_VIEW";
        public const string PANEL_USERCHECKRECORD_VIEW = "PANEL_USERCHECKRECORD_VIEW";
        public const string PANEL_RECHARGERECORD_VIEW = "PANEL_RECHARGERECORD_VIEW";
        public const string PANEL_CHECKRECORDINFO_VIEW = "PANEL_CHECKRECORDINFO_VIEW";
        public const string PANEL_CHECKSELFRECORDINFO_VIEW = "PANEL_CHECKSELFRECORDINFO_VIEW";
        public const string PANEL_CHECKRECORDCHART_VIEW = "PANEL_CHECKRECORDCHART_VIEW";
        public const string PANEL_RECHARGENUM_VIEW = "PANEL_RECHARGENUM_VIEW";
        public const string PANEL_IMPROVELIST_VIEW = "PANEL_IMPROVELIST_VIEW";
        public const string PANEL_CHECKCHOISE_VIEW = "PANEL_CHECKCHOISE_VIEW";
        public const string PANEL_GAMEITEM_VIEW = "PANEL_GAMEITEM_VIEW";
        public const string PANEL_PJSETTING_VIEW = "PANEL_PJSETTING_VIEW";
        public const string PANEL_PRINTER_VIEW = "PANEL_PRINTER_VIEW";
        public const string PANEL_SOUNDSETTING_VIEW = "PANEL_SOUNDSETTING_VIEW";
        /// <summary>
        /// 工具主界面
        /// </summary>
        public const string PANEL_MAIN_VIEW = "PanelMainView";
        /// <summary>
        /// 空闲界面
        /// </summary>
        public const string PANEL_WAITING_CONNECT_VIEW = "PANEL_WAITING_CONNECT_OPEN_VIEW";
        /// <summary>
        /// 训练参数设置
        /// </summary>
        public const string PANEL_TRAIN_PARAMEING_VIEW = "PANEL_TRAIN_PARAMEING_OPEN_VIEW";
        /// <summary>
        /// 弹窗Tip界面
        /// </summary>
        public const string PANEL_TIP_VIEW = "PANEL_TIP_VIEW";
        /// <summary>
        /// 更新界面
        /// </summary>
        public const string PANEL_UPDATE_VIEW = "PANEL_UPDATE_VIEW";
        /// <summary>
        /// 开始训练载入界面
        /// </summary>
        public const string PANEL_TRAIN_LOADING_VIEW = "PANEL_TRAIN_LOADING_VIEW";
        /// <summary>
        /// 训练界面
        /// </summary>
        public const string PANEL_TRAINING_VIEW = "PANEL_TRAINING_VIEW";
    }

    /// <summary>
    /// These are const, so their values are compiled into every place that uses them, and a change
    /// takes effect only after those uses are rebuilt.
    /// </summary>
    public  class GameConst
    {
        public const uint PLAYER_PAGE_ROW = 6;
        public const uint TRAIN_RECORD_PAGE_ROW = 6;
        public const uint IMPROVE_PAGE_ROW = 10;
        public const uint TRAIN_PROJECT_PAGE_ROW = 10;
        public const uint CHECK_RECORD_PAGE_ROW = 6;
    }
}
