/*
 * Fills one list cell from a BluetoothDeviceData passed in as the show parameter. The first text
 * gets the name, signal strength and status, the second the MAC address, and the third a value
 * from BluetoothDataManager.EvaluateMacWord. RefreshState rewrites only that third text.
 * OnClickItem starts pairing with the device and hooks OnGUpdate into the global timer, and
 * RemoveEvent detaches it when the cell is destroyed.
 */
using LitJson;
using MyopiaControl.Scripts;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    /// <summary>
    /// 列表
    /// </summary>
    public class PRechargeRecordCellView : ComponentPanel
    {
        #region 成员

        public static string PanelName { get { return "PANEL_PRECHARGERECORD_CELL_VIEW"; } }
        private Text UserCellTx;
        private Text rechargeCellTime;
        private Text rechargeCellNum;
        private BluetoothDeviceData mBluetoothDeviceData;
        #endregion


        /// <summary>
        /// 构造
        /// </summary>
        public PRechargeRecordCellView() : base()
        {
            this.SetPanelPrefabPath("UI/PresonUI/TrianRecordCell");
        }

        public override void Init()
        {
            base.Init();
            UserCellTx = GameObjectTool.GetChildUIScript<Text>(Root, "UserCellTx");
            rechargeCellTime = GameObjectTool.GetChildUIScript<Text>(Root, "rechargeCellTime");
            rechargeCellNum = GameObjectTool.GetChildUIScript<Text>(Root, "rechargeCellNum");
        }

        public override void InitEvent()
        {
            base.InitEvent();
        }

        public virtual void RemoveEvent()
        {
            GlobalFunction.GTimer.RemoveUpdateHandler(OnGUpdate);
        }

        private void OnClickItem()
        {
            GlobalFunction.GTimer.AddUpdateHandler(OnGUpdate);
            TSingleton<Bluetooth>.Instance.PairingDevice(mBluetoothDeviceData.Mac);
        }

        /// <summary>
        /// 要更新播放的数据
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        private bool OnGUpdate(float arg)
        {
            return true;
        }

        #region 接口

        public override void OnShow()
        {
            base.OnShow();
            // m_params must hold a BluetoothDeviceData; with any other object the as-cast gives
            // null and the following lines dereference it.
            mBluetoothDeviceData = m_params as BluetoothDeviceData;
            // The three values are joined with commas and no spaces.
            GameObjectTool.SetText(UserCellTx, mBluetoothDeviceData.Name + "," + mBluetoothDeviceData.Rssi.ToString() +","+ mBluetoothDeviceData.Status.ToString());
            GameObjectTool.SetText(rechargeCellTime, mBluetoothDeviceData.Mac);
            GameObjectTool.SetText(rechargeCellNum, TSingleton<BluetoothDataManager>.Instance.EvaluateMacWord(mBluetoothDeviceData.Mac));
        }

        /// <summary>
        /// 刷新
        /// </summary>
        public void RefreshState()
        {
            // Uses the device stored by the last OnShow, so it must only be called after the cell
            // has been shown.
            GameObjectTool.SetText(rechargeCellNum, TSingleton<BluetoothDataManager>.Instance.EvaluateMacWord(mBluetoothDeviceData.Mac));
        }

        public override void OnHide()
        {
            base.OnHide();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // Removes the OnGUpdate handler that OnClickItem may have added to GTimer.
            RemoveEvent();
        }

        public override void Dispose()
        {
            base.Dispose();
        }
        #endregion
    }
}
