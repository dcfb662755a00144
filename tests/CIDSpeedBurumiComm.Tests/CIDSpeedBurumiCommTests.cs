/*
 * Tests the serial caller-ID reader end to end over a socat pseudo-terminal pair. Each test writes
 * raw bytes into the box end and checks what reaches the number, call-info and log callbacks.
 * xUnit constructs the class once per test, so each test gets a fresh reader, temp folder and
 * socat process. Callbacks arrive on the reader's thread, so they go into concurrent queues, and
 * the polling Wait turns their arrival into a synchronous check.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Torbebex.Prinevik.Common.Device.CID;
using Xunit;

namespace Torbebex.Prinevik.Common.Device.CID.Tests
{
    // The caller-ID box is a socat pseudo-terminal pair: the library opens one end, and what the
    // test writes into the other is what the box sends.
    public class CIDSpeedBurumiCommTests : IDisposable
    {
        readonly string _dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        readonly Process _socat;
        readonly string _port;
        readonly string _box;

        readonly ICID _cid = new CIDSpeedBurumiComm();
        readonly ConcurrentQueue<string> _numbers = new ConcurrentQueue<string>();
        readonly ConcurrentQueue<string> _calls = new ConcurrentQueue<string>();
        readonly ConcurrentQueue<string> _logs = new ConcurrentQueue<string>();

        public CIDSpeedBurumiCommTests()
        {
            Directory.CreateDirectory(_dir);
            _port = Path.Combine(_dir, "port");
            _box = Path.Combine(_dir, "box");
            // socat makes two linked raw ptys with echo off and links them at _port and _box; the
            // links appear after a short delay, hence the wait.
            _socat = Process.Start("socat", $"pty,raw,echo=0,link={_port} pty,raw,echo=0,link={_box}");
            Wait(() => File.Exists(_port) && File.Exists(_box));
            // Only the log callback is set here, so a test can leave the others unset;
            // SetCallbacks adds them.
            _cid.CID_LogEvent = (receiver, message) => _logs.Enqueue(message);
        }

        public void Dispose()
        {
            _cid.Close();
            _socat.Kill();
            _socat.WaitForExit();
            Directory.Delete(_dir, true);
        }

        /// <summary>
        /// Polls every 10 ms and throws TimeoutException after 5 s, so a callback that never comes
        /// fails the test instead of hanging it.
        /// </summary>
        static void Wait(Func<bool> done)
        {
            var watch = Stopwatch.StartNew();
            while (!done())
            {
                if (watch.ElapsedMilliseconds > 5000)
                    throw new TimeoutException();
                Thread.Sleep(10);
            }
        }

        void SetCallbacks()
        {
            _cid.CID_RecvDataEvent = (channel, number) => _numbers.Enqueue(channel + " " + number);
            _cid.CID_CallInfoEvent = (callTime, caller, direction, seconds) => _calls.Enqueue(caller + " " + direction + " " + seconds);
        }

        void BoxSends(params byte[] bytes)
        {
            // Each call opens and closes the box end, so its bytes go out as one write.
            using (var box = new FileStream(_box, FileMode.Open, FileAccess.Write))
                box.Write(bytes, 0, bytes.Length);
        }

        [Fact]
        public void CallerNumber_RaisesNumberOnItsChannel_CallInfoAndLog()
        {
            SetCallbacks();
            _cid.Open(_port);

            BoxSends(0x10, 0x30, 0x31, 0x30, 0x31, 0x32, 0x33, 0x1f);

            // The call-info callback is awaited. The assertions then expect the number and the log
            // line to have arrived already, with direction and seconds both 0.
            Wait(() => _calls.Count == 1);
            Assert.Equal(new[] { "채널1 010123" }, _numbers);
            Assert.Equal(new[] { "010123 0 0" }, _calls);
            Assert.Contains("CID DataReceive = 채널1, 수신010123", _logs);
        }

        [Fact]
        public void Lines_EachKeepTheirOwnDigits_EvenInterleavedInOneWrite()
        {
            SetCallbacks();
            _cid.Open(_port);

            BoxSends(0x10, 0x50, 0x33, 0x71, 0x34, 0x72, 0x90, 0xb5, 0xd0, 0xf6, 0x5f, 0x1f, 0x9f, 0xdf);

            Wait(() => _numbers.Count == 4);
            Assert.Equal(new[] { "채널2 12", "채널1 34", "채널3 5", "채널4 6" }, _numbers);
        }

        [Fact]
        public void Number_SplitAcrossWritesIsJoined_CodeAboveNineIsQuestionMark_ReadsAreHexDumped()
        {
            SetCallbacks();
            _cid.Open(_port);

            BoxSends(0x10, 0x30, 0x3a);
            // Waiting for the hex dump of the first write before sending the rest makes the
            // library see the number in two separate reads.
            Wait(() => _logs.Contains("CID DataReceive(Hexcode) = 0x10 0x30 0x3a "));
            BoxSends(0x31, 0x1f);

            Wait(() => _numbers.Count == 1);
            Assert.Equal(new[] { "채널1 0?1" }, _numbers);
        }

        [Fact]
        public void Digits_AreNeitherRaisedNorBuffered_WhileACallbackIsUnset()
        {
            _cid.CID_RecvDataEvent = (channel, number) => _numbers.Enqueue(channel + " " + number);
            _cid.Open(_port);

            BoxSends(0x10, 0x31, 0x32, 0x1f, 0x10, 0x34);
            // Absence can't be waited for, so a fixed pause gives the reader time to act before
            // the test checks that nothing came.
            Thread.Sleep(300);
            Assert.Empty(_numbers);

            SetCallbacks();
            BoxSends(0x35, 0x1f);

            Wait(() => _numbers.Count == 1);
            // The digit sent while the call-info callback was unset is missing from the expected
            // number.
            Assert.Equal(new[] { "채널1 5" }, _numbers);
        }

        [Fact]
        public void OpenClose_SecondOpenIsHarmless_ClosedPortReadsNothing_ReopenReadsAgain()
        {
            SetCallbacks();
            _cid.Open(_port);
            _cid.Open(_port);

            BoxSends(0x10, 0x31, 0x1f);
            Wait(() => _numbers.Count == 1);

            _cid.Close();
            BoxSends(0x10, 0x32, 0x1f);
            Thread.Sleep(300);
            Assert.Single(_numbers);

            // The pty keeps what was written while it was closed, which a serial line would not.
            _cid.Open(_port);
            BoxSends(0x10, 0x33, 0x1f);
            // Contains is used rather than equality, since the number written while the port was
            // closed may be delivered first after reopening.
            Wait(() => _numbers.Contains("채널1 3"));
        }

        [Fact]
        public void Open_OfAPortThatDoesNotExist_Throws()
        {
            Assert.ThrowsAny<Exception>(() => _cid.Open(Path.Combine(_dir, "missing")));
        }
    }
}
