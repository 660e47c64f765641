/*
 * Shows a loading panel with a text line and three balls whose sizes rotate on a timer. OnShow
 * reads a LoadingParame for the auto-close time, background alpha and text, resets the animation
 * and registers OnUpdate with the global timer. OnHide unregisters OnUpdate and passes the param
 * to LoadingParame.Put. OnUpdate steps the ball sizes every 0.18 seconds. When an auto-close time
 * is set, it dispatches the loading close command once that time has passed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Loading界面
    /// </summary>
    public class MLoadingView : BasePanelAdapter
    {
        /// <summary>
        /// Interval in seconds between ball size changes.
        /// </summary>
        private const float MAX_CHANGE_TIME = 0.18f;

        private Image mBg;
        private Text mText;

        private RectTransform mLeftBall;
        private RectTransform mCenterBall;
        private RectTransform mRightBall;
        
        readonly Vector2 mBigSize = new Vector2(30, 30);
        readonly Vector2 mNormalSize = new Vector2(21, 21);
        readonly Vector2 mSmallSize = new Vector2(15, 15);

        private float mDelayAutoTime = 0;    // 自动关闭时间
        private float mTempTime = 0;
        /// <summary>
        /// Elapsed time at which the next size change happens. It moves forward by MAX_CHANGE_TIME
        /// at each change, so changes land at 0.18, 0.36, 0.54 seconds and so on after show.
        /// </summary>
        private float mMaxChangeTime = 1f;
        private int mIndex = 0;
        readonly List<Vector2> SIZE_LIST = new List<Vector2>()
        {
            // 尺寸从大到小
            new Vector2(30, 30),
            new Vector2(21, 21),
            new Vector2(15, 15),
        };

        private bool mIsFinishUpdate = false;
        private LoadingParame mLoadingParame;

        public static string PanelName
        {
            get
            {
                return "ANEL_LOADING_VIEW";
            }
        }

        public MLoadingView()
        {
            panelType = EPanelType.Tips;
            panelLevel = 1;
            SetPanelPrefabPath("UI/ControlUI/LoadingPanel");
        }

        public override void Init()
        {
            mBg = Root.transform.GetComponent<Image>();
            mText = GameObjectTool.GetChildUIScript<Text>(Root, "Text");
            mLeftBall = GameObjectTool.GetChildUIScript<RectTransform>(Root, "AnimationGo/YellowImg");
            mCenterBall = GameObjectTool.GetChildUIScript<RectTransform>(Root, "AnimationGo/RedImg");
            mRightBall = GameObjectTool.GetChildUIScript<RectTransform>(Root, "AnimationGo/blueImg");
        }

        public override void InitEvent()
        {

        }

        public void OnChange(string str)
        {
            if (str == null)
            {
                return;
            }
            GameObjectTool.SetText(mText, str);
        }

        bool OnUpdate(float delTime)
        {
            // Elapsed time is summed from Time.deltaTime. At most one size step happens per call,
            // even if a long frame covers several intervals.
            mTempTime += Time.deltaTime;
            if (mTempTime >= mMaxChangeTime)
            {
                mMaxChangeTime += MAX_CHANGE_TIME;
                RefreshSize();
                ++mIndex;
                mIsFinishUpdate = false;
            }
            // A Time of 0 or less turns auto-close off. Otherwise the close command is dispatched
            // on every call from that time until the handler is removed, and the returned flag
            // becomes true.
            if (mDelayAutoTime > 0 && mTempTime >= mDelayAutoTime)
            {
                mIsFinishUpdate = true;
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_LOADING_CLOSE");
            }
            return mIsFinishUpdate;
        }

        public override void OnShow()
        {
            mLoadingParame = m_params as LoadingParame;
            mDelayAutoTime = mLoadingParame.Time;
            // NeedBg is used as the alpha of a white background, so the param decides how visible
            // the background is.
            mBg.color = new Color(1, 1, 1, mLoadingParame.NeedBg);
            GameObjectTool.SetText(mText, mLoadingParame.Content);
            mIndex = 0;
            mTempTime = 0;
            // Resetting the threshold together with mTempTime restarts the cycle, so the first
            // change comes 0.18 seconds after each show.
            mMaxChangeTime = MAX_CHANGE_TIME;
            RefreshSize();
            mIsFinishUpdate = false;
            GlobalFunction.GTimer.AddUpdateHandler(OnUpdate);
        }

        public override void OnDestroy()
        {

        }

        public override void Dispose()
        {
            base.Dispose();
        }

        public override void OnHide()
        {
            base.OnHide();
            Logger.Log("MLoadingView OnClose");
            mIsFinishUpdate = true;
            GlobalFunction.GTimer.RemoveUpdateHandler(OnUpdate);
            // The param is passed to LoadingParame.Put once this panel stops using it. OnShow
            // reads a fresh one the next time the panel appears.
            LoadingParame.Put(mLoadingParame);
        }

        private void RefreshSize()
        {
            // Each ball takes the next size in the list, wrapping with % 3. For mIndex 1 the left
            // ball is 21, the center 15 and the right 30, so the large size moves right to left
            // and wraps around.
            mLeftBall.sizeDelta = SIZE_LIST[mIndex % 3];
            mCenterBall.sizeDelta = SIZE_LIST[(mIndex + 1) % 3];
            mRightBall.sizeDelta = SIZE_LIST[(mIndex + 2) % 3];
        }
    }
}
