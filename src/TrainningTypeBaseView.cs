/*
 * Provides the common base for training views. SetParams caches the connected device data for
 * subclasses. OnShow registers UpdateTime with the global timer and OnHide unregisters it. While
 * the view is not paused, UpdateTime calls OnUpdate every frame and OnUpdateSecond once per
 * elapsed second with the running total. The remaining virtual methods are hooks for device
 * messages, and their base bodies only log or do nothing.
 */
using UnityEngine;

namespace MyopiaControl.Scripts
{
    public class TrainningTypeBaseView : ComponentPanel
    {
        /// <summary>
        /// CurESignDir and SpeechRecognitionIndex are public state for subclasses; the base never
        /// changes them.
        /// </summary>
        public ushort SpeechRecognitionIndex = 0;
        public ushort CurESignDir = 0;
        private float mTempTime;
        /// <summary>
        /// Counts whole training seconds. OnShow does not reset it, so it carries over across hide
        /// and show.
        /// </summary>
        public ushort CurPassTotalTime = 0;
        public bool mIsPause = false;
        public BluetoothConnectedDeviceData ConnectedDeviceData;

        public override void Init()
        {
            base.Init();
        }
        public override void InitEvent()
        {
            base.InitEvent();
        }

        public override void SetParams<T>(T @params)
        {
            base.SetParams<T>(@params);
            // Cached as soon as params arrive, so subclasses can use it in Init or OnShow; it is
            // null when the params are of another type.
            ConnectedDeviceData = this.m_params as BluetoothConnectedDeviceData;
        }
        public virtual void RemoveEvent()
        {
            Logger.Log("RemoveEvent");
        }
        public override void OnShow()
        {
            base.OnShow();
            mTempTime = 0f;
            GlobalFunction.GTimer.AddUpdateHandler(UpdateTime);
        }
        public override void OnHide()
        {
            Logger.Log("OnHide");
            base.OnHide();
            GlobalFunction.GTimer.RemoveUpdateHandler(UpdateTime);
        }
        public override void OnDestroy()
        {
            Logger.Log("OnDestroy");
            base.OnDestroy();
            // RemoveEvent runs after the base teardown, giving subclasses one hook to unbind their
            // listeners.
            RemoveEvent();
        }
        public override void Dispose()
        {
            base.Dispose();
        }
        public virtual void ChangeESign()
        {
        }

        /// <summary>
        /// 训练中控制指令
        /// </summary>
        public virtual void SysGameInfo()
        {
            Logger.Log("SysGameInfo");
        }

        public virtual void UpdateYSY(float v)
        {
        }

        public virtual void ReceiveBeginConfirmed()
        {
            Logger.Log("ReceiveBeginConfirmed");
        }

        /// <summary>
        /// A paused view returns before adding the delta, so paused time never counts toward
        /// CurPassTotalTime.
        /// </summary>
        public virtual bool UpdateTime(float delTime)
        {
            if (mIsPause)
            {
                return false;
            }

            OnUpdate(delTime);
            mTempTime += delTime;
            // A strict greater-than is used, so an accumulator of exactly 1.0 waits for the next
            // frame. A value of 1.3 fires one second and keeps 0.3.
            if ((mTempTime - 1) > 0)
            {
                mTempTime--;
                CurPassTotalTime++;
                // Receives the running total, so 5 means five whole unpaused seconds since the
                // counter started.
                OnUpdateSecond(CurPassTotalTime);
            }

            return false;
        }

        public virtual void ReceiveBOtherInfo(string json)
        {
            Logger.Log("ReceiveBOtherInfo json:" + json);
        }

        public virtual void SysSpeechRecognize(Model_cmd_resp_bt_e_identify_results model)
        {
            Logger.Log($"SysSpeechRecognize model Index:{model.Index},Orientation:{model.Orientation}");
        }
        
        
        // override function
        /// <summary>
        /// 每帧更新处理
        /// </summary>
        /// <param name="delTime">每帧的增量时间</param>
        public virtual void OnUpdate(float delTime)
        {
        }
        /// <summary>
        /// 每秒更新处理
        /// </summary>
        /// <param name="passTime">总的训练时间</param>
        public virtual void OnUpdateSecond(int passTime)
        {
        }
    }
}
