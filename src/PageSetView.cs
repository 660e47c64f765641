/*
 * Renders a pager made of first, previous, four numbered slots, a dot, next and last buttons, plus
 * a page-number input, and reports each chosen page through PageSetParame.CallBack. Two ints hold
 * the state: mCurIndex is the page in the first numbered slot and mCurShowIndex is the selected
 * page. Every handler recomputes both and then calls RefreshTextNum, which derives button states,
 * slot labels, the dot and highlighting from them. OnShow seeds both from the parameter without
 * firing the callback. For 5 or more pages the slots read mCurIndex, +1, +2, then TotalCount.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    public class PageSetView : ComponentPanel
    {
        /// <summary>
        /// 输入框
        /// </summary>
        private InputField mInputField;

        /// <summary>
        /// Moved to the parameter's (X, Y) on each show.
        /// </summary>
        private Transform mContainer;
        /// <summary>
        /// Text components found under each button's path; RefreshTextNum greys the first and last
        /// page texts and writes page numbers into the four slot texts.
        /// </summary>
        private Text mFristPageBtText;
        private Text mOneBtText;
        private Text mTwoBtText;
        private Text mThreeBtText;
        private Text mDotText;
        private Text mLastNumBtText;
        private Text mLastPageBtText;

        /// <summary>
        /// 首页按钮
        /// </summary>
        private Button mFristPageBt;

        /// <summary>
        /// 上一页按钮
        /// </summary>
        private Button mFrontPageBt;

        private Button mOneBt;
        private Button mTwoBt;
        private Button mThreeBt;
        private Button mLastNumBt;

        /// <summary>
        /// 下一页按钮
        /// </summary>
        private Button mNextPageBt;

        /// <summary>
        /// 尾页按钮
        /// </summary>
        private Button mLastPageBt;

        /// <summary>
        /// Read from m_params on every OnShow; every handler dereferences it, so none may run
        /// before the first show.
        /// </summary>
        private PageSetParame mPageSetParame;
        /// <summary>
        /// Slot texts in left-to-right order; RefreshTextNum always labels the last entry with
        /// TotalCount.
        /// </summary>
        private List<Text> mTextList;

        /// <summary>
        /// 记录当前下标
        /// </summary>
        private int mCurIndex;

        /// <summary>
        /// 展示下标
        /// </summary>
        private int mCurShowIndex;

        /// <summary>
        /// Normal text color, taken from the first-page text in Init and reused for every text that
        /// is not greyed or highlighted.
        /// </summary>
        private Color mOriColor;
        private Color mClickColor = Color.blue;
        private Color mDisableColor = new Color(0.7f, 0.7f, 0.7f);

        public PageSetView()
        {
            SetPanelPrefabPath("UI/CommonUI/PageSet");
        }

        public override void Init()
        {
            base.Init();

            mInputField = GameObjectTool.GetChildUIScript<InputField>(this.Root, "Container/InputField");
            mContainer = GameObjectTool.FindChildTran(this.Root, "Container");
            mFristPageBtText = GameObjectTool.GetChildUIScript<Text>(this.Root, "Container/Item/FristPageBt");
            mOneBtText = GameObjectTool.GetChildUIScript<Text>(this.Root, "Container/Item/OneBt");
            mTwoBtText = GameObjectTool.GetChildUIScript<Text>(this.Root, "Container/Item/TwoBt");
            mThreeBtText = GameObjectTool.GetChildUIScript<Text>(this.Root, "Container/Item/ThreeBt");
            mDotText = GameObjectTool.GetChildUIScript<Text>(this.Root, "Container/Item/Dot");
            mLastNumBtText = GameObjectTool.GetChildUIScript<Text>(this.Root, "Container/Item/LastNumBt");
            mLastPageBtText = GameObjectTool.GetChildUIScript<Text>(this.Root, "Container/Item/LastPageBt");

            mFristPageBt = GameObjectTool.GetChildUIScript<Button>(this.Root, "Container/Item/FristPageBt");
            mFrontPageBt = GameObjectTool.GetChildUIScript<Button>(this.Root, "Container/Item/FrontPageBt");
            mOneBt = GameObjectTool.GetChildUIScript<Button>(this.Root, "Container/Item/OneBt");
            mTwoBt = GameObjectTool.GetChildUIScript<Button>(this.Root, "Container/Item/TwoBt");
            mThreeBt = GameObjectTool.GetChildUIScript<Button>(this.Root, "Container/Item/ThreeBt");
            mLastNumBt = GameObjectTool.GetChildUIScript<Button>(this.Root, "Container/Item/LastNumBt");
            mNextPageBt = GameObjectTool.GetChildUIScript<Button>(this.Root, "Container/Item/NextPageBt");
            mLastPageBt = GameObjectTool.GetChildUIScript<Button>(this.Root, "Container/Item/LastPageBt");

            mTextList = new List<Text>(4)
            {
                mOneBtText, mTwoBtText, mThreeBtText, mLastNumBtText,
            };

            mOriColor = mFristPageBtText.color;
        }


        public override void InitEvent()
        {
            base.InitEvent();
            mFristPageBt.onClick.AddListener(OnClickFristPageBt);
            mFrontPageBt.onClick.AddListener(OnClickFrontPageBt);
            mOneBt.onClick.AddListener(OnClickOneBt);
            mTwoBt.onClick.AddListener(OnClickTwoBt);
            mThreeBt.onClick.AddListener(OnClickThreeBt);
            mLastNumBt.onClick.AddListener(OnClickLastNumBt);
            mNextPageBt.onClick.AddListener(OnClickNextPageBt);
            mLastPageBt.onClick.AddListener(OnClickLastPageBt);
            // onValueChanged clamps the number while typing; onEndEdit applies the page.
            mInputField.onValueChanged.AddListener(OnInputValueChanged);
            mInputField.onEndEdit.AddListener(OnEndEdit);
        }

        /// <summary>
        /// OnShow reactivates the input field, so this lasts only until the next show.
        /// </summary>
        public void HideInputField()
        {
            mInputField.gameObject.SetActive(false);
        }

        /// <summary>
        /// 结束编辑
        /// </summary>
        /// <param name="arg0"></param>
        private void OnEndEdit(string arg0)
        {
            // Parses the field's current text; text that is not an integer leaves the state
            // unchanged and fires no callback.
            if (int.TryParse(mInputField.text, out int index))
            {
                // Clamps the typed page to 1..TotalCount.
                if (index <= 0)
                {
                    index = 1;
                }
                else if (index > mPageSetParame.TotalCount)
                {
                    index = mPageSetParame.TotalCount;
                }

                // Same window rule as OnShow: near the end the window is pinned to TotalCount - 3.
                // Example with 10 pages: entering 9 gives 10 - 9 = 1 < 3, so the window starts at
                // 7 and shows 7, 8, 9, 10; entering 4 starts it at 4.
                if (mPageSetParame.TotalCount >= 5)
                {
                    mCurIndex = (mPageSetParame.TotalCount - index < 3)
                        ? mPageSetParame.TotalCount - 3
                        : index;
                }
                else
                {
                    mCurIndex = 1;
                }

                mCurShowIndex = index;
                RefreshTextNum();
                if (mPageSetParame.CallBack != null)
                {
                    mPageSetParame.CallBack(mCurShowIndex);
                }
            }
        }
        
        private void OnInputValueChanged(string arg0)
        {
            // Rewrites out-of-range numbers as they are typed: 0 or negatives become 1, and values
            // above TotalCount become TotalCount. The rewritten text is in range, so a repeated
            // check leaves it alone. Non-numeric text is left as is.
            if (int.TryParse(mInputField.text, out int result))
            {
                if (result <= 0)
                {
                    mInputField.text = "1";
                }
                else if (result > mPageSetParame.TotalCount)
                {
                    mInputField.text = mPageSetParame.TotalCount.ToString();
                }
            }
        }
        

        private void OnClickFristPageBt()
        {
            Logger.Log("OnClickFristPageBt");
            SourceManager.Instance.PlayButtonAudio();
            // Window and selection both return to page 1.
            mCurIndex = 1;
            mCurShowIndex = 1;
            RefreshTextNum();
            if (mPageSetParame.CallBack != null)
            {
                mPageSetParame.CallBack(mCurShowIndex);
            }
        }

        private void OnClickFrontPageBt()
        {
            Logger.Log("OnClickFrontPageBt");
            SourceManager.Instance.PlayButtonAudio();
            //具体 到底 要分三种情况
            //整个页面里面大于4页 才需要分开3种情况
            if (mPageSetParame.TotalCount >= 5)
            {
                // While the selection is not on the last page, the window slides back one but
                // never below 1; on the last page it is set to TotalCount - 3. Example with 10
                // pages, window 7 and page 10 selected: the window stays at 7 and page 9 is
                // selected; pressing again moves the window to 6 and selects 8.
                if (mPageSetParame.TotalCount - mCurShowIndex>=1)
                {
                    mCurIndex = mCurIndex > 1 ? mCurIndex - 1 : 1;
                }
                else
                {
                    mCurIndex = mPageSetParame.TotalCount - 3;
                }
            }
            else //小于 
            {
                // With fewer than 5 pages the window is already 1, so this keeps it there.
                mCurIndex = mCurIndex > 1 ? mCurIndex - 1 : 1;
            }

            // Selection moves back one page but not below 1; RefreshTextNum disables this button
            // at page 1.
            mCurShowIndex = mCurShowIndex > 1 ? mCurShowIndex - 1 : 1;

            RefreshTextNum();
            if (mPageSetParame.CallBack != null)
            {
                mPageSetParame.CallBack(mCurShowIndex);
            }
        }

        private void OnClickNextPageBt()
        {
            Logger.Log("OnClickNextPageBt");
            SourceManager.Instance.PlayButtonAudio();


            //少于5个 就很简单
            if (mPageSetParame.TotalCount < 5)
            {
                mCurIndex = 1;
            }
            else //大于4的情况
            {
                // The window advances by one until it reaches TotalCount - 3 and then stays there.
                // Example with 10 pages: window 6 becomes 7, and window 7 stays 7.
                if (mCurIndex + 3 >= mPageSetParame.TotalCount)
                {
                    mCurIndex = mPageSetParame.TotalCount - 3;
                }
                else
                {
                    mCurIndex++;
                }
            }

            // Selection advances one page, capped at TotalCount.
            mCurShowIndex = mCurShowIndex + 1 > mPageSetParame.TotalCount
                ? mPageSetParame.TotalCount
                : mCurShowIndex + 1;
            RefreshTextNum();
            if (mPageSetParame.CallBack != null)
            {
                mPageSetParame.CallBack(mCurShowIndex);
            }
        }

        private void OnClickLastPageBt()
        {
            Logger.Log("OnClickLastPageBt");
            SourceManager.Instance.PlayButtonAudio();
            // Shows pages TotalCount - 3 to TotalCount and selects the last one; RefreshTextNum
            // keeps this button disabled when TotalCount is below 5.
            mCurIndex = mPageSetParame.TotalCount - 3;
            mCurShowIndex = mPageSetParame.TotalCount;
            RefreshTextNum();
            if (mPageSetParame.CallBack != null)
            {
                mPageSetParame.CallBack(mCurShowIndex);
            }
        }

        /// <summary>
        /// 刷新数字
        /// </summary>
        private void RefreshTextNum()
        {
            if (mPageSetParame.TotalCount < 5) //禁止两个按钮
            {
                // With fewer than 5 pages every page already has a slot, so first and last page
                // are switched off: interactable and enabled are both cleared and the text is
                // greyed.
                mFristPageBt.interactable = mFristPageBt.enabled = false;
                mFristPageBtText.color = mDisableColor;
                mLastPageBt.interactable = mLastPageBt.enabled = false;
                mLastPageBtText.color = mDisableColor;
            }
            else
            {
                // First page is available only once the window has left page 1; last page is
                // available only while the window is below TotalCount - 3.
                if (mCurIndex == 1)
                {
                    mFristPageBt.interactable = mFristPageBt.enabled = false;
                    mFristPageBtText.color = mDisableColor;
                }
                else
                {
                    mFristPageBt.interactable = mFristPageBt.enabled = true;
                    mFristPageBtText.color = mOriColor;
                }

                if (mCurIndex + 3 >= mPageSetParame.TotalCount)
                {
                    mLastPageBt.interactable = mLastPageBt.enabled = false;
                    mLastPageBtText.color = mDisableColor;
                }
                else
                {
                    mLastPageBt.interactable = mLastPageBt.enabled = true;
                    mLastPageBtText.color = mOriColor;
                }
            }


            // Previous and next depend only on the selection, not on the window, and their text
            // colors are never changed.
            if (mCurShowIndex <= 1)
            {
                mFrontPageBt.interactable = mFrontPageBt.enabled = false;
            }
            else
            {
                mFrontPageBt.interactable = mFrontPageBt.enabled = true;
            }


            if (mCurShowIndex + 1 > mPageSetParame.TotalCount)
            {
                mNextPageBt.interactable = mNextPageBt.enabled = false;
            }
            else
            {
                mNextPageBt.interactable = mNextPageBt.enabled = true;
            }


            // The dot marks a gap between the third slot and the TotalCount slot: with 10 pages
            // and window 5 the pager reads 5, 6, 7, dot, 10; at window 7 it reads 7, 8, 9, 10 with
            // no dot.
            if (mPageSetParame.TotalCount >= 5) //中间的点
            {
                if (mCurIndex + 3 >= mPageSetParame.TotalCount)
                {
                    GameObjectTool.SetActiveSelf(mDotText.gameObject, false);
                }
                else
                {
                    GameObjectTool.SetActiveSelf(mDotText.gameObject, true);
                }
            }
            else
            {
                GameObjectTool.SetActiveSelf(mDotText.gameObject, false);
            }


            // Slot i stands for page mCurIndex + i and is hidden once that exceeds TotalCount;
            // with 3 pages, slot 3 (page 4) is hidden and the row reads 1, 2, 3.
            int count = mTextList.Count;

            Text txt;
            for (int i = 0; i < count; i++)
            {
                txt = mTextList[i];
                if (mCurIndex + i <= mPageSetParame.TotalCount)
                {
                    GameObjectTool.SetActiveSelf(txt.gameObject, true);
                    if (i == 0)
                    {
                        GameObjectTool.SetText(txt, (mCurIndex + i).ToString());
                    }
                    else if (i == count - 1)
                    {
                        // The last slot is labelled TotalCount whatever the window position.
                        GameObjectTool.SetText(txt, mPageSetParame.TotalCount.ToString());
                    }
                    else
                    {
                        GameObjectTool.SetText(txt, (mCurIndex + i).ToString());
                    }

                    // Only the slot whose position mCurIndex + i equals the selected page gets
                    // mClickColor; the others return to the original color.
                    txt.color = mCurIndex + i == mCurShowIndex ? mClickColor : mOriColor;
                }
                else
                {
                    GameObjectTool.SetActiveSelf(txt.gameObject, false);
                }
            }
        }

        public override void OnShow()
        {
            base.OnShow();
            // Reread on every show, so a reused view picks up new totals and position.
            mPageSetParame = this.m_params as PageSetParame;
            // Re-shows the input field in case HideInputField hid it earlier.
            mInputField.gameObject.SetActive(true);
            mContainer.GetComponent<RectTransform>().anchoredPosition =
                new Vector2(mPageSetParame.X, mPageSetParame.Y);
            // A non-positive page count hides the whole pager and leaves the previous state as it
            // was.
            if (mPageSetParame.TotalCount <= 0)
            {
                HidePanel(); //无需分页了
                return;
            }

            // CurIndex is 1-based; values below 1 or above TotalCount are logged as errors and
            // clamped.
            int index = mPageSetParame.CurIndex;
            if (index <= 0)
            {
                Logger.LogError("傻逼，CurInex必须>=1,能不能看看注释");
                index = 1;
            }

            if (mPageSetParame.TotalCount < mPageSetParame.CurIndex)
            {
                Logger.LogError("傻逼，CurInex比TotalCount都大，你咋不逆天");
                index = mPageSetParame.TotalCount;
            }

            //具体 到底 要分三种情况
            //整个页面里面大于4页 才需要分开3种情况
            if (mPageSetParame.TotalCount >= 5)
            {
                // Window placement: with 10 pages, CurIndex 8 gives 10 - 8 = 2 < 3, so the window
                // starts at 7; CurIndex 5 starts it at 5. Fewer than 5 pages always start at 1.
                mCurIndex = (mPageSetParame.TotalCount - index < 3)
                    ? mPageSetParame.TotalCount - 3
                    : index;
            }
            else //小于 
            {
                mCurIndex = 1;
            }


            // No callback fires here; only user actions report a page.
            mCurShowIndex = index;

            RefreshTextNum();
        }

        public override void OnHide()
        {
            base.OnHide();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// The slot handlers share one pattern: read the page from the slot's text, report it
        /// through CallBack before any state changes, select it, then re-place the window. With 5
        /// or more pages, the window moves to TotalCount - 4 when the page is 2 or 3 before the
        /// end, to TotalCount - 3 when it is 1 or 0 before the end, and otherwise stays where it
        /// is.
        /// </summary>
        private void OnClickOneBt()
        {
            Logger.Log("OnClickOneBt");
            SourceManager.Instance.PlayButtonAudio();
            if (int.TryParse(mOneBtText.text, out int result))
            {
                if (mPageSetParame.CallBack != null)
                {
                    mPageSetParame.CallBack(result);
                }

                mCurShowIndex = result;
                if (mPageSetParame.TotalCount < 5)
                {
                    mCurIndex = 1;
                }
                else
                {
                    // Example with 10 pages: clicking 7 or 8 sets the window to 6, giving 6, 7, 8,
                    // dot, 10; clicking 9 sets it to 7.
                    int mCurShowIndex2 = mPageSetParame.TotalCount - result;

                    if (mCurShowIndex2 == 2 || mCurShowIndex2 == 3)
                    {
                        mCurIndex = mPageSetParame.TotalCount - 4;
                    }
                    else if (mPageSetParame.TotalCount - result <= 1)
                    {
                        mCurIndex = mPageSetParame.TotalCount - 3;
                    }
                    else
                    {
                        // This slot shows page mCurIndex, so the window does not move.
                        mCurIndex = result;
                    }
                }

                RefreshTextNum();
            }
        }

        private void OnClickTwoBt()
        {
            Logger.Log("OnClickTwoBt");
            SourceManager.Instance.PlayButtonAudio();

            if (int.TryParse(mTwoBtText.text, out int result))
            {
                if (mPageSetParame.CallBack != null)
                {
                    mPageSetParame.CallBack(result);
                }

                mCurShowIndex = result;
                if (mPageSetParame.TotalCount < 5)
                {
                    mCurIndex = 1;
                }
                else
                {
                    int mCurShowIndex2 = mPageSetParame.TotalCount - result;

                    if (mCurShowIndex2 == 2 || mCurShowIndex2 == 3)
                    {
                        mCurIndex = mPageSetParame.TotalCount - 4;
                    }
                    else if (mPageSetParame.TotalCount - result <= 1)
                    {
                        mCurIndex = mPageSetParame.TotalCount - 3;
                    }
                    else
                    {
                        // Slot two shows mCurIndex + 1, so result - 1 leaves the window where it
                        // was.
                        mCurIndex = result - 1;
                    }
                }

                RefreshTextNum();
            }
        }

        private void OnClickThreeBt()
        {
            Logger.Log("OnClickThreeBt");
            SourceManager.Instance.PlayButtonAudio();
            if (int.TryParse(mThreeBtText.text, out int result))
            {
                if (mPageSetParame.CallBack != null)
                {
                    mPageSetParame.CallBack(result);
                }

                mCurShowIndex = result;
                if (mPageSetParame.TotalCount < 5)
                {
                    mCurIndex = 1;
                }
                else
                {
                    int mCurShowIndex2 = mPageSetParame.TotalCount - result;

                    if (mCurShowIndex2 == 2 || mCurShowIndex2 == 3)
                    {
                        mCurIndex = mPageSetParame.TotalCount - 4;
                    }
                    else if (mPageSetParame.TotalCount - result <= 1)
                    {
                        mCurIndex = mPageSetParame.TotalCount - 3;
                    }
                    else
                    {
                        // Slot three shows mCurIndex + 2, so result - 2 leaves the window where it
                        // was.
                        mCurIndex = result - 2;
                    }
                }

                RefreshTextNum();
            }
        }

        private void OnClickLastNumBt()
        {
            Logger.Log("OnClickLastNumBt");
            SourceManager.Instance.PlayButtonAudio();
            // This slot's text is TotalCount, so with 5 or more pages the difference is 0 and the
            // window lands at TotalCount - 3.
            if (int.TryParse(mLastNumBtText.text, out int result))
            {
                if (mPageSetParame.CallBack != null)
                {
                    mPageSetParame.CallBack(result);
                }

                mCurShowIndex = result;
                if (mPageSetParame.TotalCount < 5)
                {
                    mCurIndex = 1;
                }
                else
                {
                    int mCurShowIndex2 = mPageSetParame.TotalCount - result;

                    if (mCurShowIndex2 == 2 || mCurShowIndex2 == 3)
                    {
                        mCurIndex = mPageSetParame.TotalCount - 4;
                    }
                    else if (mPageSetParame.TotalCount - result <= 1)
                    {
                        mCurIndex = mPageSetParame.TotalCount - 3;
                    }
                    else
                    {
                        mCurIndex = result;
                    }
                }

                RefreshTextNum();
            }
        }
    }
}
