using System;

namespace MyopiaControl.Scripts
{
    /// <summary>
    /// param
    /// </summary>
    public class GameItemParam
    {
        /// <summary>
        /// This is the shared instance returned by Instance. The public constructor still allows
        /// separate instances to be made.
        /// </summary>
        private static GameItemParam instance;

        /// <summary>
        /// 朝向文本
        /// </summary>
        public string EDirTx { get; private set; }

        /// <summary>
        /// 剩余时间文本
        /// </summary>
        public string MtrianTimeTx { get; set; }

        /// <summary>
        /// 正确次数
        /// </summary>
        public string McorrectNumTx { get; set; }

        /// <summary>
        /// 全屏按钮
        /// </summary>
        public Action OnBackFullScreenBt { get; private set; }

        /// <summary>
        /// 左边
        /// </summary>
        public Action OnleftBt { get; private set; }

        /// <summary>
        /// 右边
        /// </summary>
        public Action OnrightBt { get; private set; }

        /// <summary>
        /// 上方
        /// </summary>
        public Action OnupBt { get; private set; }

        /// <summary>
        /// 下方
        /// </summary>
        public Action OndownBt { get; private set; }

        /// <summary>
        /// 向左
        /// </summary>
        public Action OndistancLeft { get; private set; }

        /// <summary>
        /// 向右
        /// </summary>
        public Action OndistancRight { get; private set; }

        /// <summary>
        /// 描述
        /// </summary>
        public Action OnDescribe { get; private set; }

        /// <summary>
        /// 描述
        /// </summary>
        public int IntDes { get; private set; }

        /// <summary>
        /// 单例
        /// </summary>
        public static GameItemParam Instance
        {
            get
            {
                // The instance is created lazily on first access, without locking.
                if (instance == null)
                {
                    instance = new GameItemParam();
                }

                return instance;
            }
        }

        /// <summary>
        /// 各个参数
        /// </summary>
        public GameItemParam()
        {
        }

        /// <summary>
        /// 上下左右
        /// </summary>
        /// <param name="eDirTx">朝向文本</param>
        /// <param name="mtrianTimeTx">剩余时间文本</param>
        /// <param name="mcorrectNumTx">正确次数</param>
        /// <param name="onBackFullScreenBt">全屏按钮</param>
        /// <param name="onleftBt">朝左</param>
        /// <param name="onrightBt">朝右</param>
        /// <param name="onupBt">朝上</param>
        /// <param name="ondownBt">朝下</param>
        public GameItemParam Init(ENUM_GAME_TYPE game, string eDirTx, string mtrianTimeTx, string mcorrectNumTx,
            int intDes = 0,
            Action onBackFullScreenBt = null, Action onleftBt = null, Action onrightBt = null, Action onupBt = null,
            Action ondownBt = null)
        {
            // Each Init sets only the actions of its own layout. After this overload, any
            // OndistancLeft and OndistancRight from an earlier left-right Init stay set, and the
            // reverse holds for the other overload.
            GAME = game;
            this.EDirTx = eDirTx;
            this.MtrianTimeTx = mtrianTimeTx;
            this.McorrectNumTx = mcorrectNumTx;
            this.IntDes = intDes;
            this.OnBackFullScreenBt = onBackFullScreenBt;
            this.OnleftBt = onleftBt;
            this.OnrightBt = onrightBt;
            this.OnupBt = onupBt;
            this.OndownBt = ondownBt;
            return this;
        }

        /// <summary>
        /// 左右
        /// </summary>
        /// <param name="eDirTx">朝向文本</param>
        /// <param name="mtrianTimeTx">剩余时间文本</param>
        /// <param name="mcorrectNumTx">正确次数</param>
        /// <param name="onBackFullScreenBt">全屏按钮</param>
        /// <param name="ondistancLeft">以朝左的参数朝向左</param>
        /// <param name="ondistancRight">以朝右的参数朝向右</param>
        public GameItemParam Init(ENUM_GAME_TYPE game, string eDirTx, string mtrianTimeTx, string mcorrectNumTx,int intDes,
           Action onBackFullScreenBt = null, Action ondistancLeft = null, Action ondistancRight = null)
        {
            // GAME comes from the caller's game argument, so it is not tied to which overload was
            // used.
            GAME = game;
            this.EDirTx = eDirTx;
            this.MtrianTimeTx = mtrianTimeTx;
            this.McorrectNumTx = mcorrectNumTx;
            this.IntDes = intDes;
            this.OnBackFullScreenBt = onBackFullScreenBt;
            this.OndistancLeft = ondistancLeft;
            this.OndistancRight = ondistancRight;
            return this;
        }
        /// <summary>
        /// UPDOWNLEFTRIGHT pairs with the four direction actions, and LEFTRIGHT pairs with the two
        /// distance actions.
        /// </summary>
        public enum ENUM_GAME_TYPE
        {
            UPDOWNLEFTRIGHT, LEFTRIGHT
        }
        /// <summary>
        /// This is a public field, so it can change outside Init.
        /// </summary>
        public ENUM_GAME_TYPE GAME;
    }
}
