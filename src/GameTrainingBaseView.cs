/*
 * Supplies the shared overlay for game training views on top of the generic training base. Init
 * loads a common prefab, stretches it over the root and puts it in front, then binds its expand
 * button and sign image. The expand button opens the game-item panel with this view's device data.
 * Subclasses can swap the prefab through GetPrefabPath. GetESprite builds its sign sprite list
 * lazily on the first call and serves sized sprites by index after that.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Base for game views that need the common overlay, the positive/negative sign image and the
    /// sized sign sprites.
    /// </summary>
    public class GameTrainingBaseView : TrainningTypeBaseView
    {
        private Button mSpreadBt;
        private Image mPositiveSign;
        /// <summary>
        /// Filled on the first GetESprite call and never rebuilt afterwards.
        /// </summary>
        private List<Sprite> mESpriteList;
        private Sprite mPositiveSignSprite;
        private Sprite mNegtiveSignSprite;
        /// <summary>
        /// Virtual so that a subclass can load a different overlay prefab; it is called once, in
        /// Init.
        /// </summary>
        public virtual string GetPrefabPath() => "Games/Common/BasePanel";
        

        public override void Init()
        {
            base.Init();
            var prefab = ResTool.Load<GameObject>(ResTool.GetResPath(GetPrefabPath(), "prefab"));
            // Named so the overlay can be found by name under Root.
            prefab.name = "BasePanel";
            GameObjectTool.SetParentAndReset(prefab, Root);
            var basePanelRect = prefab.GetComponent<RectTransform>();
            // Zero offsets with anchors 0 to 1 stretch the overlay to fill Root exactly, whatever
            // the parent's size.
            basePanelRect.anchorMin = Vector2.zero;
            basePanelRect.anchorMax = Vector2.one;
            basePanelRect.offsetMin = Vector2.zero;
            basePanelRect.offsetMax = Vector2.zero;
            // Moved to the last sibling so the overlay draws above the other children of Root.
            prefab.transform.SetAsLastSibling();
            mSpreadBt = GameObjectTool.GetChildUIScript<Button>(prefab, "SpreadBt");
            mPositiveSign = GameObjectTool.GetChildUIScript<Image>(prefab, "PositiveSign");
            // Both sign sprites are loaded once here; SetCurPositiveImage only switches between
            // them.
            mPositiveSignSprite = ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/Common/zhengjing", "png"));
            mNegtiveSignSprite = ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/Common/fujing", "png"));
        }
        public override void InitEvent()
        {
            base.InitEvent();
            mSpreadBt.onClick.AddListener(OnSpread);
        }

        /// <summary>
        /// Guards against a call made before Init has found the image; in that case it logs and
        /// does nothing.
        /// </summary>
        public virtual void SetCurPositiveImage(bool curPositive)
        {
            if (mPositiveSign==null)
            {
                Logger.LogError($"SetCurPositiveImage curPositive:{curPositive},mPositiveSign == null return");
                return;
            }
            mPositiveSign.sprite = curPositive ? mPositiveSignSprite : mNegtiveSignSprite;
        }

        /// <summary>
        /// The list is chosen by sightingMarkType and picsizetype on the first call only. Later
        /// calls reuse it even with different arguments. picsizetype 0 gives 11 sizes from largest
        /// to smallest, and any other value gives only the 4 smallest.
        /// </summary>
        public virtual Sprite GetESprite(uint sightingMarkType, uint picsizetype, ushort eSizeIndex)
        {
            if (mESpriteList == null)
            {
                //0：标准型；1：C加强型
                mESpriteList = new List<Sprite>();
                // The 11-size list runs from 26_26 down to 4_5, so index 0 is the largest sign.
                if (picsizetype == 0)
                {
//0：E字视标；1：C字视标
                    if (sightingMarkType == 0)
                    {
                        mESpriteList = new List<Sprite>();
                        mESpriteList.Add(
                            ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/E/26_26", "png")));
                        mESpriteList.Add(
                            ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/E/24_24", "png")));
                        mESpriteList.Add(
                            ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/E/19_19", "png")));
                        mESpriteList.Add(
                            ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/E/17_17", "png")));
                        mESpriteList.Add(
                            ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/E/12_12", "png")));
                        mESpriteList.Add(
                            ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/E/9_9", "png")));
                        mESpriteList.Add(
                            ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/E/8_8", "png")));
                        mESpriteList.Add(
                            ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/E/7_7", "png")));
                        mESpriteList.Add(
                            ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/E/6_7", "png")));
                        mESpriteList.Add(
                            ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/E/5_5", "png")));
                        mESpriteList.Add(
                            ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/E/4_5", "png")));

                    }
                    else
                    {
                        // The same sizes as the E list: C sprites for the four smallest, as in the
                        // other layout, and E sprites for the larger ones.
                        mESpriteList = new List<Sprite>();
                        mESpriteList.Add(
                            ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/E/26_26", "png")));
                        mESpriteList.Add(
                            ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/E/24_24", "png")));
                        mESpriteList.Add(
                            ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/E/19_19", "png")));
                        mESpriteList.Add(
                            ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/E/17_17", "png")));
                        mESpriteList.Add(
                            ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/E/12_12", "png")));
                        mESpriteList.Add(
                            ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/E/9_9", "png")));
                        mESpriteList.Add(
                            ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/E/8_8", "png")));
                        mESpriteList.Add(
                            ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/C/7_7", "png")));
                        mESpriteList.Add(
                            ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/C/6_7", "png")));
                        mESpriteList.Add(
                            ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/C/5_5", "png")));
                        mESpriteList.Add(
                            ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/C/4_5", "png")));
                    }
                }
                else
                {
                    
                    // The 4-size list starts at 7_7. For example, eSizeIndex 2 gives 5_5 here,
                    // while the same index gives 19_19 in the 11-size list.
                    if (sightingMarkType == 0)
                    {
                        mESpriteList = new List<Sprite>();
                        mESpriteList.Add(
                            ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/E/7_7", "png")));
                        mESpriteList.Add(
                            ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/E/6_7", "png")));
                        mESpriteList.Add(
                            ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/E/5_5", "png")));
                        mESpriteList.Add(
                            ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/E/4_5", "png")));
                    
                    }
                    else
                    {
                        mESpriteList = new List<Sprite>();
                        mESpriteList.Add(
                            ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/C/7_7", "png")));
                        mESpriteList.Add(
                            ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/C/6_7", "png")));
                        mESpriteList.Add(
                            ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/C/5_5", "png")));
                        mESpriteList.Add(
                            ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/C/4_5", "png")));
                    }
                }
                
            }
            // An index past the end logs and returns null. For example, eSizeIndex 4 with the
            // 4-size list gives null, so callers must handle a missing sprite.
            if (mESpriteList==null||eSizeIndex>=mESpriteList.Count)
            {
                Logger.LogError($"GetSprite mESpriteList==null:{mESpriteList==null},mESpriteList.Count：{mESpriteList?.Count??0},eSizeIndex:{eSizeIndex}");
                return null;
            }
            return mESpriteList[eSizeIndex];
        }
        
        void OnSpread()
        {
            SourceManager.Instance.PlayButtonAudio();
            // Sends this view's device data along with the open command.
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_GAMEITEM_OPEN", ConnectedDeviceData);
        }
        
    }

}
