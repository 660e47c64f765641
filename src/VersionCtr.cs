using System;
using System.Collections;
using System.IO;
using System.Net.Sockets;
using System.Text;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using File = System.IO.File;

namespace MyopiaControl.Scripts
{
    public partial class VersionCtr : MonoBehaviour
    {
        protected static VersionCtr sInstance;
        public static VersionCtr Instance => sInstance;

        private VersionConfig mStreamVersionConfig;
        private VersionConfig mLocalVersionConfig;

        public static void Init()
        {
            GameObjectTool.GetOrAddComponent<VersionCtr>(UICanvasManager.Instance.gameObject);
        }

        public VersionConfig LocalVersionConfig => mLocalVersionConfig;

        private VersionConfig mNetVersionConfig;

        private UnityWebRequest mDownloadAPKUnityWebRequest;
        private Coroutine mDownloadAPKCoroutine;

        private AndroidJavaClass androidJavaClass;
        private AndroidJavaObject androidJavaObject;
        private AndroidJavaClass customToolClass;
        private AndroidJavaObject customToolObject;

        // Start is called before the first frame update
        void Start()
        {
            sInstance = this;
            InitBaseDataPath();

            if (Application.platform == RuntimePlatform.Android)
            {
                try
                {
                    androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                    androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
                    customToolClass = new AndroidJavaClass("com.unity.Tools.UTool");
                    customToolObject = customToolClass.CallStatic<AndroidJavaObject>("instance");
                    customToolObject.Call("Init", androidJavaObject);
                }
                catch (Exception e)
                {
                    Logger.LogException(e);
                }
            }

            StartCoroutine(VersionConfigUpdate());
        }

        //写配置
        private void WriteTxt(string path, string content)
        {
            try
            {
                if (File.Exists(path))
                {
                    File.Delete(path);
                }

                FileStream fs = new FileStream(path, FileMode.Create);
                byte[] data = Encoding.UTF8.GetBytes(content);
                fs.Write(data, 0, data.Length);
                fs.Flush();
                fs.Close();
            }
            catch (Exception e)
            {
                Debug.LogError("写配置文件错误" + e.ToString());
            }
        }

        private string baseDataPath;

        private string InitBaseDataPath()
        {
            baseDataPath = string.Empty;
            switch (Application.platform)
            {
                case RuntimePlatform.WindowsEditor:
                case RuntimePlatform.WindowsPlayer:
                    @baseDataPath = Environment.CurrentDirectory + "/AppData/";
                    break;
                case RuntimePlatform.OSXEditor:
                case RuntimePlatform.OSXPlayer:
                case RuntimePlatform.IPhonePlayer:
                case RuntimePlatform.Android:
                    baseDataPath = @Application.persistentDataPath + "/AppData/";
                    break;
            }

            if (!Directory.Exists(baseDataPath))
            {
                Directory.CreateDirectory(baseDataPath);
            }

            return baseDataPath;
        }

