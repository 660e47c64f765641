/*
 * Drives a stereo training panel that shows a blue and red half for each of four E marks (left,
 * right, up, down) plus a hidden demo pair. Each show calls SysGameInfo, which reads stereo
 * settings from ConnectedDeviceData. On its first successful call it loads assets, finds the child
 * images and clones materials for the mode chosen by Sightingmarktype. Mode 0 uses sprite pairs
 * that are moved apart by local position. Any other value uses random-point shader textures whose
 * red _SubTex is shifted by texture offset. Every call then runs ChangeESign, which swaps the
 * image content by ranDir and gives the E matching CurESignDir a separation of mSysData.index,
 * while the other three get the elseIndex values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;


namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Relies on base members Root, ConnectedDeviceData and CurESignDir. Its own assets and lookups
    /// are built lazily by the first SysGameInfo call rather than in Init, because that setup reads
    /// mSysData, which only SysGameInfo fetches.
    /// </summary>
    public class StereoTrainingView : TrainningTypeBaseView
    {
        private float[] offsetArray;
        private int[] angel;
        /// <summary>
        /// Local-position units per step of the sysdata index in picture mode. InitData sets it to
        /// 3, so index 2 puts blue at x = -6 and red at x = +6, which is 12 units apart.
        /// </summary>
        private int pictureOffset;
        private float offset;

        /// <summary>
        /// Random-point textures, one set per direction. Origin is bound to _ArrowTex, and Red and
        /// Blue go to _SubTex of the red and blue materials. They are loaded only when
        /// Sightingmarktype is not 0, so they stay null in picture mode.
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

        /// <summary>
        /// Template materials read from the demo E images in random-point mode. ChangeSp also
        /// writes textures into them, so the hidden demo pair stays in step with the four E marks.
        /// </summary>
        private Material redMaterial;
        private Material blueMaterial;

        /// <summary>
        /// Per-E clones of the templates, numbered by CreateMaterial as 1 Left, 2 Right, 3 Up, 4
        /// Down. Each E needs its own instance so that Offset can give each red _SubTex a different
        /// offset.
        /// </summary>
        private Material redMaterial1;
        private Material blueMaterial1;

        private Material redMaterial2;
        private Material blueMaterial2;

        private Material redMaterial3;
        private Material blueMaterial3;

        private Material redMaterial4;
        private Material blueMaterial4;

        /// <summary>
        /// Scratch value for the red _SubTex offsets. Vector2 is a struct, so each SetTextureOffset
        /// call receives its own copy, and the field can be rewritten for the next E without
        /// disturbing the previous one.
        /// </summary>
        private Vector2 subTexOffset = new Vector2(0, 0);

        /// <summary>
        /// Sixteen sprites in blue/red pairs, loaded only in picture mode. Entry 2*n is the blue
        /// image and entry 2*n+1 the red image for ranDir n.
        /// </summary>
        private List<Sprite> pictureList;
        
        /// <summary>
        /// Demo halves and the two mode roots, located during first setup. DemoERed and DemoEBlue
        /// point into whichever root matches the mode.
        /// </summary>
        private Transform DemoERed;
        private Transform DemoEBlue;
        private Transform PictureGo;
        private Transform RandomPointGo;
        /// <summary>
        /// Image components for the blue and red halves of the demo and of each E mark. FindObj
        /// fills them from the mode's root, and ChangeSp, CreateMaterial and Offset use them.
        /// </summary>
        private Image DemoEBlueImg;
        private Image DemoERedImg;
        private Image LeftEBlueImg;
        private Image LeftERedImg;
        private Image RightEBlueImg;
        private Image RightERedImg;
        private Image UpEBlueImg;
        private Image UpERedImg;
        private Image DownEBlueImg;
        private Image DownERedImg;

        private Button spreadBt;

        /// <summary>
        /// True between Init and the first SysGameInfo call that finds stereo data; it guards the
        /// one-time asset loading, lookups and material cloning.
        /// </summary>
        private bool isFirst = false;

        /// <summary>
        /// Stereo settings cast from ConnectedDeviceData.SysData and refreshed on every SysGameInfo
        /// call; ranDir, index and the elseIndex values are read from here at redraw time.
        /// </summary>
        private SubGameSysStereoData mSysData;

        public StereoTrainingView()
        {
            // Only registers the panel prefab path with the base class; no children are looked up
            // here.
            SetPanelPrefabPath("UI/M_Prefabs/TrainingStereoItem");
        }

        public override void Init()
        {
            base.Init();
            // Looked up by child name under Root. InitEvent attaches the click listener to it, so
            // Init must run first or AddListener throws on a null reference.
            spreadBt = GameObjectTool.GetChildUIScript<Button>(Root, "spreadBt");
            // Arms the one-time setup in SysGameInfo. Calling Init again re-arms it, so the next
            // SysGameInfo reloads assets and clones fresh materials.
            isFirst = true;
        }

        public override void InitEvent()
        {
            base.InitEvent();
            spreadBt.onClick.AddListener(OnSpread);
        }

        private void OnSpread()
        {
            // Plays the shared button sound, then dispatches the panel command carrying the same
            // device data this view reads its settings from.
            SourceManager.Instance.PlayButtonAudio();
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_GAMEITEM_OPEN", ConnectedDeviceData);
        }

        public override void OnShow()
        {
            base.OnShow();
            // Every show pulls the current settings and redraws the marks, so the panel reflects
            // changes made while it was hidden.
            SysGameInfo();
        }

        /// <summary>
        /// 关卡设置
        /// </summary>
        public override void SysGameInfo()
        {
            Logger.Log("SysGameInfo===");
            // The as-cast yields null when SysData is missing or of another type.
            mSysData = ConnectedDeviceData.SysData as SubGameSysStereoData;
            if (mSysData == null)
            {
                // Returning here skips base.SysGameInfo and the redraw, leaving whatever the panel
                // showed before.
                return;
            }
            base.SysGameInfo();
            // CurESignDir must be set before ChangeESign runs, since Offset uses it to pick which
            // E receives mSysData.index.
            CurESignDir = mSysData.CurESignDir;
            if(isFirst)
            {
                // Order matters here. GetSp and FindObj branch on Sightingmarktype, FindObj needs
                // PictureGo and RandomPointGo, and CreateMaterial clones the materials FindObj
                // read from the demo images. The mode seen on this first call decides what is
                // loaded, and later calls reuse it.
                InitData();
                GetSp();
                PictureGo = GameObjectTool.FindChildTran(Root, "PictureGo");
                RandomPointGo = GameObjectTool.FindChildTran(Root, "RandomPointGo");
                FindObj();
                CreateMaterial();
                // Cleared only after every setup step has returned, so an exception part-way
                // leaves it true and the next call retries the whole setup.
                isFirst = false;
            }
            // Runs on every call, first or not, so each new round of settings redraws content and
            // separation.
            ChangeESign();
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        private void InitData()
        {
            // Resets the scratch texture offset and sets pictureOffset, the per-index step in
            // local units that Offset uses in picture mode.
            subTexOffset = new Vector2(0, 0);
            offsetArray = new float[] { 20, 16, 12, 8, 4, 1 };
            angel = new int[] { 800, 600, 400, 200, 100, 20 };
            pictureOffset = 3;
        }

        /// <summary>
        /// 获取不同的图像
        /// </summary>
        private void GetSp()
        {
            // Sightingmarktype 0 selects picture mode and any other value selects random-point
            // mode, matching the same test in FindObj, CreateMaterial, ChangeSp and Offset.
            if(mSysData.Sightingmarktype == 0)
            {
                // Loaded in pairs, n_1 then n_2, so index 2*ranDir is the _1 sprite (given to blue
                // images) and 2*ranDir+1 the _2 sprite (given to red images). Eight pairs allow
                // ranDir 0 to 7.
                pictureList = new List<Sprite>();
                pictureList.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/Stereo/Picture/1_1", "png")));
                pictureList.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/Stereo/Picture/1_2", "png")));
                pictureList.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/Stereo/Picture/2_1", "png")));
                pictureList.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/Stereo/Picture/2_2", "png")));
                pictureList.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/Stereo/Picture/3_1", "png")));
                pictureList.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/Stereo/Picture/3_2", "png")));
                pictureList.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/Stereo/Picture/4_1", "png")));
                pictureList.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/Stereo/Picture/4_2", "png")));
                pictureList.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/Stereo/Picture/5_1", "png")));
                pictureList.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/Stereo/Picture/5_2", "png")));
                pictureList.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/Stereo/Picture/6_1", "png")));
                pictureList.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/Stereo/Picture/6_2", "png")));
                pictureList.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/Stereo/Picture/7_1", "png")));
                pictureList.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/Stereo/Picture/7_2", "png")));
                pictureList.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/Stereo/Picture/8_1", "png")));
                pictureList.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/Stereo/Picture/8_2", "png")));
            }
            else
            {
                // Judging by the fields they are stored in, file suffix E1 maps to left, E2 to
                // right, E3 to up and E4 to down. Each direction has a black, a red and a blue
                // texture.
                upOrigin = ResTool.LoadNoInstantiate<Texture>(ResTool.GetResPath("Texture/Stereo/RandomPoint/E3_black", "png"));
                downOrigin = ResTool.LoadNoInstantiate<Texture>(ResTool.GetResPath("Texture/Stereo/RandomPoint/E4_black", "png"));
                leftOrigin = ResTool.LoadNoInstantiate<Texture>(ResTool.GetResPath("Texture/Stereo/RandomPoint/E1_black", "png"));
                rightOrigin = ResTool.LoadNoInstantiate<Texture>(ResTool.GetResPath("Texture/Stereo/RandomPoint/E2_black", "png"));
                upRed = ResTool.LoadNoInstantiate<Texture>(ResTool.GetResPath("Texture/Stereo/RandomPoint/E3_red", "png"));
                downRed = ResTool.LoadNoInstantiate<Texture>(ResTool.GetResPath("Texture/Stereo/RandomPoint/E4_red", "png"));
                leftRed = ResTool.LoadNoInstantiate<Texture>(ResTool.GetResPath("Texture/Stereo/RandomPoint/E1_red", "png"));
                rightRed = ResTool.LoadNoInstantiate<Texture>(ResTool.GetResPath("Texture/Stereo/RandomPoint/E2_red", "png"));
                upBlue = ResTool.LoadNoInstantiate<Texture>(ResTool.GetResPath("Texture/Stereo/RandomPoint/E3_blue", "png"));
                downBlue = ResTool.LoadNoInstantiate<Texture>(ResTool.GetResPath("Texture/Stereo/RandomPoint/E4_blue", "png"));
                leftBlue = ResTool.LoadNoInstantiate<Texture>(ResTool.GetResPath("Texture/Stereo/RandomPoint/E1_blue", "png"));
                rightBlue = ResTool.LoadNoInstantiate<Texture>(ResTool.GetResPath("Texture/Stereo/RandomPoint/E2_blue", "png"));
            }           
        } 

        /// <summary>
        /// 拿到子物体
        /// </summary> 
        private void FindObj()
        {
            Logger.Log("mSysData.Sightingmarktype========="+ mSysData.Sightingmarktype.ToString());
            if (mSysData.Sightingmarktype == 0)
            {
                // Transform.Find returns null for a path it cannot match, so GetComponent on the
                // following lines throws if the prefab lacks DemoE/blue or DemoE/red.
                DemoEBlue = PictureGo.transform.Find("DemoE/blue");
                DemoERed = PictureGo.transform.Find("DemoE/red");
                DemoEBlueImg = DemoEBlue.GetComponent<Image>();
                DemoERedImg = DemoERed.GetComponent<Image>();
                // Picture mode takes the E images directly under content, while the random-point
                // branch nests them one level deeper under content/Red.
                LeftEBlueImg = GameObjectTool.GetChildUIScript<Image>(PictureGo.gameObject, "content/LeftE/blue");
                LeftERedImg = GameObjectTool.GetChildUIScript<Image>(PictureGo.gameObject, "content/LeftE/red");
                RightEBlueImg = GameObjectTool.GetChildUIScript<Image>(PictureGo.gameObject, "content/RightE/blue");
                RightERedImg = GameObjectTool.GetChildUIScript<Image>(PictureGo.gameObject, "content/RightE/red");
                UpEBlueImg = GameObjectTool.GetChildUIScript<Image>(PictureGo.gameObject, "content/UpE/blue");
                UpERedImg = GameObjectTool.GetChildUIScript<Image>(PictureGo.gameObject, "content/UpE/red");
                DownEBlueImg = GameObjectTool.GetChildUIScript<Image>(PictureGo.gameObject, "content/DownE/blue");
                DownERedImg = GameObjectTool.GetChildUIScript<Image>(PictureGo.gameObject, "content/DownE/red");
                // Only the root for the active mode stays visible; the other root is deactivated.
                GameObjectTool.SetActiveSelf(RandomPointGo.gameObject, false);
            }
            else
            {
                DemoEBlue = RandomPointGo.transform.Find("DemoE/blue");
                DemoERed = RandomPointGo.transform.Find("DemoE/red");
                DemoEBlueImg = DemoEBlue.GetComponent<Image>();
                DemoERedImg = DemoERed.GetComponent<Image>();
                LeftEBlueImg = GameObjectTool.GetChildUIScript<Image>(RandomPointGo.gameObject, "content/Red/LeftE/blue");
                LeftERedImg = GameObjectTool.GetChildUIScript<Image>(RandomPointGo.gameObject, "content/Red/LeftE/red");
                RightEBlueImg = GameObjectTool.GetChildUIScript<Image>(RandomPointGo.gameObject, "content/Red/RightE/blue");
                RightERedImg = GameObjectTool.GetChildUIScript<Image>(RandomPointGo.gameObject, "content/Red/RightE/red");
                UpEBlueImg = GameObjectTool.GetChildUIScript<Image>(RandomPointGo.gameObject, "content/Red/UpE/blue");
                UpERedImg = GameObjectTool.GetChildUIScript<Image>(RandomPointGo.gameObject, "content/Red/UpE/red");
                DownEBlueImg = GameObjectTool.GetChildUIScript<Image>(RandomPointGo.gameObject, "content/Red/DownE/blue");
                DownERedImg = GameObjectTool.GetChildUIScript<Image>(RandomPointGo.gameObject, "content/Red/DownE/red");
                // Only random-point mode keeps the demo materials. They serve as templates for
                // CreateMaterial and stay on the demo pair, whose textures ChangeSp also sets.
                blueMaterial = DemoEBlueImg.material;
                redMaterial = DemoERedImg.material;
                GameObjectTool.SetActiveSelf(PictureGo.gameObject, false);
            }
            // Both demo halves are hidden in either mode, but ChangeSp still updates their sprites
            // or materials.
            GameObjectTool.SetActiveSelf(DemoEBlue.gameObject, false);
            GameObjectTool.SetActiveSelf(DemoERed.gameObject, false);
        }

        /// <summary>
        /// 改变偏移
        /// </summary>
        /// <param name="blueTf">蓝色字符</param>
        /// <param name="redTf">红色字符</param>
        /// <param name="blue">蓝色偏移值</param>
        /// <param name="red">红色偏移值</param>
        public void LChangeAgateChildTransform(Image blueTf, Image redTf, Vector3 blue, Vector3 red)
        {
            // Positions are assigned, not added, so repeated calls never accumulate. The y and z
            // passed in replace the old ones, and Offset always passes 0 for both.
            blueTf.transform.localPosition = blue;
            redTf.transform.localPosition = red;
        }

        /// <summary>
        /// 克隆材质
        /// </summary>
        private void CreateMaterial()
        {
            // Picture mode needs no materials, because it separates each pair by moving the images
            // instead of shifting textures.
            if (mSysData.Sightingmarktype != 0)
            {
                // Each E gets its own copy of the blue and red templates, giving four pairs. If
                // they shared one instance, the last offset written by Offset would apply to all
                // four.
                blueMaterial1 = UnityEngine.Object.Instantiate(blueMaterial);
                redMaterial1 = UnityEngine.Object.Instantiate(redMaterial);

                blueMaterial2 = UnityEngine.Object.Instantiate(blueMaterial);
                redMaterial2 = UnityEngine.Object.Instantiate(redMaterial);

                blueMaterial3 = UnityEngine.Object.Instantiate(blueMaterial);
                redMaterial3 = UnityEngine.Object.Instantiate(redMaterial);

                blueMaterial4 = UnityEngine.Object.Instantiate(blueMaterial);
                redMaterial4 = UnityEngine.Object.Instantiate(redMaterial);

                // Numbering fixed here is 1 Left, 2 Right, 3 Up, 4 Down. Offset relies on this
                // mapping when it picks a material for CurESignDir.
                LeftEBlueImg.material = blueMaterial1;
                LeftERedImg.material = redMaterial1;
                RightEBlueImg.material = blueMaterial2;
                RightERedImg.material = redMaterial2;
                UpEBlueImg.material = blueMaterial3;
                UpERedImg.material = redMaterial3;
                DownEBlueImg.material = blueMaterial4;
                DownERedImg.material = redMaterial4;
            }
        }

        /// <summary>
        /// 改变ES方向
        /// </summary>
        public override void ChangeESign()
        {
            // Base handling runs first. ChangeSp then swaps the content for ranDir, and Offset
            // places the halves for the current direction.
            base.ChangeESign();
            ChangeSp();
            Offset();
        }
        /// <summary>
        /// 更换图片
        /// </summary>
        private void ChangeSp()
        {
            // In picture mode all five pairs, demo included, show the same sprite pair, so only
            // their separation differs between the E marks. A ranDir outside 0 to 7 makes the list
            // index throw ArgumentOutOfRangeException.
            if (mSysData.Sightingmarktype == 0)
            {
                DemoEBlueImg.sprite = pictureList[2 * mSysData.ranDir];
                DemoERedImg.sprite = pictureList[2 * mSysData.ranDir + 1];
                LeftEBlueImg.sprite = pictureList[2 * mSysData.ranDir];
                LeftERedImg.sprite = pictureList[2 * mSysData.ranDir + 1];
                RightEBlueImg.sprite = pictureList[2 * mSysData.ranDir];
                RightERedImg.sprite = pictureList[2 * mSysData.ranDir + 1];
                UpEBlueImg.sprite = pictureList[2 * mSysData.ranDir];
                UpERedImg.sprite = pictureList[2 * mSysData.ranDir + 1];
                DownEBlueImg.sprite = pictureList[2 * mSysData.ranDir];
                DownERedImg.sprite = pictureList[2 * mSysData.ranDir + 1];
            }
            else
                switch (mSysData.ranDir)
            {
                // ranDir 0 to 3 selects up, left, down and right. Any other value matches no case
                // and leaves the previously bound textures. Each case writes the direction's red
                // or blue texture to _SubTex and its black texture to _ArrowTex, on the demo
                // templates and on all four clones.
                case 0:
                    redMaterial.SetTexture("_SubTex", upRed);
                    redMaterial.SetTexture("_ArrowTex", upOrigin);

                    blueMaterial.SetTexture("_SubTex", upBlue);
                    blueMaterial.SetTexture("_ArrowTex", upOrigin);

                    redMaterial1.SetTexture("_SubTex", upRed);
                    redMaterial1.SetTexture("_ArrowTex", upOrigin);

                    blueMaterial1.SetTexture("_SubTex", upBlue);
                    blueMaterial1.SetTexture("_ArrowTex", upOrigin);

                    redMaterial2.SetTexture("_SubTex", upRed);
                    redMaterial2.SetTexture("_ArrowTex", upOrigin);

                    blueMaterial2.SetTexture("_SubTex", upBlue);
                    blueMaterial2.SetTexture("_ArrowTex", upOrigin);

                    redMaterial3.SetTexture("_SubTex", upRed);
                    redMaterial3.SetTexture("_ArrowTex", upOrigin);

                    blueMaterial3.SetTexture("_SubTex", upBlue);
                    blueMaterial3.SetTexture("_ArrowTex", upOrigin);

                    redMaterial4.SetTexture("_SubTex", upRed);
                    redMaterial4.SetTexture("_ArrowTex", upOrigin);

                    blueMaterial4.SetTexture("_SubTex", upBlue);
                    blueMaterial4.SetTexture("_ArrowTex", upOrigin);
                    break;
                case 1:
                    redMaterial.SetTexture("_SubTex", leftRed);
                    redMaterial.SetTexture("_ArrowTex", leftOrigin);

                    blueMaterial.SetTexture("_SubTex", leftBlue);
                    blueMaterial.SetTexture("_ArrowTex", leftOrigin);

                    redMaterial1.SetTexture("_SubTex", leftRed);
                    redMaterial1.SetTexture("_ArrowTex", leftOrigin);

                    blueMaterial1.SetTexture("_SubTex", leftBlue);
                    blueMaterial1.SetTexture("_ArrowTex", leftOrigin);

                    redMaterial2.SetTexture("_SubTex", leftRed);
                    redMaterial2.SetTexture("_ArrowTex", leftOrigin);

                    blueMaterial2.SetTexture("_SubTex", leftBlue);
                    blueMaterial2.SetTexture("_ArrowTex", leftOrigin);

                    redMaterial3.SetTexture("_SubTex", leftRed);
                    redMaterial3.SetTexture("_ArrowTex", leftOrigin);

                    blueMaterial3.SetTexture("_SubTex", leftBlue);
                    blueMaterial3.SetTexture("_ArrowTex", leftOrigin);

                    redMaterial4.SetTexture("_SubTex", leftRed);
                    redMaterial4.SetTexture("_ArrowTex", leftOrigin);

                    blueMaterial4.SetTexture("_SubTex", leftBlue);
                    blueMaterial4.SetTexture("_ArrowTex", leftOrigin);
                    break;
                case 2:
                    redMaterial.SetTexture("_SubTex", downRed);
                    redMaterial.SetTexture("_ArrowTex", downOrigin);

                    blueMaterial.SetTexture("_SubTex", downBlue);
                    blueMaterial.SetTexture("_ArrowTex", downOrigin);

                    redMaterial1.SetTexture("_SubTex", downRed);
                    redMaterial1.SetTexture("_ArrowTex", downOrigin);

                    blueMaterial1.SetTexture("_SubTex", downBlue);
                    blueMaterial1.SetTexture("_ArrowTex", downOrigin);

                    redMaterial2.SetTexture("_SubTex", downRed);
                    redMaterial2.SetTexture("_ArrowTex", downOrigin);

                    blueMaterial2.SetTexture("_SubTex", downBlue);
                    blueMaterial2.SetTexture("_ArrowTex", downOrigin);

                    redMaterial3.SetTexture("_SubTex", downRed);
                    redMaterial3.SetTexture("_ArrowTex", downOrigin);

                    blueMaterial3.SetTexture("_SubTex", downBlue);
                    blueMaterial3.SetTexture("_ArrowTex", downOrigin);

                    redMaterial4.SetTexture("_SubTex", downRed);
                    redMaterial4.SetTexture("_ArrowTex", downOrigin);

                    blueMaterial4.SetTexture("_SubTex", downBlue);
                    blueMaterial4.SetTexture("_ArrowTex", downOrigin);
                    break;
                case 3:
                    redMaterial.SetTexture("_SubTex", rightRed);
                    redMaterial.SetTexture("_ArrowTex", rightOrigin);

                    blueMaterial.SetTexture("_SubTex", rightBlue);
                    blueMaterial.SetTexture("_ArrowTex", rightOrigin);

                    redMaterial1.SetTexture("_SubTex", rightRed);
                    redMaterial1.SetTexture("_ArrowTex", rightOrigin);

                    blueMaterial1.SetTexture("_SubTex", rightBlue);
                    blueMaterial1.SetTexture("_ArrowTex", rightOrigin);

                    redMaterial2.SetTexture("_SubTex", rightRed);
                    redMaterial2.SetTexture("_ArrowTex", rightOrigin);

                    blueMaterial2.SetTexture("_SubTex", rightBlue);
                    blueMaterial2.SetTexture("_ArrowTex", rightOrigin);

                    redMaterial3.SetTexture("_SubTex", rightRed);
                    redMaterial3.SetTexture("_ArrowTex", rightOrigin);

                    blueMaterial3.SetTexture("_SubTex", rightBlue);
                    blueMaterial3.SetTexture("_ArrowTex", rightOrigin);

                    redMaterial4.SetTexture("_SubTex", rightRed);
                    redMaterial4.SetTexture("_ArrowTex", rightOrigin);

                    blueMaterial4.SetTexture("_SubTex", rightBlue);
                    blueMaterial4.SetTexture("_ArrowTex", rightOrigin);
                    break;

            }
        }

        /// <summary>
        /// 偏移
        /// </summary>
        private void Offset()
        {
            // Picture mode separates each pair horizontally, moving blue left and red right by the
            // same amount, so the gap is 2 * value * pictureOffset. For index 2, blue sits at -6
            // and red at +6.
            if (mSysData.Sightingmarktype == 0)
            {
                // CurESignDir picks which E gets mSysData.index: 1 Left, 2 Right, 3 Up, 4 Down.
                // For direction 1 the other marks take Right elseIndex, Up elseIndex1 and Down
                // elseIndex2. Any other direction value leaves every pair where it was.
                if (CurESignDir == 1)
                {
                    LChangeAgateChildTransform(LeftEBlueImg, LeftERedImg, new Vector3(-mSysData.index * pictureOffset, 0, 0), new Vector3(mSysData.index * pictureOffset, 0, 0));
                    LChangeAgateChildTransform(RightEBlueImg, RightERedImg, new Vector3(-mSysData.elseIndex * pictureOffset, 0, 0), new Vector3(mSysData.elseIndex * pictureOffset, 0, 0));
                    LChangeAgateChildTransform(UpEBlueImg, UpERedImg, new Vector3(-mSysData.elseIndex1 * pictureOffset, 0, 0), new Vector3(mSysData.elseIndex1 * pictureOffset, 0, 0));
                    LChangeAgateChildTransform(DownEBlueImg, DownERedImg, new Vector3(-mSysData.elseIndex2 * pictureOffset, 0, 0), new Vector3(mSysData.elseIndex2 * pictureOffset, 0, 0));
                }
                else if (CurESignDir == 2)
                {
                    // Direction 2 swaps the roles of Left and Right compared with direction 1; Up
                    // and Down keep elseIndex1 and elseIndex2.
                    LChangeAgateChildTransform(LeftEBlueImg, LeftERedImg, new Vector3(-mSysData.elseIndex * pictureOffset, 0, 0), new Vector3(mSysData.elseIndex * pictureOffset, 0, 0));
                    LChangeAgateChildTransform(RightEBlueImg, RightERedImg, new Vector3(-mSysData.index * pictureOffset, 0, 0), new Vector3(mSysData.index * pictureOffset, 0, 0));
                    LChangeAgateChildTransform(UpEBlueImg, UpERedImg, new Vector3(-mSysData.elseIndex1 * pictureOffset, 0, 0), new Vector3(mSysData.elseIndex1 * pictureOffset, 0, 0));
                    LChangeAgateChildTransform(DownEBlueImg, DownERedImg, new Vector3(-mSysData.elseIndex2 * pictureOffset, 0, 0), new Vector3(mSysData.elseIndex2 * pictureOffset, 0, 0));
                }
                else if (CurESignDir == 3)
                {
                    // Direction 3 gives Up the index, Left elseIndex, Right elseIndex1 and Down
                    // elseIndex2.
                    LChangeAgateChildTransform(LeftEBlueImg, LeftERedImg, new Vector3(-mSysData.elseIndex * pictureOffset, 0, 0), new Vector3(mSysData.elseIndex * pictureOffset, 0, 0));
                    LChangeAgateChildTransform(RightEBlueImg, RightERedImg, new Vector3(-mSysData.elseIndex1 * pictureOffset, 0, 0), new Vector3(mSysData.elseIndex1 * pictureOffset, 0, 0));
                    LChangeAgateChildTransform(UpEBlueImg, UpERedImg, new Vector3(-mSysData.index * pictureOffset, 0, 0), new Vector3(mSysData.index * pictureOffset, 0, 0));
                    LChangeAgateChildTransform(DownEBlueImg, DownERedImg, new Vector3(-mSysData.elseIndex2 * pictureOffset, 0, 0), new Vector3(mSysData.elseIndex2 * pictureOffset, 0, 0));
                }
                else if (CurESignDir == 4)
                {
                    // Direction 4 gives Down the index, Left elseIndex, Right elseIndex2 and Up
                    // elseIndex1.
                    LChangeAgateChildTransform(LeftEBlueImg, LeftERedImg, new Vector3(-mSysData.elseIndex * pictureOffset, 0, 0), new Vector3(mSysData.elseIndex * pictureOffset, 0, 0));
                    LChangeAgateChildTransform(RightEBlueImg, RightERedImg, new Vector3(-mSysData.elseIndex2 * pictureOffset, 0, 0), new Vector3(mSysData.elseIndex2 * pictureOffset, 0, 0));
                    LChangeAgateChildTransform(UpEBlueImg, UpERedImg, new Vector3(-mSysData.elseIndex1 * pictureOffset, 0, 0), new Vector3(mSysData.elseIndex1 * pictureOffset, 0, 0));
                    LChangeAgateChildTransform(DownEBlueImg, DownERedImg, new Vector3(-mSysData.index * pictureOffset, 0, 0), new Vector3(mSysData.index * pictureOffset, 0, 0));
                }
            }
            else
            {
                // Random-point mode leaves the images in place and shifts only the red material's
                // _SubTex horizontally, by -0.005 texture units per step. For index 4 that is x =
                // -0.02. The blue _SubTex is reset to zero each time, so only red moves.
                subTexOffset.x = -mSysData.index * 0.005f;
                // Material numbers follow CreateMaterial: 1 Left, 2 Right, 3 Up, 4 Down. The
                // material for CurESignDir gets index and the others get the elseIndex values. A
                // direction outside 1 to 4 sets no offsets.
                if (CurESignDir == 1)
                {
                    subTexOffset.x = -mSysData.index * 0.005f ;
                    redMaterial1.SetTextureOffset("_SubTex", subTexOffset);
                    blueMaterial1.SetTextureOffset("_SubTex", new Vector2(0, 0));

                    subTexOffset.x = -mSysData.elseIndex * 0.005f;
                    redMaterial2.SetTextureOffset("_SubTex", subTexOffset);
                    blueMaterial2.SetTextureOffset("_SubTex", new Vector2(0, 0));

                    subTexOffset.x = -mSysData.elseIndex1 * 0.005f;
                    redMaterial3.SetTextureOffset("_SubTex", subTexOffset);
                    blueMaterial3.SetTextureOffset("_SubTex", new Vector2(0, 0));

                    subTexOffset.x = -mSysData.elseIndex2 * 0.005f;
                    redMaterial4.SetTextureOffset("_SubTex", subTexOffset);
                    blueMaterial4.SetTextureOffset("_SubTex", new Vector2(0, 0));

                }
                else if (CurESignDir == 2)
                {
                    // Direction 2 gives Right the index, Left elseIndex, Up elseIndex1 and Down
                    // elseIndex2.
                    subTexOffset.x = -mSysData.index * 0.005f ;
                    redMaterial2.SetTextureOffset("_SubTex", subTexOffset);
                    blueMaterial2.SetTextureOffset("_SubTex", new Vector2(0, 0));

                    subTexOffset.x = -mSysData.elseIndex * 0.005f;
                    redMaterial1.SetTextureOffset("_SubTex", subTexOffset);
                    blueMaterial1.SetTextureOffset("_SubTex", new Vector2(0, 0));

                    subTexOffset.x = -mSysData.elseIndex1 * 0.005f;
                    redMaterial3.SetTextureOffset("_SubTex", subTexOffset);
                    blueMaterial3.SetTextureOffset("_SubTex", new Vector2(0, 0));

                    subTexOffset.x = -mSysData.elseIndex2 * 0.005f;
                    redMaterial4.SetTextureOffset("_SubTex", subTexOffset);
                    blueMaterial4.SetTextureOffset("_SubTex", new Vector2(0, 0));
                }
                else if (CurESignDir == 3)
                {
                    // Direction 3 gives Up the index, Left elseIndex, Right elseIndex1 and Down
                    // elseIndex2.
                    subTexOffset.x = -mSysData.index * 0.005f;
                    redMaterial3.SetTextureOffset("_SubTex", subTexOffset);
                    blueMaterial3.SetTextureOffset("_SubTex", new Vector2(0, 0));

                    subTexOffset.x = -mSysData.elseIndex * 0.005f;
                    redMaterial1.SetTextureOffset("_SubTex", subTexOffset);
                    blueMaterial1.SetTextureOffset("_SubTex", new Vector2(0, 0));

                    subTexOffset.x = -mSysData.elseIndex1 * 0.005f;
                    redMaterial2.SetTextureOffset("_SubTex", subTexOffset);
                    blueMaterial2.SetTextureOffset("_SubTex", new Vector2(0, 0));

                    subTexOffset.x = -mSysData.elseIndex2 * 0.005f;
                    redMaterial4.SetTextureOffset("_SubTex", subTexOffset);
                    blueMaterial4.SetTextureOffset("_SubTex", new Vector2(0, 0));
                }
                else if (CurESignDir == 4)
                {
                    // Direction 4 gives Down the index, Left elseIndex, Right elseIndex1 and Up
                    // elseIndex2.
                    subTexOffset.x = -mSysData.index * 0.005f;
                    redMaterial4.SetTextureOffset("_SubTex", subTexOffset);
                    blueMaterial4.SetTextureOffset("_SubTex", new Vector2(0, 0));

                    subTexOffset.x = -mSysData.elseIndex * 0.005f;
                    redMaterial1.SetTextureOffset("_SubTex", subTexOffset);
                    blueMaterial1.SetTextureOffset("_SubTex", new Vector2(0, 0));

                    subTexOffset.x = -mSysData.elseIndex1 * 0.005f;
                    redMaterial2.SetTextureOffset("_SubTex", subTexOffset);
                    blueMaterial2.SetTextureOffset("_SubTex", new Vector2(0, 0));

                    subTexOffset.x = -mSysData.elseIndex2 * 0.005f;
                    redMaterial3.SetTextureOffset("_SubTex", subTexOffset);
                    blueMaterial3.SetTextureOffset("_SubTex", new Vector2(0, 0));
                }
            }
           
        }

        /// <summary>
        /// 销毁数据
        /// </summary>
        public override void Dispose()
        {
            // Disposal is left entirely to the base class.
            base.Dispose();
        }
    }
}
