/*
 * Connects the Bluetooth connect panel to the panel and Bluetooth event streams. Init and Remove
 * handle the open and close commands. InitEvent and RemoveEvent handle the scan-progress,
 * scan-finished, connected and disconnected notifications. Active shows the panel and keeps a
 * typed reference to it, and each Bluetooth handler forwards to that view only when the reference
 * is set. The scan handlers pull the ranked found-device list from BluetoothDataManager instead of
 * reading the event argument.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MyopiaControl.Scripts
{
    public class ToolBtConnectLogic : BasePanelLogic
    {
        public ToolBtConnectLogic() : base(E_LogicName.ToolBtConnectLogic)
        {
        }


        public static E_LogicSceneType LogicType { get { return E_LogicSceneType.Hall; } }
        /// <summary>
        /// Stays null until the first Active and is not cleared by OnClose, so Bluetooth events
        /// still reach the view after it is hidden.
        /// </summary>
        private ToolBtConnectView mToolBtConnectView;
        public override void Active()
        {
            base.Active();
            mView = UIPanelManager.ShowPanel(this, ToolBtConnectView.PanelName);
            // The as cast gives null if ShowPanel returns anything other than a ToolBtConnectView,
            // which silences all Bluetooth handlers.
            mToolBtConnectView = mView as ToolBtConnectView;
        }

        public override void Init()
        {
            base.Init();
            PanelEventsCenter.sNotifier.Regist("PANEL_TOOLBTCONNECT_OPEN", OnOpen);
            PanelEventsCenter.sNotifier.Regist("PANEL_TOOLBTCONNECT_CLOSE", OnClose);
        }

        public override void InitEvent()
        {
            base.InitEvent();
            //蓝牙搜索到了某个
            Bluetooth_Event.sNotifier.Regist("BLUETOOTH_SCANEDDEVICE", OnScanDevice);
            Bluetooth_Event.sNotifier.Regist("BLUETOOTH_SCANEDOVER", OnScanDeviceOver);

            //自己连接了某个ble
            Bluetooth_Event.sNotifier.Regist("BLUETOOTH_ONE_BLUETOOTH_CONNECTED", OnConnectedMe);
            Bluetooth_Event.sNotifier.Regist("BLUETOOTH_ONE_BLUETOOTH_DISCONNECTED", OnDisConnectedMe);
        }

        public override void RemoveEvent()
        {
            base.RemoveEvent();
            //蓝牙搜索到了某个
            Bluetooth_Event.sNotifier.Remove("BLUETOOTH_SCANEDDEVICE", OnScanDevice);
            Bluetooth_Event.sNotifier.Remove("BLUETOOTH_SCANEDOVER", OnScanDeviceOver);

            //自己连接了某个
            Bluetooth_Event.sNotifier.Remove("BLUETOOTH_ONE_BLUETOOTH_CONNECTED", OnConnectedMe);
            Bluetooth_Event.sNotifier.Remove("BLUETOOTH_ONE_BLUETOOTH_DISCONNECTED", OnDisConnectedMe);
        }

        public override void Remove()
        {
            base.Remove();
            PanelEventsCenter.sNotifier.Remove("PANEL_TOOLBTCONNECT_OPEN", OnOpen);
            PanelEventsCenter.sNotifier.Remove("PANEL_TOOLBTCONNECT_CLOSE", OnClose);
        }

        void OnConnectedMe(ref EventArguments ea)
        {
            if(mToolBtConnectView != null)
            {
                // The connected event carries a BluetoothConnectedDeviceData, and only its Mac is
                // used, to refresh the matching cell.
                BluetoothConnectedDeviceData connectedDevice = ea.param as BluetoothConnectedDeviceData;
                mToolBtConnectView.RefreshDeviceState(connectedDevice.Mac);
            }
        }

        void OnDisConnectedMe(ref EventArguments ea)
        {
            if (mToolBtConnectView != null)
            {
                // Unlike the connected event, the disconnected event carries the MAC as a plain
                // string.
                String mac = ea.param as string;
                mToolBtConnectView.RefreshDeviceState(mac);
            }
        }

        void OnOpen(ref EventArguments e)
        {
            Active();
        }

        void OnClose(ref EventArguments e)
        {
            UIPanelManager.HidePanel(mView);
        }

        void OnScanDevice(ref EventArguments ea)
        {
            // The list is fetched even when no view is set, and the view receives the full ranked
            // list each time, not just the newly found device.
            XList<BluetoothDeviceData> list = TSingleton<BluetoothDataManager>.Instance.GetRankBluetoothFoundDeviceList();
            if (mToolBtConnectView != null)
            {
                mToolBtConnectView.RefreshFoundDevice(list);
            }
        }

        void OnScanDeviceOver(ref EventArguments ea)
        {
            XList<BluetoothDeviceData> list = TSingleton<BluetoothDataManager>.Instance.GetRankBluetoothFoundDeviceList();
            if (mToolBtConnectView != null)
            {
                mToolBtConnectView.ScanDeviceOver(list);
            }
        }
    }
}
