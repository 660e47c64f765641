/*
 * Shows one adjustment-training sign: an "ESign" image whose sprite is picked by size index and
 * whose rotation shows the current direction, plus a sign image for the positive or negative lens
 * side. Init looks up the child objects, and InitEvent wires the spread button to a panel-open
 * command. OnShow calls SysGameInfo, which reads the device's SubGameSysAdjustTrainingData, picks
 * the sprite and direction, and finishes with ChangeESign. ChangeESign reads CurESignDir, so it
 * must run after SysGameInfo has assigned that value.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
namespace MyopiaControl.Scripts
{
    public class AdjustTrainingView : TrainningTypeBaseView
    {
        #region 定义

        /// <summary>
        /// The "ESign" child is looked up twice: this Transform takes the rotation, and eSignImg
        /// below takes the size sprite.
        /// </summary>
        private Transform mESignTran;

        protected Image mPositiveSign;
        private Button mEndBtn;
        /// <summary>
        /// Re-read on each SysGameInfo call; stays null while the connected device carries a
        /// different data type.
        /// </summary>
        private SubGameSysAdjustTrainingData mSysData;
        private Button spreadBt;
        /// <summary>
        /// Sprite table built on the first GetESprite call and reused after that, so the sign type
        /// and size type seen first fix the table for the life of this view.
        /// </summary>
        private List<Sprite> spritesE;
        protected Image eSignImg;
        #endregion

        public AdjustTrainingView()
        {
            // Only the prefab path is set here; child lookups wait for Init, which reads them from
            // Root.
            SetPanelPrefabPath("Games/E/TrainingAdjustItem");
        }

        public override void Init()
        {
            base.Init();     
            mESignTran = GameObjectTool.FindChildTran(Root, "ESign");
            spreadBt = GameObjectTool.GetChildUIScript<Button>(Root, "spreadBt");
            eSignImg = GameObjectTool.GetChildUIScript<Image>(Root, "ESign");
            mPositiveSign = GameObjectTool.GetChildUIScript<Image>(Root, "PositiveSign");
            mEndBtn = GameObjectTool.GetChildUIScript<Button>(Root, "EndBtn");
            // The end button is only hidden here; no shown code in this view shows it again.
            GameObjectTool.SetActiveSelf(mEndBtn.gameObject, false);
           
        }
        public override void InitEvent()
        {
            base.InitEvent();
            spreadBt.onClick.AddListener(OnSpread);
           
        }
        private void OnSpread()
        {
            SourceManager.Instance.PlayButtonAudio();
            // Sends the connected device's data with the command, so the opened panel works on the
            // same device as this view.
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_GAMEITEM_OPEN", ConnectedDeviceData);
        }
      

        public override void OnShow()
        {
            base.OnShow();
            // Every showing re-reads the device data instead of keeping what the previous showing
            // set.
            SysGameInfo();
        }

        #region SysGameData--Base Tab

        public override void SysGameInfo()
        {
            mSysData = ConnectedDeviceData.SysData as SubGameSysAdjustTrainingData;
            // The `as` cast yields null for any other data type, so the view keeps its previous
            // sprite, direction and base state untouched.
            if (mSysData == null)
            {
                return;
            }
            base.SysGameInfo();
            // The size index comes from the side in use: with CurPositive true EPosSizeIndex is
            // used, otherwise ENegSizeIndex, e.g. ENegSizeIndex 3 on the negative side gives the
            // fourth sprite of the table.
            eSignImg.sprite = GetESprite(mSysData.SightingMarkType, mSysData.Picsizetype, mSysData.CurPositive ? mSysData.EPosSizeIndex : mSysData.ENegSizeIndex);
            CurESignDir = mSysData.CurESignDir;

            if (mSysData.CurPositive)
            {
                if (mPositiveSign != null)
                {
                    // The null check lets a prefab without a "PositiveSign" child still refresh
                    // the rest of the sign.
                    mPositiveSign.sprite = ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/Common/zhengjing", "png"));
                }
            }
            else
            {
                if (mPositiveSign != null)
                {
                    mPositiveSign.sprite = ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/Common/fujing", "png"));
                }
            }

            // Runs last because it reads the CurESignDir just assigned above.
            ChangeESign();
        }

        #endregion

        /// <summary>
        /// Builds the table on the first call from the two type codes, then only indexes it; later
        /// calls ignore both type arguments.
        /// </summary>
        public virtual Sprite GetESprite(uint sightingMarkType, uint picsizetype, ushort eIndex)
        {
            if (spritesE == null)
            {
                spritesE = new List<Sprite>();

                // Size type 0 gives an eleven-entry table (indexes 0–10) and any other value a
                // four-entry table (0–3). Sign type 0 takes every entry from the E folder; any
                // other value switches the last four entries to the C folder.
                if (picsizetype == 0)
                {
                    if (sightingMarkType == 0)
                    {
                        spritesE = new List<Sprite>();
                        spritesE.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/E/26_26","png")));
                        spritesE.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/E/24_24", "png")));
                        spritesE.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/E/19_19", "png")));
                        spritesE.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/E/17_17", "png")));
                        spritesE.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/E/12_12", "png")));
                        spritesE.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/E/9_9", "png")));
                        spritesE.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/E/8_8", "png")));
                        spritesE.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/E/7_7", "png")));
                        spritesE.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/E/6_7", "png")));
                        spritesE.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/E/5_5", "png")));
                        spritesE.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/E/4_5", "png")));
                    }
                    else
                    {
                        spritesE = new List<Sprite>();
                        spritesE.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/E/26_26", "png")));
                        spritesE.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/E/24_24", "png")));
                        spritesE.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/E/19_19", "png")));
                        spritesE.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/E/17_17", "png")));
                        spritesE.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/E/12_12", "png")));
                        spritesE.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/E/9_9", "png")));
                        spritesE.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/E/8_8", "png")));
                        spritesE.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/C/7_7", "png")));
                        spritesE.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/C/6_7", "png")));
                        spritesE.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/C/5_5", "png")));
                        spritesE.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/C/4_5", "png")));
                    }
                }
                else
                {
                    if (sightingMarkType == 0)
                    {
                        spritesE = new List<Sprite>();
                        spritesE.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/E/7_7", "png")));
                        spritesE.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/E/6_7", "png")));
                        spritesE.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/E/5_5", "png")));
                        spritesE.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/E/4_5", "png")));

                    }
                    else
                    {
                        spritesE = new List<Sprite>();
                        spritesE.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/C/7_7", "png")));
                        spritesE.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/C/6_7", "png")));
                        spritesE.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/C/5_5", "png")));
                        spritesE.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/C/4_5", "png")));
                    }
                }
                
            }
            // List indexing throws ArgumentOutOfRangeException when eIndex is past the end, e.g.
            // index 5 with a four-entry table.
            return spritesE[eIndex];
        }
        public override void ChangeESign()
        {
            base.ChangeESign();
            Quaternion iquaternion = Quaternion.identity;
            // Direction codes outside the four listed cases fall through and leave the identity
            // rotation, so the sign is drawn unrotated.
            switch ((E_SIGN_DIR)CurESignDir)
            {
                case E_SIGN_DIR.LEFT:
                    iquaternion = SubGameConfig.LeftQuaternion;
                    break;
                case E_SIGN_DIR.RIGHT:
                    iquaternion = SubGameConfig.RightQuaternion;
                    break;
                case E_SIGN_DIR.UP:
                    iquaternion = SubGameConfig.UpQuaternion;
                    break;
                case E_SIGN_DIR.DOWN:
                    iquaternion = SubGameConfig.DownQuaternion;
                    break;
            }

            mESignTran.localRotation = iquaternion;
            // The sign is switched on only after its rotation is set, so it never appears with the
            // previous direction.
            GameObjectTool.SetActiveSelf(mESignTran.gameObject, true);
        }
    }
}
