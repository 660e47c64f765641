/*
 * Shows one found Bluetooth device as a list cell with a name, MAC, signal icon, state text and a
 * spinner used while pairing. OnShow fills the cell from its BluetoothDeviceData and marks it
 * idle. A click on an unpaired idle cell starts pairing, shows the spinner and registers a
 * per-update rotation handler. RefreshState, reached when the device connects or disconnects,
 * hides the spinner and marks the cell idle again.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    public class TooleBtCellView : ComponentPanel
    {
        public TooleBtCellView()
        {
            SetPanelPrefabPath("UI/ToolUI/BtContentCell");
        }

        private Button mButton;
        private Text ToolnameTx;
        private Text IpnameTx;
        private Text StateTx;
        private Image SignalImg;
        private Transform loading;

        private BluetoothDeviceData mBluetoothDeviceData;

        /// <summary>
        /// True means no pairing is pending; it blocks repeated clicks and is the value OnGUpdate
        /// returns to the timer.
        /// </summary>
        private bool mLoadingFinished = false;

        private float mRotateSpeed = 100.0f;


        public override void Init()
        {
            base.Init();
            mButton = GameObjectTool.GetChildUIScript<Button>(Root, "Button");
            ToolnameTx = GameObjectTool.GetChildUIScript<Text>(Root, "ToolnameTx");
            IpnameTx = GameObjectTool.GetChildUIScript<Text>(Root, "IpnameTx");
            StateTx = GameObjectTool.GetChildUIScript<Text>(Root, "StateTx");
            SignalImg = GameObjectTool.GetChildUIScript<Image>(Root, "SignalImg");
            loading = GameObjectTool.FindChildTran(Root, "loading");
        }

        public override void InitEvent()
        {
            base.InitEvent();
            mButton.onClick.AddListener(OnClickItem);
        }

        public virtual void RemoveEvent()
        {
            mButton.onClick.RemoveListener(OnClickItem);
            GlobalFunction.GTimer.RemoveUpdateHandler(OnGUpdate);
        }

        void OnClickItem()
        {
            SourceManager.Instance.PlayButtonAudio();

            // Already paired devices get a tip instead of a new pairing request, and the cell
            // state is left unchanged.
            if(mBluetoothDeviceData.IsPariedDevice)
            {
                TipPanelParam param = TipPanelParam.Get().Init("提示", "该设备已经配对，稍后设备将主动完成连接", "确认", () => {
                });
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", param);
                return;
            }

            // False while a pairing is pending, so a second click before RefreshState or the next
            // OnShow does nothing.
            if(mLoadingFinished)
            {
                GameObjectTool.SetActiveSelf(loading.gameObject, true);
                mLoadingFinished = false;
                GlobalFunction.GTimer.AddUpdateHandler(OnGUpdate);
                TSingleton<Bluetooth>.Instance.PairingDevice(mBluetoothDeviceData.Mac);
            }

        }

        bool OnGUpdate(float arg)
        {
           // Rotate takes degrees, so with arg 0.02 one call turns the spinner 2 degrees about the
           // back axis.
           loading.Rotate(Vector3.back * mRotateSpeed *arg);
           // Returns false while pairing is pending and true once RefreshState or OnShow has reset
           // the flag.
           return mLoadingFinished;
        }
        public override void OnShow()
        {
            base.OnShow();

            mBluetoothDeviceData = m_params as BluetoothDeviceData;
            GameObjectTool.SetText(ToolnameTx, TSingleton<BluetoothDataManager>.Instance.GetBluetoothDeviceName(mBluetoothDeviceData.Mac) + "," + mBluetoothDeviceData.Rssi + "," + mBluetoothDeviceData.Status);
            GameObjectTool.SetText(IpnameTx, mBluetoothDeviceData.Mac);
            // The sprite path ends in the device's RssiIndex, for example xinhao_3 for index 3.
            SignalImg.sprite = ResTool.LoadNoInstantiate<Sprite>(string.Format("UI/Textures/XinHao/xinhao_{0}", mBluetoothDeviceData.RssiIndex));

          
            GameObjectTool.SetActiveSelf(loading.gameObject, false);
            mLoadingFinished = true;
            GameObjectTool.SetText(StateTx, TSingleton<BluetoothDataManager>.Instance.EvaluateMacWord(mBluetoothDeviceData.Mac));
        }

        public void RefreshState()
        {
            GameObjectTool.SetActiveSelf(loading.gameObject, false);
            mLoadingFinished = true;
            GameObjectTool.SetText(StateTx, TSingleton<BluetoothDataManager>.Instance.EvaluateMacWord(mBluetoothDeviceData.Mac));
        }

        public override void OnHide()
        {
            base.OnHide();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // Removes both the click listener and the update handler, covering a cell destroyed
            // while its spinner is still running.
            RemoveEvent();
        }

        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
