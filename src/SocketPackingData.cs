/*
 * Serializable packet record holding protocol, sub-protocol, version and a data string, and it can
 * be built from JSON through JsonUtility. Each assignment path goes through SetSocketPackingData,
 * which also rebuilds DataDS with Data written by WriteString32.
 */
using UnityEngine;

namespace MyopiaControl.Scripts
{
    [System.Serializable]
    public class SocketPackingData
    {
        public ushort Protocol;
        public ushort SubProtocol;
        public ushort Version;
        public string Data;
        public DataStream DataDS;

        public SocketPackingData(string json)
        {
            // JsonUtility fills a temporary instance, and Copy then moves its fields here so that
            // DataDS is rebuilt as well.
            SocketPackingData data = JsonUtility.FromJson<SocketPackingData>(json);
            Copy(data);
        }

        public void SetSocketPackingData(ushort protocol, ushort subProtocol, ushort version, string data)
        {
            this.Protocol = protocol;
            this.SubProtocol = subProtocol;
            this.Version = version;
            this.Data = data;

            // A new stream is created on each call, so DataDS always reflects the latest Data.
            this.DataDS = new DataStream(true);
            DataDS.WriteString32(this.Data);
        }
        public void Copy(SocketPackingData packingData)
        {
            SetSocketPackingData(packingData.Protocol, packingData.SubProtocol, packingData.Version, packingData.Data);
        }
    }
}
