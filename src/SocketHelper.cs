/*
 * Singleton that owns the inbound and outbound packet queues and drains them from an update
 * handler. Init adds Update to GlobalFunction.GTimer, initialises ProtoManager, registers the
 * response types and then subscribes to the login success, failure and squeeze events. Received
 * byte arrays go to ProtoManager.TryDeserialize. Queued Requests are serialized, prefixed with a
 * length and sent over Bluetooth or the server TCP connection, depending on GetReqType.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MyopiaControl.Scripts
{
	public class SocketHelper : TSingleton<SocketHelper>
	{
		private const int DEL_TIME = 100;
		/// <summary>
		/// Raw packets filled by AddToReceiveQueue, waiting for ProtoManager.TryDeserialize.
		/// </summary>
		private Queue<byte[]> dataQueue = new Queue<byte[]>();
		private Queue<Request> sendDataQueue = new Queue<Request>();

        public override void Init()
        {
            base.Init();
            GlobalFunction.GTimer.AddUpdateHandler(Update);
            // ProtoManager is initialised before RegisterAll adds protocols to it.
            TSingleton<ProtoManager>.Instance.Init();
            RegisterResp.RegisterAll();
            SQSingleton<InnerNetBridge>.Instance.Regist(NetProtocols.cmd_login_scuess, this.OnLogonScuess);
            SQSingleton<InnerNetBridge>.Instance.Regist(NetProtocols.cmd_login_fialed, this.OnLogonFailed);
            SQSingleton<InnerNetBridge>.Instance.Regist(NetProtocols.cmd_logoned_squeeze, this.OnLogonSqueeze);
        }

        private void OnLogonScuess(Resp resp)
        {
            var scussModel = resp.model as Model_cmd_login_scuess;
            // The model must be a Model_cmd_login_scuess; with any other type the as-cast yields
            // null and this line throws.
            BuglyAgent.SetUserId($"{scussModel.userid},{scussModel.account},{scussModel.realname},{scussModel.updateversion}");
            UserManager.Init(scussModel);
            PanelEventsCenter.sNotifier.DispatchCmd("LOGIN_SUCCESS", resp);
            // Cached requests are flushed last, after UserManager.Init and the LOGIN_SUCCESS
            // event.
            NetSocketHelper.GetInstance().DealCacheRequest();
        }

        private void OnLogonFailed(Resp resp)
        {
            var failedModel = resp.model as Model_cmd_login_fialed;
            string result = "";
            string strCode = failedModel.szDescribe;
            // A numeric szDescribe of 1 maps to the unknown-account text and any other number to
            // the wrong-password text; non-numeric text is shown as it stands, and an empty or
            // whitespace result falls back to the generic message below.
            if (int.TryParse(strCode, out int code))
            {
                if (code == 1)
                {
                    result = "您的帐号不存在，请查证后再次尝试登录！";
                }
                else
                {
                    result = "您的密码输入有误，请查证后再次尝试登录！";
                }
            }
            else
            {
                result = strCode;
            }

            if (string.IsNullOrWhiteSpace(result))
            {
                result = "登陆异常，请确认输入的登陆信息是否正确";
            }

            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", TipPanelParam.Get().Init("提示", result, "确认", () => { }));
            PanelEventsCenter.sNotifier.DispatchCmd("LOGIN_FAILED", resp);
        }

        private void OnLogonSqueeze(Resp obj)
        {
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", TipPanelParam.Get().Init("提示", "账号在另一台设备上登录已被挤下线", "确认", () => { }));
        }

        bool Update(float arg)
        {
            if (dataQueue.Count > 0)
            {
                // At most one packet is deserialized and one request sent per call, so a backlog
                // drains one item per queue per update.
                TSingleton<ProtoManager>.Instance.TryDeserialize(dataQueue.Dequeue());
            }

            if (sendDataQueue.Count > 0)
            {
                Send();
            }
            
            return false;
        }

        public override void Dispose()
		{
			base.Dispose();
		}

		public void AddToReceiveQueue(byte[] bytes)
		{
			dataQueue.Enqueue(bytes);
		}

		public void AddToSendQueue(Request request)
		{
			sendDataQueue.Enqueue(request);
		}

		private void Send()
		{
			try
			{
				Request req = sendDataQueue.Dequeue();
				DataStream ds = new DataStream(true);
				ushort request = req.GetProtocol();
				// Protocol 0 and protocol 24998 are not logged here.
				if (request > 0 && request != 24998)
				{
					Logger.Log($"req:{request}  {req.GetType().Name} data:{Newtonsoft.Json.JsonConvert.SerializeObject(req)}");
				}
				req.Serialize(ds);
				req.AddEndBytes(ds);
				byte[] dsBytes = ds.ToByteArray();
				// The frame is a 32-bit length that counts its own 4 bytes, followed by the body;
				// the base Serialize's 6 bytes plus the 2 end bytes make an 8-byte body and a
				// prefix of 12.
				DataStream headerDs = new DataStream(new byte[dsBytes.Length + 4], true);
				headerDs.WriteInt32((uint)(dsBytes.Length + 4));
				headerDs.WriteRaw(dsBytes);
				byte[] totalBytes = headerDs.ToByteArray();
				Request.REQ_TYPE reqType = req.GetReqType();
				if (reqType == Request.REQ_TYPE.REQ_BLUETOOTH)
				{
					// The as-cast to BluetoothRequest supplies the target Mac.
					BluetoothRequest blueReq = req as BluetoothRequest;
					if (request != 24998)
					{
						var str = new System.Text.StringBuilder();
						str.Append("==>");
						for (int i = 0; i < totalBytes.Length; i++)
						{
							str.Append(" ");
							str.Append(totalBytes[i].ToString("x2"));
						}
						Logger.Log(str);
						Logger.Log("before SendBluetoothData mac:" + blueReq.Mac);
					}
					TSingleton<Bluetooth>.Instance.SendBluetoothData(blueReq.Mac, totalBytes);
				}
				else if (reqType == Request.REQ_TYPE.REQ_SERVER_TCP)
				{
					// TCP requests above protocol 0 are hex-logged and passed to AddReqDelayTm
					// before the bytes are sent; protocol 0 is sent without either step.
					if (request > 0)
					{
						var str = new System.Text.StringBuilder();
						str.Append($"==>{request}");
						for (int i = 0; i < totalBytes.Length; i++)
						{
							str.Append(" ");
							str.Append(totalBytes[i].ToString("x2"));
						}
						Logger.Log(str);
						NetSocketHelper.GetInstance().AddReqDelayTm(request, req as TcpRequest);
					}
					NetSocketHelper.GetInstance().SendMessage(totalBytes);
				}
				else if (reqType == Request.REQ_TYPE.REQ_NOME)
				{
					// Requests of type REQ_NOME are logged as errors and not sent.
					Logger.LogError(string.Format("这个请求没有标明是何种请求{0}", req.GetProtocol()));
				}
			}
			catch (System.Exception e)
			{
				// Any exception is logged and swallowed. The request was already dequeued, so it
				// is dropped and not retried.
				Logger.Log("send error : " + e);
			}
		}
	}
}
