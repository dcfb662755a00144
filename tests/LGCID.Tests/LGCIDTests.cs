/*
 * Checks LGCID by playing its server over a loopback TCP connection and watching what it sends
 * back and raises. The constructor starts the listener and routes the three callbacks into
 * thread-safe collections. Login opens the client, accepts its connection and checks the login
 * line. Send writes protocol lines, and Sync waits until every line already sent has been handled.
 * Each test then asserts on popups, call records, command lines or log tags, and Dispose closes
 * the client, the accepted socket and the listener.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using VelteRel.Prinevik.Common.Device.CID;
using Xunit;

namespace VelteRel.Prinevik.Common.Device.CID.Tests
{
    // The tests play the TAS server on a loopback port. One class, so they run one at a time.
    public class LGCIDTests : IDisposable
    {
        /// <summary>
        /// Ring, Link and HangUp describe one call: they share channel SIP/201-01 and unique ID
        /// 1001, and Link pairs it with trunk-02, unique ID 1002.
        /// </summary>
        const string Ring = "RING CHANNEL:SIP/201-01|RECHANNEL:|CALLERID:01012345678|UNIQUEID:1001|ISDIAL:0";
        const string Link = "CHANNELLIST CHANNEL1:SIP/201-01|CHANNEL2:SIP/trunk-02|CALLER1ID:01012345678|CALLER2ID:201|UNIQUEID1:1001|UNIQUEID2:1002";
        /// <summary>
        /// Tests swap HCAUSE:16 for HCAUSE:19, a cause that yields no call record.
        /// </summary>
        const string HangUp = "CHANNELOUT CHANNEL:SIP/201-01|RECHANNEL:SIP/trunk-02|UNIQUEID:1001|HCAUSE:16";

        /// <summary>
        /// Port 0 lets the system choose a free port, which Address reads back after Start.
        /// </summary>
        readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
        TcpClient _server;
        StreamReader _fromClient;
        StreamWriter _toClient;
        /// <summary>
        /// Keeps each Sync marker unique, because a marker already in the log would let a later
        /// Sync return before its own line is handled.
        /// </summary>
        int _syncs;

        readonly ICID _cid = new LGCID();
        /// <summary>
        /// The callbacks run on the client's thread while the test thread reads, so these
        /// collections are concurrent, and TryTake can wait with a timeout.
        /// </summary>
        readonly ConcurrentQueue<string> _logs = new ConcurrentQueue<string>();
        readonly BlockingCollection<string> _popups = new BlockingCollection<string>();
        readonly BlockingCollection<string> _records = new BlockingCollection<string>();

        public LGCIDTests()
        {
            _listener.Start();
            _cid.LogEvent = (receiver, message) => _logs.Enqueue(message);
            // A popup reads as receiver, caller and flag, for example "201 01012345678 True".
            _cid.RecvDataEvent = (time, receiver, caller, popup) => _popups.Add(receiver + " " + caller + " " + popup);
            _cid.CallInfoEvent = (time, caller, direction, seconds) => _records.Add(caller + " " + direction + " " + seconds);
        }

        public void Dispose()
        {
            _cid.Close();
            if (_server != null)
                _server.Close();
            _listener.Stop();
        }

        string Address
        {
            get { return "127.0.0.1:" + ((IPEndPoint)_listener.LocalEndpoint).Port; }
        }

        void Login()
        {
            // The connection completes into the listener's backlog, so Open can return before
            // AcceptTcpClient runs.
            _cid.Open("201", "secret", Address);
            _server = _listener.AcceptTcpClient();
            // A read that gets no line within five seconds fails instead of hanging the test.
            _server.ReceiveTimeout = 5000;
            _fromClient = new StreamReader(_server.GetStream(), Encoding.UTF8);
            // AutoFlush sends each line at once, and lines end in a bare line feed rather than
            // CRLF.
            _toClient = new StreamWriter(_server.GetStream()) { AutoFlush = true, NewLine = "\n" };
            Assert.Equal("LoginServer 201,secret", _fromClient.ReadLine());
        }

        void Send(params string[] lines)
        {
            foreach (string line in lines)
                _toClient.WriteLine(line);
        }

        // Events are handled in order on one thread, so once a marker is logged every event sent
        // before it has been handled.
        void Sync()
        {
            string marker = "sync-" + ++_syncs;
            Send("PEERMSG " + marker);
            // The wait variable counts elapsed milliseconds, so the marker gets about five
            // seconds.
            for (int wait = 0; !_logs.Any(log => log.Contains(marker)); wait += 10)
            {
                if (wait > 5000)
                    throw new TimeoutException(marker);
                Thread.Sleep(10);
            }
        }

        [Fact]
        public void Open_LogsInOnce_AndCloseLogsOut()
        {
            Login();
            Assert.True(_cid.IsOpen);

            // A second Open while connected must not dial again, so after 200 ms no connection is
            // pending.
            _cid.Open("201", "secret", Address);
            Thread.Sleep(200);
            Assert.False(_listener.Pending());

            _cid.Close();
            Assert.False(_cid.IsOpen);
            // Null means the stream ended with no further line sent.
            Assert.Null(_fromClient.ReadLine());
        }

        [Fact]
        public void Open_WithNoServerListening_StaysClosedAndIsLogged()
        {
            string address = Address;
            // Address is read first, while the listener is running; stopping it then refuses the
            // connection.
            _listener.Stop();

            _cid.Open("201", "secret", address);

            Assert.False(_cid.IsOpen);
            Assert.Contains(_logs, log => log.StartsWith("[ReadyStateChange]"));
        }

        [Fact]
        public void CallControl_EachCommandReachesTheServer()
        {
            Login();

            _cid.Answer();
            _cid.ClickToCall("01012345678");
            _cid.Pickup("202");
            _cid.Transfer("203");
            _cid.Hold();
            _cid.UnHold();
            _cid.HangUp();
            _cid.StartRecord();
            _cid.StopRecord();

            var expected = new[] { "Answer", "Click2Call 01012345678,,", "Pickup 202", "Transfer 203", "Hold", "Unhold", "HangUp", "StartRecord", "StopRecord" };
            // ToArray reads one line per expected command, in order.
            Assert.Equal(expected, expected.Select(e => _fromClient.ReadLine()).ToArray());
        }

        [Fact]
        public void Ring_PopsUpCallersLongerThanFourCharacters()
        {
            Login();

            // Only the first ring pops up; the cause-19 hang-up ends it, and the caller "1234" has
            // just four characters.
            Send(Ring, HangUp.Replace("HCAUSE:16", "HCAUSE:19"), Ring.Replace("01012345678", "1234"));
            Sync();

            Assert.Equal(new[] { "201 01012345678 True" }, _popups.ToArray());
        }

        [Fact]
        public void CallRecord_RingLinkHangUp_GivesCallerDirectionAndWholeSeconds()
        {
            Login();

            Send(Ring, Link);
            // About 1.1 s between link and hang-up gives a duration of 1 whole second.
            Thread.Sleep(1100);
            Send(HangUp);

            string record;
            Assert.True(_records.TryTake(out record, 5000));
            Assert.Equal("01012345678 0 1", record);
        }

        [Fact]
        public void CallRecord_NoneForCause19_SecondLegNeitherEndsNorReplaces_LinkedLegsIdEnds()
        {
            Login();

            Send(Ring, HangUp.Replace("HCAUSE:16", "HCAUSE:19"));
            Sync();
            Assert.Empty(_records);

            Send(Ring, Link,
                "RING CHANNEL:SIP/202-03|RECHANNEL:|CALLERID:01099998888|UNIQUEID:2001|ISDIAL:0",
                "CHANNELOUT CHANNEL:SIP/202-03|RECHANNEL:|UNIQUEID:2001|HCAUSE:16");
            Sync();
            Assert.Empty(_records);

            // The far leg hangs up under another channel name, known only by its unique ID.
            Send("CHANNELOUT CHANNEL:SIP/trunk-02<ZOMBIE>|RECHANNEL:|UNIQUEID:1002|HCAUSE:16");
            Sync();
            // The Sync-paced events take under a second, so the duration is 0.
            Assert.Equal(new[] { "01012345678 0 0" }, _records.ToArray());
        }

        [Fact]
        public void AutoRecord_StartsRecordingAboutHalfASecondAfterTheLink()
        {
            _cid.AutoRecord = true;
            Login();

            Send(Ring, Link);
            Sync();
            // Nothing is sent yet, because the recording waits for this thread's message loop.
            Assert.False(_server.GetStream().DataAvailable);

            // The control's thread runs the recording once it handles its messages, as a UI
            // thread does.
            for (int wait = 0; !_server.GetStream().DataAvailable && wait < 5000; wait += 10)
            {
                // DoEvents pumps this thread's message queue so the delayed StartRecord can run.
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.Equal("StartRecord", _fromClient.ReadLine());
        }

        [Fact]
        public void PickupPopup_CallFirstSeenAtItsLink_PopsUpThen()
        {
            _cid.PickupPopup = true;
            Login();

            // A Link with no Ring before it still pops up, with receiver 201 and the first caller
            // ID.
            Send(Link);
            Sync();

            Assert.Equal(new[] { "201 01012345678 True" }, _popups.ToArray());
        }

        [Fact]
        public void LogEvent_ReceivesEveryEventTaggedByKind()
        {
            Login();

            Send(Ring, Link, HangUp, "LOGINRESULT OK", "COMMANDRESULT Answer:OK", "CMDERROR Hold", "DTMF 5", "ETC HELLO");
            Sync();

            string[] logs = _logs.ToArray();
            string[] tags = { "[SendRingEvent] ", "[SendChannelListEvent] ", "[SendChannelOutEvent] ", "[SendLoginResultEvent] : OK", "[SendCommandResultEvent] : Answer:OK", "[SendCmdErrorEvent] ", "[SendDtmfEvent] : 5", "[SendEtcEvent] : HELLO" };
            // Each tag must begin at least one log entry, in any order.
            Assert.All(tags, tag => Assert.Contains(logs, log => log.StartsWith(tag)));
        }
    }
}
