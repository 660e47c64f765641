/*
 * Remembers which device MAC opened the training view and, per MAC, the last current-parameter
 * reply. Unlike the check manager, the dictionary is created inline, so no Init call is needed.
 */
using UnityEngine;
using DG.Tweening;


namespace MyopiaControl.Scripts
{
    /// <summary>
    /// 管理数据
    /// </summary>
    public class SubGameDataManager : SQSingleton<SubGameDataManager>
    {
        /// <summary>
        /// 为了保存打开训练界面的时候使用的是哪个眼镜的mac数据
        /// </summary>
        public string CurOpenTrainViewMac { get; private set; } = string.Empty;

        private XDictionary<string, Model_cmd_resp_bt_sys_cur_param> mCurTrainingUseBTParamDict = new XDictionary<string, Model_cmd_resp_bt_sys_cur_param>();

        /// <param name="mac"></param>
        public void SetCurOpenTrainViewMac(string mac)
        {
            CurOpenTrainViewMac = mac;
        }

        /// <summary>
        /// Stores model under mac and replaces any existing value. A null model is stored as a
        /// value rather than removing the key, so GetCurTrainingUseBTParam returns null both then
        /// and for an unknown mac.
        /// </summary>
        public void SetCurTrainingUseBTParam(string mac,Model_cmd_resp_bt_sys_cur_param model = null)
        {
            if(mCurTrainingUseBTParamDict == null)
            {
                mCurTrainingUseBTParamDict = new XDictionary<string, Model_cmd_resp_bt_sys_cur_param>();
            }
            if (mCurTrainingUseBTParamDict.ContainsKey(mac))
            {
                mCurTrainingUseBTParamDict[mac] = model;
                return;
            }
            mCurTrainingUseBTParamDict.Add(mac, model);
        }

        public Model_cmd_resp_bt_sys_cur_param GetCurTrainingUseBTParam(string mac)
        {
            if(mCurTrainingUseBTParamDict.TryGetValue(mac,out Model_cmd_resp_bt_sys_cur_param value))
            {
                return value;
            }
            return null;
        }
    }
}
