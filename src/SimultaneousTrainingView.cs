/*
 * Drives one simultaneous-vision training screen: two sign images over a tiled red or blue
 * background, laid out from the device's synced settings. OnShow loads both background sprites,
 * then calls SysGameInfo. SysGameInfo reads the settings, picks left or right, swaps the
 * background, loads and places the signs, and sets their transparency through per-view material
 * copies. Every frame, OnUpdate spins the background when that option is on and, when flashing is
 * on, toggles one sign at the interval SysGameInfo computed. Init must run first, since it finds
 * every child the other methods use.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    public class SimultaneousTrainingView : TrainningTypeBaseView
    {
        private Transform mESignOneTran;

        private Transform mESignTwoTran;

        private Image mEsOne;

        private Image mEsTwo;

        private Button mSpreadBt;

        private SubGameSysSimultaneousData mSysData;

        // 0左红 1右蓝
        private int CurImg { get; set; } = -1;

        private Sprite[] mRes;

        private Image mImg;

        public EYES_DONOT curKind { get; private set; }

        public bool isLeft { get; private set; }

        private Transform FlickerBgTf;

        private float pictureWidth;

        private float spaceSize;

        private float flickerTime;

        public SimultaneousTrainingView()
        {
            SetPanelPrefabPath("UI/M_Prefabs/TrainingSimultaneousItem");
        }

        public override void Init()
        {
            base.Init();
            mSpreadBt = GameObjectTool.GetChildUIScript<Button>(Root, "spreadBt");
            mESignOneTran = GameObjectTool.FindChildTran(Root, "ESignOne");
            mESignTwoTran = GameObjectTool.FindChildTran(Root, "ESignTwo");
            mEsOne = mESignOneTran.GetComponent<Image>();
            mEsTwo = mESignTwoTran.GetComponent<Image>();
            FlickerBgTf = GameObjectTool.FindChildTran(Root, "FlickerBG");
            mImg = FlickerBgTf.transform.GetComponent<Image>();

            // Each sign gets its own material copy, so setting _AlphaScale later changes only this
            // view's images and not others sharing the prefab's material; the null check skips
            // copying when a copy already exists.
            if (mOneMaterial == null)
            {
                var oneM = mEsOne.material;
                mOneMaterial = GameObject.Instantiate<Material>(oneM);
                mEsOne.material = mOneMaterial;
            }

            if (mTwoMaterial == null)
            {
                var twoM = mEsTwo.material;
                mTwoMaterial = GameObject.Instantiate<Material>(twoM);
                mEsTwo.material = mTwoMaterial;
            }
        }

        public override void InitEvent()
        {
            base.InitEvent();
            mSpreadBt.onClick.AddListener(OnSpread);
        }

        private void OnSpread()
        {
            SourceManager.Instance.PlayButtonAudio();
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_GAMEITEM_OPEN", this.ConnectedDeviceData);
        }

        public override void OnShow()
        {
            base.OnShow();
            mRes = new Sprite[2];
            mRes[0] = ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/Simultaneous/bg_red", "jpg"));
            mRes[1] = ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/Simultaneous/bg_blue", "jpg"));
            pictureWidth = 100;
            spaceSize = 24;
            mImg.type = Image.Type.Tiled;
            // For a tiled image, a multiplier of 100 / 24 ≈ 4.17 draws each tile at about 24% of
            // its size at multiplier 1.
            mImg.pixelsPerUnitMultiplier = pictureWidth / spaceSize;
            // Resets the flash timer so flashing begins a full interval after the view is shown.
            curFlickerFrame = 0f;
            SysGameInfo();
        }

        public override void SysGameInfo()
        {
            mSysData = this.ConnectedDeviceData.SysData as SubGameSysSimultaneousData;
            // If SysData is not simultaneous data, the view is left unchanged and base.SysGameInfo
            // is not called.
            if (mSysData == null)
            {
                return;
            }
            base.SysGameInfo();
            // Half a cycle at FlickerTime + 1 cycles per second, because OnUpdate toggles once per
            // interval: a setting of 1 gives 1 / (2 × 2) = 0.25 s per toggle, so the sign shows
            // and hides twice a second.
            this.FlickerTime = 1.0f / ((mSysData.FlickerTime + 1f) * 2f);
            Logger.Log("进入同时视A端");
            CurESignDir = (DirTag)(mSysData.CurESignDir);
            // isLeft is set before SetImg and ChangeESign, which both branch on it; left uses the
            // red background (index 0), otherwise blue.
            SetIsLeft(mSysData.IsLeft == 1);
            GameObjectTool.SetActiveSelf(FlickerBgTf.gameObject, mSysData.isFlickerBg == 1);
            SetImg(isLeft ? 0 : 1);

            ChangeESign();
            // Dominanteye is scaled by 0.01, so 60 becomes an alpha scale of 0.6.
            UpdateYSY(mSysData.Dominanteye * 0.01f);
            Logger.Log($"FlickerBgTf:{FlickerBgTf.gameObject.activeSelf}");
        }

        public override void UpdateYSY(float v)
        {
            if (mSysData == null)
            {
                return;
            }
            Logger.Log($"UpdateYSY1111111111111111111v:{v},mSysData.eyeChoose:{mSysData.eyeChoose}");
            // Clamped so the faded sign keeps at least 0.1: an input of 0.05 becomes 0.1.
            v = Mathf.Max(0.1f, v);
            Logger.Log($"override UpdateYSY  dominanteye:{v}");
            // Reads IsLeft from the data, not the isLeft property; when it is 1 the second sign is
            // faded and the first kept at full alpha, otherwise the reverse.
            if (mSysData.IsLeft == 1)
            {
                mEsTwo.material.SetFloat("_AlphaScale",v);
                mEsOne.material.SetFloat("_AlphaScale",1);
            }
            else
            {
                mEsOne.material.SetFloat("_AlphaScale", v);
                mEsTwo.material.SetFloat("_AlphaScale", 1);
            }
        }

        public override void ChangeESign()
        {
            if (mSysData == null)
            {
               Logger.LogError("CurBoth mSysData==null return");
                return;
            }
            // Left loads red (_r) sprites, the plain one on the first sign and the one also keyed
            // by circleIndex on the second; right loads blue (_b) sprites with that pairing
            // swapped.
            if (isLeft)
            {
                Logger.Log($" mSysData.imageRIndex==={mSysData.imageRIndex},mSysData.circleIndex==={mSysData.circleIndex}");
                mEsOne.sprite = ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath($"Texture/Simultaneous/{300}/{mSysData.imageRIndex}_r", "png"));
                mEsTwo.sprite = ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath($"Texture/Simultaneous/{300}/{mSysData.imageRIndex}_{mSysData.circleIndex}_r", "png"));
            }
            else
            {
                mEsOne.sprite = ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath($"Texture/Simultaneous/{300}/{mSysData.imageBIndex}_{mSysData.circleIndex}_b", "png"));
                mEsTwo.sprite = ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath($"Texture/Simultaneous/{300}/{mSysData.imageBIndex}_b", "png"));
            }
            Logger.Log($"mSysData.oneX==={mSysData.oneX},mSysData.yPos=={mSysData.yPos},mSysData.twoX=={mSysData.twoX}");
            // Both signs share yPos and differ only in x; they are re-shown below because flashing
            // in OnUpdate may have left one hidden.
            mESignOneTran.localPosition = new Vector3(mSysData.oneX, mSysData.yPos, 0);
            mESignTwoTran.localPosition = new Vector3(mSysData.twoX, mSysData.yPos, 0);
            GameObjectTool.SetActiveSelf(mESignOneTran.gameObject, true);
            GameObjectTool.SetActiveSelf(mESignTwoTran.gameObject, true);
            base.ChangeESign();
        }

        public void SetImg(int idx)
        {
            // CurImg starts at -1, so the first call always assigns; repeat calls with the same
            // index do nothing.
            if (this.CurImg == idx)
            {
                return;
            }
            this.CurImg = idx;
            mImg.sprite = mRes[idx];

		}

        public override void OnUpdate(float delTime)
        {
            base.OnUpdate(delTime);
            if (mSysData != null)
            {
                if (mSysData.isFlickerBg == 1)
                {
                    // Turns the background about its own centre on the z axis at 10 degrees per
                    // second.
                    FlickerBgTf.transform.RotateAround(FlickerBgTf.transform.position, Vector3.forward, 10 * Time.deltaTime);
                }
                //闪烁
                if (mSysData.IsFlash == 1)
                {
                    curFlickerFrame += Time.deltaTime;
                    // The timer resets to zero rather than subtracting the interval, so any
                    // overshoot within a frame is dropped.
                    if (curFlickerFrame >= FlickerTime)
                    {
                        var changeGo = mEsTwo.gameObject;
                        // The toggled sign is the one UpdateYSY keeps at full alpha: the first
                        // when IsLeft is 1, else the second.
                        if (mSysData.IsLeft == 1)
                        {
                            changeGo = mEsOne.gameObject;
                        }

                        GameObjectTool.SetActiveSelf(changeGo, !changeGo.gameObject.activeSelf);
                        curFlickerFrame = 0;
                    }
                }
            }
          }

        public void SetIsLeft(bool f)
        {
            if (f == this.isLeft)
            {
                return;
            }
            this.isLeft = f;
        }

        /// <summary>
        /// Per-view material copies made in Init; null means no copy has been made yet.
        /// </summary>
        Material mTwoMaterial;
        Material mOneMaterial;
        /// <summary>
        /// Seconds since the last flash toggle, compared against FlickerTime, the toggle interval
        /// in seconds.
        /// </summary>
        float curFlickerFrame = 0;
        float FlickerTime = 0;


        public override void Dispose()
        {
            base.Dispose();
            // Clearing the references lets a later Init create fresh material copies.
            mTwoMaterial = null;
            mOneMaterial = null;
        }
    } 
} 
