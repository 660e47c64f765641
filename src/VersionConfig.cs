/*
 * Holds a version configuration that is filled from JSON. It has a numeric config Version, a Url,
 * and a Configuration with Host, Port and two Apk entries, A and B. Each Apk entry carries a
 * version code, a force flag, a CRC, an update message and a download URL. Plain get/set
 * properties let the JSON library read and write every field.
 */
using System;
using UnityEngine;

namespace MyopiaControl.Scripts
{
    public class VersionConfig : ITxtData
    {
        /// <summary>
        /// Compared as an unsigned number: the copy with the higher value is treated as newer.
        /// </summary>
        private uint version;

        public uint Version
        {
            get => version;
            set => version = value;
        }

        /// <summary>
        /// Remote address fetched to get the newest configuration.
        /// </summary>
        private string url;

        public string Url
        {
            get => url;
            set => url = value;
        }

        private Configuration config;

        public Configuration Config
        {
            get => config;
            set => config = value;
        }

        public ITxtData SetData(string content)
        {
            return null;
        }

        public class Configuration
        {
            private string host;

            public string Host
            {
                get => host;
                set => host = value;
            }

            private int port;

            public int Port
            {
                get => port;
                set => port = value;
            }

            private Apk apkA;

            public Apk ApkA
            {
                get => apkA;
                set => apkA = value;
            }

            private Apk apkB;

            public Apk ApkB
            {
                get => apkB;
                set => apkB = value;
            }
        }

        public class Apk
        {
            /// <summary>
            /// Kept as a string but parsed into System.Version when versions are compared, so it
            /// must be dotted numeric text such as 1.2.3.
            /// </summary>
            private string appVersionCode;

            public string AppVersionCode
            {
                get => appVersionCode;
                set => appVersionCode = value;
            }

            /// <summary>
            /// Only the value 1 marks the update as forced. Any other value gives an optional
            /// prompt.
            /// </summary>
            private int forceUpdate;

            public int ForceUpdate
            {
                get => forceUpdate;
                set => forceUpdate = value;
            }

            /// <summary>
            /// Matched by exact string equality against the CRC32 computed over the downloaded
            /// file, so its text format must match that result.
            /// </summary>
            private string crc;

            public string Crc
            {
                get => crc;
                set => crc = value;
            }

            private string updateMsg;

            public string UpdateMsg
            {
                get => updateMsg;
                set => updateMsg = value;
            }

            private string apkDownloadUrl;

            public string ApkDownloadUrl
            {
                get => apkDownloadUrl;
                set => apkDownloadUrl = value;
            }
        }
    }
}
