/*
 * Holds five training parameters read from a JSON string. Paraser lets LitJson build a temporary
 * instance, copies its five values into this one, logs them and returns this, so the call can be
 * chained onto construction.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

namespace MyopiaControl.Scripts
{
    public class TrainingParametersData
    {
        public int CurVisionCardSizeParameter { get; private set; }
        public int CurJawSupportParameter { get; private set; }
        public int CurPDParameter { get; private set; }
        public int CurGrassLeftParameter { get; private set; }
        public int CurGrassRightParameter { get; private set; }

        public TrainingParametersData Paraser(string json)
        {
            Logger.Log("TrainingParametersData Paraser json:" + json);
            // Parsing finishes before any field of this instance is assigned, so a parse error
            // leaves the old values in place.
            TrainingParametersData data = JsonMapper.ToObject<TrainingParametersData>(json);
            CurVisionCardSizeParameter = data.CurVisionCardSizeParameter;
            CurJawSupportParameter = data.CurJawSupportParameter;
            CurPDParameter = data.CurPDParameter;
            CurGrassLeftParameter = data.CurGrassLeftParameter;
            CurGrassRightParameter = data.CurGrassRightParameter;
            Logger.Log($"CurVisionCardSizeParameter:{CurVisionCardSizeParameter},CurJawSupportParameter:{CurJawSupportParameter}," +
                $"CurPDParameter:{CurPDParameter},CurGrassLeftParameter:{CurGrassLeftParameter},CurGrassRightParameter:{CurGrassRightParameter}");
            return this;
        }
    }
}
