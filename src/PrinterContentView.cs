/*
 * Lets the user enter a printer's MAC address as six uppercase alphanumeric fields, connects to
 * it, and prints the pending job once the connection reports success. OnShow reads the job from
 * the panel parameters and prefills the fields from the cached address. OnConnected joins the
 * fields with colons, caches the result and connects. PrinterStateChange, called from
 * PrinterContentLogic, closes the loading tip and, on success, destroys the panel and sends the
 * job.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Text.RegularExpressions;
using System.Text;
using Newtonsoft.Json.Linq;
using System;

namespace MyopiaControl.Scripts
{
    public class PrinterContentView : BasePanelAdapter
    {
        public static string PanelName => "PANEL_PRINTER_VIEW";
        private InputField m_1_InputField;
        private InputField m_2_InputField;
        private InputField m_3_InputField;
        private InputField m_4_InputField;
        private InputField m_5_InputField;
        private InputField m_6_InputField;
        private Button mBackBt;
        private Button mConnectButton;
        private PrinterContentData mPrinterDataJson;

        public PrinterContentView()
        {
            panelType = EPanelType.Content;
            panelLevel = 1;
            SetPanelPrefabPath("UI/UserManager/PrinterConnectPanel");
        }

        public override void Init()
        {
            base.Init();
            m_1_InputField = GameObjectTool.GetChildUIScript<InputField>(Root, "1_InputField");
            m_2_InputField = GameObjectTool.GetChildUIScript<InputField>(Root, "2_InputField");
            m_3_InputField = GameObjectTool.GetChildUIScript<InputField>(Root, "3_InputField");
            m_4_InputField = GameObjectTool.GetChildUIScript<InputField>(Root, "4_InputField");
            m_5_InputField = GameObjectTool.GetChildUIScript<InputField>(Root, "5_InputField");
            m_6_InputField = GameObjectTool.GetChildUIScript<InputField>(Root, "6_InputField");
            mBackBt = GameObjectTool.GetChildUIScript<Button>(Root, "BackBt");
            mConnectButton = GameObjectTool.GetChildUIScript<Button>(Root, "ConnectButton");
        }

        public override void InitEvent()
        {
            base.InitEvent();
            mConnectButton.onClick.AddListener(OnConnected);
            mBackBt.onClick.AddListener(OnCancel);
            // Each field filters its own text: a value made only of letters and digits is
            // uppercased, and anything else clears the whole field, not just the bad character.
            m_1_InputField.onValueChanged.AddListener(arg0 => 
            {
                m_1_InputField.text = GetInputRightContent(arg0);
            });
            m_2_InputField.onValueChanged.AddListener(arg0 =>
            {
                m_2_InputField.text = GetInputRightContent(arg0);
            });
            m_3_InputField.onValueChanged.AddListener(arg0 =>
            {
                m_3_InputField.text = GetInputRightContent(arg0);
            });
            m_4_InputField.onValueChanged.AddListener(arg0 =>
            {
                m_4_InputField.text = GetInputRightContent(arg0);
            });
            m_5_InputField.onValueChanged.AddListener(arg0 =>
            {
                m_5_InputField.text = GetInputRightContent(arg0);
            });
            m_6_InputField.onValueChanged.AddListener(arg0 =>
            {
                m_6_InputField.text = GetInputRightContent(arg0);
            });
        }

        /// <summary>
        /// For example "a1f" becomes "A1F" while "a1-" becomes an empty string; an empty input
        /// matches the pattern and stays empty.
        /// </summary>
        private string GetInputRightContent(string arg)
        {
            Regex regex = new Regex(@"^[a-zA-Z0-9]*$");
            if (regex.IsMatch(arg))
            {
                return arg.ToUpper();
            }
            return "";
        }

        void OnConnected()
        {
            SourceManager.Instance.PlayButtonAudio();
            // The loading tip stays until PrinterStateChange closes it, whatever the result.
            PanelEventsCenter.sNotifier.DispatchCmd(PanelEvents.PANEL_LOADING_OPEN,LoadingParame.Get().Init("正在连接热敏打印机，请稍后",0.5f));
            StringBuilder str = new StringBuilder();
            str.Append(m_1_InputField.text);
            str.Append(":");
            str.Append(m_2_InputField.text);
            str.Append(":");
            str.Append(m_3_InputField.text);
            str.Append(":");
            str.Append(m_4_InputField.text);
            str.Append(":");
            str.Append(m_5_InputField.text);
            str.Append(":");
            str.Append(m_6_InputField.text);
            // Six fields give a string such as "AB:CD:EF:01:23:45"; empty fields still keep their
            // colons, as in "AB::EF:01:23:45".
            var strmac = str.ToString();
            // Cached before connecting, so a failed attempt still prefills the same address the
            // next time the panel is shown.
            PlayerPrefsTool.Cache_PrinterMAC = strmac;
            Printer.Instance.ConnectPrinter(strmac);
        }

        void OnCancel()
        {
            SourceManager.Instance.PlayButtonAudio();
            UIPanelManager.DestroyPanel(this);
        }

        public override void OnHide()
        {
            base.OnHide();
        }

        public override void OnShow()
        {
            base.OnShow();
            // The job comes from PrinterContentLogic.Active and is kept for PrinterStateChange.
            mPrinterDataJson = m_params as PrinterContentData;

            Logger.Log($"mPrinterDataJson:{mPrinterDataJson.printerJson},{mPrinterDataJson.printerType}");

            // With a cached address, all six fields are cleared and then filled from its
            // colon-separated parts. Parts past six are ignored and missing parts leave fields
            // empty, so "AB:CD" fills only the first two.
            var macAddress = PlayerPrefsTool.Cache_PrinterMAC;
            if(!string.IsNullOrWhiteSpace(macAddress))
            {
                var imList = new List<InputField>();
                imList.Add(m_1_InputField);
                imList.Add(m_2_InputField);
                imList.Add(m_3_InputField);
                imList.Add(m_4_InputField);
                imList.Add(m_5_InputField);
                imList.Add(m_6_InputField);
                imList.ForEach(input => input.text = "");
                var mList = macAddress.Split(':');
                for (int i = 0, imax = mList.Length; i < imax; i++)
                {
                    if(imList.Count > i)
                        imList[i].text = mList[i];
                }
            }
        }

        public override void OnDestroy()
        {

        }

        public override void Dispose()
        {
            base.Dispose();
        }

        public void PrinterStateChange(int v)   //0连接成功 //1 失败
        {
            PanelEventsCenter.sNotifier.DispatchCmd(PanelEvents.PANEL_LOADING_CLOSE, null);
            // Only success destroys the panel and prints; any other value leaves it open with the
            // entered address so the user can retry.
            if(v==0)
            {
                UIPanelManager.DestroyPanel(this);
                // The job is sent after the panel is destroyed, using the type and JSON stored in
                // OnShow.
                Printer.Instance.PrinterContent(mPrinterDataJson.printerType, mPrinterDataJson.printerJson);
            }
        }
    }
}
