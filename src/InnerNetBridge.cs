/*
 * Dispatches a decoded response to the callbacks registered for its command number in the
 * inherited mMap. It first logs the payload as JSON, except for the B heartbeat reply. For server
 * replies it then clears the timer of the matching request. Any exception, including one thrown by
 * a callback, is logged and swallowed, so the remaining callbacks in that set do not run.
 */
using System;

namespace MyopiaControl.Scripts
{
    public class InnerNetBridge : NetBridge<InnerNetBridge>
    {
        public override void Invoke(int cmd, Resp stream)
        {
            try
            {
                if (stream != null)
                {
                    if (stream.model != null)
                    {
                        if (cmd != NetProtocols.cmd_resp_bt_heart)
                        {
                            Logger.Log($"cmd resp:{cmd} {stream.GetType().Name} data:{stream.model}.{Newtonsoft.Json.JsonConvert.SerializeObject(stream.model)}");
                        }
                    }
                }

                // Every server reply in NetProtocols is numbered 20000 or above, so only those
                // replies remove a pending request delay entry; B replies and the heartbeat do
                // not.
                if (stream.GetProtocol() >= 20000)
                {
                    NetSocketHelper.GetInstance().RemoveReqDelayTm(stream.GetMatchReqProtocol());
                }

                if (mMap.TryGetValue(cmd, out var fnSet))
                {
                    // imax is read after Flush, so the loop runs over the set as Flush leaves it.
                    fnSet.Flush();

                    //遍历执行委托方法
                    for (int i = 0, imax = fnSet.Count; i < imax; i++)
                    {
                        fnSet[i].Invoke(stream);
                    }
                }
                else
                {
                    Logger.Log($"InnerNetBridge mMap not contain cmd:{cmd}");
                }
            }
            catch (Exception e)
            {
                Logger.LogException(e);
            }
        }
    }
}
