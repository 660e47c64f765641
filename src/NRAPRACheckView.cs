/*
 * Runs a check panel that shows an E sign at a size and direction taken from the connected
 * device's sys data. It also offers buttons to open the game item panel or to report that the sign
 * can't be seen. Init loads eleven E sprites into a list. OnShow sets a default sprite, hides the
 * E sign and the end button, then calls SysGameInfo. SysGameInfo reveals them only when the sys
 * data is NRAPRA check data, picks the sprite by eyeSize, and rotates the sign through
 * ChangeESign.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    public class NRAPRACheckView : TrainningTypeBaseView
    {
        public NRAPRACheckView()
        {
            SetPanelPrefabPath("Games/E/TrainingAdjustItem");
        }

        private Transform mESignTran;
        private Button spreadBt;
        private Image eSignImg;
        private int mCurESignSizeIdx = 3;
        private Image mPositiveSign;
        private Button mEndBtn;
        private List<Sprite> mCurSpriteSizeList;
        private SubGameSysBaseData mSysData;
        public override void Init()
        {
            base.Init();
            mESignTran = GameObjectTool.FindChildTran(Root, "ESign");
            spreadBt = GameObjectTool.GetChildUIScript<Button>(Root, "spreadBt");
            eSignImg = GameObjectTool.GetChildUIScript<Image>(Root, "ESign");
            mPositiveSign = GameObjectTool.GetChildUIScript<Image>(Root, "PositiveSign");
            mEndBtn = GameObjectTool.GetChildUIScript<Button>(Root, "EndBtn");
            // Eleven sprites are added, ordered from the smallest file name to the largest.
            // SysGameInfo indexes them with eyeSize, so usable sizes are 0 to 10.
            mCurSpriteSizeList = new List<Sprite>(10);
            mCurSpriteSizeList.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/E/4_5", "png")));
            mCurSpriteSizeList.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/E/5_5", "png")));
            mCurSpriteSizeList.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/E/6_7", "png")));
            mCurSpriteSizeList.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/E/7_7", "png")));
            mCurSpriteSizeList.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/E/8_8", "png")));
            mCurSpriteSizeList.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/E/9_9", "png")));
            mCurSpriteSizeList.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/E/12_12", "png")));
            mCurSpriteSizeList.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/E/17_17", "png")));
            mCurSpriteSizeList.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/E/19_19", "png")));
            mCurSpriteSizeList.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/E/24_24", "png")));
            mCurSpriteSizeList.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/adjust/E/26_26", "png")));
            // The positive sign is hidden once, at Init.
            GameObjectTool.SetActiveSelf(mPositiveSign.gameObject, false);
        }
        public override void InitEvent()
        {
            base.InitEvent();
            spreadBt.onClick.AddListener(OnSpread);
            mEndBtn.onClick.AddListener(OnButtonInvisibility);
        }
        void OnSpread()
        {
            SourceManager.Instance.PlayButtonAudio();
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_GAMEITEM_OPEN", ConnectedDeviceData);
        }
        void OnButtonInvisibility()
        {
            SourceManager.Instance.PlayButtonAudio();
            // Asks for confirmation first. Only the confirm callback sends a request, and the
            // cancel callback does nothing.
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", TipPanelParam.Get().Init("提示", "是否确定看不清？", "确定", "取消", () =>
            {
                // On confirm, the connected device's MAC is sent with the OVER_STEP running state.
                REQ_cmd_req_bt_running_state req = new REQ_cmd_req_bt_running_state(ConnectedDeviceData.Mac, RUNNING_STATE.OVER_STEP);
                req.Send();
            }, () =>
            {
            }));
        }
        public override void OnShow()
        {
            base.OnShow();
            // Index 7 is the 17_17 sprite, a default that stays until sys data supplies eyeSize.
            eSignImg.sprite = mCurSpriteSizeList[7];
            // Both stay hidden until SysGameInfo finds valid data, so a panel without data shows
            // neither.
            GameObjectTool.SetActiveSelf(mEndBtn.gameObject, false);
            GameObjectTool.SetActiveSelf(eSignImg.gameObject, false);
            SysGameInfo();
        }
        public override void OnHide()
        {
            base.OnHide();
            RemoveEvent();
        }

        public override void SysGameInfo()
        {
            mSysData = ConnectedDeviceData.SysData;
            SubGameSysNRAPRACheckData data = mSysData as SubGameSysNRAPRACheckData;
            // Returns before the base call when the sys data is missing or of the wrong type, or
            // Init has not set eSignImg. The hidden state from OnShow then remains.
            if (mSysData == null || eSignImg == null || data == null) return;
            base.SysGameInfo();
            GameObjectTool.SetActiveSelf(mEndBtn.gameObject, true);
            GameObjectTool.SetActiveSelf(eSignImg.gameObject, true);
            // The direction comes from the base sys data, and ChangeESign reads CurESignDir to
            // rotate the sign.
            CurESignDir = mSysData.CurESignDir;
            eSignImg.sprite = mCurSpriteSizeList[data.eyeSize];
            ChangeESign();
        }

        public override void ChangeESign()
        {
            base.ChangeESign();
            Quaternion quaternion = Quaternion.identity;
            // Maps the direction to one of four rotations from SubGameConfig. Any other value
            // leaves Quaternion.identity, so the sign shows unrotated.
            switch ((E_SIGN_DIR)CurESignDir)
            {
                case E_SIGN_DIR.LEFT:
                    quaternion = SubGameConfig.LeftQuaternion;
                    break;
                case E_SIGN_DIR.RIGHT:
                    quaternion = SubGameConfig.RightQuaternion;
                    break;
                case E_SIGN_DIR.UP:
                    quaternion = SubGameConfig.UpQuaternion;
                    break;
                case E_SIGN_DIR.DOWN:
                    quaternion = SubGameConfig.DownQuaternion;
                    break;
            }
            mESignTran.localRotation = quaternion;
            GameObjectTool.SetActiveSelf(mESignTran.gameObject, true);
        }
    }
}
