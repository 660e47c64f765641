/*
 * Shows an eye-position check panel: a line and a point whose colours and orientation follow a
 * check counter, with the line moved to positions the device reports. OnShow sends a move request
 * for the connected device's MAC. OnEyePosSync then handles each eye-position response: it adopts
 * a new CheckCount, restyles through InitShow, and places the line. The confirm button advances
 * checkCount locally, restyles, then sends a confirm request, so the view's counter and the
 * device's meet in that shared field. Init must run first, because InitShow and the sync handler
 * use the components and sprites it caches.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    public class EyePosCheckView : TrainningTypeBaseView
    {
        private Button spreadBt;
        private Text mBeginTextButton;
        private Button mSureBt;
        private Transform line;
        private RectTransform point;
        private Image lineImg, pointImg;

        /// <summary>
        /// Count of confirmed steps. InitShow uses checkCount / 3 to pick the style, and both
        /// OnSure and incoming responses change it.
        /// </summary>
        public uint checkCount;
        /// <summary>
        /// Sprites keyed by name, filled in Init and looked up by InitShow with the same four keys.
        /// </summary>
        Dictionary<string, Sprite> imgs;
        public EyePosCheckView() { SetPanelPrefabPath("UI/M_Prefabs/CheckEyePosItem"); }

        public override void Init()
        {
            base.Init();
            spreadBt = GameObjectTool.GetChildUIScript<Button>(Root, "spreadBt");
            mSureBt = GameObjectTool.GetChildUIScript<Button>(Root, "SureButton");
            mBeginTextButton = GameObjectTool.GetChildUIScript<Text>(Root, "Down/BeginButton/Text");
            line = GameObjectTool.FindChildObj(Root, "line").transform;
            point = GameObjectTool.GetChildUIScript<RectTransform>(Root, "point");

            lineImg = GameObjectTool.GetChildUIScript<Image>(Root, "line");
            pointImg = GameObjectTool.GetChildUIScript<Image>(Root, "point");
            // The dictionary is created only once, so a repeated Init reuses it and just replaces
            // the four entries.
            if (imgs == null)
                imgs = new Dictionary<string, Sprite>();
            imgs["red_line"] = Resources.Load<Sprite>("UI/Textures/EyePos/red_line");
            imgs["blue_line"] = Resources.Load<Sprite>("UI/Textures/EyePos/blue_line");
            imgs["red_point"] = Resources.Load<Sprite>("UI/Textures/EyePos/red_point");
            imgs["blue_point"] = Resources.Load<Sprite>("UI/Textures/EyePos/blue_point");
        }

        public override void InitEvent()
        {
            base.InitEvent();
            spreadBt.onClick.AddListener(OnSpread);
            mSureBt.onClick.AddListener(OnSure);
            // Subscribes to eye-position responses. RemoveEvent unregisters the same handler, and
            // OnHide calls RemoveEvent.
            SQSingleton<InnerNetBridge>.Instance.Regist(NetProtocols.cmd_resp_bt_eye_pos, OnEyePosSync);
        }
        public override void RemoveEvent()
        {
            base.RemoveEvent();
            Logger.Log("EyePosCheckView RemoveEvent");
            SQSingleton<InnerNetBridge>.Instance.Remove(NetProtocols.cmd_resp_bt_eye_pos, OnEyePosSync);
        }

        public override void OnShow()
        {
            base.OnShow();
            // Sent each time the panel shows, for the connected device's MAC. Positions then
            // arrive through OnEyePosSync.
            REQ_cmd_req_bt_eye_pos_move req = new REQ_cmd_req_bt_eye_pos_move(ConnectedDeviceData.Mac);
            req.Send();
        }
        public override void OnHide()
        {
            base.OnHide();
            RemoveEvent();
        }

        public override void OnUpdate(float delTime)
        {
            base.OnUpdate(delTime);
        }

        public override void SysSpeechRecognize(Model_cmd_resp_bt_e_identify_results model)
        {
            base.SysSpeechRecognize(model);
        }

        public override void SysGameInfo()
        {
            base.SysGameInfo();
            // The cast gives null when the shared sys data is another type, and then nothing is
            // logged.
            mSysData = ConnectedDeviceData.SysData as SubGameSysEyePosCheckData;
            if (mSysData == null)
                return;
            Logger.Log($"mSysData " + JsonUtility.ToJson(mSysData));
        }

        private bool mPause = true;
        /// <summary>
        /// Setting this also relabels the begin button, with one text while paused and another
        /// while running.
        /// </summary>
        private bool IsPause
        {
            get => mPause;
            set
            {
                mPause = value;
                GameObjectTool.SetText(mBeginTextButton, mPause ? "开始" : "暂停");
            }
        }

        void OnEyePosSync(Resp resp)
        {
            Model_cmd_resp_bt_eye_pos model = resp.model as Model_cmd_resp_bt_eye_pos;
            // Drops responses for other devices. When ConnectedDeviceData is null, the MAC check
            // is skipped and the response is used.
            if (ConnectedDeviceData != null && model.Mac != ConnectedDeviceData.Mac) return;
            // Restyles only when the device's count differs from the local one. After OnSure has
            // already advanced checkCount, a response carrying that same count leaves the sprites
            // alone.
            if (checkCount != model.CheckCount)
            {
                checkCount = model.CheckCount;
                InitShow();
            }
            // PosX and PosY become the line's local position. The point is not moved here, only
            // made visible.
            line.localPosition = new Vector3(model.PosX, model.PosY, 0);
            point.gameObject.SetActive(true);
            line.gameObject.SetActive(true);
        }

        void OnFinish()
        {
        }

        void OnSpread()
        {
            SourceManager.Instance.PlayButtonAudio();
            OnFinish();
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_GAMEITEM_OPEN", ConnectedDeviceData);
        }

        SubGameSysEyePosCheckData mSysData;
        void OnSure()
        {
            SourceManager.Instance.PlayButtonAudio();
            // The count is advanced and the view restyled before the request goes out, so the
            // display does not wait for a response.
            checkCount++;
            InitShow();
            new REQ_cmd_req_bt_eye_pos_sure(ConnectedDeviceData.Mac).Send();
        }

        void InitShow()
        {
            int i = (int)checkCount / 3;
            switch (i)
            {
                case 0:
                    line.localEulerAngles = Vector3.zero;
                    lineImg.sprite = imgs["blue_line"];
                    pointImg.sprite = imgs["red_point"];
                    break;
                case 1:
                    line.localEulerAngles = Vector3.zero;
                    lineImg.sprite = imgs["red_line"];
                    pointImg.sprite = imgs["blue_point"];
                    break;
                case 2:
                    line.localEulerAngles = new Vector3(0, 0, 90f);
                    lineImg.sprite = imgs["blue_line"];
                    pointImg.sprite = imgs["red_point"];
                    break;
                case 3:
                    line.localEulerAngles = new Vector3(0, 0, 90f);
                    lineImg.sprite = imgs["red_line"];
                    pointImg.sprite = imgs["blue_point"];
                    break;
                default:
                    break;
            }
        }
    }
}
