/*
 * Lists nearby Bluetooth devices as one TooleBtCellView per MAC address under ToolContent. Showing
 * the panel or pressing the update button starts a scan and opens a loading overlay. During the
 * scan, ToolBtConnectLogic calls RefreshFoundDevice; at the end, ScanDeviceOver closes the overlay
 * and rebuilds the visible set. Connection changes reach a single cell through RefreshDeviceState,
 * and the IP and back buttons hide this panel and ask for the IP connect and tool main panels.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    public class ToolBtConnectView : BasePanelAdapter
    {
        public static string PanelName { get { return "PANEL_TOOLBTCONNECT_VIEW"; } }

        private Button IPBt;
        private Button BackBt;
        private InputField FindInput;
        private Button FindBt;
        private Button UpdateBt;

        private Transform mToolContent;

        /// <summary>
        /// Cells are created once per MAC and reused across scans; entries are only hidden, never
        /// removed, before OnDestroy.
        /// </summary>
        private XDictionary<string, TooleBtCellView> mTooleBtCellViewDict = new XDictionary<string, TooleBtCellView>();

        public ToolBtConnectView()
        {
            panelType = EPanelType.Content;
            panelLevel = 1;
            SetPanelPrefabPath("UI/ToolUI/BtConnectPanel");
            mTooleBtCellViewDict = new XDictionary<string, TooleBtCellView>();
        }

        public override void Init()
        {
            IPBt = GameObjectTool.GetChildUIScript<Button>(Root, "WhiteBgImg/IPBt");
            BackBt = GameObjectTool.GetChildUIScript<Button>(Root, "TitleImg/BackBt");
            FindInput = GameObjectTool.GetChildUIScript<InputField>(Root, "WhiteBgImg/FindGo/Input");
            FindBt = GameObjectTool.GetChildUIScript<Button>(Root, "WhiteBgImg/FindGo/Input/FindBt");
            UpdateBt = GameObjectTool.GetChildUIScript<Button>(Root, "WhiteBgImg/UpdateBt");
            mToolContent = GameObjectTool.FindChildTran(Root, "WhiteBgImg/ToolContent");

        }

        public override void InitEvent()
        {
            base.InitEvent();
            IPBt.onClick.AddListener(OnIPBt);
            BackBt.onClick.AddListener(OnBackBt);
            FindBt.onClick.AddListener(OnFindBt);
            UpdateBt.onClick.AddListener(OnUpdateBt);
        }

        public override void OnShow()
        {
            base.OnShow();
            TSingleton<Bluetooth>.Instance.ScanNearbyDevices();
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_LOADING_OPEN", LoadingParame.Get().Init("蓝牙搜索中", 0.6f));
        }

        public override void OnHide()
        {
            base.OnHide();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            foreach (KeyValuePair<string, TooleBtCellView> pair in mTooleBtCellViewDict)
            {
                pair.Value.OnDestroy();
            }
            mTooleBtCellViewDict.Clear();
            mTooleBtCellViewDict = null;
        }

        public void RefreshDeviceState(string mac)
        {
            // A MAC with no cell, for example one that no scan result has listed yet, is ignored.
            if (mTooleBtCellViewDict.ContainsKey(mac))
            {
                TooleBtCellView view = mTooleBtCellViewDict[mac];
                if (view != null)
                {
                    view.RefreshState();
                }
            }
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        public void RefreshFoundDevice(XList<BluetoothDeviceData> list)
        {
            Logger.Log(string.Format("RefreshFoundDevice list.Count:{0}", list.Count));
            for (int i = 0, count = list.Count; i < count; i++)
            {
                BluetoothDeviceData bluetoothDeviceData = list[i];
                TooleBtCellView view;
                // Example: a scan reporting MACs A and B creates two cells; a later report of A
                // and C reuses A's cell, adds one for C, and leaves B's cell as it was.
                if (mTooleBtCellViewDict.ContainsKey(bluetoothDeviceData.Mac))
                {
                    view = mTooleBtCellViewDict[bluetoothDeviceData.Mac];
                }
                else
                {
                    view = new TooleBtCellView();
                    mTooleBtCellViewDict.Add(bluetoothDeviceData.Mac, view);
                }
                // Parameters are set before ShowPanel; the cell's OnShow fills its texts from
                // m_params.
                view.SetParams(bluetoothDeviceData);
                view.ShowPanel(mToolContent);
            }
        }
        

        public void ScanDeviceOver(XList<BluetoothDeviceData> list)
        {
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_LOADING_CLOSE");
            // Every cell is hidden first and only devices in the final list are shown again, so
            // devices that dropped out of the scan disappear from view.
            foreach (KeyValuePair<string, TooleBtCellView> pair in mTooleBtCellViewDict)
            {
                pair.Value.HidePanel();
            }
            RefreshFoundDevice(list);
        }
        void OnFindBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            // Only an empty or whitespace entry is handled: it opens a tip whose sure callback
            // does nothing, so the tip shows just the sure button.
            if(string.IsNullOrWhiteSpace(FindInput.text))
            {
                TipPanelParam param = TipPanelParam.Get().Init("提示", "请输入仪器蓝牙名称", "确认更新", () => {

                });
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", param);
                return;
            }
        }

        void OnUpdateBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            // Starts a new scan without clearing cells; results arrive through ToolBtConnectLogic
            // into RefreshFoundDevice.
            TSingleton<Bluetooth>.Instance.ScanNearbyDevices();
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_LOADING_OPEN", LoadingParame.Get().Init("蓝牙搜索中", 0.6f));
        }


        void OnIPBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            UIPanelManager.HidePanel(this);
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TOOLIPCONNECT_OPEN");
        }

        void OnBackBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            UIPanelManager.HidePanel(this);
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TOOLMAIN_OPEN");
        }
    }
}
