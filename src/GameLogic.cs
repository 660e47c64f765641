/*
 * Unity entry component that sets process-wide settings, starts the app's subsystems in a fixed
 * order and ticks GTimer every frame. On quit it shuts down networking, Bluetooth and logging.
 */
using static MyopiaControl.Scripts.GlobalFunction;
using UnityEngine;

namespace MyopiaControl.Scripts
{
    public class GameLogic : MonoBehaviour
    {
        
    	public UILogicController mUILogic = null;

        public static GameLogic Instance { get; private set; }
        private void Awake()
        {
            Instance = this;
            // -1 equals SleepTimeout.NeverSleep, which keeps the screen on.
            Screen.sleepTimeout = -1;
            Application.runInBackground = true;
            Application.targetFrameRate = 60;
            BuglyAgent.ConfigDebugMode(false);
            // Crash reporting auto-reports at error level and above, with debug mode off.
            BuglyAgent.ConfigAutoReportLogLevel(LogSeverity.LogError);
            BuglyAgent.EnableExceptionHandler();
        }
        
        private void Start()
        {
            StartCoroutine(ForStart());
        }
    	
    	private void Update()
    	{
            // GTimer advances only here, so scheduled timers such as Bluetooth's discoverability
            // check stop while this component is disabled.
            GTimer.Tick(Time.deltaTime);
        }

        private System.Collections.IEnumerator ForStart()
        {
            // Initialization waits for the end of the first frame. The subsystems then start in
            // order, the login panel opens after them, and VersionCtr.Init runs last.
            yield return new WaitForEndOfFrame();
            UIPanelManager.Init();

            SQSingleton< UILogicController >.Instance.Init(E_LogicSceneType.Hall);
            CacheUtil.Init();
            Error.Init();
            LoggerTool.Open();
            GameConfig.Init();
            TSingleton< GameDataManager >.Instance.Init();
            VSingleton< GameControl >.Instance.Init();
            SQSingleton< SubGame >.Instance.Init();
            TSingleton< SocketHelper >.Instance.Init();
            SQSingleton< Printer >.Instance.Init();
            
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_LOGIN_VIEW_OPEN");
            VersionCtr.Init();
        }

        /// <summary>
        /// 关闭整个应用程序
        /// </summary>
        void Quit()
        {
            Logger.Log("Quit");
            // Networking closes first, then Bluetooth disconnects its devices and disposes the
            // native side, and logging closes last.
            NetSocketHelper.GetInstance().Closed();
            TSingleton<Bluetooth>.Instance.Dispose();
            LoggerTool.Close();
        }

        private void OnApplicationQuit()
        {
            Logger.Log("OnApplicationQuit");
     
            Quit();
        }

        bool isPaused = false;

        void OnApplicationFocus(bool focus)
        {
            if (focus)
            {
                isPaused = true;
            }
            else
            {
                isPaused = false;
            }
        }

       
    }
}
