/*
 * Displays one player's recharge records six per page, with a PageSetView pager. OnShow, page
 * clicks and RefreshView each send REQ_cmd_peoplerechargelist_req for the current page. The reply
 * comes back through RechargeRecordLogic into RefreshList, which fills pooled rows cloned from
 * ContentCell. mIsNeedRefPageView links the request and the reply: it is set on show and on
 * refresh, so the pager is rebuilt from the reply's total, and it stays false on page clicks, so
 * the pager is not recreated while the user flips pages.
 */
using MyopiaControl.Scripts;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    public class RechargeRecordView : BasePanelAdapter
    {
        public static string PanelName => "PANEL_RECHARGERECORD_VIEW";
        private PlayerUnit mPlayerUnit;
        private GameObject mNoFindIcon;
        private GameObject ContentCell;
        private GameObject ListRoot;
        private PageSetView mPageSetView;
        /// <summary>
        /// One-based page number. It is sent with every request and is passed to the pager as its
        /// current page when the pager is rebuilt.
        /// </summary>
        private int curPageNum = 1;
        private bool mIsNeedRefPageView = false;
        struct ChargeRecordGo
        {
            public GameObject go;
            public Text chargeNumTx;
            public Text TrainTimeTx;
        }
        List<ChargeRecordGo> ChargeGoList;

        /// <summary>
        /// Pool of list rows, grown on demand in RefreshList and reused across pages; entry i
        /// always shows slot i.
        /// </summary>
        List<GameObject> mgos;
        private List<Model_cmd_peoplerechargelist_sucItem> mShowList;

        public  RechargeRecordView()
        {
            panelType = EPanelType.Content;
            panelLevel = 1;
            SetPanelPrefabPath("UI/UserManager/RechargeRecordPanel");
        }
        public override void Init()
        {
            ContentCell = GameObjectTool.FindChildObj(Root, "ContentCell");
            ListRoot = GameObjectTool.FindChildObj(Root, "grid");
            mNoFindIcon = GameObjectTool.FindChildObj(Root, "NoFind");
            mgos = new List<GameObject>();
            ChargeGoList = new List<ChargeRecordGo>();
            mPageSetView = new PageSetView();
        }
        public override void InitEvent()
        {
            base.InitEvent();
        }

        private void RefreshPageSetView(int pCount)
        {
            // Pages are counted by rounding up at six records each: 13 records gives ceil(2.17) =
            // 3 pages, and 0 records gives 0 pages.
            int totalPage = (int)Mathf.Ceil(pCount / 6f);
            mPageSetView.SetParams(new PageSetParame().Init(totalPage, OnPageClick, curPageNum, 0, 60));
            mPageSetView.ShowPanel(Transf, false);
            // Clearing the flag keeps the replies to later page clicks from rebuilding the pager.
            mIsNeedRefPageView = false;
        }


        ChargeRecordGo AddRecords()
        {
            var go = GameObjectTool.AddChild(ListRoot, ContentCell);
            ChargeRecordGo crGo = new ChargeRecordGo()
            {
                go = go,
                chargeNumTx = GameObjectTool.GetChildUIScript<Text>(go, "chargeNumTx"),
                TrainTimeTx = GameObjectTool.GetChildUIScript<Text>(go, "TrainTimeTx"),
            };
            ChargeGoList.Add(crGo);
            return crGo;
        }

        GameObject Gos()
        {
            var go = GameObjectTool.AddChild(ListRoot, ContentCell);
            mgos.Add(go);
            return go;
        }

        void setChargeGo(GameObject go, Model_cmd_peoplerechargelist_sucItem it)
        {
            // Labels are looked up by child name on each fill. The row is then activated because
            // an earlier page may have hidden it.
            GameObjectTool.GetChildUIScript<Text>(go, "chargeNumTx").text = it.paynum.ToString();
            GameObjectTool.GetChildUIScript<Text>(go, "TrainTimeTx").text = Tool.GetDateStr(it.createtime, "yyyy年MM月dd日 HH:mm:ss");
            go.SetActive(true);
        }

        public void RefreshView()
        {
            mIsNeedRefPageView = true;
            // curPageNum is kept, so after a recharge the same page is reloaded, while the pager
            // is rebuilt because the total may have changed.
            new REQ_cmd_peoplerechargelist_req(mPlayerUnit.Pid, (uint)curPageNum, 6).Send();
        }

        public void RefreshList(Model_cmd_peoplerechargelist_over mod)
        {
            mShowList = mod.itemList;
            int totalCount = (int)mod.totalnum;
            if (mIsNeedRefPageView)
            {
                RefreshPageSetView(totalCount);
            }

            // The empty marker depends on the overall total, not on the number of rows on this
            // page.
            mNoFindIcon.SetActive(totalCount == 0);

            int valueCount = mShowList.Count;
            GameObject oneRecord = null;
            // Exactly six slots are walked: slots with data reuse or create a row, and slots past
            // the reply's items hide any existing row. Going from a full page to one with 2
            // records fills slots 0 and 1 and hides slots 2 to 5; items past the sixth are not
            // shown.
            for (int i = 0; i < 6; i++)
            {
                if (mgos.Count > i)
                {
                    oneRecord = mgos[i];
                }
                if (i < valueCount)
                {
                    if (mgos.Count <= i)
                    {
                        oneRecord = Gos();
                    }
                    setChargeGo(oneRecord, mShowList[i]);
                    // Rows are placed 68 units apart from the top, so slot 3 sits at y = -204.
                    oneRecord.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, -68 * i);
                }
                else
                {
                    if (mgos.Count > i)
                    {
                        oneRecord = mgos[i];
                        oneRecord.SetActive(false);
                    }
                }
            }
        }

        public override void OnShow()
        {
            base.OnShow();
            mPlayerUnit = m_params as PlayerUnit;
            mIsNeedRefPageView = true;
            // Opening always starts at page 1.
            curPageNum = 1;
            new REQ_cmd_peoplerechargelist_req(mPlayerUnit.Pid, (uint)curPageNum, 6).Send();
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

        public void OnPageClick(int page)
        {
            // Only the page and the request change here. The pager is left as it is because
            // mIsNeedRefPageView stays false.
            curPageNum = page;
            new REQ_cmd_peoplerechargelist_req(mPlayerUnit.Pid, (uint)curPageNum, 6).Send();
        }
    }
}
