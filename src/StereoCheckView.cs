/*
 * Shows a stereo check using red and blue images whose materials receive direction textures and a
 * horizontal texture offset from the connected device's sys data. Init loads a black, a red and a
 * blue texture for each of four directions and caches both images' materials. SysGameInfo copies
 * Offset and the direction from SubGameSysStereoCheckData. ChangeESign then shifts the red layer's
 * _SubTex and swaps in the textures for that direction. The end button sends an end request and
 * stays disabled until the next OnShow.
 */
using UnityEngine;
using UnityEngine.UI;
namespace MyopiaControl.Scripts
{
    public class StereoCheckView : TrainningTypeBaseView
    {
        private Image ImageRed;
        private Image ImageBlue;
        /// <summary>
        /// Per-direction textures. Init loads E1 files into the left fields, E2 into right, E3 into
        /// up and E4 into down, and ChangeESign pairs them with codes 1, 2, 3 and 4.
        /// </summary>
        private Texture upOrigin;
        private Texture upRed;
        private Texture upBlue;
        private Texture leftOrigin;
        private Texture leftRed;
        private Texture leftBlue;
        private Texture downOrigin;
        private Texture downRed;
        private Texture downBlue;
        private Texture rightOrigin;
        private Texture rightRed;
        private Texture rightBlue;
        private Material redMaterial;
        private Material blueMaterial;
        private Button spreadBt;

        private Button endBt;

        /// <summary>
        /// Offset applied to the red material's _SubTex. OnShow resets it to zero, and afterwards
        /// only x is changed, so y stays 0.
        /// </summary>
        Vector2 subTexOffset;
        private float mCurOffset;

        public StereoCheckView()
        {
            SetPanelPrefabPath("UI/M_Prefabs/CheckStereoItem");
        }
        public override void Init()
        {
            base.Init();
            upOrigin = ResTool.LoadNoInstantiate<UnityEngine.Texture>("Texture/Stereo/RandomPoint/E3_black");
            downOrigin = ResTool.LoadNoInstantiate<UnityEngine.Texture>("Texture/Stereo/RandomPoint/E4_black");
            leftOrigin = ResTool.LoadNoInstantiate<UnityEngine.Texture>("Texture/Stereo/RandomPoint/E1_black");
            rightOrigin = ResTool.LoadNoInstantiate<UnityEngine.Texture>("Texture/Stereo/RandomPoint/E2_black");
            upRed = ResTool.LoadNoInstantiate<Texture>("Texture/Stereo/RandomPoint/E3_red");
            downRed = ResTool.LoadNoInstantiate<Texture>("Texture/Stereo/RandomPoint/E4_red");
            leftRed = ResTool.LoadNoInstantiate<Texture>("Texture/Stereo/RandomPoint/E1_red");
            rightRed = ResTool.LoadNoInstantiate<Texture>("Texture/Stereo/RandomPoint/E2_red");
            upBlue = ResTool.LoadNoInstantiate<Texture>("Texture/Stereo/RandomPoint/E3_blue");
            downBlue = ResTool.LoadNoInstantiate<Texture>("Texture/Stereo/RandomPoint/E4_blue");
            leftBlue = ResTool.LoadNoInstantiate<Texture>("Texture/Stereo/RandomPoint/E1_blue");
            rightBlue = ResTool.LoadNoInstantiate<Texture>("Texture/Stereo/RandomPoint/E2_blue");

            ImageRed = GameObjectTool.GetChildUIScript<Image>(Root, "ImageRed");
            ImageBlue = GameObjectTool.GetChildUIScript<Image>(Root, "ImageBlue");
            // The materials are read once here and then modified directly by ChangeESign.
            redMaterial = ImageRed.material;
            blueMaterial = ImageBlue.material;
            spreadBt = GameObjectTool.GetChildUIScript<Button>(Root, "spreadBt");
            endBt = GameObjectTool.GetChildUIScript<Button>(Root, "endBtn");
        }
        public override void InitEvent()
        {
            base.InitEvent();
            spreadBt.onClick.AddListener(OnSpread);
            endBt.onClick.AddListener(OnEnd);
        }
        void OnSpread()
        {
            SourceManager.Instance.PlayButtonAudio();
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_GAMEITEM_OPEN", ConnectedDeviceData);
        }
        void OnEnd()
        {
            // Disabled before sending so further presses can't send another end request. OnShow
            // enables it again.
            GameObjectTool.SetButtonEnable(endBt, false);
            SourceManager.Instance.PlayButtonAudio();
            new REQ_cmd_req_bt_stereo_ckeck_end(ConnectedDeviceData.Mac).Send();
        }
        public override void OnShow()
        {
            base.OnShow();

            GameObjectTool.SetButtonEnable(endBt, true);
            // Resets the offset before SysGameInfo recomputes x.
            subTexOffset = new Vector2(0, 0);
            SysGameInfo();
        }
        public override void OnHide()
        {
            base.OnHide();
            RemoveEvent();
        }

        SubGameSysStereoCheckData mSysData;
        public override void SysGameInfo()
        {
            mSysData = ConnectedDeviceData.SysData as SubGameSysStereoCheckData;
            // Without stereo sys data, the base call and ChangeESign are skipped and the textures
            // set earlier remain.
            if (mSysData == null) return;
            base.SysGameInfo();
            mCurOffset = mSysData.Offset;
            CurESignDir = mSysData.CurESignDir;
            ChangeESign();
        }

        public override void ChangeESign()
        {
            base.ChangeESign();
            // Offset is scaled and negated into a texture shift. For example, Offset 30 gives x =
            // -30 * 0.0013333333 ≈ -0.04. Only the red layer moves while blue stays at zero, so
            // Offset sets how far red is displaced from blue.
            subTexOffset.x = -mCurOffset * 0.0013333333f;
            redMaterial.SetTextureOffset("_SubTex", subTexOffset);
            blueMaterial.SetTextureOffset("_SubTex", new Vector2(0f, 0f));
            // Switches on the sys data's direction: 3 is up, 1 left, 4 down and 2 right. Each case
            // gives both materials the coloured texture as _SubTex and the black texture as
            // _ArrowTex, and other codes leave the textures as they were.
            switch (mSysData.CurESignDir)
            {
                case 3:
                    redMaterial.SetTexture("_SubTex", upRed);
                    redMaterial.SetTexture("_ArrowTex", upOrigin);
                    blueMaterial.SetTexture("_SubTex", upBlue);
                    blueMaterial.SetTexture("_ArrowTex", upOrigin);
                    break;
                case 1:
                    redMaterial.SetTexture("_SubTex", leftRed);
                    redMaterial.SetTexture("_ArrowTex", leftOrigin);
                    blueMaterial.SetTexture("_SubTex", leftBlue);
                    blueMaterial.SetTexture("_ArrowTex", leftOrigin);
                    break;
                case 4:
                    redMaterial.SetTexture("_SubTex", downRed);
                    redMaterial.SetTexture("_ArrowTex", downOrigin);
                    blueMaterial.SetTexture("_SubTex", downBlue);
                    blueMaterial.SetTexture("_ArrowTex", downOrigin);
                    break;
                case 2:
                    redMaterial.SetTexture("_SubTex", rightRed);
                    redMaterial.SetTexture("_ArrowTex", rightOrigin);
                    blueMaterial.SetTexture("_SubTex", rightBlue);
                    blueMaterial.SetTexture("_ArrowTex", rightOrigin);
                    break;
            }
        }
    }

}
