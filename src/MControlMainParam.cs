/*
 * Holds display values for one control cell, all set by the constructor. Only WorkPath,
 * WorkStateingTx and ToolNameTx are readable outside the class.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    public class MControlMainParam
    {
        public string WorkPath = null;
        public string WorkStateingTx = null;
        public string ToolNameTx = null;
        string UserName = null;
        float SliderValueTx;
        bool IsPeople;

        public MControlMainParam(string workPath, string workStateingTx, string toolNameTx, string userName, float sliderValueTx, bool isPeople)
        {
            WorkPath = workPath;
            WorkStateingTx = workStateingTx;
            ToolNameTx = toolNameTx;
            UserName = userName;
            SliderValueTx = sliderValueTx;
            IsPeople = isPeople;
        }
    }
}
