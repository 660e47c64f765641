/*
 * Animates a loading label by cycling through text segments and drawing one of them larger at a
 * time. Show stores the segments. Update ticks a timer, and every interval it rebuilds the full
 * string through GetContent, with the current segment wrapped in a rich-text size tag. It then
 * advances the index and wraps it back to zero.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    /// <summary>
    /// 加载文本中间动画效果
    /// </summary>
    [RequireComponent(typeof(Text))]
    [DisallowMultipleComponent]
    public class LoadingTextExpand : MonoBehaviour, IDispose
    {
        private Text mText;
        private float mVolatility = 0.12f;
        private float mCurTime;
        private int mTotalLength;
        private int mCurIndex;
        private int mFontSize;
        private List<string> mContentList = new List<string>();
        private StringBuilder mSB = new StringBuilder();
        private float mFontSizePer;
        private void Awake()
        {
            mText = gameObject.GetOrAddComponent<Text>();
            // Rich text must be on for the size tag to render, and overflow keeps the enlarged
            // segment from wrapping the line.
            mText.supportRichText = true;
            mText.horizontalOverflow = HorizontalWrapMode.Overflow;
            mFontSize = mText.fontSize;
        }
        private void Update()
        {
            // 每隔mVolatility秒执行一次
            mCurTime += Time.deltaTime;
            if (mCurTime >= mVolatility)
            {
                // Subtracting instead of zeroing carries leftover time into the next interval.
                mCurTime -= mVolatility;
                mText.SetText(GetContent(mCurIndex));
                mCurIndex++;
                if (mCurIndex >= mContentList.Count)
                {
                    mCurIndex = 0;
                }
            }
        }
        /// <summary>
        /// 文本内容展示 例：一，二三，四五六
        /// </summary>
        public void Show(List<string> contentList, float volatility = 0.12f, float fontSizePer = 1.2f)
        {
            mTotalLength = contentList.Count;
            mVolatility = volatility;
            mFontSizePer = fontSizePer;
            mCurIndex = 0;
            mContentList.Clear();
            mContentList.AddRange(contentList);
        }

        private string GetContent(int index)
        {
            StringBuilder tempSb = new StringBuilder();
            for (int i = 0, length = mContentList.Count; i < length; i++)
            {
                if (index == i)
                {
                    // With a font size of 30 and the default factor 1.2, the tag is size=36;
                    // CeilToInt rounds fractional sizes up.
                    tempSb.Append(string.Format("<size={0}>{1}</size>", Mathf.CeilToInt(mFontSize * mFontSizePer), mContentList[i]));
                }
                else
                {
                    tempSb.Append(mContentList[i]);
                }
            }

            return tempSb.ToString();
        }


        /// <summary>
        /// Restarts the animation from the first segment and its timer without clearing the stored
        /// content.
        /// </summary>
        public void Dispose()
        {
            mCurIndex = 0;
            mCurTime = 0;
        }

    }
}
