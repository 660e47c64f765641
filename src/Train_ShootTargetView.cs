/*
 * Shows one of three 3D target models beside an E sign for a shooting training game. Init loads
 * the 3D prefab, finds the Canvas camera and the sign image, and InitData loads the three targets
 * under Content on the "3D" layer, hidden. SysGameInfo reads the synced settings, sets the sign
 * sprite and direction, and through ChangeESign and SetActiveModel rotates the sign and shows only
 * the target at B_Aindex. Hiding or destroying the view destroys the loaded 3D prefab.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    public class Train_ShootTargetView : GameTrainingBaseView
    {
        const string TAG = "Train_ShootTargetView";

        GameObject contentObj;

        List<GameObject> Gos;
        GameObject Content;
        /// <summary>
        /// Holds the three targets in load order: Target_hgs_new at 0, Target_ry_new at 1 and
        /// Target_xj_new at 2.
        /// </summary>
        List<GameObject> models;

        Vector3 mShootPosition;

        GameObject gos;

        GameObject mSelectTarget;

        Image mESign;

        SubGameSysAdjustShootTargetTrainingData mSysData;

        Camera canvasCamera;

        public Train_ShootTargetView()
        {
            SetPanelPrefabPath("Games/Game_ShootTarget/Prefabs/Game_ShootTarget");
        }

        public override void Init()
        {
            base.Init();
            
            contentObj = ResTool.Load<GameObject>("Games/Game_ShootTarget/Prefabs/3D");
            // Looks the camera up by its hierarchy path Canvas/Camera in the scene.
            canvasCamera = GameObject.Find("Canvas/Camera").GetComponent<Camera>();
            Content = GameObjectTool.FindChildObj(contentObj, "Content");
            mESign = GameObjectTool.GetChildUIScript<Image>(Root, "EBg_f/ESign");

            InitData();
        }

        void InitData()
        {
            Gos = new XList<GameObject>();
            models = new XList<GameObject>();

            // Each target is loaded, parented under Content, set on the "3D" layer and hidden
            // before being added. Its position in the list is its B_Aindex.
            GameObject obj = ResTool.Load<GameObject>("Games/Game_ShootTarget/Prefabs/Models/Target_hgs_new");
            GameObjectTool.SetParentAndReset(obj, Content);
            obj.layer = LayerMask.NameToLayer("3D");

            GameObjectTool.SetActiveSelf(obj, false);

            models.Add(obj);

            GameObject obj1 = ResTool.Load<GameObject>("Games/Game_ShootTarget/Prefabs/Models/Target_ry_new");
            GameObjectTool.SetParentAndReset(obj1, Content);
            obj1.layer = LayerMask.NameToLayer("3D");

            GameObjectTool.SetActiveSelf(obj1, false);

            models.Add(obj1);

            GameObject obj2 = ResTool.Load<GameObject>("Games/Game_ShootTarget/Prefabs/Models/Target_xj_new");
            GameObjectTool.SetParentAndReset(obj2, Content);
            obj2.layer = LayerMask.NameToLayer("3D");

            GameObjectTool.SetActiveSelf(obj2, false);

            models.Add(obj2);



        }

        public override void OnShow()
        {
            base.OnShow();

            SysGameInfo();
        }

        public override void SysGameInfo()
        {
            // If the settings are of another type, this returns before base.SysGameInfo.
            mSysData = ConnectedDeviceData.SysData as SubGameSysAdjustShootTargetTrainingData;
            if (mSysData == null)
            {
                return;
            }
            base.SysGameInfo();
            // CurPositive picks whether the positive or the negative size index sizes the sign
            // sprite.
            mESign.sprite = GetESprite(mSysData.SightingMarkType, mSysData.Picsizetype, mSysData.CurPositive ? mSysData.EPosSizeIndex : mSysData.ENegSizeIndex);
            CurESignDir = mSysData.CurESignDir;

            SetCurPositiveImage(mSysData.CurPositive);
            ChangeESign();
            SetActiveModel(mSysData.B_Aindex);
        }

        void SetActiveModel(int index)
        {
            // Activates only the target at index. An index outside 0 to 2 hides all three.
            for (int i = 0; i < models.Count; i++)
            {
                GameObjectTool.SetActiveSelf(models[i], i == index);
            }
        }

        public override void ChangeESign()
        {
            base.ChangeESign();

            var quatn = Quaternion.identity;
            // A direction other than the four listed leaves the sign unrotated.
            switch ((E_SIGN_DIR)CurESignDir)
            {
                case E_SIGN_DIR.LEFT:
                    quatn = SubGameConfig.LeftQuaternion;
                    break;
                case E_SIGN_DIR.RIGHT:
                    quatn = SubGameConfig.RightQuaternion;
                    break;
                case E_SIGN_DIR.UP:
                    quatn = SubGameConfig.UpQuaternion;
                    break;
                case E_SIGN_DIR.DOWN:
                    quatn = SubGameConfig.DownQuaternion;
                    break;
            }
            mESign.transform.localRotation = quatn;

            // Reads mSysData, so this relies on SysGameInfo having stored the settings first.
            SetActiveModel(mSysData.B_Aindex);
            GameObjectTool.SetActiveSelf(mESign.gameObject,true);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();

            // OnDestroy and OnHide both destroy the loaded 3D prefab.
            Object.Destroy(contentObj);
        }

        public override void OnHide()
        {
            base.OnHide();

            Object.Destroy(contentObj);
        }
    }
}
