/*
 * Shows one 3D model from a fixed set beside an E sign for a ring toss training game. Init loads
 * the 3D prefab, with its camera and Content node, and InitData loads each named model under
 * Content, sets it on the "3D" layer, positions it and hides it. SysGameInfo reads the synced
 * settings, sets the sign sprite and direction, and through ChangeESign and SetActiveModel rotates
 * the sign and shows only the model at B_AIndex. Hiding or destroying the view destroys the loaded
 * 3D prefab.
 */
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    public class Train_RingtossView : GameTrainingBaseView
    {
        const string TAG = "Train_RingtossView";

        RectTransform mRawImage;
        GameObject Content;
        /// <summary>
        /// Models in load order. B_AIndex from the synced settings is an index into this list.
        /// </summary>
        XList<GameObject> models;

        int curEId;

        Vector3 originalVec;

        Camera mCamera;
        Vector3 originalCamera;

        GameObject threeGo;

        Image mESign;

        SubGameSysAdjustRingtossTrainingData mSysData;

        public Train_RingtossView()
        {
            SetPanelPrefabPath("Games/Game_Ringtoss/Prefabs/Game_Ringtoss");
        }

        public override void Init()
        {
            base.Init();

            threeGo = ResTool.Load<GameObject>("Games/Game_Ringtoss/Prefabs/3D");
            Content = GameObjectTool.FindChildObj(threeGo, "Content");
            // The camera under the 3D prefab. CenterObject uses it to map screen points to world
            // points.
            mCamera = threeGo.transform.Find("Camera").GetComponent<Camera>();

            mESign = GameObjectTool.GetChildUIScript<Image>(Root, "EBg_f/ESign");

            InitData();
        }

        void InitData()
        {
            // Loads 35 models whose index is their call order, from apple1 at 0 to zhishengji at
            // 34. Reordering these calls changes which model each B_AIndex shows.
            models = new XList<GameObject>();

            InitMode("apple1");
            InitMode("apple2");
            InitMode("baicai");
            InitMode("bingjilin1");
            InitMode("bingjilin2");
            InitMode("bingjilin3");
            InitMode("bingjilin4");
            InitMode("blue");
            InitMode("duck");
            InitMode("fengmi");
            InitMode("greenapple");
            InitMode("hanbao");
            InitMode("huluobo");
            InitMode("jitui");
            InitMode("jiu1");
            InitMode("jiu2");
            InitMode("jiyahu");
            InitMode("juzi");
            InitMode("kele");
            InitMode("nangua");
            InitMode("niujiaobao");
            InitMode("pizza");
            InitMode("potato");
            InitMode("red");
            InitMode("redapple");
            InitMode("tea");
            InitMode("tiantianquan1");
            InitMode("tiantianquan2");
            InitMode("tiantianquan3");
            InitMode("tusi");
            InitMode("xilanhua");
            InitMode("xuegao1");
            InitMode("xuegao2");
            InitMode("xuegao3");
            InitMode("zhishengji");
        }

        void InitMode(string name)
        {
            var go = ResTool.Load<GameObject>("Games/Game_Ringtoss/Prefabs/models/" + name);
            GameObjectTool.SetParentAndReset(go, Content);
            // Puts each model on the layer named "3D", the same layer used for the shooting-target
            // models.
            go.layer = LayerMask.NameToLayer("3D");

            // The world position is set after parenting, so every model starts at (0, -1, -2)
            // whatever the Content node's transform is.
            go.transform.position = new Vector3(0, -1, -2);

            GameObjectTool.SetActiveSelf(go, false);
            models.Add(go);
        }

        void CenterObject(GameObject go)
        {
            // Takes the screen centre (integer-halved width and height) at the camera's near clip
            // distance, converts it to world space and moves the object there.
            Vector3 mobilePos = new Vector3(Screen.width / 2, Screen.height / 2, mCamera.nearClipPlane);
            Vector3 worldPos = mCamera.ScreenToWorldPoint(mobilePos);
            go.transform.position = worldPos;
        }

        void SetActiveModel(int index)
        {
            // Activates only the model at index. A negative or too-large index hides every model.
            for (int i = 0; i < models.Count; i++)
            {
                GameObjectTool.SetActiveSelf(models[i], i == index);
            }
        }

        public override void OnShow()
        {
            base.OnShow();

            SysGameInfo();
        }

        public override void SysGameInfo()
        {
            // If the settings are of another type, this returns before base.SysGameInfo.
            mSysData = ConnectedDeviceData.SysData as SubGameSysAdjustRingtossTrainingData;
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
            SetActiveModel(mSysData.B_AIndex);
        }

        public override void ChangeESign()
        {
            base.ChangeESign();
            var quatn = Quaternion.identity;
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
            SetActiveModel(mSysData.B_AIndex);
            GameObjectTool.SetActiveSelf(mESign.gameObject,true);
        }

        public override void OnHide()
        {
            base.OnHide();

            // OnHide and OnDestroy both destroy the loaded 3D prefab.
            Object.Destroy(threeGo);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();

            Object.Destroy(threeGo);
        }
    }
}
