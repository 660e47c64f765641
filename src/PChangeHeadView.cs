/*
 * Avatar picker with ten buttons in a grid. At Init a highlight prefab is placed under the button
 * of the current face. Each head button then moves the highlight and records a one-based HeadNum.
 * Confirm sends the zero-based id only when it differs from the stored one, and the panel stays
 * open after sending. PChangeHeadLogic reads HeadNum when the success reply comes back, stores it
 * and hides the panel, while Close just hides it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    public class PChangeHeadView : BasePanelAdapter
    {
        private GameObject HeadGridGroup;
        private Button head1;
        private Button head2;
        private Button head3;
        private Button head4;
        private Button head5;
        private Button head6;
        private Button head7;
        private Button head8;
        private Button head9;
        private Button head10;
        private Button ConfirmBt;
        private Button CloseBt;
        public Sprite HeadSprite;
        private GameObject selectHeadObj;
        public PersonMianView Pv;
        /// <summary>
        /// Counts from one, 1 to 10, matching the button names head1 to head10; the stored face id
        /// is this minus one. Public because PChangeHeadLogic reads it.
        /// </summary>
        public uint HeadNum;

        public static string PanelName
        {
            get { return "PANEL_PCHANGEHEAD_VIEW"; }
        }

        public PChangeHeadView()
        {
            panelType = EPanelType.Content;
            panelLevel = 1;
            SetPanelPrefabPath("UI/PresonUI/ChangeHeadPanel");
        }

        public override void Init()
        {
            // Set from the stored face: Faceid 0 gives HeadNum 1, so confirming without picking
            // another head sends nothing.
            HeadNum = UserManager.Faceid + 1;
            HeadGridGroup = GameObjectTool.FindChildObj(Root, "ChangeHead/HeadGridGroup");
            head1 = GameObjectTool.GetChildUIScript<Button>(Root, "ChangeHead/HeadGridGroup/head1");
            head2 = GameObjectTool.GetChildUIScript<Button>(Root, "ChangeHead/HeadGridGroup/head2");
            head3 = GameObjectTool.GetChildUIScript<Button>(Root, "ChangeHead/HeadGridGroup/head3");
            head4 = GameObjectTool.GetChildUIScript<Button>(Root, "ChangeHead/HeadGridGroup/head4");
            head5 = GameObjectTool.GetChildUIScript<Button>(Root, "ChangeHead/HeadGridGroup/head5");
            head6 = GameObjectTool.GetChildUIScript<Button>(Root, "ChangeHead/HeadGridGroup/head6");
            head7 = GameObjectTool.GetChildUIScript<Button>(Root, "ChangeHead/HeadGridGroup/head7");
            head8 = GameObjectTool.GetChildUIScript<Button>(Root, "ChangeHead/HeadGridGroup/head8");
            head9 = GameObjectTool.GetChildUIScript<Button>(Root, "ChangeHead/HeadGridGroup/head9");
            head10 = GameObjectTool.GetChildUIScript<Button>(Root, "ChangeHead/HeadGridGroup/head10");
            selectHeadObj =
                ResTool.Load<GameObject>(ResTool.GetResPath("UI/PresonUI/selectHeadObj", "prefab"));
            // The button is found by child order, not by name. The grid's child at index Faceid
            // must be the matching head button, so reordering the grid's children in the prefab
            // would mark the wrong head.
            GameObjectTool.SetParentAndReset(selectHeadObj,HeadGridGroup.transform.GetChild((int)UserManager.Faceid).gameObject);
            ConfirmBt = GameObjectTool.GetChildUIScript<Button>(Root, "ChangeHead/ConfirmBt");
            CloseBt = GameObjectTool.GetChildUIScript<Button>(Root, "ChangeHead/CloseBt");

        }


        public override void InitEvent()
        {
            base.InitEvent();
            ConfirmBt.onClick.AddListener(OnConfirmBt);
            CloseBt.onClick.AddListener(OnCloseBt);
            // Each of the ten head buttons has its own handler. Adding a head needs a field, a
            // lookup in Init, a listener here, a handler, and a sprite in PChangeHeadParame.
            head1.onClick.AddListener(OnHead1);
            head2.onClick.AddListener(OnHead2);
            head3.onClick.AddListener(OnHead3);
            head4.onClick.AddListener(OnHead4);
            head5.onClick.AddListener(OnHead5);
            head6.onClick.AddListener(OnHead6);
            head7.onClick.AddListener(OnHead7);
            head8.onClick.AddListener(OnHead8);
            head9.onClick.AddListener(OnHead9);
            head10.onClick.AddListener(OnHead10);
        }


        public override void OnHide()
        {
            base.OnHide();
        }

        public override void OnDestroy()
        {
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        private void OnConfirmBt()
        {
            SourceManager.Instance.PlayButtonAudio();

            // The comparison is in uint: Faceid 2 and HeadNum 3 give 2 == 2, so no request is
            // sent. Nothing closes the panel here; that happens on the server's success reply.
            if (UserManager.Faceid != HeadNum-1)
            {
                new REQ_cmd_updateuserface_req(HeadNum-1).Send();
            }
        }

        private void OnCloseBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            // Close only hides the panel; the picked HeadNum is not reset here.
            UIPanelManager.HidePanel(this);
        }

        /// <summary>
        /// Each head handler sets HeadNum to its own number and moves the single highlight object
        /// under that button with SetParentAndReset. Since there is one highlight object, only one
        /// head is marked at a time.
        /// </summary>
        private void OnHead1()
        {
            SourceManager.Instance.PlayButtonAudio();
            HeadNum = 1;
            GameObjectTool.SetParentAndReset(selectHeadObj, head1.gameObject);
        }

        private void OnHead2()
        {
            SourceManager.Instance.PlayButtonAudio();
            HeadNum = 2;
            GameObjectTool.SetParentAndReset(selectHeadObj, head2.gameObject);
        }

        private void OnHead3()
        {
            SourceManager.Instance.PlayButtonAudio();
            HeadNum = 3;
            GameObjectTool.SetParentAndReset(selectHeadObj, head3.gameObject);
        }

        private void OnHead4()
        {
            SourceManager.Instance.PlayButtonAudio();
            HeadNum = 4;
            GameObjectTool.SetParentAndReset(selectHeadObj, head4.gameObject);
        }

        private void OnHead5()
        {
            SourceManager.Instance.PlayButtonAudio();
            HeadNum = 5;
            GameObjectTool.SetParentAndReset(selectHeadObj, head5.gameObject);
        }

        private void OnHead6()
        {
            SourceManager.Instance.PlayButtonAudio();
            HeadNum = 6;
            GameObjectTool.SetParentAndReset(selectHeadObj, head6.gameObject);
        }

        private void OnHead7()
        {
            SourceManager.Instance.PlayButtonAudio();
            HeadNum = 7;
            GameObjectTool.SetParentAndReset(selectHeadObj, head7.gameObject);
        }

        private void OnHead8()
        {
            SourceManager.Instance.PlayButtonAudio();
            HeadNum = 8;
            GameObjectTool.SetParentAndReset(selectHeadObj, head8.gameObject);
        }

        private void OnHead9()
        {
            SourceManager.Instance.PlayButtonAudio();
            HeadNum = 9;
            GameObjectTool.SetParentAndReset(selectHeadObj, head9.gameObject);
        }

        private void OnHead10()
        {
            SourceManager.Instance.PlayButtonAudio();
            HeadNum = 10;
            // head10 is the last button, so these handlers never set HeadNum above 10.
            GameObjectTool.SetParentAndReset(selectHeadObj, head10.gameObject);
        }
    }
}
