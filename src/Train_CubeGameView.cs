/*
 * Drives the on-screen side of a falling-cube training game from JSON state messages passed to
 * ReceiveBOtherInfo. The first message with a nonzero column count builds a grid of clones of the
 * bottom item, placed by CalculateCubeCount around the midpoint between the left and right
 * anchors, and stores six spawn positions for the falling item chosen by EyeIndex. Each message
 * after that can, in this order, place and show the falling item, show or hide bottom-row slots,
 * rotate the falling item's E sign, clear the row, hide the falling item and speed it up. OnShow
 * and SysGameInfo reset visibility and refresh the E sign sprite from the synced settings.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;
using DG.Tweening;
using UnityEngine.EventSystems;

namespace MyopiaControl.Scripts
{
    public class Train_CubeGameView : GameTrainingBaseView
    {
        int mResponseTime;
        TimeoutInfo mResponseTimeoutInfo;
        /// <summary>
        /// The falling item. A Cube component is added to it the first time it spawns and is
        /// re-enabled on later spawns.
        /// </summary>
        Transform mDropItem;
        /// <summary>
        /// Template that InitMap clones colCount * rowCount times under mDownParent.
        /// </summary>
        Transform mDownItem;
        Transform mDownParent;

        /// <summary>
        /// Created with one row and colCount columns, so it only holds the bottom row of clones.
        /// Every (map.GetLength(0) - 1) * colCount offset below therefore evaluates to 0.
        /// </summary>
        GameObject[,] map;
        /// <summary>
        /// The x midpoint between the left and right anchors centres the grid. The right anchor's y
        /// is the bottom row's height, and the up anchor's y sets how many rows fit above it.
        /// </summary>
        Transform mLeftPoint;
        Transform mRightPoint;
        Transform mUpPoint;
        SubGameSysAdjustCubeGameTrainingData mSysData;

        /// <summary>
        /// 当前下落的ESign隐藏的
        /// </summary>
        GameObject mCurEmptyCube;

        /// <summary>
        /// Six spawn positions, filled once when the grid is built. mBornPostion from each message
        /// indexes this list.
        /// </summary>
        List<Vector2> mCubePositinlist = new List<Vector2>();
        List<GameObject> mCubeObjectlist = new List<GameObject>();
        /// <summary>
        /// Row-major grid layout with colCount entries per row. Entry t is the position given to
        /// clone t.
        /// </summary>
        List<Vector3> Mappostionlist = new List<Vector3>();
        int rowCount;
        int colCount;
        /// <summary>
        /// Ensures the grid is built only once, on the first message with a nonzero column count.
        /// </summary>
        bool isInit = true;
        /// <summary>
        /// Centre-to-centre spacing of grid cells in local units, used both across and up.
        /// </summary>
        int CubeWidth = 82;
        public Train_CubeGameView()
        {
            SetPanelPrefabPath("Games/Game_CubeGame/Prefabs/Game_CubeGame");
        }

        public override void Init()
        {
            base.Init();
            mDropItem = GameObjectTool.GetChildUIScript<Transform>(Root, "Item_1");
            mDownItem = GameObjectTool.GetChildUIScript<Transform>(Root, "Item_2");
            mDownParent = GameObjectTool.GetChildUIScript<Transform>(Root, "mDownParent");
            mLeftPoint = GameObjectTool.GetChildUIScript<Transform>(Root, "leftPoint");
            mRightPoint = GameObjectTool.GetChildUIScript<Transform>(Root, "rightPoint");
            mUpPoint = GameObjectTool.GetChildUIScript<Transform>(Root, "UpInitPoint");
        }

        public override void InitEvent()
        {
            base.InitEvent();
        }

        public override void OnShow()
        {
            base.OnShow();
            SysGameInfo();
            // The loading panel opened here stays up until a message asks for a spawn, which
            // closes it.
            if (!mIsPause)
            {
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_LOADING_OPEN", LoadingParame.Get().Init("正在同步数据", 0.6f, float.MaxValue));
            }
            // Hides every clone and resets its children so that a reactivated clone shows its
            // Cube_1 face without the EsignBg child.
            for (int i = 0; i < mCubeObjectlist.Count; i++)
            {
                GameObjectTool.SetActiveSelf(mCubeObjectlist[i], false);

                //不空
                GameObjectTool.SetActiveSelf(GameObjectTool.FindChildObj(mCubeObjectlist[i], "Cube_1"),true);
                GameObjectTool.SetActiveSelf(GameObjectTool.FindChildObj(mCubeObjectlist[i], "EsignBg"), false);
            }
            GameObjectTool.SetActiveSelf(mDropItem.gameObject, false);

        }

        public override void ReceiveBOtherInfo(string json)
        {
            // Blank or whitespace-only JSON is dropped before the base class sees it.
            if (string.IsNullOrWhiteSpace(json))
            {
                return;
            }

            base.ReceiveBOtherInfo(json);

            MyData mydata = JsonConvert.DeserializeObject<MyData>(json);
            // A message whose column count is 0 stops here, so it neither recolours the templates
            // nor touches the grid.
            if (mydata.mColCount == 0)
            {
                return;
            }
            // Runs before InitMap on the first message, so the clones copy the template's new
            // sprite. Later colour changes reach only the two templates.
            CubeColor(mydata.CubeColorIndex);

            if (mydata.mColCount != 0 && isInit)
            {
                map = new GameObject[1, mydata.mColCount];
                // rowCount is fixed at 4 even though map has one row. InitMap therefore creates
                // and positions 4 * colCount clones.
                rowCount = 4;
                colCount = mydata.mColCount;
                
                InitMap();

                // The cast applies to the height difference before the integer division. For
                // example, a difference of 700 gives 700 / 82 = 8, so the spawn heights sit (8 -
                // 6) * 82 = 164 units above the bottom row.
                int mrow = (int)(mUpPoint.localPosition.y - mLeftPoint.localPosition.y) / CubeWidth;

                // EyeIndex 0 uses layout entries 0 to 5, EyeIndex 1 uses the last six entries of
                // the first row, and any other value uses entries 4 to 9. Each keeps its x and is
                // raised by (mrow - 6) cells.
                if (mydata.EyeIndex == 0)
                {
                    for (int i = 0; i < 6; i++)
                    {
                        mCubePositinlist.Add(new Vector2(Mappostionlist[i].x, Mappostionlist[i].y + (mrow - 6) * CubeWidth));
                    }
                }
                else if (mydata.EyeIndex == 1)
                {
                    for (int i = colCount - 6; i < colCount; i++)
                    {
                        mCubePositinlist.Add(new Vector2(Mappostionlist[i].x, Mappostionlist[i].y + (mrow - 6) * CubeWidth));
                    }
                }
                else
                {
                    for (int i = 4; i < (4 + 6); i++)
                    {
                        mCubePositinlist.Add(new Vector2(Mappostionlist[i].x, Mappostionlist[i].y + (mrow - 6) * CubeWidth));
                    }
                }
                isInit = false;
            }

            //生成下落blcok
            if (mydata.misCreatCube)
            {
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_LOADING_CLOSE", null);
                // The x comes from the bottom-row clone in column mcurEsignPostion. The y comes
                // from the spawn position at mBornPostion (0 to 5).
                mDropItem.localPosition = new Vector3(mCubeObjectlist[mydata.mcurEsignPostion + (map.GetLength(0) - 1) * colCount].transform.localPosition.x, mCubePositinlist[mydata.mBornPostion].y);
                GameObjectTool.SetActiveSelf(mDropItem.gameObject, true);
                if (mDropItem.gameObject.GetComponent<Cube>() != null)
                {
                    mDropItem.gameObject.GetComponent<Cube>().enabled = true;
                }
                else
                {
                    mDropItem.gameObject.AddComponent<Cube>();
                }
            }

            //隐藏空缺，显示隐藏
            if (mDropItem.gameObject.activeInHierarchy)
            {
                // With a one-row map the bound is 0, so this loop does not run.
                for (int i = 0; i < (map.GetLength(0) - 1); i++)
                {
                    for (int j = 0; j < map.GetLength(1); j++)
                    {
                        GameObjectTool.SetActiveSelf(map[i, j], true);

                        GameObjectTool.SetActiveSelf(GameObjectTool.FindChildObj(map[i, j], "Cube_1"), true);
                        GameObjectTool.SetActiveSelf(GameObjectTool.FindChildObj(map[i, j], "EsignBg"), false);
                    }
                }
                
                // Each entry is a column of the bottom row. That clone is shown with its Cube_1
                // face and recorded in map.
                for (int i = 0; i < mydata.mDownCubeIndexlist.Count; i++)
                {
                    GameObjectTool.SetActiveSelf(mCubeObjectlist[(map.GetLength(0) - 1) * colCount + mydata.mDownCubeIndexlist[i]],true);

                    GameObjectTool.SetActiveSelf(GameObjectTool.FindChildObj(mCubeObjectlist[(map.GetLength(0) - 1) * colCount + mydata.mDownCubeIndexlist[i]], "Cube_1"), true);
                    GameObjectTool.SetActiveSelf(GameObjectTool.FindChildObj(mCubeObjectlist[(map.GetLength(0) - 1) * colCount + mydata.mDownCubeIndexlist[i]], "EsignBg"), false);
                    map[map.GetLength(0) - 1, mydata.mDownCubeIndexlist[i]] = mCubeObjectlist[mydata.mDownCubeIndexlist[i]];
                }

                // Columns listed as empty are hidden, together with both children.
                if (mydata.mEmptyPostion.Count != 0)
                {
                    for (int i = 0; i < mydata.mEmptyPostion.Count; i++)
                    {
                        GameObjectTool.SetActiveSelf(mCubeObjectlist[(map.GetLength(0) - 1) * colCount + mydata.mEmptyPostion[i]], false);

                        GameObjectTool.SetActiveSelf(GameObjectTool.FindChildObj(mCubeObjectlist[(map.GetLength(0) - 1) * colCount + mydata.mEmptyPostion[i]], "Cube_1"), false);
                        GameObjectTool.SetActiveSelf(GameObjectTool.FindChildObj(mCubeObjectlist[(map.GetLength(0) - 1) * colCount + mydata.mEmptyPostion[i]], "EsignBg"), false);
                    }
                }

                // Hides the bottom slot in the falling item's column, so the target slot appears
                // empty while the item falls.
                mCurEmptyCube = mCubeObjectlist[(map.GetLength(0) - 1) * colCount + mydata.mcurEsignPostion];
                GameObjectTool.SetActiveSelf(mCurEmptyCube, false);
            }


            // Runs on every message that gets this far, but only the first direction in the list
            // reaches the sign.
            MChangeESign(mydata.mESigndirlist);


            //消col
            if (mydata.misDestorycol)
            {
                GameObjectTool.SetActiveSelf(mDropItem.gameObject, false);
                for (int i = 0; i < mCubeObjectlist.Count; i++)
                {
                    // Because the offset is 0, i walks every clone in the list.
                    GameObjectTool.SetActiveSelf(mCubeObjectlist[(map.GetLength(0) - 1) * colCount + i], false);

                    //可见
                    GameObjectTool.SetActiveSelf(GameObjectTool.FindChildObj(mCubeObjectlist[(map.GetLength(0) - 1) * colCount + i], "Cube_1"),true);
                    //不可见
                    GameObjectTool.SetActiveSelf(GameObjectTool.FindChildObj(mCubeObjectlist[(map.GetLength(0) - 1) * colCount + i], "EsignBg"), false);
                }
            }


            //消方块
            if (mydata.misDestroyCube)
            {
                CloseCube();
            }

            //落下加速
            if (mDropItem.gameObject.activeInHierarchy && mydata.misDownMove)
            {
                mDropItem.transform.GetComponent<Cube>().AddSpeed(20);
            }
        }

        public override void SysGameInfo()
        {
            // If the synced data is of another type, this returns before base.SysGameInfo runs.
            mSysData = ConnectedDeviceData.SysData as SubGameSysAdjustCubeGameTrainingData;
            if (mSysData == null)
            {
                return;
            }
            base.SysGameInfo();

            // CurPositive picks whether the positive or the negative size index sizes the sign
            // sprite.
            mDropItem.Find("Cube_1/ESign").GetComponent<Image>().sprite = GetESprite(mSysData.SightingMarkType, mSysData.Picsizetype, mSysData.CurPositive ? mSysData.EPosSizeIndex : mSysData.ENegSizeIndex);
            SetCurPositiveImage(mSysData.CurPositive);
        }

        void CloseCube()
        {
            // Hides the falling item, restores its Cube_1 child and disables its Cube component
            // until the next spawn re-enables it.
            GameObjectTool.SetActiveSelf(mDropItem.gameObject, false);
            GameObjectTool.SetActiveSelf(mDropItem.Find("Cube_1").gameObject,true);
            mDropItem.gameObject.GetComponent<Cube>().enabled = false;
        }

        /// <summary>
        /// 计算方块总个数
        /// </summary>
        void CalculateCubeCount()
        {

            // Example: with colCount 4, halfCount is 2 and CubeWidth / 2 is 41, so x runs mid-123,
            // mid-41, mid+41, mid+123. With colCount 5, x runs mid-164, mid-82, mid, mid+82,
            // mid+164. Row i sits i * 82 above the right anchor.
            float mid = (mRightPoint.localPosition.x + mLeftPoint.localPosition.x) / 2;

            if (colCount % 2 == 0)//偶数
            {
                int halfCount = colCount / 2;
                for (int i = 0; i < rowCount; i++)
                {
                    for (int t = halfCount; t > 0; t--)
                    {
                        // For an even count, cells sit half a width off the midpoint on either
                        // side, and t counts down so x increases left to right.
                        Mappostionlist.Add(new Vector2(mid - (t - 1) * CubeWidth - CubeWidth / 2, mRightPoint.localPosition.y + i * CubeWidth));
                    }
                    for (int j = 1; j < halfCount + 1; j++)
                    {
                        Mappostionlist.Add(new Vector2(mid + CubeWidth / 2 + CubeWidth * (j - 1), mRightPoint.localPosition.y + i * CubeWidth));
                    }
                }
            }
            else
            { //奇数
                int halfCount = (colCount - 1) / 2;
                for (int i = 0; i < rowCount; i++)
                {
                    for (int t = halfCount; t > 0; t--)
                    {
                        Mappostionlist.Add(new Vector2(mid - (CubeWidth) * t, mRightPoint.localPosition.y + i * CubeWidth));
                    }
                    // For an odd count, the middle cell sits exactly on the midpoint.
                    Mappostionlist.Add(new Vector2(mid, mRightPoint.localPosition.y + i * CubeWidth));
                    for (int j = 1; j < halfCount + 1; j++)
                    {
                        Mappostionlist.Add(new Vector2(mid + (CubeWidth) * j, mRightPoint.localPosition.y + i * CubeWidth));
                    }
                }
            }

        }

        void MChangeESign(List<float> list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                var quatn = Quaternion.identity;
                // The values 1 to 4 select left, right, up and down. Any other value leaves the
                // identity rotation.
                if (list[i] == 1f)
                {
                    quatn = SubGameConfig.LeftQuaternion;
                }
                else if (list[i] == 2f)
                {
                    quatn = SubGameConfig.RightQuaternion;
                }
                else if (list[i] == 3f)
                {
                    quatn = SubGameConfig.UpQuaternion;
                }
                else if (list[i] == 4f)
                {
                    quatn = SubGameConfig.DownQuaternion;
                }
                // Only the first list entry is ever applied, and only while the falling item is
                // visible.
                if (mDropItem.gameObject.activeInHierarchy && i == 0)
                {
                    mDropItem.Find("Cube_1/ESign").localRotation = quatn;
                }
            }
        }

        void InitMap()
        {
            CalculateCubeCount();

            // Layout positions must exist first, since clone t takes layout entry t.
            for (int i = 0; i < (colCount * rowCount); i++)
            {
                CreatCube(mDownItem.gameObject, mDownParent.gameObject);
            }

            for (int t = 0; t < mCubeObjectlist.Count; t++)
            {
                GameObjectTool.SetActiveSelf(mCubeObjectlist[t], false);
                mCubeObjectlist[t].transform.localPosition = Mappostionlist[t];
            }
            // Row 0 of map receives clones 0 to colCount - 1, which is the bottom row of the
            // layout.
            for (int i = 0; i < map.GetLength(0); i++)
            {
                for (int j = 0; j < map.GetLength(1); j++)
                {
                    map[i, j] = mCubeObjectlist[j + i * colCount];
                }
            }

        }
        void CreatCube(GameObject obj, GameObject parent)
        {
            // Instantiate copies the template's current state, including the sprite set by
            // CubeColor.
            GameObject cube = GameObject.Instantiate(obj);
            GameObjectTool.SetParentAndReset(cube, parent);
            mCubeObjectlist.Add(cube);
        }

        void CubeColor(int colorIndex)
        {
            // colorIndex must be 0 to 3, selecting blue, yellow, red or green. The same texture
            // goes to both the falling and the bottom templates.
            var colorNames = new List<string>();
            colorNames.Add("blue");
            colorNames.Add("yellow");
            colorNames.Add("red");
            colorNames.Add("green");
            mDropItem.Find("Cube_1").GetComponent<Image>().sprite = ResTool.Load<Sprite>(ResTool.GetResPath("Texture/Games/Game_CubeGame/"+colorNames[colorIndex], "png"));
            mDownItem.Find("Cube_1").GetComponent<Image>().sprite = ResTool.Load<Sprite>(ResTool.GetResPath("Texture/Games/Game_CubeGame/" + colorNames[colorIndex], "png"));
        }
        public override void SetParams<T>(T @params)
        {
            base.SetParams<T>(@params);

            // The response time is fixed at 10 whatever params are passed.
            mResponseTime = 10;
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void OnHide()
        {
            base.OnHide();
        }
    }
}
