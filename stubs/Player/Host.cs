// Stand-in for the Unity player (the host program): it builds the main scene the app looks up by
// name, starts GameLogic, runs frames (about 60 a second) and carries out typed commands:
// show, click PATH, type PATH TEXT, toggle PATH on|off, select PATH INDEX, slide PATH VALUE,
// wait SECONDS, quit. PATH is a path from the scene root as `show` prints it; a name shared by
// several siblings is told apart as name[k] (k counts from 0).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using MyopiaControl.Scripts;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using XCharts;
using SpringGUI;
using Debug = UnityEngine.Debug;

namespace Player
{
    public class Host
    {
        private readonly Queue<Action> mWork = new Queue<Action>();
        private Thread mLoop;
        private volatile bool mStopped;
        private readonly string mLogLevel = StandInSettings.Get("MYOPIA_LOG", "error");

        public bool HasQuit => mStopped;

        /// <summary>Builds the scene and starts the frame loop on its own thread (the app's main thread).</summary>
        public static Host Start()
        {
            var host = new Host();
            Application.logMessageReceivedThreaded += host.OnLog;
            AndroidJavaObject.RegisterJavaClasses(typeof(Android.UnityPlayer).Assembly);
            host.mLoop = new Thread(host.Loop) { IsBackground = true, Name = "main" };
            host.mLoop.Start();
            host.Invoke(BuildScene);
            return host;
        }

        private static void BuildScene()
        {
            var canvas = new GameObject("Canvas");
            canvas.layer = 5;
            canvas.AddComponent<Canvas>();
            AddChild(canvas, "Camera").AddComponent<Camera>();
            AddChild(canvas, "Bg");

            var topCanvas = new GameObject("TopCanvas");
            topCanvas.layer = 5;
            topCanvas.AddComponent<Canvas>();
            AddChild(topCanvas, "Camera").AddComponent<Camera>();

            new GameObject("EventSystem").AddComponent<EventSystem>();

            // The report layout is a prefab-like placeholder, so its children appear on lookup.
            var screenshot = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("CanvasScreenshot"));
            screenshot.name = "CanvasScreenshot";
            var report = screenshot.transform.Find("ReportViewScreenshot").gameObject.AddComponent<ReportViewScreenshot>();
            report.render = new RenderTexture(1080, 1920, 24);

            // What a prefab carries that the code counts instead of looking up by name: children
            // and options made here on the cached placeholder asset are copied into every panel
            // built from it. UserSearchingView shows the SMS code one character per Text under
            // Bg/codeTxs (6); UserAddParameView picks the sex by index (0 男, 1 女).
            var searching = Resources.Load<GameObject>("UI/UserManager/SearchingPanel").transform;
            for (int i = 0; i < 6; i++)
                searching.Find("Bg/codeTxs/" + i).GetComponent<Text>();
            Resources.Load<GameObject>("UI/UserManager/AddUserPanel").transform.Find("ScrollView/Viewport/Content/SexDropDown")
                .GetComponent<Dropdown>().AddOptions(new List<string> { "男", "女" });
            // RecordeView and CheckRecordChartView take their three tabs as the Toggles under
            // toggleGroup, in order (training, checks, recharges; accommodation, fusion, stereo),
            // which is one ToggleGroup; UserCheckRecordView's type dropdown offers 0 checks,
            // 1 manual entries.
            AddTabs(Resources.Load<GameObject>("UI/UserManager/RecordPanel").transform.Find("toggleGroup"),
                "TrainToggle", "CheckToggle", "RechargeToggle");
            AddTabs(Resources.Load<GameObject>("UI/UserManager/CheckRecordChartPanel").transform.Find("WhiteBgImg/toggleGroup"),
                "AdjustToggle", "RongheToggle", "3DEyeToggle");
            Resources.Load<GameObject>("UI/UserManager/CheckRecordPanel").transform.Find("Top/Type/Dropdown")
                .GetComponent<Dropdown>().AddOptions(new List<string> { "检查记录", "自检记录" });
            // CheckChoiseView sends the order of the check rows under Content (GetChild 0-5) and of
            // the eye rows under eyes (their sibling indexes): the rows in the default order, the
            // eyes right (OD), left (OS), both (OU), as the check upload's defaults number them.
            var checks = Resources.Load<GameObject>("UI/UserManager/CheckChoisePanel").transform.Find("Scroll View/Viewport/Content");
            foreach (var row in new[] { "Adjust", "Simultaneousvision", "Blend", "EyePos", "Stereo", "NraPra" })
                checks.Find(row);
            foreach (var eye in new[] { "right", "left", "both" })
                checks.Find("Adjust/AdjustParam/eyes/" + eye);

            var root = new GameObject("GameRoot");
            root.AddComponent<UICanvasManager>();
            root.AddComponent<GameLogic>();
        }

        /// <summary>Puts the tabs under parent into one ToggleGroup on it, as their prefab does.</summary>
        private static void AddTabs(Transform parent, params string[] tabs)
        {
            var group = parent.gameObject.AddComponent<ToggleGroup>();
            foreach (var tab in tabs)
                parent.Find(tab).GetComponent<Toggle>().group = group;
        }

