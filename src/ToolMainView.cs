/*
 * Shows the paired Bluetooth devices from BluetoothDataManager in pages of six rows. Each row has
 * a self name, device name, connection state, rename button and delete button. RefreshView
 * recomputes the page count and sets the page selector, then RefreshList fills the rows of the
 * current page, reusing rows created earlier and hiding unused ones. Row buttons capture a slot
 * index that is turned back into a list index with curPageNum, so ShowList and curPageNum must
 * match what is on screen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    public class ToolMainView : BasePanelAdapter
    {
        private Button ToolAddBt;

        private GameObject ListRoot;

        /// <summary>
        /// Template row cloned under ListRoot for each new slot.
        /// </summary>
        private GameObject ContentCeil;

        /// <summary>
        /// Snapshot of the paired devices taken by RefreshView; row clicks index into it, so it
        /// must stay the list that was drawn.
        /// </summary>
        private XList<KeyValuePair<string, BluetoothDeviceSelfNameData>> ShowList;

        private PageSetView mPageSetView;

        /// <summary>
        /// Rows created so far; it grows to at most six, because RefreshList only asks for slots 1
        /// to 6.
        /// </summary>
        private List<BluetoothGo> BluetoothGoList;
        
        public static string PanelName
        {
            get { return "PANEL_TOOLMAIN_VIEW"; }
        }
        public ToolMainView()
        {
            panelType = EPanelType.Content;
            panelLevel = 1;
            SetPanelPrefabPath("UI/ToolUI/ToolMainPanel");
        }

        /// <summary>
        /// One-based page number, kept between refreshes and clamped by RefreshView.
        /// </summary>
        private int curPageNum=1;

        public override void Init()
        {
            ToolAddBt = GameObjectTool.GetChildUIScript<Button>(Root, "WhiteBgImg/ToolAddBt");
            
            ContentCeil = GameObjectTool.FindChildObj(Root,"WhiteBgImg/MainContentCell");
            ListRoot = GameObjectTool.FindChildObj(Root,"WhiteBgImg/ToolContent");
            BluetoothGoList = new List<BluetoothGo>();
            mPageSetView = new PageSetView();
        }
        
        public override void InitEvent()
        {
            base.InitEvent();
            ToolAddBt.onClick.AddListener(OnToolAddBt);
        }

        public override void OnShow()
        {
            base.OnShow();
            // Each show starts on the first page.
            curPageNum = 1;
            RefreshView();
        }

        public void RefreshView()
        {
            
            XDictionary<string, BluetoothDeviceSelfNameData> dict = TSingleton<BluetoothDataManager>.Instance.PairedCahceDict;
            ShowList = dict.GetList();
            // Six rows per page: 13 devices give 13 / 6f = 2.17, rounded up to 3 pages, and 0
            // devices give 0 pages.
            int pageCount = Mathf.CeilToInt(ShowList.Count / 6f);
            if (pageCount==0)
            {
                curPageNum = 1;
            }
            else
            {
                // Clamps after deletions: if the view is on page 3 and only 12 devices remain, it
                // moves to page 2.
                curPageNum = curPageNum > pageCount ? pageCount : curPageNum;
                // The page selector is set only when there is at least one page; with no devices
                // it is not updated.
                mPageSetView.SetParams(new PageSetParame().Init(pageCount,OnPageClick,curPageNum,0,135));
                mPageSetView.ShowPanel(Transf);
            }
            RefreshList();
        }
        
        private BluetoothGo AddBluetoothGos()
        {
            GameObject ball = GameObjectTool.AddChild(ListRoot, ContentCeil);
            BluetoothGo bg = new BluetoothGo()
            {
                go = ball,
                yqNameTx = GameObjectTool.GetChildUIScript<Text>(ball, "ToolnameTx"),
                btNameTx = GameObjectTool.GetChildUIScript<Text>(ball, "IpnameTx"),
                stateTx = GameObjectTool.GetChildUIScript<Text>(ball, "StateTx"),
                btnChangeName = GameObjectTool.GetChildUIScript<Button>(ball, "ChangeNameBt"),
                btnDel = GameObjectTool.GetChildUIScript<Button>(ball, "DleteBt"),
                btnDelImg = GameObjectTool.GetChildUIScript<Image>(ball, "DleteBt")
            };
            // idx is the new row's position among ListRoot's children. The click lambdas capture
            // it as a slot on the page, not as a device.
            int idx = ListRoot.transform.childCount - 1;
            bg.btnChangeName.onClick.AddListener((() =>
            {
                OnChangeNameClick(idx);
            }));
            bg.btnDel.onClick.AddListener((() =>
            {
                OnDelClick(idx);
                
            }));
            BluetoothGoList.Add(bg);
            return bg;
        }

        private BLUETOOTH_DEVICE_STATE GetBluetoothState(BluetoothDeviceSelfNameData bd)
        {
            BluetoothConnectedDeviceData bcd =TSingleton<BluetoothDataManager>.Instance.GetBluetoothConnectedData(bd.Mac);
            if (bcd==null)
            {
                // A device with no connected-device record counts as DISCONNECTED_WHILE.
                return BLUETOOTH_DEVICE_STATE.DISCONNECTED_WHILE;
            }
            return bcd.State;
        }
        private void SetPlayerGo(BluetoothGo bg,BluetoothDeviceSelfNameData b)
        {
            BLUETOOTH_DEVICE_STATE s = GetBluetoothState(b);
            GameObjectTool.SetText(bg.yqNameTx, b.SelfName);
            GameObjectTool.SetText(bg.btNameTx, b.Name);
            GameObjectTool.SetText(bg.stateTx, BluetoothUtil.GetBluetoothStateLanguage(s));
            // The delete button uses one sprite for DISCONNECTED_WHILE, the only state in which
            // OnDelClick offers deletion, and another sprite for every other state.
            bg.btnDelImg.sprite = s== BLUETOOTH_DEVICE_STATE.DISCONNECTED_WHILE ? ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("UI/Sprites/Common/anniu_shanchu", "png")): ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("UI/Sprites/Common/anniu_weidianliang", "png"));
            bg.go.SetActive(true);
        }

        private void RefreshList()
        {
            // Page 2 covers list indexes 6 to 11; count is the row slot within the page, from 1 to
            // 6.
            int min = (curPageNum - 1) * 6;
            int max = curPageNum * 6 - 1;
            int allCount = ShowList.Count;
            int count = 0;
            for (int i = min; i <= max; i++)
            {
                count++;
                if (i<allCount)
                {
                    // A row is created only when no earlier row exists for this slot, so rows are
                    // reused across pages and refreshes.
                    if (BluetoothGoList.Count<count)
                    {
                        SetPlayerGo(AddBluetoothGos(),ShowList[i].Value);
                    }
                    else
                    {
                        SetPlayerGo(BluetoothGoList[count-1],ShowList[i].Value);
                    }
                }
                else
                {
                    // Slots past the end of the list are hidden; on a page holding 2 devices,
                    // slots 3 to 6 are deactivated if they exist.
                    if (BluetoothGoList.Count>=count)
                    {
                        BluetoothGoList[count-1].go.SetActive(false);
                    }
                }
            }
        }
        public override void OnHide()
        {
            base.OnHide();
        }

        public override void OnDestroy()
        {

        }
        
        public override void Dispose()
        {
            base.Dispose();
        }
        
        public void OnToolAddBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            // The add button only makes the discoverable-timeout call on the Bluetooth singleton;
            // it does not touch the list.
            TSingleton<Bluetooth>.Instance.SetDiscoverableTimeout();
        }

        private void OnPageClick(int idx)
        {
            // Only RefreshList runs and ShowList is not reread, so the new page shows the snapshot
            // from the last RefreshView.
            curPageNum = idx;
            RefreshList();
        }
        
        private void OnChangeNameClick(int idx)
        {
            // Converts a slot back to a list index: slot 3 on page 2 gives (2 - 1) * 6 + 3 = 9.
            int realIdx = (curPageNum - 1) * 6 + idx;
            BluetoothDeviceSelfNameData bcdd = ShowList[realIdx].Value;
            // The device data becomes the show parameter of ToolChangeNameView.
            PanelEventsCenter.sNotifier.DispatchCmd(PanelEvents.PANEL_TOOLCHANGENAME_OPEN,bcdd);
        }

        private void OnDelClick(int idx)
        {
            int realIdx = (curPageNum - 1) * 6 + idx;
            BluetoothDeviceSelfNameData bd = ShowList[realIdx].Value;
            BLUETOOTH_DEVICE_STATE s = GetBluetoothState(bd);
            // Deletion is offered only for DISCONNECTED_WHILE devices; for any other state the
            // click does nothing.
            if (bd!=null&&s==BLUETOOTH_DEVICE_STATE.DISCONNECTED_WHILE)
            {
                TipPanelParam tipParam = TipPanelParam.Get().Init("提示","确认要删除该仪器吗？","确认","取消", (() =>
                {
                    // After the record is deleted, RefreshView rereads the dictionary and clamps
                    // the page again.
                    TSingleton<BluetoothDataManager>.Instance.DelPairedDevice(bd.Mac);
                    RefreshView();
                }), (() =>
                {
                }));
                PanelEventsCenter.sNotifier.DispatchCmd(PanelEvents.PANEL_TIP_OPEN, tipParam);
            }
        }
        
        /// <summary>
        /// UI parts of one list row. Because this is a struct, copies in BluetoothGoList refer to
        /// the same scene objects.
        /// </summary>
        private struct BluetoothGo
        {
            public GameObject go;
            public Text yqNameTx;
            public Text btNameTx;
            public Text stateTx;
            public Button btnChangeName;
            public Button btnDel;
            public Image btnDelImg;
        }
    }
}
