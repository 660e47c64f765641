/*
 * Lists connected Bluetooth devices as one item view per device, keyed by MAC address. OnShow
 * takes the optional ControlBaseParame passed in and then calls RefreshView. RefreshView reads the
 * device table from BluetoothDataManager, hides every existing item, and shows or creates an item
 * for each device in the table, handing it the device and the shared parameter. Update forwards to
 * each non-null item view. Item views are reused across refreshes and are not removed here.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Events;
using System;

namespace MyopiaControl.Scripts
{
    public class MControlMainView:BasePanelAdapter
    {
        /// <summary>
        /// Bundles one device's data with the panel-wide parameter so each item view receives both
        /// through a single SetParams call.
        /// </summary>
        public class ControlItemParam{
            public BluetoothConnectedDeviceData BD{ get; private set;}
            public ControlBaseParame UIParame{ get; private set;}
            public ControlItemParam(BluetoothConnectedDeviceData bd, ControlBaseParame p){
                this.BD = bd;
                this.UIParame = p;
            }
        }

        public static string PanelName
        {
            get
            {
                return "PANEL_USERCONTROL_VIEW";
            }
        }

        private XDictionary<string, MControlItemView> mMControlItemViewDict = new XDictionary<string, MControlItemView>(7); //key mac

        private GameObject Content;
        private GameObject NoFindTx;

        private PlayerUnit mPlayer;
        private ControlBaseParame mControlControlUIParame;

       

        public MControlMainView()
        {
            panelType = EPanelType.Content;
            panelLevel = 1;
            SetPanelPrefabPath("UI/ControlUI/UserControlPanel");
        }

        public override void Init()
        {
            base.Init();

            // Recreates the dictionary on Init, replacing the one from the field initializer, so a
            // re-initialised panel starts with no item views.
            mMControlItemViewDict = new XDictionary<string, MControlItemView>(7); //key mac

            Content = GameObjectTool.FindChildObj(Root, "Content");
            NoFindTx = GameObjectTool.FindChildObj(Root, "NoFindTx");
        }

        public override void OnShow()
        {
            base.OnShow();

            // With no parameter both fields are cleared, so items receive a null UI parameter.
            // Otherwise the player is taken from the parameter's Param.
            if (m_params != null){
                mControlControlUIParame = m_params as ControlBaseParame;
                mPlayer = mControlControlUIParame.Param as PlayerUnit;
            }else{
                mControlControlUIParame = null;
                mPlayer = null;
            }

            RefreshView();
        }

        public override bool Update()
        {
            foreach(var mdata in mMControlItemViewDict){
                if (mdata.Value != null) {
                    mdata.Value.Update();
                }
            }
            return true;
        }

        public void RefreshView(){
            //遍历設備列表
            XDictionary<string,BluetoothConnectedDeviceData> bluetootHeadDataDict = BluetoothDataManager.Instance.BluetoothConnectedDeviceDataDict;
            Logger.Log(string.Format("MControlMainView RefreshView Count:{0}", bluetootHeadDataDict.Count));

            XList<KeyValuePair<string, BluetoothConnectedDeviceData>> BDlist = bluetootHeadDataDict.GetList();

            // The not-found text is shown only when the device list is empty.
            NoFindTx.SetActive(BDlist.Count == 0);

            //設備循环
            string mac = string.Empty;
            BluetoothConnectedDeviceData itemData = null;
            MControlItemView itemView = null;
             
            // Hiding all items first means only the items for devices in the current list are
            // shown again by the loop below.
            foreach (var gData in mMControlItemViewDict)
            {
                gData.Value.HidePanel();
            }

            for (int i = 0; i < BDlist.Count; i++)
            {
                itemData = BDlist[i].Value;

                mac = itemData.Mac;
                if (!mMControlItemViewDict.ContainsKey(mac))
                {
                    itemView = new MControlItemView();
                    mMControlItemViewDict.Add(mac, itemView);
                }
                else
                {
                    itemView = mMControlItemViewDict[mac];
                }

                itemView.SetParams(new ControlItemParam(itemData, mControlControlUIParame));

                itemView.ShowPanel(Content.transform,false);
            }
        }
    }

}
