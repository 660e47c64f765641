/*
 * Keeps shared training-session state in one singleton: the chosen training duration, device
 * adjustment parameters, E-chart answer tallies, the current E direction, the grass change count,
 * the connected Bluetooth name and the logical scene type. Jaw support, PD and the two grass
 * parameters are written into PlayerPrefsTool cache properties on every set and read back from
 * them in Init. The other values start from fixed defaults. Reset and ResetENumber clear counters
 * without touching parameters. CreateEDirection yields indices 0–3 that SetESignDirection(int)
 * maps onto E_SIGN_DIR values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MyopiaControl.Scripts {
    public class GameDataManager : TSingleton<GameDataManager> {
        /// <summary>
        /// Four main UI labels, kept as Chinese text for display.
        /// </summary>
        public string[]           MainUITxs    = new string[] { "用户管理", "控制界面", "仪器管理", "个人中心" };
        public Color              BlackColor   = new Color(0.2f, 0.2f, 0.2f, 1);
        /// <summary>
        /// Channels are divided by 255f to turn byte values into the 0–1 range that Color takes;
        /// the float literal keeps 118/255 from becoming integer 0.
        /// </summary>
        public Color              BlueColor    = new Color(0, 118 / 255f, 254 / 255f, 1);
        public int                isAdjust      = 0;
        public int                isScieropia   = 0;
        public int                isSimultaneous= 0;
        public int                isBlend       = 0;
        public int                isStereo      = 0;
        public List<int>          ProjectTime     = new List<int> { 15, 15, 15, 15, 15 };

        public int CurTrainingTimeParameter      { get; private set; }
        public int CurTrainingTimeParameterIndex { get; private set; }
        public int CurRealTrainingTime           { get; private set; }
        public int CurVisionCardSizeParameter    { get; private set; }
        public int CurJawSupportParameter        { get; private set; }
        public int CurPDParameter                { get; private set; }
        public int CurGrassLeftParameter         { get; private set; }
        public int CurGrassRightParameter        { get; private set; }

        public int CurCorrectNumber  { get; private set; }
        public int CurMistakeNumber  { get; private set; }
        public E_SIGN_DIR ESignDir   { get; private set; }
        public int        GrassChangeTimes { get; private set; }
        public string CurConnectedBluetoothName { get; private set; }

        /// <summary>
        /// Previous roll of CreateEDirection. It starts at 0, so the first roll has to be at least
        /// 25.
        /// </summary>
        private int mLasRndNum = 0;

        public void SetCurConnectedBluetoothName(string v) {
            CurConnectedBluetoothName = v;
        }
        
        /// <summary>
        /// Maps index 0–5 to 5–30 minutes in seconds, for example index 2 gives 15*60 = 900. Any
        /// other index matches no case and keeps the previous duration.
        /// </summary>
        public void SetCurTrainingTimeParameter(int index) {
            CurTrainingTimeParameterIndex = 0;
            switch (index) {
                case 0:
                    CurTrainingTimeParameter = 5 * 60;
                    break;
                case 1:
                    CurTrainingTimeParameter = 10 * 60;
                    break;
                case 2:
                    CurTrainingTimeParameter = 15 * 60;
                    break;
                case 3:
                    CurTrainingTimeParameter = 20 * 60;
                    break;
                case 4:
                    CurTrainingTimeParameter = 25 * 60;
                    break;
                case 5:
                    CurTrainingTimeParameter = 30 * 60;
                    break;
            }

            Logger.Log($"SetCurTrainingTimeParameter value:{index},CurTrainingTimeParameter:{CurTrainingTimeParameter}");
        }

        public void SetCurVisionCardSizeParameter(int index) {
            Logger.Log($"SetCurVisionCardSizeParameter value:{index}");
            CurVisionCardSizeParameter = index;
        }

        public void SetCurJawSupportParameter(int index) {
            Logger.Log($"SetCurJawSupportParameter value:{index}");
            CurJawSupportParameter           = index;
            // The cache is what Init reads back, so the value outlives a re-initialization.
            PlayerPrefsTool.Cache_CurJawSupportParameter = CurJawSupportParameter;
        }

        public void SetCurPDParameter(int index) {
            Logger.Log($"SetCurPDParameter value:{index}");
            CurPDParameter           = index;
            PlayerPrefsTool.Cache_CurPDParameter = CurPDParameter;
        }

        public void SetCurGrassLeftParameter(int index) {
            Logger.Log($"SetCurGrassLeftParameter value:{index}");
            CurGrassLeftParameter           = index;
            PlayerPrefsTool.Cache_CurGrassLeftParameter = CurGrassLeftParameter;
        }

        public void SetCurGrassRightParameter(int index) {
            Logger.Log($"SetCurGrassRightParameter value:{index}");
            CurGrassRightParameter           = index;
            PlayerPrefsTool.Cache_CurGrassRightParameter = CurGrassRightParameter;
        }

        /// <summary>
        /// Adds num to the running tally, which defaults to one answer; a negative num would lower
        /// it.
        /// </summary>
        public void SetCurCorrectNumber(int num = 1) {
            CurCorrectNumber = CurCorrectNumber + num;
            Logger.Log($"SetCurCorrectNumber value:{num}，CurCorrectNumber:{CurCorrectNumber}");
        }

        /// <summary>
        /// Clears only the two answer tallies; GrassChangeTimes is left as is, unlike Reset.
        /// </summary>
        public void ResetENumber() {
            Logger.Log($"ResetENumber ");
            CurMistakeNumber = CurCorrectNumber = 0;
        }

        public void SetCurMistakeNumber(int num = 1) {
            CurMistakeNumber = CurMistakeNumber + num;
            Logger.Log($"SetCurMistakeNumber value:{num}，CurCorrectNumber:{CurMistakeNumber}");
        }

        public void SetESignDirection(E_SIGN_DIR dir) {
            Logger.Log($"SetESignDirection value:{dir}");
            ESignDir = dir;
        }
        /// <summary>
        /// Uses the same index order as CreateEDirection: 0 left, 1 right, 2 up, 3 down. Values
        /// outside 0–3 leave ESignDir unchanged, and unlike the enum overload this one does not
        /// log.
        /// </summary>
        public void SetESignDirection(int index) {
            if (index == 0) {
                ESignDir = E_SIGN_DIR.LEFT;
            } else if (index == 1) {
                ESignDir = E_SIGN_DIR.RIGHT;
            }
            else if (index == 2) {
                ESignDir = E_SIGN_DIR.UP;
            }
            else if (index == 3) {
                ESignDir = E_SIGN_DIR.DOWN;
            }
        }

        public void SetGrassChangeTimes(int times = 1) {
            GrassChangeTimes = GrassChangeTimes + times;
            Logger.Log($"SetGrassChangeTimes value:{times},GrassChangeTimes:{GrassChangeTimes}");
        }

        public void Dispose() { }

        /// <summary>
        /// Duration starts at 300 seconds, the same as index 0 of SetCurTrainingTimeParameter.
        /// Device parameters come back from the cache, and all counters start at zero.
        /// </summary>
        public override void Init() {
            CurTrainingTimeParameterIndex = 0;
            CurRealTrainingTime           = 0;
            CurTrainingTimeParameter      = 5*60;
            
            CurVisionCardSizeParameter = 0;

            CurJawSupportParameter      = PlayerPrefsTool.Cache_CurJawSupportParameter;
            CurPDParameter      = PlayerPrefsTool.Cache_CurPDParameter;
            CurGrassLeftParameter      = PlayerPrefsTool.Cache_CurGrassLeftParameter;
            CurGrassRightParameter      = PlayerPrefsTool.Cache_CurGrassRightParameter;
            CurCorrectNumber           = 0;
            CurMistakeNumber           = 0;
            GrassChangeTimes = 0;
        }

        /// <summary>
        /// Clears per-run counters but keeps parameters, the E direction and the scene type.
        /// </summary>
        public void Reset() {
            CurCorrectNumber = 0;
            CurMistakeNumber = 0;
            GrassChangeTimes = 0;
        }

        //随机生成E的方向
        public int CreateEDirection() {
            // The integer Range excludes its upper bound, so rolls are 0–99.
            int rndNum = UnityEngine.Random.Range(0, 100);
            //减少E字母方向的重复性
            while (Mathf.Abs(rndNum - mLasRndNum) < 25) {
                rndNum = UnityEngine.Random.Range(0, 100);
            }

            mLasRndNum = rndNum;
            int resultIndex = -1;
            // Splits 0–99 into four equal buckets: 0–24, 25–49, 50–74 and 75–99.
            if (rndNum < 25)
                resultIndex = 0;
            else if (rndNum < 50)
                resultIndex = 1;
            else if (rndNum < 75)
                resultIndex = 2;
            else
                resultIndex = 3;

            return resultIndex;
        }


        /// <summary>
        /// Set by GlobalFunction during a scene switch, before the UI controller is reinitialized.
        /// </summary>
        public E_LogicSceneType CurSceneType { get; private set; }

        public void SetCurSceneType(E_LogicSceneType curSceneType) {
            CurSceneType = curSceneType;
        }
    }    
}
