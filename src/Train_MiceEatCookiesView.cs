/*
 * Shows a food picture with an E sign on it for a mouse-and-cookie training game and refreshes it
 * from the connected device's synced settings. SysGameInfo reads those settings, picks the E sign
 * sprite and direction, and calls ChangeESign, which rotates the sign and makes the food visible.
 * It then loads the food texture named by FoodName and resizes the image to the texture's native
 * size.
 */
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    public class Train_MiceEatCookiesView : GameTrainingBaseView
    {
        GameObject mFood_f;
        Image mFood_fImage;
        Image mESign;

        SubGameSysAdjustMiceEatCookiesTrainingData mSysData;

        public Train_MiceEatCookiesView()
        {
            SetPanelPrefabPath("Games/Game_MiceEatCookies/Game_MiceEatCookies");
        }

        public override void Init()
        {
            base.Init();

            mFood_f = GameObjectTool.FindChildObj(Root, "Food_f");
            mFood_fImage = GameObjectTool.GetChildUIScript<Image>(Root, "Food_f");
            mESign = GameObjectTool.GetChildUIScript<Image>(Root, "Food_f/EBg_f/ESign");

            // The food stays hidden until ChangeESign first runs.
            GameObjectTool.SetActiveSelf(mFood_f,false);
        }

        public override void OnShow()
        {
            base.OnShow();

            SysGameInfo();
        }

        public override void SysGameInfo()
        {
            // If the settings are of another type, this logs and returns before base.SysGameInfo.
            mSysData = ConnectedDeviceData.SysData as SubGameSysAdjustMiceEatCookiesTrainingData;
            if (mSysData == null)
            {
                Logger.Log("SysGameInfo SubGameSysAdjustMiceEatCookiesTrainingData==null");
                return;
            }

            base.SysGameInfo();

            mESign.sprite = GetESprite(mSysData.SightingMarkType, mSysData.Picsizetype, mSysData.CurPositive ? mSysData.EPosSizeIndex : mSysData.ENegSizeIndex);
            // CurESignDir has to be set before ChangeESign reads it below.
            CurESignDir = mSysData.CurESignDir;

            SetCurPositiveImage(mSysData.CurPositive);
            ChangeESign();
            mFood_fImage.sprite = ResTool.Load<Sprite>(ResTool.GetResPath("Texture/Games/Game_MiceEatCookies/" + mSysData.FoodName, "png"));
            mFood_fImage.SetNativeSize();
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
            ResTool.Load<Sprite>(ResTool.GetResPath("Texture/Games/Game_MiceEatCookies/" + mSysData.FoodName, "png"));

            // Both the food and the sign are switched on, so the first call reveals the hidden
            // food.
            GameObjectTool.SetActiveSelf(mFood_f,true);
            GameObjectTool.SetActiveSelf(mESign.gameObject,true);
        }
    }
}