        private static GameObject AddChild(GameObject parent, string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            go.layer = parent.layer;
            return go;
        }

        private void Loop()
        {
            var clock = Stopwatch.StartNew();
            double next = 0;
            while (!mStopped)
            {
                RunQueued();
                PlayerLoop.RunFrame();
                if (PlayerLoop.QuitRequested)
                {
                    PlayerLoop.Quit();
                    mStopped = true;
                    break;
                }
                next += 1.0 / 60;
                double wait = next - clock.Elapsed.TotalSeconds;
                if (wait > 0)
                    Thread.Sleep(TimeSpan.FromSeconds(wait));
                else
                    next = clock.Elapsed.TotalSeconds;
            }
            RunQueued();
        }

        private void RunQueued()
        {
            while (true)
            {
                Action work;
                lock (mWork)
                {
                    if (mWork.Count == 0)
                        return;
                    work = mWork.Dequeue();
                }
                work();
            }
        }

        /// <summary>Runs work between two frames on the main thread and waits for it.</summary>
        private T Invoke<T>(Func<T> work)
        {
            if (mStopped)
                return default;
            T result = default;
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                lock (mWork)
                {
                    mWork.Enqueue(() =>
                    {
                        try { result = work(); }
                        catch (Exception e) { error = e; }
                        done.Set();
                    });
                }
                while (!done.Wait(100))
                {
                    if (mStopped && !mLoop.IsAlive)
                        return default;
                }
            }
            if (error != null)
                ExceptionDispatchInfo.Throw(error);
            return result;
        }

        private void Invoke(Action work) => Invoke(() => { work(); return 0; });

        /// <summary>Stops the app as Unity does on exit (OnApplicationQuit) and ends the loop.</summary>
        public void Stop()
        {
            if (!mStopped)
            {
                Invoke(() =>
                {
                    PlayerLoop.Quit();
                    mStopped = true;
                });
            }
            mLoop?.Join(5000);
            Application.logMessageReceivedThreaded -= OnLog;
        }

        private void OnLog(string condition, string stackTrace, LogType type)
        {
            bool isError = type == LogType.Error || type == LogType.Exception || type == LogType.Assert;
            if (mLogLevel == "all" || (mLogLevel == "error" && isError))
                Console.Error.WriteLine($"[{type}] {condition}");
        }

        /// <summary>Carries out one command line and returns what it shows.</summary>
        public string Execute(string line)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
                return "";
            int space = line.IndexOf(' ');
            string cmd = space < 0 ? line : line.Substring(0, space);
            string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
            try
            {
                switch (cmd)
                {
                    case "wait":
                        Thread.Sleep(TimeSpan.FromSeconds(double.Parse(rest, CultureInfo.InvariantCulture)));
                        return "";
                    case "quit":
                        Stop();
                        return "";
                    case "show":
                        return Invoke(Show);
                    case "click":
                        return Invoke(() => WithTarget(rest, Click));
                    case "type":
                        return Invoke(() => WithTarget(rest, Type));
                    case "toggle":
                        return Invoke(() => WithTarget(rest, Toggle));
                    case "select":
                        return Invoke(() => WithTarget(rest, Select));
                    case "slide":
                        return Invoke(() => WithTarget(rest, Slide));
                    default:
                        return $"error: unknown command '{cmd}'";
                }
            }
            catch (Exception e)
            {
                Debug.LogError($"command '{line}' failed: {e}");
                return "error: " + e.Message;
            }
        }

        #region show

        private static string Show()
        {
            var sb = new StringBuilder();
            foreach (var canvasName in new[] { "Canvas", "TopCanvas" })
            {
                var canvas = GameObject.Find(canvasName);
                if (canvas == null)
                    continue;
                var t = canvas.transform;
                foreach (var (child, name) in Children(t))
                {
                    if (child.gameObject.activeSelf && child.name != "Camera" && child.name != "Bg")
                        Print(child, canvasName + "/" + name, sb);
                }
            }
            return sb.ToString().TrimEnd();
        }

        /// <summary>Children with the names show prints: name[k] where siblings share a name.</summary>
        private static IEnumerable<(Transform, string)> Children(Transform t)
        {
            var list = new List<Transform>();
            for (int i = 0; i < t.childCount; i++)
                list.Add(t.GetChild(i));
            var counts = list.GroupBy(c => c.name).ToDictionary(g => g.Key, g => g.Count());
            var seen = new Dictionary<string, int>();
            foreach (var c in list)
            {
                seen.TryGetValue(c.name, out int k);
                seen[c.name] = k + 1;
                yield return (c, counts[c.name] > 1 ? $"{c.name}[{k}]" : c.name);
            }
        }

        private static void Print(Transform t, string path, StringBuilder sb)
        {
            if (!t.gameObject.activeSelf)
            {
                sb.AppendLine(path + " (hidden)");
                return;
            }
            sb.AppendLine(path + Describe(t.gameObject));
            foreach (var (child, name) in Children(t))
                Print(child, path + "/" + name, sb);
        }

        private static string Describe(GameObject go)
        {
            var sb = new StringBuilder();
            if (go.TryGetComponent(out InputField input))
                sb.Append($" [InputField \"{input.text}\"]");
            else if (go.TryGetComponent(out Text text))
                sb.Append($" \"{text.text}\"");
            if (go.TryGetComponent(out Button button))
                sb.Append(button.interactable ? " [Button]" : " [Button disabled]");
            if (go.TryGetComponent(out Toggle toggle))
                sb.Append($" [Toggle {(toggle.isOn ? "on" : "off")}]");
            if (go.TryGetComponent(out Dropdown dropdown))
            {
                var options = dropdown.options.Select((o, i) => (i == dropdown.value ? "*" : "") + o.text);
                sb.Append($" [Dropdown {dropdown.value}: {string.Join(" | ", options)}]");
            }
            if (go.TryGetComponent(out Slider slider))
                sb.Append($" [Slider {slider.value.ToString(CultureInfo.InvariantCulture)}]");
            if (go.TryGetComponent(out DatePicker picker))
                sb.Append($" [DatePicker {picker.DateTime:yyyy-MM-dd}]");
            if (go.TryGetComponent(out LineChart chart))
            {
                sb.Append($" [LineChart x: {string.Join(",", chart.xAxes[0].data)}");
                foreach (var serie in chart.series.list)
                    sb.Append($"; {serie.name}: {string.Join(",", serie.data)}");
                sb.Append("]");
            }
            return sb.ToString();
        }

        #endregion

        #region input

        /// <summary>Finds an object by its shown path without creating anything.</summary>
        private static GameObject Resolve(string path)
        {
            var parts = path.Split('/');
            Transform cur = null;
            foreach (var root in PlayerLoop.SceneRoots)
            {
                if (root.name == parts[0] && root.activeSelf)
                {
                    cur = root.transform;
                    break;
                }
            }
            for (int i = 1; cur != null && i < parts.Length; i++)
            {
                Transform next = null;
                foreach (var (child, name) in Children(cur))
                {
                    if (name == parts[i] || (child.name == parts[i] && next == null))
                    {
                        next = child;
                        if (name == parts[i])
                            break;
                    }
                }
                cur = next;
            }
            return cur == null ? null : cur.gameObject;
        }

        /// <summary>
        /// Splits "PATH VALUE": a quoted PATH, or else the longest prefix that names an object.
        /// </summary>
        private static string WithTarget(string rest, Func<GameObject, string, string> action)
        {
            string path = null, value = "";
            if (rest.StartsWith("\""))
            {
                int end = rest.IndexOf('"', 1);
                path = rest.Substring(1, end - 1);
                value = rest.Substring(end + 1).Trim();
            }
            else
            {
                for (int i = rest.Length; i > 0; i = rest.LastIndexOf(' ', i - 1))
                {
                    if (Resolve(rest.Substring(0, i)) != null)
                    {
                        path = rest.Substring(0, i);
                        value = rest.Substring(i).Trim();
                        break;
                    }
                }
            }
            var go = path == null ? null : Resolve(path);
            if (go == null)
                return $"error: no object at '{rest}'";
            if (!go.activeInHierarchy)
                return $"error: '{path}' is hidden";
            return action(go, value);
        }

        private static string Click(GameObject go, string value)
        {
            if (!go.TryGetComponent(out Button button))
                return "error: not a button";
            if (!button.interactable || !button.enabled)
                return "error: button is disabled";
            button.onClick.Invoke();
            return "ok";
        }

        private static string Type(GameObject go, string value)
        {
            if (go.TryGetComponent(out InputField input))
            {
                input.text = value;
                input.onEndEdit.Invoke(value);
                return "ok";
            }
            if (go.TryGetComponent(out DatePicker picker))
            {
                picker.DateTime = DateTime.Parse(value, CultureInfo.InvariantCulture);
                return "ok";
            }
            return "error: not an input field";
        }

        private static string Toggle(GameObject go, string value)
        {
            if (!go.TryGetComponent(out Toggle toggle))
                return "error: not a toggle";
            if (!toggle.interactable)
                return "error: toggle is disabled";
            toggle.isOn = value == "on";
            return "ok";
        }

        private static string Select(GameObject go, string value)
        {
            if (!go.TryGetComponent(out Dropdown dropdown))
                return "error: not a dropdown";
            if (!dropdown.interactable)
                return "error: dropdown is disabled";
            dropdown.value = int.Parse(value, CultureInfo.InvariantCulture);
            return "ok";
        }

        private static string Slide(GameObject go, string value)
        {
            if (!go.TryGetComponent(out Slider slider))
                return "error: not a slider";
            // A user moves a slider by dragging it: the drag handlers see it begin and end.
            var drag = new PointerEventData(EventSystem.current);
            foreach (var handler in go.GetComponents<IBeginDragHandler>())
                handler.OnBeginDrag(drag);
            slider.value = float.Parse(value, CultureInfo.InvariantCulture);
            foreach (var handler in go.GetComponents<IEndDragHandler>())
                handler.OnEndDrag(drag);
            return "ok";
        }

        #endregion
    }
}
