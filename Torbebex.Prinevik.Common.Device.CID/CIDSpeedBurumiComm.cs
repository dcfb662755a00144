/*
 * Reads caller-ID bytes from a serial port, sorts each byte into one of four lines by its value
 * range, and builds each line's number digit by digit until a start or end marker flushes it to
 * the listeners. The DataReceived handler reads whatever bytes are waiting and hands them to the
 * parser. The per-line buffers in _channels keep partial numbers between reads, so one number can
 * span several events. Bytes that arrive while the data or call-info delegate is unset are read
 * and then dropped. Most call-control members of ICID do nothing here.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO.Ports;
using System.Diagnostics;

namespace Torbebex.Prinevik.Common.Device.CID
{
    public class CIDSpeedBurumiComm : ICID
    {
        /// <summary>
        /// Always false for this serial-port implementation.
        /// </summary>
        public bool InternetPhone { get { return false; } }

        private string _receiverNumber = string.Empty;
        /// <summary>
        /// Passed as the first argument to the error and log delegates, so listeners can tell which
        /// receiver raised a message.
        /// </summary>
        public string ReciverNumber
        {
            get { return _receiverNumber; }
            set { _receiverNumber = value; }
        }

        /// <summary>
        /// Configured in the constructor; Open changes only PortName.
        /// </summary>
        private SerialPort _serialPort = new SerialPort();
        /// <summary>
        /// One buffer per line, indexed like the four byte tables. Each holds the digits received
        /// since that line's last marker.
        /// </summary>
        private List<StringBuilder> _channels = new List<StringBuilder>();
        private bool _autoRecord;
        public bool AutoRecord
        {
            get { return _autoRecord; }
            set { _autoRecord = value; }
        }
        private bool _pickupPopup;
        public bool PickupPopup
        {
            get { return _pickupPopup; }
            set { _pickupPopup = value; }
        }
        private CID_RecvDataDelegate _dataReceiveEvent;
        public CID_RecvDataDelegate CID_RecvDataEvent
        {
            set { _dataReceiveEvent = value; }
        }

        private CID_MessageDelegate _errorReceiveEvent;
        public CID_MessageDelegate CID_ErrorEvent
        {
            set { _errorReceiveEvent = value; }
        }

        private CID_MessageDelegate _logReceiveEvent;
        public CID_MessageDelegate CID_LogEvent
        {
            set { _logReceiveEvent = value; }
        }

        private CID_CallInfoDelgate _callInfoEvent;
        public CID_CallInfoDelgate CID_CallInfoEvent
        {
            set { _callInfoEvent = value; }
        }

        /// <summary>
        /// Indexed by line. The parser picks a line by the first LIMIT entry at or above the byte.
        /// That line's STX or ETX byte then flushes the buffer, and any other byte is read as a
        /// digit offset from ZERO.
        /// </summary>
        private byte[] STX = { 0x10, 0x50, 0x90, 0xd0 };
        private byte[] ETX = { 0x1f, 0x5f, 0x9f, 0xdf };
        private byte[] ZERO = { 0x30, 0x70, 0xb0, 0xf0 };
        private byte[] LIMIT = { 0x3f, 0x7f, 0xbf, 0xff };

        /// <summary>
        /// The handlers are attached once here, so repeated Open and Close calls reuse them. Adding
        /// four buffers matches the four table entries the parser indexes into.
        /// </summary>
        public CIDSpeedBurumiComm()
        {
            _serialPort.PortName = "COM1";
            _serialPort.BaudRate = 19200;
            _serialPort.DataBits = 8;
            _serialPort.Parity = Parity.None;
            _serialPort.StopBits = StopBits.One;
            _serialPort.Handshake = Handshake.None;
            _serialPort.DataReceived += new SerialDataReceivedEventHandler(OnSerialPort_DataReceived);
            _serialPort.ErrorReceived += new SerialErrorReceivedEventHandler(OnSerialPort_ErrorReceived);
            _channels.Add(new StringBuilder());
            _channels.Add(new StringBuilder());
            _channels.Add(new StringBuilder());
            _channels.Add(new StringBuilder());
        }

        #region interface : ICID
        /// <summary>
        /// The port name is applied only while the port is closed. Calling Open on an open port
        /// keeps the old name without any error.
        /// </summary>
        public void Open(string portName)
        {
            Trace.TraceInformation("CID Open");
            if (!_serialPort.IsOpen)
            {
                _serialPort.PortName = portName;
                _serialPort.Open();
            }
        }

        /// <summary>
        /// Does nothing when already closed. Partial numbers in _channels are not cleared and carry
        /// over to the next Open.
        /// </summary>
        public void Close()
        {
            if (_serialPort.IsOpen)
            {
                _serialPort.Close();
            }
        }

        /// <summary>
        /// These ICID members have empty bodies; calls return at once with no effect.
        /// </summary>
        public void Open(string phoneNumber, string passwd)
        { }
        public void Answer()
        { }
        public void ClickToCall(string phoneNumber)
        { }
        public void Pickup(string number)
        { }
        public void Transfer(string number)
        { }
        public void Hold()
        { }
        public void UnHold()
        { }
        public void HangUp()
        { }
        public void StartRecord()
        { }
        public void StopRecord()
        { }
        #endregion
        #region method : binding
        /// <summary>
        /// This check sits before the try, so an early return also skips the hex log in finally.
        /// </summary>
        private void OnDataParsing(byte[] recvBuff, int buffSize)
        {
            if (_dataReceiveEvent == null || _callInfoEvent == null)
            {
                return;
            }
            int channel = 0;
            try
            {
                for (int index = 0; index < buffSize; index++)
                {
                    byte value = recvBuff[index];
                    for (channel = 0; channel < LIMIT.Length; channel++)
                    {
                        if (value <= LIMIT[channel])
                        {
                            break;
                        }
                    }
                    if (channel >= LIMIT.Length)
                    {
                        continue;
                    }
                    if (STX[channel] == value || ETX[channel] == value)
                    {
                        // An empty buffer means back-to-back markers emit nothing, so a start and
                        // an end marker around one number produce a single report.
                        if (_channels[channel].Length > 0)
                        {
                            string number = _channels[channel].ToString();
                            Trace.TraceInformation("CID Call Number = " + number);
                            _dataReceiveEvent(string.Format("채널{0}", channel + 1), number);
                            // Only the current time and the number are supplied; the two numeric
                            // arguments are always zero.
                            _callInfoEvent(DateTime.Now, number, 0, 0);
                            if (_logReceiveEvent != null)
                            {
                                _logReceiveEvent(_receiverNumber, string.Format("CID DataReceive = 채널{0}, 수신{1}", channel + 1, number));
                            }
                            // The buffer is cleared only after the delegates return. If one of
                            // them throws, the number stays buffered and the rest of this read is
                            // not parsed.
                            _channels[channel].Remove(0, _channels[channel].Length);
                        }
                    }
                    else
                    {
                        // A digit is the low bits taken from that line's zero code. For example,
                        // 0x73 on line 2 gives 0x73 - 0x70 = 3. A byte below the zero code that is
                        // no marker, such as line noise, gives a negative value.
                        int digit = value - ZERO[channel];
                        // Values outside 0..9, such as 0x0a..0x0f above the zero code, hold no digit
                        // and are stored as '?', which keeps the number's length intact.
                        if (digit < 0 || digit > 9)
                        {
                            _channels[channel].Append('?');
                        }
                        else
                        {
                            _channels[channel].Append(digit);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception ends parsing of this read. Digits already appended stay in their
                // buffers.
                if (_errorReceiveEvent != null)
                {
                    _errorReceiveEvent(_receiverNumber, ex.Message);
                }
            }
            finally
            {
                // Logs every byte of the array, after both success and error.
                if (_logReceiveEvent != null)
                {
                    StringBuilder hex = new StringBuilder("CID DataReceive(Hexcode) = ");
                    foreach (byte b in recvBuff)
                    {
                        hex.AppendFormat("0x{0:x2} ", b);
                    }
                    _logReceiveEvent(_receiverNumber, hex.ToString());
                }
            }
        }

        /// <summary>
        /// SerialPort raises this on its own thread, so all delegates are called there and not on
        /// the thread that called Open. Only the bytes available at that moment are read; later
        /// bytes come in further events.
        /// </summary>
        private void OnSerialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            int bytesToRead = _serialPort.BytesToRead;
            if (bytesToRead > 0)
            {
                try
                {
                    byte[] buff = new byte[bytesToRead];
                    // Read may return fewer bytes than requested, so the actual count is what
                    // limits parsing.
                    int readBytes = _serialPort.Read(buff, 0, bytesToRead);
                    OnDataParsing(buff, readBytes);
                }
                catch (Exception ex)
                {
                    if (_errorReceiveEvent != null)
                    {
                        _errorReceiveEvent(_receiverNumber, ex.Message);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Maps each SerialError kind to a fixed Korean message and sends it with the receiver
        /// number. Nothing is reported when no error delegate is set.
        /// </summary>
        private void OnSerialPort_ErrorReceived(object sender, SerialErrorReceivedEventArgs e)
        {
            if (_errorReceiveEvent == null)
            {
                return;
            }
            string message = string.Empty;
            switch (e.EventType)
            {
                case SerialError.Frame: message = "하드웨어에서 프레이밍 오류를 발견했습니다."; break;
                case SerialError.Overrun: message = "문자 버퍼 오버런이 발생했습니다. 다음 문자가 손실됩니다."; break;
                case SerialError.RXOver: message = "입력 버퍼 오버플로가 발생했습니다. 입력버퍼에 공간이 없거나 파일끝(EOF) 문자 다음에 문자를 받았습니다."; break;
                case SerialError.RXParity: message = "하드웨어에서 패리티 오류를 발견했습니다."; break;
                case SerialError.TXFull: message = "응용 프로그램에서 문자를 전송하려고 했지만 출력 버퍼가 꽉 찼습니다."; break;
            }
            _errorReceiveEvent(_receiverNumber, message);
        }
    }
}