        private IEnumerator VersionConfigUpdate()
        {
            string versionConfigText = "";
            string parth = Application.streamingAssetsPath + "/Configuration.json";

            Debug.Log("streamingAssetsPath:" + Application.streamingAssetsPath);
            Debug.Log("versionConfigPath:" + parth);

            var requestDefault = UnityWebRequest.Get(parth);
            yield return requestDefault.SendWebRequest();
            if (string.IsNullOrWhiteSpace(requestDefault.error) is false
                || requestDefault.isNetworkError
                || requestDefault.isHttpError
            )
            {
                Debug.Log(requestDefault.error + "...ERROR");
            }
            else
            {
                versionConfigText = requestDefault.downloadHandler.text;
                Debug.Log("default versionConfigText:" + versionConfigText);
            }

            mStreamVersionConfig = JsonConvert.DeserializeObject<VersionConfig>(versionConfigText);
            mLocalVersionConfig = mStreamVersionConfig;


            //更新到最新配置
            string pathAPKDefaultVersion = baseDataPath + "/Configuration.json";
            if (File.Exists(pathAPKDefaultVersion))
            {
                Debug.Log("file exist pathAPKDefaultVersion");

                var tempVersionConfig =
                    JsonConvert.DeserializeObject<VersionConfig>(File.ReadAllText(pathAPKDefaultVersion));
                if (mLocalVersionConfig.Version <= tempVersionConfig.Version)
                    mLocalVersionConfig = tempVersionConfig;
            }
            else
            {
                Logger.Log("没有cache里面的配置文件");
            }

            PanelEventsCenter.sNotifier.DispatchCmd("UPDATE_LOCAL_VERSION", null);

            //check version
            var request = UnityWebRequest.Get(mLocalVersionConfig.Url);
            yield return request.SendWebRequest();
            if (request.isNetworkError || request.isHttpError)
            {
                Debug.LogError("request.error:" + request.error + ",url:" + request.url);
                PanelEventsCenter.sNotifier.DispatchCmdInt("CHECK_UPDATE_COMPLETE", 0);
            }
            else
            {
                Debug.Log("UnityWebRequest net text:" + request.downloadHandler.text);

                if (request.downloadHandler.text == "" || request.downloadHandler.text == string.Empty)
                {
                    var tipPanelParam =
                        TipPanelParam.Get().Init("配置异常", "服务器配置表异常，请检查配置！！", "确认", delegate
                        {
                            PanelEventsCenter.sNotifier.DispatchCmdInt("CHECK_UPDATE_COMPLETE", 0);
                        });
                    PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", tipPanelParam);
                    yield break;
                }


                mNetVersionConfig = JsonConvert.DeserializeObject<VersionConfig>(request.downloadHandler.text);

                var netAppVersionA = new Version(mNetVersionConfig.Config.ApkA.AppVersionCode);
                var netAppVersionB = new Version(mNetVersionConfig.Config.ApkB.AppVersionCode);
                var localAppVersionA = new Version(mLocalVersionConfig.Config.ApkA.AppVersionCode);
                var localAppVersionB = new Version(mLocalVersionConfig.Config.ApkB.AppVersionCode);

                string pathB = baseDataPath + "apkB";

                if (File.Exists(pathB))
                {
                    if (mNetVersionConfig.Config.ApkB.Crc.Equals(CRC32Tool.GetFileCRC32(pathB)) is false)
                    {
                        File.Delete(pathB);
                        mNeedUpdateAPKB = true;
                    }
                    else
                    {
                        if (netAppVersionB > localAppVersionB)
                        {
                            File.Delete(pathB);
                            mNeedUpdateAPKB = true;
                        }
                        else
                        {
                            mNeedUpdateAPKB = false;
                        }
                    }
                }
                else
                {
                    mNeedUpdateAPKB = true;
                }

                if (netAppVersionA > localAppVersionA)
                {
                    mNeedUpdateAPKA = true;
                }
                else
                {
                    mNeedUpdateAPKA = false;
                    var cacheAppVersionA = new Version(mStreamVersionConfig.Config.ApkA.AppVersionCode);
                    if (cacheAppVersionA < netAppVersionA)
                    {
                        //此时，需强制更新
                        var updatePanelParam = new UpdatePanelParam("<color=#808080>系统发现版本内容安装异常，即将重新安装</color>",
                            mNetVersionConfig.Config.ApkA.UpdateMsg, true, delegate
                            {
                                string pathA = baseDataPath + "apkA";
                                if (File.Exists(pathA) &&
                                    mNetVersionConfig.Config.ApkA.Crc.Equals(CRC32Tool.GetFileCRC32(pathA)))
                                {
#if UNITY_EDITOR
#elif UNITY_ANDROID
                                customToolObject.Call("installApk", pathA);
#else
#endif
                                    return;
                                }

                                mNeedUpdateAPKA = true;
                            });
                        PanelEventsCenter.sNotifier.DispatchCmd("PANEL_UPDATE_OPEN", updatePanelParam);
                    }
                }

                if (mNeedUpdateAPKA || mNeedUpdateAPKB)
                {
                    mSizeA = 0;
                    mSizeB = 0;
                    if (mNeedUpdateAPKA)
                        mSizeA = GetHttpLength(mNetVersionConfig.Config.ApkA.ApkDownloadUrl);
                    if (mNeedUpdateAPKB)
                        mSizeB = GetHttpLength(mNetVersionConfig.Config.ApkB.ApkDownloadUrl);
                    var totalLen = GetDisplaySize(mSizeA + mSizeB);

                    if (mNetVersionConfig.Config.ApkA.ForceUpdate == 1 ||
                        mNetVersionConfig.Config.ApkB.ForceUpdate == 1)
                    {
                        var updatePanelParam = new UpdatePanelParam(
                            $"<color=#808080>发现内容更新，共计需要下载<color=#237cf2>{totalLen}</color>内容</color>",
                            mNetVersionConfig.Config.ApkA.UpdateMsg, true,
                            SureDownLoad);
                        PanelEventsCenter.sNotifier.DispatchCmd("PANEL_UPDATE_OPEN", updatePanelParam);
                    }
                    else
                    {
                        var updatePanelParam = new UpdatePanelParam(
                            $"<color=#808080>发现内容更新，共计需要下载<color=#237cf2>{totalLen}</color>内容</color>",
                            mNetVersionConfig.Config.ApkA.UpdateMsg, false,
                            SureDownLoad);
                        PanelEventsCenter.sNotifier.DispatchCmd("PANEL_UPDATE_OPEN", updatePanelParam);
                    }
                }
                else
                {
                    if (mLocalVersionConfig.Version < mNetVersionConfig.Version)
                    {
                        string path = baseDataPath + "/Configuration.json";
                        WriteTxt(path, JsonConvert.SerializeObject(mNetVersionConfig));
                    }

                    PanelEventsCenter.sNotifier.DispatchCmdInt("CHECK_UPDATE_COMPLETE", 0);
                }
            }
        }

