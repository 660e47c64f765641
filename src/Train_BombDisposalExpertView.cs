/*
 * Runs a bomb-disposal sign training screen with four rank panels holding 1, 2, 4 and 6 sign
 * objects. SysGameInfo reads SubGameSysAdjustBombTrainingData: it parses the optional direction
 * list from B_AStr, copies the answer count and rank, shows the matching rank panel and then calls
 * ChangeESign. ChangeESign first rotates the signs from the parsed directions (MChangeESign) and
 * then hides the answered sign and re-sprites the rest (MCloseESign). OnShow runs SysGameInfo and
 * then hides every sign already answered. Init must run before SysGameInfo because the direction
 * list it clears is created there.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    public class Train_BombDisposalExpertView : GameTrainingBaseView
    {
        #region 定义

        private const string TAG = "Train_BombDisposalExpertView";

        /// <summary>
        /// 第一级
        /// </summary>
        private GameObject mFirstRank;
        /// <summary>
        /// 第二级
        /// </summary>
        private GameObject mSecondRank;
        /// <summary>
        /// 第三级
        /// </summary>
        private GameObject mThirdRank;
        /// <summary>
        /// 第四级
        /// </summary>
        private GameObject mFourthRank;

        /// <summary>
        /// Sign objects of each rank in panel order; index i belongs to answer i + 1, and entry i
        /// of eForwardList rotates sign i.
        /// </summary>
        private List<GameObject> firstListE;
        private List<GameObject> twoListE;
        private List<GameObject> threeListE;
        private List<GameObject> fourListE;

        #endregion
        /// <summary>
        /// Re-read on each SysGameInfo call; null while the device carries another data type.
        /// </summary>
        private SubGameSysAdjustBombTrainingData mSysData;

        /// <summary>
        /// 0 until data is loaded; any value outside 1–4 hides all rank panels and touches no sign.
        /// </summary>
        private int mCurRank = 0;
        /// <summary>
        /// 向前数据
        /// </summary>
        private XList<float> eForwardList;
        /// <summary>
        /// 答题数量
        /// </summary>
        private int mAnswerCount;

        public string B_AStr;
        /// <summary>
        /// True once B_AStr held text, even if it parsed to an empty list; MChangeESign does
        /// nothing while it is false.
        /// </summary>
        private bool isForward = false;
        public Train_BombDisposalExpertView()
        {
            SetPanelPrefabPath("Games/Game_BombDisposalExpert/Prefabs/Game_BombDisposalExpert");
        }

        public override void Init()
        {
            base.Init();

            mFirstRank = GameObjectTool.FindChildObj(Root, "FirstRank");
            mSecondRank = GameObjectTool.FindChildObj(Root, "SecondRank");
            mThirdRank = GameObjectTool.FindChildObj(Root, "ThirdRank");
            mFourthRank = GameObjectTool.FindChildObj(Root, "FourthRank");
            firstListE = new List<GameObject>();
            firstListE.Add(GameObjectTool.FindChildObj(Root, "FirstRank/BombsBox/Icon_E/ESign"));
            twoListE = new List<GameObject>();
            twoListE.Add(GameObjectTool.FindChildObj(Root, "SecondRank/BombsBox/One_E/ESign"));
            twoListE.Add(GameObjectTool.FindChildObj(Root, "SecondRank/BombsBox/Two_E/ESign"));
            threeListE = new List<GameObject>();
            threeListE.Add(GameObjectTool.FindChildObj(Root, "ThirdRank/BombsBox/One_E/ESign"));
            threeListE.Add(GameObjectTool.FindChildObj(Root, "ThirdRank/BombsBox/Two_E/ESign"));
            threeListE.Add(GameObjectTool.FindChildObj(Root, "ThirdRank/BombsBox/Three_E/ESign"));
            threeListE.Add(GameObjectTool.FindChildObj(Root, "ThirdRank/BombsBox/Four_E/ESign"));
            fourListE = new List<GameObject>();
            fourListE.Add(GameObjectTool.FindChildObj(Root, "FourthRank/BombsBox/One_E/ESign"));
            fourListE.Add(GameObjectTool.FindChildObj(Root, "FourthRank/BombsBox/Two_E/ESign"));
            fourListE.Add(GameObjectTool.FindChildObj(Root, "FourthRank/BombsBox/Three_E/ESign"));
            fourListE.Add(GameObjectTool.FindChildObj(Root, "FourthRank/BombsBox/Four_E/ESign"));
            fourListE.Add(GameObjectTool.FindChildObj(Root, "FourthRank/BombsBox/Five_E/ESign"));
            fourListE.Add(GameObjectTool.FindChildObj(Root, "FourthRank/BombsBox/Six_E/ESign"));

            // Creates eForwardList, which SysGameInfo clears, so Init has to come first.
            InitData();
        }
        private void InitData()
        {
            eForwardList = new XList<float>();
            isForward = false;
        }

        public override void OnShow()
        {
            base.OnShow();
            SysGameInfo();

            // SysGameInfo has already hidden only the latest answered sign; this loop hides all
            // answered ones, e.g. rank 3 with two answers hides indexes 0 and 1 and leaves 2 and
            // 3. The list count bounds the loop, so a count above the rank's size hides every
            // sign.
            if (mAnswerCount > 0)
            {

                if (mCurRank == 1)
                {
                    for (int i = 0; i < firstListE.Count; i++)
                    {
                        if (i <= mAnswerCount - 1)
                        {
                            GameObjectTool.SetActiveSelf(firstListE[i], false);
                        }
                    }
                }
                else if (mCurRank == 2)
                {
                    for (int i = 0; i < twoListE.Count; i++)
                    {
                        if (i <= mAnswerCount - 1)
                        {
                            GameObjectTool.SetActiveSelf(twoListE[i], false);
                        }
                    }
                }
                else if (mCurRank == 3)
                {
                    for (int i = 0; i < threeListE.Count; i++)
                    {
                        if (i <= mAnswerCount - 1)
                        {
                            GameObjectTool.SetActiveSelf(threeListE[i], false);
                        }
                    }
                }
                else if (mCurRank == 4)
                {
                    for (int i = 0; i < fourListE.Count; i++)
                    {
                        if (i <= mAnswerCount - 1)
                        {
                            GameObjectTool.SetActiveSelf(fourListE[i], false);
                        }
                    }
                }
            }
        }

        #region SysGameData--Base Tab

        public override void SysGameInfo()
        {
            // A failed cast returns before any state changes, so answer count, rank and directions
            // keep their earlier values.
            mSysData = ConnectedDeviceData.SysData as SubGameSysAdjustBombTrainingData;
            if (mSysData == null)
            {
                return;
            }
            Logger.Log($"mSysDatamAnswerCount==={mSysData.mAnswerCount}");
            base.SysGameInfo();
            isForward = false;
            // Clearing first keeps directions from earlier data out when B_AStr is now blank.
            eForwardList.Clear();

            if (!string.IsNullOrWhiteSpace(mSysData.B_AStr))
            {
                // B_AStr must be a JSON array of strings, e.g. ["1","3"]; each entry goes through
                // float.Parse, which throws FormatException on text that is not a number.
                XList<string> listF = JsonConvert.DeserializeObject<XList<string>>(mSysData.B_AStr);           

                if (listF.Count > 0)
                {
                    for (int i = 0; i < listF.Count; i++)
                    {                      
                        eForwardList.Add(float.Parse(listF[i]));
                    }
                }
                isForward = true;
            }

            // Answer count and rank are copied only after the directions are parsed, and ShowRank
            // and ChangeESign below both read them.
            mAnswerCount = mSysData.mAnswerCount;
            mCurRank = mSysData.mCurRank;
            Logger.Log($"mAnswerCount==={mAnswerCount},mCurRank=={mCurRank},mSysData.CurPositive==={mSysData.CurPositive}");
            SetCurPositiveImage(mSysData.CurPositive);

            ShowRank();


            // Runs after ShowRank so sign changes apply to the panel that is now active.
            ChangeESign();
        }

        #endregion

        /// <summary>
        /// 显示Rank
        /// </summary>
        private void ShowRank()
        {
            // Exactly one panel is active for ranks 1–4; the others are switched off.
            GameObjectTool.SetActiveSelf(mFirstRank, mCurRank == 1);
            GameObjectTool.SetActiveSelf(mSecondRank, mCurRank == 2);
            GameObjectTool.SetActiveSelf(mThirdRank, mCurRank == 3);
            GameObjectTool.SetActiveSelf(mFourthRank, mCurRank == 4);
        }

        public override void ChangeESign()
        {
            base.ChangeESign();
            // Rotation comes before MCloseESign so that sprite refreshes and hiding act on signs
            // that already face their new directions.
            MChangeESign();
            MCloseESign();
        }

        private void MChangeESign()
        {
            if (!isForward)
            {
                return;
            }
            Logger.Log("MCloseESignmAnswerCount=====QQQQQQQQQQQQQQQQQQQ");
            // eForwardList may not hold more entries than the current rank has signs, e.g. three
            // directions at rank 2 make twoListE[2] throw.
            for (int i = 0; i < eForwardList.Count; i++)
            {
                Quaternion iquaternion = Quaternion.identity;

                // Codes 1, 2, 3 and 4 map to left, right, up and down; any other value leaves the
                // identity rotation. Whole-number strings parse to exact floats, so the equality
                // tests hold.
                if (eForwardList[i] == 1f)
                {
                    iquaternion = SubGameConfig.LeftQuaternion;
                }
                else if (eForwardList[i] == 2f)
                {
                    iquaternion = SubGameConfig.RightQuaternion;
                }
                else if (eForwardList[i] == 3f)
                {
                    iquaternion = SubGameConfig.UpQuaternion;
                }
                else if (eForwardList[i] == 4f)
                {
                    iquaternion = SubGameConfig.DownQuaternion;
                }

                // Rank 0 or above 4 skips every branch, so the parsed directions are ignored.
                if (mCurRank == 1)
                {
                    firstListE[i].transform.localRotation = iquaternion;
                }
                else if (mCurRank == 2)
                {
                    twoListE[i].transform.localRotation = iquaternion;
                }
                else if (mCurRank == 3)
                {
                    threeListE[i].transform.localRotation = iquaternion;
                }
                else if (mCurRank == 4)
                {
                    fourListE[i].transform.localRotation = iquaternion;
                }
            }       
            Logger.Log("MCloseESignmAnswerCount=====DDDDDDDDDDDD");
        }
        /// <summary>
        /// 关闭E字
        /// </summary>
        private void MCloseESign()
        {
            // With no answers yet every sign of the rank is shown and given the size sprite;
            // otherwise only sign mAnswerCount − 1 is hidden and the unanswered ones get a fresh
            // sprite. mAnswerCount must lie between 0 and the rank's sign count, or the list
            // indexer throws.
            if (mCurRank == 1)
            {
                if (mAnswerCount == 0)
                {

                    for (int i = 0; i < firstListE.Count; i++)
                    {
                        GameObjectTool.SetActiveSelf(firstListE[i], true);
                        // Each sign object must carry an Image, or GetComponent returns null and
                        // setting the sprite throws.
                        firstListE[i].GetComponent<Image>().sprite = GetESprite(mSysData.SightingMarkType, mSysData.Picsizetype, mSysData.CurPositive ? mSysData.EPosSizeIndex : mSysData.ENegSizeIndex);
                    }
                   
                }
                else
                {
                    // Rank 1 holds a single sign, so one answer hides it and no other sign is left
                    // to refresh.
                    GameObjectTool.SetActiveSelf(firstListE[mAnswerCount - 1], false);
                
                }
            }
            else if (mCurRank == 2)
            {
                if (mAnswerCount == 0)
                {
                    for (int i = 0; i < twoListE.Count; i++)
                    {
                        GameObjectTool.SetActiveSelf(twoListE[i], true);
                        twoListE[i].GetComponent<Image>().sprite = GetESprite(mSysData.SightingMarkType, mSysData.Picsizetype, mSysData.CurPositive ? mSysData.EPosSizeIndex : mSysData.ENegSizeIndex);
                    }

                }
                else
                {
                    // E.g. rank 2 with one answer hides index 0 and re-sprites index 1 only.
                    GameObjectTool.SetActiveSelf(twoListE[mAnswerCount - 1], false);
                    for (int i = mAnswerCount; i < twoListE.Count; i++)
                    {
                        twoListE[i].GetComponent<Image>().sprite = GetESprite(mSysData.SightingMarkType, mSysData.Picsizetype, mSysData.CurPositive ? mSysData.EPosSizeIndex : mSysData.ENegSizeIndex);
                    }
                }
            }
            else if (mCurRank == 3)
            {
                if (mAnswerCount == 0)
                {
                    for (int i = 0; i < threeListE.Count; i++)
                    {
                        GameObjectTool.SetActiveSelf(threeListE[i], true);
                        threeListE[i].GetComponent<Image>().sprite = GetESprite(mSysData.SightingMarkType, mSysData.Picsizetype, mSysData.CurPositive ? mSysData.EPosSizeIndex : mSysData.ENegSizeIndex);
                    }

                }
                else
                {
                    GameObjectTool.SetActiveSelf(threeListE[mAnswerCount - 1], false);
                    // E.g. two answers hide index 1 and re-sprite indexes 2 and 3; the sign at
                    // index 0 stays as earlier calls left it.
                    for (int i = mAnswerCount; i < threeListE.Count; i++)
                    {
                        threeListE[i].GetComponent<Image>().sprite = GetESprite(mSysData.SightingMarkType, mSysData.Picsizetype, mSysData.CurPositive ? mSysData.EPosSizeIndex : mSysData.ENegSizeIndex);
                    }
                }
            }
            else if (mCurRank == 4)
            {
                if (mAnswerCount == 0)
                {
                    for (int i = 0; i < fourListE.Count; i++)
                    {
                        GameObjectTool.SetActiveSelf(fourListE[i], true);
                        fourListE[i].GetComponent<Image>().sprite = GetESprite(mSysData.SightingMarkType, mSysData.Picsizetype, mSysData.CurPositive ? mSysData.EPosSizeIndex : mSysData.ENegSizeIndex);
                    }

                }
                else
                {
                    // E.g. three answers hide index 2 and re-sprite indexes 3, 4 and 5 with the
                    // size of the side in use.
                    GameObjectTool.SetActiveSelf(fourListE[mAnswerCount - 1], false);
                    for (int i = mAnswerCount; i < fourListE.Count; i++)
                    {
                        fourListE[i].GetComponent<Image>().sprite = GetESprite(mSysData.SightingMarkType, mSysData.Picsizetype, mSysData.CurPositive ? mSysData.EPosSizeIndex : mSysData.ENegSizeIndex);
                    }
                }
            }
        }
    }
}
