/*
 * Drives a two-image training panel with a countdown label and a five-image result group. Init
 * looks up the widgets. Game data then flows from ConnectedDeviceData into mSysData in
 * SysGameInfo, which loads the sprite lists and redraws through ChangeESign, GetSprite and
 * GetBlackSp in that chain. ReceiveBOtherInfo seeds mCountDownTime from a numeric string minus the
 * time already elapsed, and OnUpdate counts it down each frame. The PayPingPong methods move a
 * transform back and forth with DOTween and count finished legs in twNum or twRightNum, which
 * OnShow and SysSpeechRecognize reset. Sprite lists are flat and ordered by folder, so indices
 * from mSysData must follow the load order in InitThreeSp, InitFiveSp and InitBlackSp.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Specialises TrainningTypeBaseView, which supplies Root, ConnectedDeviceData, CurESignDir and
    /// the lifecycle hooks overridden below. Every override calls its base version. SysGameInfo and
    /// ReceiveBOtherInfo skip that call when they return early on missing data, so the base sees
    /// nothing for those updates.
    /// </summary>
    public class BlendTrainingView : TrainningTypeBaseView
    {
        private const float UNIT_PIXEL = 12f;
        private const float doweenTime = 1f;
        /// <summary>
        /// Four Z-axis Euler rotations in degrees, one per direction named in the inline comments,
        /// with Vector3.zero as the unrotated case. A direction index from 0 to 3 selects one
        /// entry; any other index is out of range for this array.
        /// </summary>
        readonly Vector3[] direction = {
        new Vector3(0f, 0f, 270), //下
        new Vector3(0f, 0f, 90),  //左
        Vector3.zero,             //右
        new Vector3(0f, 0f, 180)  //上
        };
        /// <summary>
        /// Countdown label. ReceiveBOtherInfo writes the received value into it once. OnUpdate then
        /// rewrites it every frame with the remaining seconds, or clears it to an empty string.
        /// </summary>
        Text mTimeText;
        /// <summary>
        /// Transforms of the two stimulus images, found under Root in Init. Their Image components
        /// become leftSp and rightSp, so the transform and the Image of each side refer to the same
        /// object.
        /// </summary>
        Transform LeftImg;
        Transform RightImg;
        /// <summary>
        /// Image components that receive the blue-indexed sprite (left) and the red-indexed sprite
        /// (right) in GetSprite.
        /// </summary>
        Image leftSp;
        Image rightSp;
        /// <summary>
        /// Button whose click is wired to OnSpread in InitEvent.
        /// </summary>
        Button spreadBt;
        /// <summary>
        /// Filled by InitThreeSp with 160 sprites. Each numbered folder from 1 to 20 contributes
        /// four blue entries followed by four red entries, so positions are fixed by load order.
        /// </summary>
        List<Sprite> threeSprites;
        /// <summary>
        /// Same 160-entry layout as threeSprites, loaded from the five folder tree by InitFiveSp.
        /// </summary>
        List<Sprite> fiveSprites;
        /// <summary>
        /// Filled by InitBlackSp with 80 sprites, four per numbered folder from 1 to 20. GetBlackSp
        /// indexes it as one four-wide row per folder.
        /// </summary>
        List<Sprite> blackSprites;
        /// <summary>
        /// Points at either fiveSprites or threeSprites, chosen by ESize in SysGameInfo. GetSprite
        /// reads both the blue and the red index from this one list, so it must be set before
        /// ChangeESign runs.
        /// </summary>
        List<Sprite> mCurUseSprites;

        /// <summary>
        /// Eight rows of four sprites, filled by InitThreeESp. The five variant below has the same
        /// shape, and blackESprites is a single row of four.
        /// </summary>
        Sprite[,] threeESprites;//E图片
        Sprite[,] fiveESprites;
        Sprite[] blackESprites;

        /// <summary>
        /// Two sprites each for the three and five variants and four for the black variant, filled
        /// by InitThreeCSp, InitFiveCSp and InitBlackCSp.
        /// </summary>
        Sprite[] threeCSprites;//C图片
        Sprite[] fiveCSprites;
        Sprite[] blackCSprites;

        /// <summary>
        /// Latest game data, cast from ConnectedDeviceData.SysData. GetSprite and GetBlackSp read
        /// all of their indices and the difficulty from it.
        /// </summary>
        SubGameSysBlendData mSysData;
        /// <summary>
        /// Copied from mSysData.fenkai and mSysData.fucou on each successful SysGameInfo call, and
        /// written to the log there.
        /// </summary>
        float getFenKai;
        float getFuCou;
        /// <summary>
        /// Container for the result group. GetSprite and the PayPingPong chains activate it, and
        /// GetBlackSp fills its five Image children.
        /// </summary>
        GameObject ResultGo;
        /// <summary>
        /// The four direction images inside ResultImg/content. GetBlackSp shows or hides upImg and
        /// downImg by difficulty; leftImg and rightImg are not toggled anywhere in this class.
        /// </summary>
        Image upImg;
        Image downImg;
        Image leftImg;
        Image rightImg;
        /// <summary>
        /// Single image inside ResultImg. Its sprite is picked using mBlackImageRnd1 as the offset
        /// within the current black row.
        /// </summary>
        Image correctImg;
        /// <summary>
        /// Count of finished tween legs or cycles for the PayPingPong chains, reset by OnShow and
        /// SysSpeechRecognize. A chain started with a nonzero count ends early, so the count must
        /// be zero before each new run.
        /// </summary>
        int twNum;
        /// <summary>
        /// Counterpart of twNum for the PayPingPong1 chains, reset at the same points.
        /// </summary>
        int twRightNum;
        /// <summary>
        /// Gates sprite-list loading in SysGameInfo. Init sets it to true.
        /// </summary>
        bool isFirst = true;
        int run;
        /// <summary>
        /// Seconds left on the countdown. Zero or below means no countdown is running, and OnUpdate
        /// pins it at exactly zero once it runs out.
        /// </summary>
        float mCountDownTime = 0;
        /// <summary>
        /// Only registers the prefab path; all widget lookups wait for Init.
        /// </summary>
        public BlendTrainingView() : base()
        {
            SetPanelPrefabPath("UI/M_Prefabs/TrainingBlendItem");
        }

        /// <summary>
        /// Looks up every widget under Root and puts the panel in its idle state: both stimulus
        /// images and the result group inactive, an empty timer label and no countdown. It must run
        /// before InitEvent, which uses spreadBt, and before any method that reads the fields set
        /// here.
        /// </summary>
        public override void Init()
        {
            // The base setup runs before any lookup below.
            base.Init();

            // Looked up directly under Root. OnUpdate writes to this label every frame, so the
            // lookup must succeed before updates start.
            mTimeText = Root.GetChildUIScript<Text>("TimeText");
            LeftImg = Root.FindChildTran("LeftImg");
            RightImg = Root.FindChildTran("RightImg");

            // The five result images are looked up relative to ResultGo. Renaming content or its
            // children in the prefab affects these paths, not the Root lookups above.
            ResultGo = Root.FindChildObj("ResultImg");
            upImg = ResultGo.GetChildUIScript<Image>("content/Up");
            downImg = ResultGo.GetChildUIScript<Image>("content/Down");
            leftImg = ResultGo.GetChildUIScript<Image>("content/Left");
            rightImg = ResultGo.GetChildUIScript<Image>("content/Right");
            correctImg = ResultGo.GetChildUIScript<Image>("CorrectImg");

            // The Image components come from the transforms found above, so leftSp.transform in
            // GetSprite is the same object as LeftImg.
            leftSp = LeftImg.GetComponent<Image>();
            rightSp = RightImg.GetComponent<Image>();

            // Stays inactive until GetSprite or a PayPingPong chain activates it.
            ResultGo.SetActiveSelf(false);

            spreadBt = Root.GetChildUIScript<Button>("spreadBt");
            // Both stimulus images stay inactive until ChangeESign shows them, which happens only
            // after their sprites have been assigned.
            LeftImg.gameObject.SetActiveSelf(false);
            RightImg.gameObject.SetActiveSelf(false);
            // Resetting isFirst here makes the next SysGameInfo load the sprite lists again.
            isFirst = true;
            // Clears any text left from a previous show. OnUpdate also clears it on any frame
            // where the countdown is not running.
            mTimeText.SetText("");
            mCountDownTime = 0;
        }

        /// <summary>
        /// Runs the base wiring, then adds OnSpread as a click listener. Unity's AddListener adds
        /// one more listener on each call, so calling this twice would make one click run OnSpread
        /// twice.
        /// </summary>
        public override void InitEvent()
        {
            base.InitEvent();
            spreadBt.onClick.AddListener(OnSpread);
        }

        /// <summary>
        /// Plays the button sound and dispatches the PANEL_GAMEITEM_OPEN command with the current
        /// ConnectedDeviceData as its argument. The listeners of that command decide what opens in
        /// response.
        /// </summary>
        void OnSpread()
        {
            SourceManager.Instance.PlayButtonAudio();
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_GAMEITEM_OPEN", ConnectedDeviceData);
        }

        /// <summary>
        /// Zeroes both tween counters before base.OnShow. It then pulls the stored game data
        /// through SysGameInfo and restarts the countdown from ConnectedDeviceData.SysOtherInfo, so
        /// the panel reflects stored data as soon as it appears.
        /// </summary>
        public override void OnShow()
        {
            twNum = 0;
            twRightNum = 0;
            base.OnShow();
            // SysGameInfo runs before ReceiveBOtherInfo. Both read ConnectedDeviceData, which must
            // be non-null here or the property access on the next line throws.
            SysGameInfo();
            // SysOtherInfo is passed even when it is empty. In that case ReceiveBOtherInfo returns
            // at once and the countdown keeps its earlier value.
            ReceiveBOtherInfo(ConnectedDeviceData.SysOtherInfo);
        }

        /// <summary>
        /// Takes the current game data, loads the sprite lists while isFirst is true, copies the
        /// direction and the fenkai and fucou values, and redraws through ChangeESign. When SysData
        /// is not a SubGameSysBlendData, nothing happens after the first log line, not even the
        /// base call.
        /// </summary>
        public override void SysGameInfo()
        {
            Logger.Log("SysGameInfo===");
            // The as cast yields null both for a null SysData and for data of another type. The
            // early return then leaves every field from the previous call untouched.
            mSysData = ConnectedDeviceData.SysData as SubGameSysBlendData;
            if (mSysData == null)
            { return; }
            base.SysGameInfo();
            // The black list is always loaded in this block. ESize picks the list for the stimulus
            // images: 0 loads the five tree and 1 loads the three tree. Any other value loads
            // neither, leaving mCurUseSprites as it was, which is null if it was never assigned.
            if (isFirst)
            {
                // Each pass through this block builds a new black list object and replaces the
                // previous one.
                InitBlackSp();
                // Example: ESize 0 makes mCurUseSprites the fiveSprites list, so a BlueEIndex of 9
                // later reads five/2/blue_2 (folder 9 / 8 + 1 = 2, file 9 % 8 + 1 = 2).
                if (mSysData.ESize == 0)
                {
                    InitFiveSp();
                    // mCurUseSprites is assigned only after its list has been fully built.
                    mCurUseSprites = fiveSprites;
                    Logger.Log("mExamTrainingParam.ESize=== mCurUseSprites = fiveSprites" + mSysData.ESize.ToString());
                }
                else if (mSysData.ESize == 1)
                {
                    InitThreeSp();
                    mCurUseSprites = threeSprites;
                    Logger.Log("mExamTrainingParam.ESize=== mCurUseSprites = threeSprites" + mSysData.ESize.ToString());
                }
            }
            // These are copied before ChangeESign, so the redraw below runs with this update's
            // values.
            CurESignDir = mSysData.CurESignDir;
            getFenKai = mSysData.fenkai;
            getFuCou = mSysData.fucou;

            Logger.Log("mSysData.ESize===" + mSysData.ESize.ToString());
            Logger.Log(string.Format("SysGameInfo========== {0},{1}", getFenKai, getFuCou));
            // Redraws from the new data. It indexes mCurUseSprites and blackSprites with values
            // from mSysData, so the lists and the indices must agree; a List index out of range
            // throws ArgumentOutOfRangeException.
            ChangeESign();
        }

        /// <summary>
        /// After the base handling of a recognition result, both tween counters return to zero, so
        /// the next PayPingPong chain starts a full run.
        /// </summary>
        public override void SysSpeechRecognize(Model_cmd_resp_bt_e_identify_results model)
        {
            base.SysSpeechRecognize(model);
            twNum = 0;
            twRightNum = 0;
        }
        /// <summary>
        /// Starts the countdown from a numeric string, subtracting the seconds that passed since
        /// ConnectedDeviceData.SysOtherInfoDateTime so a value stored earlier does not restart at
        /// full length. Null, empty or whitespace input returns before the base call and leaves the
        /// label and the countdown unchanged.
        /// </summary>
        public override void ReceiveBOtherInfo(string json)
        {
            if (string.IsNullOrWhiteSpace(json))
            {
                return;
            }
            // The base version only ever receives non-blank strings, and it runs before this class
            // tries to parse the value, whether or not the string is numeric.
            base.ReceiveBOtherInfo(json);

            // Elapsed time is measured against local DateTime.Now, so SysOtherInfoDateTime has to
            // be a local time as well. A stamp later than now gives a negative difference, which
            // adds to the countdown instead of subtracting.
            TimeSpan timeSpan = System.DateTime.Now - ConnectedDeviceData.SysOtherInfoDateTime;
            float seconds = (float)timeSpan.TotalSeconds;
            // Example: json "30" received 4.5 seconds after the stamp gives mCountDownTime 25.5.
            // The label shows Time:30s until the next OnUpdate, which rewrites it to Time:25.48s
            // after a 0.016-second frame. Parsing uses the current culture, so the accepted
            // decimal separator depends on the device settings.
            if (float.TryParse(json, out float hTime))
            {
                mCountDownTime = hTime;
                mCountDownTime -= seconds;
                if (mCountDownTime > 0)
                {
                    // The label shows the received string, not the reduced remainder; OnUpdate
                    // replaces it with the remaining time on the next frame.
                    mTimeText.SetText("Time:" + json + "s");
                    mTimeText.gameObject.SetActiveSelf(true);
                    return;
                }
                else
                {
                    // When the time has already run out, the label object is activated but keeps
                    // its current text. OnUpdate clears that text on the next frame because
                    // mCountDownTime is not positive.
                    mTimeText.gameObject.SetActiveSelf(true);
                }
            }
            else
            {
                // A non-numeric string hides the label and leaves mCountDownTime at its previous
                // value. A countdown that was already running keeps going in OnUpdate, writing to
                // the hidden label.
                mTimeText.gameObject.SetActiveSelf(false);
            }
        }
        /// <summary>
        /// Advances the countdown once per frame by delTime and refreshes the label with two
        /// decimals. Once the remainder would reach zero or below, it pins mCountDownTime to zero
        /// and empties the label instead of showing a negative time.
        /// </summary>
        public override void OnUpdate(float delTime)
        {
            base.OnUpdate(delTime);
            // The test subtracts before comparing, so a remainder shorter than one frame is
            // dropped. With 0.01 seconds left and a 0.016-second frame, the else branch runs and
            // the label clears without ever showing 0.00.
            if (mCountDownTime - delTime > 0)
            {
                mCountDownTime -= delTime;
                // Example: a remainder of 12.3456 is shown as Time:12.35s, because f2 rounds to
                // two decimals.
                mTimeText.SetText("Time:" + mCountDownTime.ToString("f2") + "s");
            }
            else
            {
                // This branch runs on every frame with no active countdown, so the label is
                // rewritten to an empty string each idle frame.
                mCountDownTime = 0;
                mTimeText.SetText("");
            }
        }

        /// <summary>
        /// Redraws the stimulus. After the base handling, GetSprite assigns both sprites and fills
        /// the result group, then both stimulus images are made active, so they are shown only once
        /// this call's sprites are in place.
        /// </summary>
        public override void ChangeESign()
        {
            // The base handling runs before any sprite is assigned.
            base.ChangeESign();
            Quaternion dir = Quaternion.identity;
            GetSprite();
            Logger.Log("LeftImg" + LeftImg.gameObject.activeSelf);
            // Activation comes after GetSprite, so if a sprite lookup throws, the images keep
            // their previous active state.
            LeftImg.gameObject.SetActiveSelf(true);
            RightImg.gameObject.SetActiveSelf(true);
        }
        /// <summary>
        /// Puts the blue and red sprites from mCurUseSprites on the left and right images, clears
        /// their rotation and sizes both to their sprites. It then shows the result group and fills
        /// it through GetBlackSp.
        /// </summary>
        private void GetSprite()
        {
            // Index layout from InitThreeSp and InitFiveSp: folder n, colour c (0 blue, 1 red) and
            // file k from 1 to 4 sit at (n - 1) * 8 + c * 4 + (k - 1). Example: BlueEIndex 17
            // reads folder 3, blue_2, and RedEIndex 21 reads folder 3, red_2. Valid indices run
            // from 0 to 159.
            leftSp.sprite = mCurUseSprites[mSysData.BlueEIndex];
            rightSp.sprite = mCurUseSprites[mSysData.RedEIndex];
            // Both images go back to zero rotation, so no Z rotation from an earlier state carries
            // over to the new sprites.
            leftSp.transform.localEulerAngles = Vector3.zero;
            rightSp.transform.localEulerAngles = Vector3.zero;
            // Called after the sprite change, so the sizing works on the new sprite.
            leftSp.SetNativeSizeSelf();
            rightSp.SetNativeSizeSelf();

            // The result group is activated before GetBlackSp fills it.
            ResultGo.SetActiveSelf(true);
            // GetBlackSp is also called from the PayPingPong chains. It reads only mSysData,
            // blackSprites and the result images, so it does not depend on anything set earlier in
            // this method.
            GetBlackSp();
        }
        /// <summary>
        /// Fills the five result images from blackSprites. The row comes from mBlackImageRnd, cast
        /// to int. Each image adds its own column offset: mBlackImageRnd1 for correctImg, and
        /// rTemp, dTemp, lTemp and uTemp for the direction images. It then sizes each image and
        /// shows up and down by difficulty.
        /// </summary>
        private void GetBlackSp()
        {
            // Each row holds the four sprites of one black folder, so the index is row * 4 +
            // offset. Example: mBlackImageRnd 5 and rTemp 2 give 5 * 4 + 2 = 22, which is
            // black/6/black_3. Rows must stay within 0 to 19 and offsets within 0 to 3; an offset
            // of 4 reads the first sprite of the next row without any error.
            correctImg.sprite = blackSprites[(int)mSysData.mBlackImageRnd * 4 + (int)mSysData.mBlackImageRnd1];
            rightImg.sprite = blackSprites[(int)mSysData.mBlackImageRnd * 4 + mSysData.rTemp];
            downImg.sprite = blackSprites[(int)mSysData.mBlackImageRnd * 4 + mSysData.dTemp];
            leftImg.sprite = blackSprites[(int)mSysData.mBlackImageRnd * 4 + mSysData.lTemp];
            upImg.sprite = blackSprites[(int)mSysData.mBlackImageRnd * 4 + mSysData.uTemp];
            // Every result image is resized to its new sprite, including any that difficulty is
            // about to hide.
            correctImg.SetNativeSizeSelf();
            rightImg.SetNativeSizeSelf();
            downImg.SetNativeSizeSelf();
            leftImg.SetNativeSizeSelf();
            upImg.SetNativeSizeSelf();
            Logger.Log("困难程度=============" + mSysData.difficult.ToString());
            // difficult 0 hides both images, 1 shows only upImg, and 2 or more shows both. These
            // two lines use Unity's SetActive directly rather than SetActiveSelf.
            upImg.gameObject.SetActive(mSysData.difficult > 0);
            downImg.gameObject.SetActive(mSysData.difficult > 1);
        }

        /// <summary>
        /// Moves t along local X between ori and des1 in four linear legs of t1 seconds each,
        /// starting and ending at ori. Each leg is a DOTween tween whose completion callback counts
        /// the leg in twNum and starts the next leg with the endpoints swapped. When the fourth leg
        /// completes, the result group is shown and refilled.
        /// </summary>
        void PayPingPong(Transform t, float ori, float des1, float t1)
        {
            // Each leg first places t at its start point with y and z set to zero, so the first
            // leg begins from ori wherever t was, and any Y or Z offset on t is dropped.
            t.localPosition = new Vector3(ori, 0, 0);
            var tw = t.DOLocalMoveX(des1, t1).SetEase(Ease.Linear);
            // The callback runs only when the tween completes. A tween killed before completing
            // never calls it, so both the chain and the twNum count stop there.
            tw.OnComplete(() =>
            {
                twNum++;
                Logger.Log("twNum=============" + twNum.ToString());
                // Example: starting from 0, twNum reaches 1, 2 and 3 after the legs ori to des1,
                // des1 to ori and ori to des1, and each time another leg starts. The fourth leg,
                // des1 back to ori, makes it 4 and reveals the result. Two chains running at once
                // share twNum, so together they reach 4 after four legs in total.
                if (twNum == 4)
                {
                    Logger.Log("ResultGo未开始=============" + ResultGo.activeSelf.ToString());
                    ResultGo.SetActiveSelf(true);
                    GetBlackSp();
                    Logger.Log("ResultGo=============" + ResultGo.activeSelf.ToString());
                }
                // Recursing with ori and des1 swapped reverses the direction of each following
                // leg.
                if (twNum < 4)
                {
                    PayPingPong(t, des1, ori, t1);
                }
            });
        }
        /// <summary>
        /// Same four-leg back-and-forth as the four-argument PayPingPong, counted in twRightNum. It
        /// does not show or refill the result group when it ends.
        /// </summary>
        void PayPingPong1(Transform t, float ori, float des1, float t1)
        {
            t.localPosition = new Vector3(ori, 0, 0);
            var tw = t.DOLocalMoveX(des1, t1).SetEase(Ease.Linear);
            tw.OnComplete(() =>
            {
                // twRightNum is separate from twNum, so a left chain and a right chain running
                // together do not end each other's run early.
                twRightNum++;

                Logger.Log("twRightNum=============" + twRightNum.ToString());
                // The fourth leg ends at ori and starts no further tween.
                if (twRightNum < 4)
                {
                    PayPingPong1(t, des1, ori, t1);
                }
            });
        }
        /// <summary>
        /// Runs two cycles around ori. Each cycle goes out to des1 and back over t1 seconds each
        /// way, then out to des2 and back over t2 seconds each way. Each cycle is four chained
        /// tweens, and twNum goes up only after the fourth; when it reaches 2, the result group is
        /// shown and refilled.
        /// </summary>
        void PayPingPong(Transform t, float ori, float des1, float des2, float t1, float t2)
        {
            t.localPosition = new Vector3(ori, 0, 0);
            // Each nested callback reassigns tw to the tween it has just started, so the next
            // OnComplete attaches to that new tween.
            Tweener tw = t.DOLocalMoveX(des1, t1).SetEase(Ease.Linear);
            tw.OnComplete(() =>
            {
                tw = t.DOLocalMoveX(ori, t1).SetEase(Ease.Linear);
                tw.OnComplete(() =>
                {
                    // The second half of the cycle uses des2 and t2, so the two sides of ori can
                    // differ in distance and speed.
                    tw = t.DOLocalMoveX(des2, t2).SetEase(Ease.Linear);
                    tw.OnComplete(() =>
                    {
                        tw = t.DOLocalMoveX(ori, t2).SetEase(Ease.Linear);
                        tw.OnComplete(() =>
                        {
                            // Example: ori 0, des1 -12, des2 12 and t1 = t2 = 1 give four
                            // one-second legs per cycle, so the result appears after 8 seconds
                            // with t back at x = 0.
                            twNum++;
                            if (twNum == 2)
                            {
                                // The result group appears once, after the second full cycle. The
                                // chain stops there because twNum is no longer below 2.
                                ResultGo.SetActiveSelf(true);
                                GetBlackSp();
                            }
                            if (twNum < 2)
                            {
                                // A new cycle restarts from the top, placing t at ori before its
                                // first leg.
                                PayPingPong(t, ori, des1, des2, t1, t2);
                            }
                        });


                    });
                });
            });
        }
        /// <summary>
        /// Same two-cycle route as the six-argument PayPingPong, counted in twRightNum. It shows no
        /// result when it ends.
        /// </summary>
        void PayPingPong1(Transform t, float ori, float des1, float des2, float t1, float t2)
        {
            t.localPosition = new Vector3(ori, 0, 0);
            Tweener tw = t.DOLocalMoveX(des1, t1).SetEase(Ease.Linear);
            tw.OnComplete(() =>
            {
                tw = t.DOLocalMoveX(ori, t1).SetEase(Ease.Linear);
                tw.OnComplete(() =>
                {
                    tw = t.DOLocalMoveX(des2, t2).SetEase(Ease.Linear);
                    tw.OnComplete(() =>
                    {
                        tw = t.DOLocalMoveX(ori, t2).SetEase(Ease.Linear);
                        tw.OnComplete(() =>
                        {
                            // Reaching 2 ends the chain with t back at ori.
                            twRightNum++;
                            if (twRightNum < 2)
                            {
                                PayPingPong1(t, ori, des1, des2, t1, t2);
                            }
                        });


                    });
                });
            });
        }
        /// <summary>
        /// Builds a new threeSprites list from the three tree in a fixed order: folders 1 to 20,
        /// and in each folder blue_1 to blue_4 then red_1 to red_4, giving 160 entries. GetSprite
        /// relies on this order, so inserting, removing or reordering a line shifts every later
        /// index. Each entry is added as LoadNoInstantiate returns it.
        /// </summary>
        void InitThreeSp()
        {
            threeSprites = new List<Sprite>();
            // Folder 1 blue files take indices 0 to 3.
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/1/blue_1", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/1/blue_2", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/1/blue_3", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/1/blue_4", "png")));

            // Folder 1 red files take indices 4 to 7.
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/1/red_1", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/1/red_2", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/1/red_3", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/1/red_4", "png")));

            // Folder 2 starts at index 8, and each later folder starts 8 higher.
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/2/blue_1", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/2/blue_2", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/2/blue_3", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/2/blue_4", "png")));

            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/2/red_1", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/2/red_2", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/2/red_3", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/2/red_4", "png")));

            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/3/blue_1", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/3/blue_2", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/3/blue_3", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/3/blue_4", "png")));

            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/3/red_1", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/3/red_2", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/3/red_3", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/3/red_4", "png")));

            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/4/blue_1", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/4/blue_2", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/4/blue_3", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/4/blue_4", "png")));

            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/4/red_1", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/4/red_2", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/4/red_3", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/4/red_4", "png")));

            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/5/blue_1", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/5/blue_2", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/5/blue_3", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/5/blue_4", "png")));

            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/5/red_1", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/5/red_2", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/5/red_3", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/5/red_4", "png")));

            // Folder 6 starts at index 40, with blue at 40 to 43 and red at 44 to 47.
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/6/blue_1", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/6/blue_2", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/6/blue_3", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/6/blue_4", "png")));

            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/6/red_1", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/6/red_2", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/6/red_3", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/6/red_4", "png")));

            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/7/blue_1", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/7/blue_2", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/7/blue_3", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/7/blue_4", "png")));

            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/7/red_1", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/7/red_2", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/7/red_3", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/7/red_4", "png")));

            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/8/blue_1", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/8/blue_2", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/8/blue_3", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/8/blue_4", "png")));

            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/8/red_1", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/8/red_2", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/8/red_3", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/8/red_4", "png")));

            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/9/blue_1", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/9/blue_2", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/9/blue_3", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/9/blue_4", "png")));

            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/9/red_1", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/9/red_2", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/9/red_3", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/9/red_4", "png")));

            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/10/blue_1", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/10/blue_2", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/10/blue_3", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/10/blue_4", "png")));

            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/10/red_1", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/10/red_2", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/10/red_3", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/10/red_4", "png")));

            // Folder 11 starts at index 80.
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/11/blue_1", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/11/blue_2", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/11/blue_3", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/11/blue_4", "png")));

            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/11/red_1", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/11/red_2", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/11/red_3", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/11/red_4", "png")));

            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/12/blue_1", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/12/blue_2", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/12/blue_3", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/12/blue_4", "png")));

            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/12/red_1", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/12/red_2", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/12/red_3", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/12/red_4", "png")));

            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/13/blue_1", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/13/blue_2", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/13/blue_3", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/13/blue_4", "png")));

            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/13/red_1", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/13/red_2", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/13/red_3", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/13/red_4", "png")));

            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/14/blue_1", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/14/blue_2", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/14/blue_3", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/14/blue_4", "png")));

            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/14/red_1", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/14/red_2", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/14/red_3", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/14/red_4", "png")));

            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/15/blue_1", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/15/blue_2", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/15/blue_3", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/15/blue_4", "png")));

            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/15/red_1", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/15/red_2", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/15/red_3", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/15/red_4", "png")));

            // Folder 16 starts at index 120.
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/16/blue_1", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/16/blue_2", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/16/blue_3", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/16/blue_4", "png")));

            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/16/red_1", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/16/red_2", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/16/red_3", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/16/red_4", "png")));

            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/17/blue_1", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/17/blue_2", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/17/blue_3", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/17/blue_4", "png")));

            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/17/red_1", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/17/red_2", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/17/red_3", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/17/red_4", "png")));

            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/18/blue_1", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/18/blue_2", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/18/blue_3", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/18/blue_4", "png")));

            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/18/red_1", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/18/red_2", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/18/red_3", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/18/red_4", "png")));

            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/19/blue_1", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/19/blue_2", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/19/blue_3", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/19/blue_4", "png")));

            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/19/red_1", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/19/red_2", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/19/red_3", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/19/red_4", "png")));

            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/20/blue_1", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/20/blue_2", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/20/blue_3", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/20/blue_4", "png")));

            // Folder 20 red files are the last four entries, indices 156 to 159.
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/20/red_1", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/20/red_2", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/20/red_3", "png")));
            threeSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/three/20/red_4", "png")));
        }
        /// <summary>
        /// Builds a new fiveSprites list in the same 160-entry order as threeSprites, but from the
        /// five tree. The same BlueEIndex and RedEIndex values therefore select matching positions
        /// in either list.
        /// </summary>
        void InitFiveSp()
        {
            fiveSprites = new List<Sprite>();
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/1/blue_1", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/1/blue_2", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/1/blue_3", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/1/blue_4", "png")));

            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/1/red_1", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/1/red_2", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/1/red_3", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/1/red_4", "png")));

            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/2/blue_1", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/2/blue_2", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/2/blue_3", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/2/blue_4", "png")));

            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/2/red_1", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/2/red_2", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/2/red_3", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/2/red_4", "png")));

            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/3/blue_1", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/3/blue_2", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/3/blue_3", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/3/blue_4", "png")));

            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/3/red_1", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/3/red_2", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/3/red_3", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/3/red_4", "png")));

            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/4/blue_1", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/4/blue_2", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/4/blue_3", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/4/blue_4", "png")));

            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/4/red_1", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/4/red_2", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/4/red_3", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/4/red_4", "png")));

            // Folder 5 starts at index 32, with blue at 32 to 35 and red at 36 to 39.
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/5/blue_1", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/5/blue_2", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/5/blue_3", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/5/blue_4", "png")));

            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/5/red_1", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/5/red_2", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/5/red_3", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/5/red_4", "png")));

            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/6/blue_1", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/6/blue_2", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/6/blue_3", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/6/blue_4", "png")));

            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/6/red_1", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/6/red_2", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/6/red_3", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/6/red_4", "png")));

            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/7/blue_1", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/7/blue_2", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/7/blue_3", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/7/blue_4", "png")));

            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/7/red_1", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/7/red_2", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/7/red_3", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/7/red_4", "png")));

            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/8/blue_1", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/8/blue_2", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/8/blue_3", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/8/blue_4", "png")));

            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/8/red_1", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/8/red_2", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/8/red_3", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/8/red_4", "png")));

            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/9/blue_1", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/9/blue_2", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/9/blue_3", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/9/blue_4", "png")));

            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/9/red_1", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/9/red_2", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/9/red_3", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/9/red_4", "png")));

            // Folder 10 starts at index 72.
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/10/blue_1", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/10/blue_2", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/10/blue_3", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/10/blue_4", "png")));

            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/10/red_1", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/10/red_2", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/10/red_3", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/10/red_4", "png")));

            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/11/blue_1", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/11/blue_2", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/11/blue_3", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/11/blue_4", "png")));

            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/11/red_1", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/11/red_2", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/11/red_3", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/11/red_4", "png")));

            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/12/blue_1", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/12/blue_2", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/12/blue_3", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/12/blue_4", "png")));

            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/12/red_1", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/12/red_2", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/12/red_3", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/12/red_4", "png")));

            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/13/blue_1", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/13/blue_2", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/13/blue_3", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/13/blue_4", "png")));

            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/13/red_1", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/13/red_2", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/13/red_3", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/13/red_4", "png")));

            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/14/blue_1", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/14/blue_2", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/14/blue_3", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/14/blue_4", "png")));

            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/14/red_1", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/14/red_2", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/14/red_3", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/14/red_4", "png")));

            // Folder 15 starts at index 112.
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/15/blue_1", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/15/blue_2", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/15/blue_3", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/15/blue_4", "png")));

            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/15/red_1", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/15/red_2", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/15/red_3", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/15/red_4", "png")));

            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/16/blue_1", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/16/blue_2", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/16/blue_3", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/16/blue_4", "png")));

            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/16/red_1", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/16/red_2", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/16/red_3", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/16/red_4", "png")));

            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/17/blue_1", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/17/blue_2", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/17/blue_3", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/17/blue_4", "png")));

            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/17/red_1", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/17/red_2", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/17/red_3", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/17/red_4", "png")));

            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/18/blue_1", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/18/blue_2", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/18/blue_3", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/18/blue_4", "png")));

            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/18/red_1", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/18/red_2", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/18/red_3", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/18/red_4", "png")));

            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/19/blue_1", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/19/blue_2", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/19/blue_3", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/19/blue_4", "png")));

            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/19/red_1", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/19/red_2", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/19/red_3", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/19/red_4", "png")));

            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/20/blue_1", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/20/blue_2", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/20/blue_3", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/20/blue_4", "png")));

            // Folder 20 red files end the list at indices 156 to 159.
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/20/red_1", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/20/red_2", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/20/red_3", "png")));
            fiveSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/five/20/red_4", "png")));
        }
        /// <summary>
        /// Builds a new blackSprites list: folders 1 to 20, with files black_1 to black_4 in each,
        /// giving 80 entries. Folder n and file k sit at (n - 1) * 4 + (k - 1), which is the row *
        /// 4 + offset form that GetBlackSp uses with row = n - 1.
        /// </summary>
        void InitBlackSp()
        {
            blackSprites = new List<Sprite>();
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/1/black_1", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/1/black_2", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/1/black_3", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/1/black_4", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/2/black_1", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/2/black_2", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/2/black_3", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/2/black_4", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/3/black_1", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/3/black_2", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/3/black_3", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/3/black_4", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/4/black_1", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/4/black_2", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/4/black_3", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/4/black_4", "png")));
            // Folder 5 starts at index 16.
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/5/black_1", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/5/black_2", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/5/black_3", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/5/black_4", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/6/black_1", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/6/black_2", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/6/black_3", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/6/black_4", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/7/black_1", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/7/black_2", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/7/black_3", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/7/black_4", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/8/black_1", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/8/black_2", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/8/black_3", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/8/black_4", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/9/black_1", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/9/black_2", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/9/black_3", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/9/black_4", "png")));
            // Folder 10 starts at index 36.
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/10/black_1", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/10/black_2", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/10/black_3", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/10/black_4", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/11/black_1", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/11/black_2", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/11/black_3", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/11/black_4", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/12/black_1", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/12/black_2", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/12/black_3", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/12/black_4", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/13/black_1", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/13/black_2", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/13/black_3", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/13/black_4", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/14/black_1", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/14/black_2", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/14/black_3", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/14/black_4", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/15/black_1", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/15/black_2", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/15/black_3", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/15/black_4", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/16/black_1", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/16/black_2", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/16/black_3", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/16/black_4", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/17/black_1", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/17/black_2", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/17/black_3", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/17/black_4", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/18/black_1", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/18/black_2", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/18/black_3", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/18/black_4", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/19/black_1", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/19/black_2", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/19/black_3", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/19/black_4", "png")));
            // Folder 20 fills indices 76 to 79, the last row.
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/20/black_1", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/20/black_2", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/20/black_3", "png")));
            blackSprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/black/20/black_4", "png")));
        }
        /// <summary>
        /// Loads an 8 by 4 grid from the E/three tree. Row i comes from folder i + 1, while column
        /// j names the file directly, so folders count from 1 and files from 0.
        /// </summary>
        void InitThreeESp()
        {
            threeESprites = new Sprite[8, 4];
            for (int i = 0; i < 8; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    // Example: element [2, 3] is loaded from E/three/3/3.
                    threeESprites[i, j] = ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/E/three/" + (i + 1).ToString() + "/" + j.ToString(), "png"));
                }
            }
        }
        /// <summary>
        /// Same grid shape and naming as InitThreeESp, read from E/five.
        /// </summary>
        void InitFiveESp()
        {
            fiveESprites = new Sprite[8, 4];
            for (int i = 0; i < 8; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    fiveESprites[i, j] = ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/E/five/" + (i + 1).ToString() + "/" + j.ToString(), "png"));
                }
            }
        }
        /// <summary>
        /// Loads four sprites named 0 to 3 from E/black, so each array index matches its file name.
        /// </summary>
        void InitBlackESp()
        {
            blackESprites = new Sprite[4];
            for (int i = 0; i < 4; i++)
            {
                blackESprites[i] = ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/E/black/" + i.ToString(), "png"));
            }
        }
        /// <summary>
        /// Loads C/three/0 and C/three/1 into a two-element array; the index equals the file name.
        /// </summary>
        void InitThreeCSp()
        {
            threeCSprites = new Sprite[2];
            for (int i = 0; i < 2; i++)
            {
                threeCSprites[i] = ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/C/three/" + i.ToString(), "png"));
            }
        }
        /// <summary>
        /// Loads C/five/0 and C/five/1 the same way as InitThreeCSp.
        /// </summary>
        void InitFiveCSp()
        {
            fiveCSprites = new Sprite[2];
            for (int i = 0; i < 2; i++)
            {
                fiveCSprites[i] = ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/C/five/" + i.ToString(), "png"));
            }
        }
        /// <summary>
        /// Loads four sprites named 0 to 3 from C/black, so each index matches its file name.
        /// </summary>
        void InitBlackCSp()
        {
            blackCSprites = new Sprite[4];
            for (int i = 0; i < 4; i++)
            {
                blackCSprites[i] = ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(@"Texture/blend/C/black/" + i.ToString(), "png"));
            }
        }
    }
}