        public IEnumerator DownLoadApk()
        {
            string pathA = baseDataPath + "apkA";
            string pathB = baseDataPath + "apkB";
            string pathConfig = baseDataPath + "/Configuration.json";
            var isFirstDownload = true;
            int errCode = 0;
            if (mNeedUpdateAPKA)
            {
                if (File.Exists(pathA))
                {
                    if (mNetVersionConfig.Config.ApkA.Crc.Equals(CRC32Tool.GetFileCRC32(pathA)))
                        isFirstDownload = false;
                    else
                    {
                        File.Delete(pathA);
                        isFirstDownload = true;
                    }
                }

                if (isFirstDownload)
                {
                    mDownloadAPKUnityWebRequest = UnityWebRequest.Get(mNetVersionConfig.Config.ApkA.ApkDownloadUrl);
                    AsyncOperation loadingProcess = mDownloadAPKUnityWebRequest.SendWebRequest();
                    var updatePanelParam = new UpdatePanelParam(
                        $"<color=#808080>A包更新，共计需要下载<color=#237cf2>{GetDisplaySize(mSizeA)}</color>内容</color>",
                        mNetVersionConfig.Config.ApkA.UpdateMsg);
                    PanelEventsCenter.sNotifier.DispatchCmd("PANEL_UPDATE_MSG", updatePanelParam);
                    while (!loadingProcess.isDone)
                    {
                        PanelEventsCenter.sNotifier.DispatchCmd("PANEL_UPDATE_SLIDER",
                            loadingProcess.progress);
                        yield return null;
                    }


                    if (mDownloadAPKUnityWebRequest.isNetworkError || mDownloadAPKUnityWebRequest.isHttpError)
                    {
                        errCode = 1;
                        Debug.LogError("request.error:" + mDownloadAPKUnityWebRequest.error + ",url:" +
                                       mDownloadAPKUnityWebRequest.url);
                    }
                    else
                    {
                        byte[] downloadData = mDownloadAPKUnityWebRequest.downloadHandler.data;
                        File.WriteAllBytes(pathA, downloadData);
                        var crc32 = CRC32Tool.GetFileCRC32(pathA);
                        Logger.Log($"crc32A:{crc32}，netCrc32A:{mNetVersionConfig.Config.ApkA.Crc}");
                        if (!File.Exists(pathA) || !mNetVersionConfig.Config.ApkA.Crc.Equals(crc32))
                        {
                            errCode = 2;
                        }
                    }
                }
            }


            if (mNeedUpdateAPKB)
            {
                mDownloadAPKUnityWebRequest = UnityWebRequest.Get(mNetVersionConfig.Config.ApkB.ApkDownloadUrl);
                var loadingProcess = mDownloadAPKUnityWebRequest.SendWebRequest();
                var updatePanelParam = new UpdatePanelParam(
                    $"<color=#808080>B包更新，共计需要下载<color=#237cf2>{GetDisplaySize(mSizeB)}</color>内容</color>",
                    mNetVersionConfig.Config.ApkB.UpdateMsg);
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_UPDATE_MSG", updatePanelParam);
                while (!loadingProcess.isDone)
                {
                    PanelEventsCenter.sNotifier.DispatchCmd("PANEL_UPDATE_SLIDER",
                        loadingProcess.progress);
                    yield return null;
                }

                if (mDownloadAPKUnityWebRequest.isNetworkError || mDownloadAPKUnityWebRequest.isHttpError)
                {
                    Debug.LogError("request.error:" + mDownloadAPKUnityWebRequest.error + ",url:" +
                                   mDownloadAPKUnityWebRequest.url);
                    errCode = 3;
                }
                else
                {
                    byte[] downloadData = mDownloadAPKUnityWebRequest.downloadHandler.data;
                    File.WriteAllBytes(pathB, downloadData);
                    var crc32 = CRC32Tool.GetFileCRC32(pathB);
                    Logger.Log($"crc32B:{crc32}，netCrc32B:{mNetVersionConfig.Config.ApkB.Crc}");
                    if (!File.Exists(pathB) || !mNetVersionConfig.Config.ApkB.Crc.Equals(crc32))
                    {
                        errCode = 4;
                    }
                }
            }

            mDownloadAPKCoroutine = null;
            mDownloadAPKUnityWebRequest?.Dispose();
            mDownloadAPKUnityWebRequest = null;
            
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_UPDATE_CLOSE", null);

            yield return null;

            if (errCode > 0)
            {
                var tipPanelParam = TipPanelParam.Get().Init("更新异常", "更新存在异常，请确认重新更新！！", "重试", SureDownLoad);
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", tipPanelParam);
                yield break;
            }


            PanelEventsCenter.sNotifier.DispatchCmdInt("CHECK_UPDATE_COMPLETE", 0);
            if (mNeedUpdateAPKA || mNeedUpdateAPKB || mLocalVersionConfig.Version < mNetVersionConfig.Version)
            {
                WriteTxt(pathConfig, JsonConvert.SerializeObject(mNetVersionConfig));
            }

            if (mNeedUpdateAPKA && File.Exists(pathA) &&
                mNetVersionConfig.Config.ApkA.Crc.Equals(CRC32Tool.GetFileCRC32(pathA)))
            {
#if UNITY_EDITOR
#elif UNITY_ANDROID
                customToolObject.Call("installApk", pathA);
#else
#endif
            }
            else
            {
                Logger.Log(
                    $"no installAPK pathA:{pathA},mNetVersionConfig.Config.ApkA.Crc:{mNetVersionConfig.Config.ApkA.Crc},CRC32Tool.GetFileCRC32(pathA):{CRC32Tool.GetFileCRC32(pathA)}");
            }
        }

