// Stand-in for the activity's thermal-printer calls (a Bluetooth printer on the tablet). A
// well-formed MAC connects; each print job (type and JSON) is written to a file under the data
// folder's Printer/ and logged. Listener callbacks come from another thread, as Java's do.
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using UnityEngine;

namespace Android
{
    public partial class Activity
    {
        private AndroidJavaProxy mPrinterListener;
        private string mPrinterMac;

        public bool SetPrinterListener(AndroidJavaProxy listener)
        {
            mPrinterListener = listener;
            return true;
        }

        public bool HadPrinterConnected()
        {
            return mPrinterMac != null;
        }

        public bool ConnectPrinter(string mac)
        {
            bool ok = Regex.IsMatch(mac ?? "", "^[0-9A-F]{2}(:[0-9A-F]{2}){5}$");
            Debug.Log($"[printer] connect {mac}: {(ok ? "connected" : "failed")}");
            if (ok)
                mPrinterMac = mac;
            Task.Run(() => mPrinterListener?.Invoke(ok ? "OnConnectedSucc" : "OnConeectedFail"));
            return ok;
        }

        public bool PrinterContent(int printType, string json)
        {
            if (mPrinterMac == null)
                return false;
            string dir = Path.Combine(Application.persistentDataPath, "Printer");
            Directory.CreateDirectory(dir);
            // The next number after the jobs already there, from earlier runs too.
            int last = Directory.GetFiles(dir, "job-*.json")
                .Select(f => int.TryParse(Path.GetFileNameWithoutExtension(f).Substring(4), out int n) ? n : 0)
                .DefaultIfEmpty(0).Max();
            string file = Path.Combine(dir, $"job-{last + 1}.json");
            File.WriteAllText(file, $"{{\"printer\":\"{mPrinterMac}\",\"type\":{printType},\"content\":{json}}}");
            Debug.Log($"[printer] type {printType} printed on {mPrinterMac}: {file}");
            return true;
        }
    }
}
