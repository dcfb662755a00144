// Stand-in for LG's TAS Base Open API ActiveX control (the wrapper Visual Studio generates from
// the OCX) and its link to the TAS server, which commands the phones. It is the client side of a
// plain line-based TCP link: LoginServer connects and sends a login line, each call-control
// method sends one line naming the command and its arguments, and each line the server sends,
// "EVENT payload", raises the matching event with the payload as its string.
using System;
using System.ComponentModel;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace AxTASBASEOPENAPILib
{
    public delegate void _DTASBaseOpenApiEvents_SendRingEventEventHandler(object sender, _DTASBaseOpenApiEvents_SendRingEventEvent e);
    public delegate void _DTASBaseOpenApiEvents_SendChannelListEventEventHandler(object sender, _DTASBaseOpenApiEvents_SendChannelListEventEvent e);
    public delegate void _DTASBaseOpenApiEvents_SendChannelOutEventEventHandler(object sender, _DTASBaseOpenApiEvents_SendChannelOutEventEvent e);
    public delegate void _DTASBaseOpenApiEvents_SendLoginResultEventEventHandler(object sender, _DTASBaseOpenApiEvents_SendLoginResultEventEvent e);
    public delegate void _DTASBaseOpenApiEvents_SendCommandResultEventEventHandler(object sender, _DTASBaseOpenApiEvents_SendCommandResultEventEvent e);
    public delegate void _DTASBaseOpenApiEvents_SendCmdErrorEventEventHandler(object sender, _DTASBaseOpenApiEvents_SendCmdErrorEventEvent e);
    public delegate void _DTASBaseOpenApiEvents_SendDtmfEventEventHandler(object sender, _DTASBaseOpenApiEvents_SendDtmfEventEvent e);
    public delegate void _DTASBaseOpenApiEvents_SendEtcEventEventHandler(object sender, _DTASBaseOpenApiEvents_SendEtcEventEvent e);
    public delegate void _DTASBaseOpenApiEvents_SendPeerMsgEventEventHandler(object sender, _DTASBaseOpenApiEvents_SendPeerMsgEventEvent e);

    public class _DTASBaseOpenApiEvents_SendRingEventEvent
    {
        public string bstrRingEvent;
        public _DTASBaseOpenApiEvents_SendRingEventEvent(string bstrRingEvent) { this.bstrRingEvent = bstrRingEvent; }
    }

    public class _DTASBaseOpenApiEvents_SendChannelListEventEvent
    {
        public string bstrChannelList;
        public _DTASBaseOpenApiEvents_SendChannelListEventEvent(string bstrChannelList) { this.bstrChannelList = bstrChannelList; }
    }

    public class _DTASBaseOpenApiEvents_SendChannelOutEventEvent
    {
        public string bstrChannelOut;
        public _DTASBaseOpenApiEvents_SendChannelOutEventEvent(string bstrChannelOut) { this.bstrChannelOut = bstrChannelOut; }
    }

    public class _DTASBaseOpenApiEvents_SendLoginResultEventEvent
    {
        public string bstrLoginResult;
        public _DTASBaseOpenApiEvents_SendLoginResultEventEvent(string bstrLoginResult) { this.bstrLoginResult = bstrLoginResult; }
    }

    public class _DTASBaseOpenApiEvents_SendCommandResultEventEvent
    {
        public string bstrCommandResult;
        public _DTASBaseOpenApiEvents_SendCommandResultEventEvent(string bstrCommandResult) { this.bstrCommandResult = bstrCommandResult; }
    }

    public class _DTASBaseOpenApiEvents_SendCmdErrorEventEvent
    {
        public string bstrCmdError;
        public _DTASBaseOpenApiEvents_SendCmdErrorEventEvent(string bstrCmdError) { this.bstrCmdError = bstrCmdError; }
    }

    public class _DTASBaseOpenApiEvents_SendDtmfEventEvent
    {
        public string bstrMsgValue;
        public _DTASBaseOpenApiEvents_SendDtmfEventEvent(string bstrMsgValue) { this.bstrMsgValue = bstrMsgValue; }
    }

    public class _DTASBaseOpenApiEvents_SendEtcEventEvent
    {
        public string bstrEventName;
        public _DTASBaseOpenApiEvents_SendEtcEventEvent(string bstrEventName) { this.bstrEventName = bstrEventName; }
    }

    public class _DTASBaseOpenApiEvents_SendPeerMsgEventEvent
    {
        public string bstrMsgValue;
        public _DTASBaseOpenApiEvents_SendPeerMsgEventEvent(string bstrMsgValue) { this.bstrMsgValue = bstrMsgValue; }
    }

    public class AxTASBaseOpenApi : Control, ISupportInitialize
    {
        // 서버 주소에 포트가 없을 때
        private const int DefaultPort = 9300;

        private TcpClient _client;
        private StreamWriter _writer;
        private readonly object _sendLock = new object();

        // There is no OCX state to keep.
        public AxHost.State OcxState { get; set; }

        public event EventHandler SendNetworkErrorEvent;
        public event EventHandler ReadyStateChange;
        public event _DTASBaseOpenApiEvents_SendRingEventEventHandler SendRingEvent;
        public event _DTASBaseOpenApiEvents_SendChannelListEventEventHandler SendChannelListEvent;
        public event _DTASBaseOpenApiEvents_SendChannelOutEventEventHandler SendChannelOutEvent;
        public event _DTASBaseOpenApiEvents_SendLoginResultEventEventHandler SendLoginResultEvent;
        public event _DTASBaseOpenApiEvents_SendCommandResultEventEventHandler SendCommandResultEvent;
        public event _DTASBaseOpenApiEvents_SendCmdErrorEventEventHandler SendCmdErrorEvent;
        public event _DTASBaseOpenApiEvents_SendDtmfEventEventHandler SendDtmfEvent;
        public event _DTASBaseOpenApiEvents_SendEtcEventEventHandler SendEtcEvent;
        public event _DTASBaseOpenApiEvents_SendPeerMsgEventEventHandler SendPeerMsgEvent;

        public void BeginInit()
        {
        }

        // As the ActiveX host does, ending initialisation creates the parent's handle and this
        // control's with it, so the control is live once its parent is constructed.
        public void EndInit()
        {
            if (Parent != null)
                Parent.CreateControl();
        }

        public bool IsConnected()
        {
            return _client != null;
        }

        // The stand-in's link is plain text, so there is nothing to select.
        public void SetSeedEncryption()
        {
        }

        /// <summary>
        /// serverIP is "host" or "host:port"; empty means localhost. A failed connection raises
        /// SendNetworkErrorEvent and leaves IsConnected false.
        /// </summary>
        public void LoginServer(string phone, string passwd, string serverIP)
        {
            string host = string.IsNullOrEmpty(serverIP) ? "localhost" : serverIP;
            int port = DefaultPort;
            int colon = host.LastIndexOf(':');
            if (colon > 0)
            {
                port = int.Parse(host.Substring(colon + 1));
                host = host.Substring(0, colon);
            }

            var client = new TcpClient();
            try
            {
                client.Connect(host, port);
            }
            catch (SocketException)
            {
                client.Close();
                SendNetworkErrorEvent?.Invoke(this, EventArgs.Empty);
                return;
            }

            _writer = new StreamWriter(client.GetStream(), new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
            _client = client;
            new Thread(() => readEvents(client)) { IsBackground = true }.Start();
            send("LoginServer", phone, passwd);
        }

        public void DisconnectServer()
        {
            TcpClient client = _client;
            _client = null;
            if (client != null)
                client.Close();
        }

        public void Answer() { send("Answer"); }
        public void Click2Call(string phoneNumber, string arg1, string arg2) { send("Click2Call", phoneNumber, arg1, arg2); }
        public void Pickup(string number) { send("Pickup", number); }
        public void Transfer(string number) { send("Transfer", number); }
        public void Hold() { send("Hold"); }
        public void Unhold() { send("Unhold"); }
        public void HangUp() { send("HangUp"); }
        public void StartRecord() { send("StartRecord"); }
        public void StopRecord() { send("StopRecord"); }

        // Like the apartment-threaded control it stands for, it takes calls only on the thread
        // that created it.
        private void send(string command, params string[] args)
        {
            if (InvokeRequired)
                throw new InvalidOperationException(command + " was called off the control's thread.");
            lock (_sendLock)
            {
                if (_client == null)
                    return;
                _writer.WriteLine(args.Length == 0 ? command : command + " " + string.Join(",", args));
            }
        }

        // Runs on its own thread until the link closes. A link the server dropped raises
        // SendNetworkErrorEvent; one closed by DisconnectServer does not.
        private void readEvents(TcpClient client)
        {
            try
            {
                var reader = new StreamReader(client.GetStream(), Encoding.UTF8);
                string line;
                while ((line = reader.ReadLine()) != null)
                    raise(line);
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }

            if (_client == client)
            {
                _client = null;
                client.Close();
                SendNetworkErrorEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        // An exception from a handler goes to standard error and reading goes on, as the
        // ActiveX host drops it.
        private void raise(string line)
        {
            int space = line.IndexOf(' ');
            string name = space < 0 ? line : line.Substring(0, space);
            string payload = space < 0 ? string.Empty : line.Substring(space + 1);
            try
            {
                switch (name)
                {
                    case "RING": SendRingEvent?.Invoke(this, new _DTASBaseOpenApiEvents_SendRingEventEvent(payload)); break;
                    case "CHANNELLIST": SendChannelListEvent?.Invoke(this, new _DTASBaseOpenApiEvents_SendChannelListEventEvent(payload)); break;
                    case "CHANNELOUT": SendChannelOutEvent?.Invoke(this, new _DTASBaseOpenApiEvents_SendChannelOutEventEvent(payload)); break;
                    case "LOGINRESULT": SendLoginResultEvent?.Invoke(this, new _DTASBaseOpenApiEvents_SendLoginResultEventEvent(payload)); break;
                    case "COMMANDRESULT": SendCommandResultEvent?.Invoke(this, new _DTASBaseOpenApiEvents_SendCommandResultEventEvent(payload)); break;
                    case "CMDERROR": SendCmdErrorEvent?.Invoke(this, new _DTASBaseOpenApiEvents_SendCmdErrorEventEvent(payload)); break;
                    case "DTMF": SendDtmfEvent?.Invoke(this, new _DTASBaseOpenApiEvents_SendDtmfEventEvent(payload)); break;
                    case "ETC": SendEtcEvent?.Invoke(this, new _DTASBaseOpenApiEvents_SendEtcEventEvent(payload)); break;
                    case "PEERMSG": SendPeerMsgEvent?.Invoke(this, new _DTASBaseOpenApiEvents_SendPeerMsgEventEvent(payload)); break;
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
            }
        }
    }
}