        private void SureDownLoad()
        {
            mDownloadAPKCoroutine = StartCoroutine(DownLoadApk());
        }


        private bool mNeedUpdateAPKA = false;
        private bool mNeedUpdateAPKB = false;

        private long mSizeA = 0;
        private long mSizeB = 0;

        private const float BYTES_2_MB = 1.0f / (1024.0f * 1024);

        public (ushort, string) IsNeedUpdate(string version)
        {
            var netAppVersion = new Version(mNetVersionConfig.Config.ApkB.AppVersionCode);
            var localAppVersion = new Version(version);

            if (localAppVersion < netAppVersion)
            {
                return (1, mNetVersionConfig.Config.ApkB.UpdateMsg);
            }

            return (0, "");
        }

        public string GetAPKBPath()
        {
            string path = baseDataPath + "apkB";
            return path;
        }


        public string GetAPKVersion()
        {
            Logger.Log("GetAPKVersion");
            if (mLocalVersionConfig == null)
            {
                Logger.Log("GetAPKVersion return null ");
                return "";
            }

            string v = mLocalVersionConfig.Config.ApkA.AppVersionCode;
            Logger.Log($"GetAPKVersion v:{v}");

            return v;
        }

        //获取版本
        public string GetVersion()
        {
            Logger.Log("GetAPKVersion");
            if (mLocalVersionConfig == null)
            {
                Logger.Log("GetAPKVersion return null ");
                return "";
            }

            string v = mLocalVersionConfig.Version.ToString();
            Logger.Log($"GetAPKVersion v:{v}");

            return v;
        }

        public string GetDisplaySize(long downloadSize)
        {
            if (downloadSize >= 1048576)
                return $"{downloadSize * BYTES_2_MB:f2}MB";
            if (downloadSize >= 1024)
                return $"{downloadSize / 1024f:f2}KB";
            return $"{downloadSize:f2}B";
        }
    }
}
