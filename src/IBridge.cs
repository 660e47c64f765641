using System;

namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Routes decoded responses to the handlers registered per command number (NetBridge).
    /// </summary>
    public interface IBridge
    {
        void Invoke(int cmd, Resp stream);
        void Regist(int cmd, Action<Resp> fn);
        void Remove(int cmd, Action<Resp> fn);
        void ClearAll();
    }
}
