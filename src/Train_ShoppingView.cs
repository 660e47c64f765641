/*
 * Runs a supermarket shopping training screen in which a goods picture carrying an E sign falls
 * down the screen and is sent either to the shopping cart or to the ashcan. Init finds the scene
 * parts and loads three sprite categories plus three backgrounds. SysGameInfo then copies a synced
 * snapshot (background, food, speed, position, state, E sign) onto the view. UpdateTime moves the
 * goods down only while the state is Normal. CorrectAnswer and WrongAnswer play the cart or ashcan
 * result, and OnDestroy destroys the loaded goods sprites.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace MyopiaControl.Scripts
{
    /// <summary>
    /// 超市购物训练
    /// </summary>
    public class Train_ShoppingView : GameTrainingBaseView
    {
        /// <summary>
        /// Goods sprites grouped by category, snack, fruit and seafood in that order, indexed by
        /// the same value as bgImgs, so background i always pairs with category i.
        /// </summary>
        List<List<Sprite>> imgs;
        List<Sprite> bgImgs;
        Image bg; // 背景
        Transform goods; // 物品
        Transform successImg; // 成功
        Transform moveCart; // 购物车
        Image goodsImg; // 物品图片
        Animator ashcanAnimator; // 垃圾桶
        Animator shoppingCartAnimator; // 购物车
        Transform ashcanTransform; // 垃圾桶
        Transform shoppingCartTransform; // 购物车
        Transform ashcanPoint; // 扔
        Transform shoppingCartPoint; // 购物
        Transform topPoint; // 默认位置
        Image mESign;
        /// <summary>
        /// Chooses what UpdateTime does each frame; only Normal moves the goods.
        /// </summary>
        GoodsState curGoodsState;
        int curImgIdx = 0; // 背景
        int curFoodIdx = 0; // 食物
        float speed = 0.5f;
        SubGameSysAdjustShopingTrainingData mSysData;
        /// <summary>
        /// SysGameInfo casts the synced integer GameState to this enum, so the numeric values 0 to
        /// 3 must stay in this order.
        /// </summary>
        enum GoodsState
        {
            Ready = 0,
            Normal,// 正常移动状态
            Result,// 判断结果状态
            ToNext,// 到下一关
        }

        public Train_ShoppingView()
        {
            SetPanelPrefabPath("Games/Game_Shopping/Prefabs/Game_Shopping");
        }
        public override void Init()
        {
            base.Init();
            bg = Root.GetComponent<Image>();
            goods = Root.transform.Find("goods");
            goodsImg = goods.GetComponent<Image>();
            successImg = Root.transform.Find("successImg");
            mESign = GameObjectTool.GetChildUIScript<Image>(Root, "goods/EBg_f/ESign");
            moveCart = Root.transform.Find("moveCart");
            ashcanTransform = Root.transform.Find("ashcan");
            shoppingCartTransform = Root.transform.Find("shoppingCart");
            ashcanAnimator = ashcanTransform.GetComponent<Animator>();
            shoppingCartAnimator = shoppingCartTransform.GetComponent<Animator>();
            ashcanPoint = ashcanTransform.Find("point");
            shoppingCartPoint = shoppingCartTransform.Find("point");
            topPoint = Root.transform.Find("topPoint");
            // The insertion order of the three Add calls below sets the category index: 0 snack
            // (24 sprites), 1 fruit (15), 2 seafood (14), matching bg_0 to bg_2.
            imgs = new List<List<Sprite>>(3);
            List<Sprite> snack = new List<Sprite>();
            string[] names = new string[] { "aoliao", "apple", "binghongcha", "fenda", "hanbaobao", "huangyou", "jiandan",
                "jiandantusi","jichi","jidan","jitui","mianbao","mianbao1","milk","nailao","nailao2",
                "niuyouguo","qiaokeli","shupian","tianfuluo","tusi","xilanhua","ximilu","yinliao"};
            for (int i = 0; i < names.Length; i++)
            {
                snack.Add(ResTool.LoadNoInstantiate<Sprite>("Texture/Games/Game_Shopping/snack/" + names[i]));
            }
            imgs.Add(snack);

            List<Sprite> fruit = new List<Sprite>();
            names = new string[] { "boluo", "caomei", "hamigua", "huolongguo","juzi","lizi","ningmeng",
                "niuyouguo","pingguo","putao","shanzhu","shiliu","shuimitao","xiangjiao","xigua",
            };
            for (int i = 0; i < names.Length; i++)
            {
                fruit.Add(ResTool.LoadNoInstantiate<Sprite>("Texture/Games/Game_Shopping/fruit/" + names[i]));
            }
            imgs.Add(fruit);
            List<Sprite> seafood = new List<Sprite>();
            names = new string[] { "bazhuayu", "beike", "dayu", "haidan","manyu","pangxie","qingkou",
                "rourou","sanwenyu","shenghao","xia","xiaoxia","xiaoyu","youyu"
            };
            for (int i = 0; i < names.Length; i++)
            {
                seafood.Add(ResTool.LoadNoInstantiate<Sprite>("Texture/Games/Game_Shopping/seafood/" + names[i]));
            }
            imgs.Add(seafood);
            bgImgs = new List<Sprite>();
            for (int i = 0; i < 3; i++)
            {
                bgImgs.Add(ResTool.LoadNoInstantiate<Sprite>("Texture/Games/Game_Shopping/bg_" + i));
            }
        }

        /// <summary>
        /// 换背景
        /// </summary>
        void ChangeBg()
        {
            // Puts the goods back at the top and hides the ashcan and cart images while the moving
            // cart crosses the screen.
            curGoodsState = GoodsState.Ready;
            goods.position = topPoint.position;
            ashcanTransform.GetComponent<Image>().enabled = false;
            shoppingCartTransform.GetComponent<Image>().enabled = false;
            // With integer arguments Random.Range excludes its maximum, so this always adds 1 and
            // the index cycles 0, 1, 2, 0; for example 2 becomes (2 + 1) % 3 = 0.
            curImgIdx = (curImgIdx + UnityEngine.Random.Range(1, 2)) % 3;
            moveCart.localPosition = new Vector3(1200, moveCart.localPosition.y, 0);
            moveCart.gameObject.SetActive(true);
            // The cart slides from x 1200 to x -1200 over 3 seconds; the bins reappear and the new
            // background is applied only when the tween finishes.
            moveCart.DOLocalMoveX(-1200, 3).OnComplete(() =>
            {
                ashcanTransform.GetComponent<Image>().enabled = true;
                shoppingCartTransform.GetComponent<Image>().enabled = true;
                bg.sprite = bgImgs[curImgIdx];
                moveCart.gameObject.SetActive(false);
            });
        }

        public override void SetParams<T>(T @params)
        {
            base.SetParams(@params);
        }
        public override void OnShow()
        {
            base.OnShow();

            SysGameInfo();
        }

        public override void SysGameInfo()
        {
            // If the synced data is missing or of another type, the method logs and returns, and
            // the view keeps whatever state it had.
            mSysData = ConnectedDeviceData.SysData as SubGameSysAdjustShopingTrainingData;
            if (mSysData == null)
            {
                Logger.Log("SysGameInfo SubGameSysAdjustMiceEatCookiesTrainingData==null");
                return;
            }
            base.SysGameInfo();

            // The E sign size index comes from EPosSizeIndex or ENegSizeIndex, depending on
            // CurPositive.
            mESign.sprite = GetESprite(mSysData.SightingMarkType, mSysData.Picsizetype, mSysData.CurPositive ? mSysData.EPosSizeIndex : mSysData.ENegSizeIndex);
            // CurESignDir has to be set before ChangeESign runs, because ChangeESign reads it to
            // pick the rotation.
            CurESignDir = mSysData.CurESignDir;
            SetCurPositiveImage(mSysData.CurPositive);
            ChangeESign();

            // curImgIdx is set before the goods lookup because it selects both the background and
            // the category; FoodIdx must be below that category's count, for example at most 13
            // for seafood.
            curImgIdx = mSysData.BgImgIdx;
            curFoodIdx = mSysData.FoodIdx;
            speed = mSysData.FoodSpeed;
            bg.sprite = bgImgs[curImgIdx];
            goodsImg.sprite = imgs[curImgIdx][curFoodIdx];
            goodsImg.SetNativeSize();
            curGoodsState = (GoodsState)mSysData.GameState;
            goods.localPosition = new Vector2(0, mSysData.FoodPos);
            // A snapshot taken in the Result state replays the cart or ashcan animation that
            // matches the synced result.
            if (curGoodsState == GoodsState.Result)
            {
                if (mSysData.Result)
                {
                    CorrectAnswer();
                }
                else
                {
                    WrongAnswer();
                }
            }
        }

        /// <summary>
        /// 换E字
        /// </summary>
        public override void ChangeESign()
        {
            base.ChangeESign();
            // Direction values outside the four cases leave the sign unrotated.
            Quaternion dir = Quaternion.identity;
            switch ((E_SIGN_DIR)CurESignDir)
            {
                case E_SIGN_DIR.LEFT:
                    dir = SubGameConfig.LeftQuaternion;
                    break;
                case E_SIGN_DIR.RIGHT:
                    dir = SubGameConfig.RightQuaternion;
                    break;
                case E_SIGN_DIR.UP:
                    dir = SubGameConfig.UpQuaternion;
                    break;
                case E_SIGN_DIR.DOWN:
                    dir = SubGameConfig.DownQuaternion;
                    break;
            }

            mESign.transform.localRotation = dir;
            GameObjectTool.SetActiveSelf(goods.gameObject, true);
            GameObjectTool.SetActiveSelf(mESign.gameObject, true);
        }
        public override bool UpdateTime(float delTime)
        {
            // While paused, the goods are not moved, but the base timer is still called.
            if (mIsPause)
                return base.UpdateTime(delTime);
            //  物体下移
            if (curGoodsState == GoodsState.Normal)
            {
                // Moves at speed units per second along the goods' local down axis, scaled by
                // Time.deltaTime rather than by delTime.
                goods.Translate(speed * Time.deltaTime * Vector3.down);
            }

            return base.UpdateTime(delTime);

        }
        public void CorrectAnswer()
        {
            // The goods fly to the cart point in 0.33 s, then the success image scales up over
            // another 0.33 s. After that it is reset to zero scale and the goods return to the
            // top.
            goods.DOMove(shoppingCartPoint.position, 0.33f).OnComplete(() =>
            {
                // Turning the object off and back on makes the Animator start again from its
                // default state, so the cart animation replays every time.
                shoppingCartAnimator.gameObject.SetActive(false);
                shoppingCartAnimator.gameObject.SetActive(true);
                shoppingCartAnimator.enabled = true;
                successImg.DOScale(Vector3.one * 1, 0.33f).OnComplete(() =>
                {
                    successImg.localScale = Vector3.zero;
                    goods.position = topPoint.position;
                });
            });
        }
        public void WrongAnswer()
        {
            // Setting Result here stops UpdateTime from moving the goods while they fly to the
            // ashcan.
            curGoodsState = GoodsState.Result;
            goods.DOMove(ashcanPoint.position, 0.33f).OnComplete(() =>
            {
                ashcanAnimator.gameObject.SetActive(false);
                ashcanAnimator.gameObject.SetActive(true);
                ashcanAnimator.enabled = true;
                goods.position = topPoint.position;
            });
        }
        public override void OnHide()
        {
            base.OnHide();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // Each goods sprite is destroyed and every reference nulled, so imgs must not be used
            // after this call.
            if (imgs != null && imgs.Count > 0)
            {
                for (int i = 0; i < imgs.Count; i++)
                {
                    for (int j = 0; j < imgs[i].Count; j++)
                    {
                        GameObject.Destroy(imgs[i][j]);
                        imgs[i][j] = null;
                    }
                    imgs[i] = null;
                }
                imgs = null;
            }
        }
    }
}
