/*
 * Hosts the TAS base open API ActiveX object and turns its text events into call state and
 * callbacks. TranslateEvent parses each event string into key/value pairs, and processEvent uses
 * them to track up to two concurrent calls in one shared CallInfo. Ring and channel-list events
 * fill the primary or second slot. A channel-out event that ends the primary call reports its
 * caller, direction and duration, then clears everything. Popups go out through
 * cidDataReceiveEvent and finished calls through cidCallInfoEvent, while the remaining events are
 * only logged.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.Threading;
using System.Timers;

namespace VelteRel.Prinevik.Common.Device.CID
{
    internal partial class uctrlLGOCX : UserControl
    {
        /// <summary>
        /// Read when a call links, to schedule a single StartRecord.
        /// </summary>
        public bool autoRecord = false;
        /// <summary>
        /// When true, a linked call with direction 0 raises the popup if ringing did not already
        /// raise it.
        /// </summary>
        public bool pickupPopup = false;
        /// <summary>
        /// Passed as the first argument of every log message and popup, so receivers can tell which
        /// line raised it.
        /// </summary>
        public string recvNumber = string.Empty;

        // Event Receiver
        public CID_RecvDataDelegate cidDataReceiveEvent;
        /// <summary>
        /// Only the network-error handler writes to this delegate.
        /// </summary>
        public CID_MessageDelegate cidErrorMessageEvent;
        public CID_MessageDelegate cidLogMessageEvent;
        public CID_CallInfoDelgate cidCallInfoEvent;

        // CallInfo
        CallInfo _call = new CallInfo();

        public uctrlLGOCX()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Splits the string on '|' into pairs and each pair on ':', dropping empty pieces. For
        /// example, "CHANNEL:A|CALLERID:|X" gives CHANNEL=A, CALLERID="" and X="". Only the first
        /// two parts of a pair are kept, so "T:1:2" stores T=1. A repeated key makes Dictionary.Add
        /// throw. The method logs and returns null when the string holds no non-empty piece.
        /// </summary>
        Dictionary<string, string> TranslateEvent(string evtMsg)
        {
            string[] pieces = evtMsg.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            if (pieces.Length == 0)
            {
                cidLogMessageEvent?.Invoke(recvNumber, "이벤트 데이터가 잘못되었습니다. : " + evtMsg);
                return null;
            }

            var evt = new Dictionary<string, string>();
            foreach (string evtData in pieces)
            {
                string[] kv = evtData.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);

                if (kv.Length == 1)
                    evt.Add(kv[0], string.Empty);
                else
                    evt.Add(kv[0], kv[1]);
            }

            return evt;
        }

        /// <summary>
        /// Updates _call for one parsed event, where ch1 and ch2 are the two channel fields of that
        /// event. Keys are read with the indexer, so an event that lacks a key its branch needs
        /// throws KeyNotFoundException.
        /// </summary>
        void processEvent(string kindOfEvent, string ch1, string ch2, Dictionary<string, string> evtInfo)
        {
            // An empty channel becomes "NONE" so it cannot match an idle slot, whose channels are
            // empty strings, in the comparisons below.
            if (ch1 == string.Empty)
                ch1 = "NONE";

            if (ch2 == string.Empty)
                ch2 = "NONE";

            switch (kindOfEvent)
            {
                case "RINGEVENT":
                    // Ring
                    if (_call.primary.channel1 == string.Empty)
                    {
                        // An empty primary slot means no call is tracked, so this ring starts one;
                        // Convert.ToInt32 throws FormatException if ISDIAL is not an integer.
                        _call.direction = Convert.ToInt32(evtInfo["ISDIAL"]);
                        _call.primary.channel1 = ch1;
                        _call.primary.channel2 = ch2;
                        _call.primary.caller = evtInfo["CALLERID"];

                        _call.primary.uniqueID1 = evtInfo["UNIQUEID"];
                        _call.primary.uniqueID2 = string.Empty;
                        
                        _call.primary.status = "RING";
                        
                        _call.callTime = DateTime.Now;

                        // A popup is raised only for direction 0 and a caller ID longer than four
                        // characters: "12345" pops up, "1234" does not. The popup flag stops the
                        // link branches from raising it a second time.
                        if (_call.direction == 0 && _call.primary.caller.Length > 4)
                        {
                            _call.primary.popup = true;
                            cidDataReceiveEvent(_call.callTime, recvNumber, _call.primary.caller, true);
                        }
                    }
                    else
                    {
                        // A ring that arrives while a call is tracked goes to the second slot and
                        // raises nothing.
                        _call.second.channel1 = ch1;
                        _call.second.channel2 = ch2;
                        _call.second.caller = evtInfo["CALLERID"];

                        _call.second.uniqueID1 = evtInfo["UNIQUEID"];
                        _call.second.uniqueID2 = string.Empty;

                        _call.second.status = "RING";
                    }
                    break;

                case "CHANNELLISTEVENT" :
                    if (_call.primary.channel1 == string.Empty)
                    {
                        // A link with no tracked call becomes the primary call with direction 0,
                        // and it is timed from this moment.
                        _call.direction = 0;
                        _call.primary.channel1 = ch1;
                        _call.primary.channel2 = ch2;
                        _call.primary.caller = evtInfo["CALLER1ID"];
                        
                        _call.primary.uniqueID1 = evtInfo["UNIQUEID1"];
                        _call.primary.uniqueID2 = evtInfo["UNIQUEID2"];
                        
                        _call.primary.status = "LINK";
                        _call.callTime = DateTime.Now;

                        _call.stopWatch.Reset();
                        _call.stopWatch.Start();

                        if (pickupPopup && !_call.primary.popup && _call.direction == 0 && _call.primary.caller.Length > 4)
                        {
                            _call.primary.popup = true;
                            cidDataReceiveEvent(_call.callTime, recvNumber, _call.primary.caller, true);
                        }
                    }
                    else if (_call.primary.status == "RING" ||
                            (_call.primary.channel1 == ch1 && _call.primary.channel2 == ch2) ||
                            (_call.primary.channel2 == ch1 && _call.primary.channel1 == ch2))
                    {
                        // Reached when the primary call was still ringing, or when this event
                        // names the same channel pair in either order. CALLER1ID or CALLER2ID is
                        // chosen by direction, and the stopwatch restarts so the duration counts
                        // from the link.
                        _call.primary.channel1 = ch1;
                        _call.primary.channel2 = ch2;
                        if (_call.direction == 0)
                            _call.primary.caller = evtInfo["CALLER1ID"];
                        else
                            _call.primary.caller = evtInfo["CALLER2ID"];

                        _call.primary.uniqueID1 = evtInfo["UNIQUEID1"];
                        _call.primary.uniqueID2 = evtInfo["UNIQUEID2"];

                        _call.primary.status = "LINK";

                        _call.stopWatch.Reset();
                        _call.stopWatch.Start();

                        // Schedules a single StartRecord 500 ms after linking; an infinite period
                        // means it never repeats. The null check keeps a repeated link event from
                        // scheduling a second one.
                        if (autoRecord && _call.recordTimer == null)
                            _call.recordTimer = new System.Threading.Timer(RecordTimer, null, 500, Timeout.Infinite);

                        if (pickupPopup && !_call.primary.popup && _call.direction == 0 && _call.primary.caller.Length > 4)
                        {
                            _call.primary.popup = true;
                            cidDataReceiveEvent(_call.callTime, recvNumber, _call.primary.caller, true);
                        }
                    }
                    else
                    {
                        // Any other link belongs to the second call, which is tracked but never
                        // reported.
                        _call.second.channel1 = ch1;
                        _call.second.channel2 = ch2;
                        _call.second.caller = evtInfo["CALLER1ID"];

                        _call.second.uniqueID1 = evtInfo["UNIQUEID1"];
                        _call.second.uniqueID2 = evtInfo["UNIQUEID2"];
                        
                        _call.second.status = "LINK";
                    }
                    break;

                case "CHANNELOUTEVENT":
                    bool callEnd = false;
                    string uniqueID = evtInfo["UNIQUEID"];
                    // Channels are compared crosswise, and a match on any of the four pairings
                    // ends the primary call. A second-slot match clears that slot and leaves
                    // through break, which skips the report.
                    if (_call.primary.channel1 == ch1 || _call.primary.channel2 == ch2 ||
                        _call.primary.channel1 == ch2 || _call.primary.channel2 == ch1)
                    {
                        if (_call.stopWatch.IsRunning)
                            _call.stopWatch.Stop();
                        
                        callEnd = true;
                    }

                    else if (_call.second.channel1 == ch1 || _call.second.channel2 == ch2 ||
                        _call.second.channel1 == ch2 || _call.second.channel2 == ch1)
                    {
                        _call.second.Reset();
                        break;
                    }

                    if (!callEnd)
                    {
                        // UNIQUEID against either ID of each slot is tried only when no channel
                        // matched.
                        if (_call.primary.uniqueID1 == uniqueID || _call.primary.uniqueID2 == uniqueID)
                        {
                            if (_call.stopWatch.IsRunning)
                                _call.stopWatch.Stop();

                            callEnd = true;
                        }
                        else if (_call.second.uniqueID1 == uniqueID || _call.second.uniqueID2 == uniqueID)
                        {
                            _call.second.Reset();
                        }
                    }

                    // Both checks below suppress the report but still clear the call. The first
                    // covers a primary call still in RING with HCAUSE "19"; HCAUSE is read only in
                    // that case. The second covers a direction-1 call whose stopwatch shows 0 ms,
                    // since only a link starts it.
                    if (callEnd && cidCallInfoEvent != null)
                    {
                        if (_call.primary.status == "RING" && evtInfo["HCAUSE"] == "19")
                            callEnd = false;

                        if (_call.direction == 1 && _call.stopWatch.ElapsedMilliseconds == 0)
                            callEnd = false;

                        if (callEnd)
                        {
                            // The duration is in whole seconds: the cast applies to
                            // ElapsedMilliseconds before the integer division, so 65,400 ms is
                            // reported as 65.
                            cidCallInfoEvent(_call.callTime, _call.primary.caller, _call.direction, 
                                (int)_call.stopWatch.ElapsedMilliseconds / 1000);
                        }
                        // Returns both slots to empty so the next ring or link becomes the primary
                        // call; recordTimer is left for RecordTimer to clear.
                        _call.Reset();
                    }
                    break;

                default:
                    // Unknown event kinds change nothing.
                    return;
            }
        }

        /// <summary>
        /// Runs once on a thread-pool thread and hands the work to the control's own thread, where
        /// the ActiveX control may be called. Clearing the field lets a later link schedule
        /// recording again.
        /// </summary>
        void RecordTimer(object state)
        {
            BeginInvoke(new MethodInvoker(delegate
            {
                axTASBaseOpenApi.StartRecord();
                _call.recordTimer = null;
            }));
        }

        /// <summary>
        /// Throws before parsing when no popup receiver is attached, because processEvent calls
        /// that delegate without checking it.
        /// </summary>
        private void axTASBaseOpenApi_SendRingEvent(object sender, AxTASBASEOPENAPILib._DTASBaseOpenApiEvents_SendRingEventEvent e)
        {
            if (cidLogMessageEvent != null)
                cidLogMessageEvent(recvNumber, "[SendRingEvent] " + e.bstrRingEvent + "\r\n");

            if (cidDataReceiveEvent == null)
            {
                throw new Exception("전화정보표시 이벤트가 연결되어있지않습니다.");
            }
            
            Dictionary<string, string> evtInfo = TranslateEvent(e.bstrRingEvent);
            if (evtInfo == null)
                return;

            // Ring events carry their channel pair as CHANNEL and RECHANNEL.
            processEvent("RINGEVENT", evtInfo["CHANNEL"], evtInfo["RECHANNEL"], evtInfo);
        }

        private void axTASBaseOpenApi_SendChannelListEvent(object sender, AxTASBASEOPENAPILib._DTASBaseOpenApiEvents_SendChannelListEventEvent e)
        {
            if (cidLogMessageEvent != null)
                cidLogMessageEvent(recvNumber, "[SendChannelListEvent] before : " + e.bstrChannelList + "\r\n");

            Dictionary<string, string> evtInfo = TranslateEvent(e.bstrChannelList);
            if (evtInfo == null)
                return;

            // Channel-list events name their channel pair CHANNEL1 and CHANNEL2.
            processEvent("CHANNELLISTEVENT", evtInfo["CHANNEL1"], evtInfo["CHANNEL2"], evtInfo);
        }

        private void axTASBaseOpenApi_SendChannelOutEvent(object sender, AxTASBASEOPENAPILib._DTASBaseOpenApiEvents_SendChannelOutEventEvent e)
        {
            if (cidLogMessageEvent != null)
                cidLogMessageEvent(recvNumber, "[SendChannelOutEvent] : " + e.bstrChannelOut + "\r\n");

            Dictionary<string, string> evtInfo = TranslateEvent(e.bstrChannelOut);
            if (evtInfo == null)
                return;

            processEvent("CHANNELOUTEVENT", evtInfo["CHANNEL"], evtInfo["RECHANNEL"], evtInfo);
        }

        /// <summary>
        /// The designer also wires the network-error event to this handler, so both events end up
        /// in the log delegate.
        /// </summary>
        private void axTASBaseOpenApi_ReadyStateChange(object sender, EventArgs e)
        {
            if (cidLogMessageEvent != null)
                cidLogMessageEvent(recvNumber, "[ReadyStateChange] : " + e.ToString() + "\r\n");
        }

        private void axTASBaseOpenApi_SendCmdErrorEvent(object sender, AxTASBASEOPENAPILib._DTASBaseOpenApiEvents_SendCmdErrorEventEvent e)
        {
            if (cidLogMessageEvent != null)
                cidLogMessageEvent(recvNumber, "[SendCmdErrorEvent] : " + e.ToString() + "\r\n");
        }

        private void axTASBaseOpenApi_SendCommandResultEvent(object sender, AxTASBASEOPENAPILib._DTASBaseOpenApiEvents_SendCommandResultEventEvent e)
        {
            if (cidLogMessageEvent != null)
                cidLogMessageEvent(recvNumber, "[SendCommandResultEvent] : " + e.bstrCommandResult + "\r\n");
        }

        private void axTASBaseOpenApi_SendDtmfEvent(object sender, AxTASBASEOPENAPILib._DTASBaseOpenApiEvents_SendDtmfEventEvent e)
        {
            if (cidLogMessageEvent != null)
                cidLogMessageEvent(recvNumber, "[SendDtmfEvent] : " + e.bstrMsgValue + "\r\n");
        }

        private void axTASBaseOpenApi_SendEtcEvent(object sender, AxTASBASEOPENAPILib._DTASBaseOpenApiEvents_SendEtcEventEvent e)
        {
            if (cidLogMessageEvent != null)
                cidLogMessageEvent(recvNumber, "[SendEtcEvent] : " + e.bstrEventName + "\r\n");
        }

        private void axTASBaseOpenApi_SendLoginResultEvent(object sender, AxTASBASEOPENAPILib._DTASBaseOpenApiEvents_SendLoginResultEventEvent e)
        {
            if (cidLogMessageEvent != null)
                cidLogMessageEvent(recvNumber, "[SendLoginResultEvent] : " + e.bstrLoginResult + "\r\n");
        }

        private void axTASBaseOpenApi_SendNetworkErrorEvent(object sender, EventArgs e)
        {
            if (cidErrorMessageEvent != null)
                cidErrorMessageEvent(recvNumber, "[SendNetworkErrorEvent] : " + e.ToString() + "\r\n");
        }

        private void axTASBaseOpenApi_SendPeerMsgEvent(object sender, AxTASBASEOPENAPILib._DTASBaseOpenApiEvents_SendPeerMsgEventEvent e)
        {
            if (cidLogMessageEvent != null)
                cidLogMessageEvent(recvNumber, "[SendPeerMsgEvent] : " + e.bstrMsgValue + "\r\n");
        }

        /// <summary>
        /// One call leg: its channel pair, the unique IDs from the events, the caller ID, the
        /// status ("END", "RING" or "LINK") and whether a popup was raised.
        /// </summary>
        private class ChannelInfo
        {
            public string channel1 = string.Empty;
            public string channel2 = string.Empty;
            public string uniqueID1 = string.Empty;
            public string uniqueID2 = string.Empty;
            public string caller = string.Empty;
            public string status = "END";
            public bool popup = false;

            /// <summary>
            /// Restores the idle state that processEvent detects through an empty channel1.
            /// </summary>
            public void Reset()
            {
                channel1 = string.Empty;
                channel2 = string.Empty;
                uniqueID1 = string.Empty;
                uniqueID2 = string.Empty;
                caller = string.Empty;
                status = "END";
                popup = false;
            }
        }

        /// <summary>
        /// Shared call state for processEvent: the primary slot holds the call that gets reported,
        /// and the second slot holds one other concurrent leg.
        /// </summary>
        private class CallInfo
        {
            public ChannelInfo primary = new ChannelInfo(); // Ring, Link
            public ChannelInfo second = new ChannelInfo();  // Ring, Link

            /// <summary>
            /// Taken from ISDIAL on a ring and set to 0 when a link arrives with no tracked call.
            /// Only direction 0 raises popups, and only direction 1 has its report suppressed when
            /// no link was timed.
            /// </summary>
            public int direction = 0;
            public DateTime callTime = DateTime.Now;
            /// <summary>
            /// Started or restarted at link and stopped at channel-out; its elapsed time is the
            /// reported duration.
            /// </summary>
            public Stopwatch stopWatch = new Stopwatch();

            /// <summary>
            /// Set when auto-recording is scheduled and cleared by RecordTimer, not by Reset.
            /// </summary>
            public System.Threading.Timer recordTimer;

            /// <summary>
            /// Clears both slots and the timing, and sets callTime to now again.
            /// </summary>
            public void Reset()
            {
                primary.Reset();
                second.Reset();
                direction = 0;

                callTime = DateTime.Now;

                if (stopWatch.IsRunning)
                    stopWatch.Stop();

                stopWatch.Reset();
            }

            public override string ToString()
            {
                return string.Format("PK-CH1:{0}, PK-CH2:{1}, PU1:{2}, PU2:{3}, PSTATUS:{4}, PCALLER:{5}, SK-CH1:{6}, SK-CH2:{7}, SU1:{8}, SU2:{9}, SSTATUS:{10}, SCALLER:{11}",
                    primary.channel1, primary.channel2, primary.uniqueID1, primary.uniqueID2, primary.status, primary.caller,
                    second.channel1, second.channel2, second.uniqueID1, second.uniqueID2, second.status, second.caller);
            }
        }
    }
}
