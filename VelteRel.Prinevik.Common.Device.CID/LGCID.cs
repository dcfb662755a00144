/*
 * Wraps a hidden user control that hosts the TAS base open API ActiveX object and exposes it
 * through ICID. Settings and callback delegates are written straight into fields of that control,
 * where its event handlers read them. Call commands are forwarded to the ActiveX object. Open
 * creates the control and starts the server login that these commands rely on.
 */
using System.Timers;
using System.Windows.Forms;

namespace VelteRel.Prinevik.Common.Device.CID
{
    public class LGCID : ICID
    {
        /// <summary>
        /// Created together with the adapter and kept for its whole lifetime; most members below go
        /// through it.
        /// </summary>
        uctrlLGOCX _lgOcx = new uctrlLGOCX();

        public bool IsOpen
        {
            get { return (_lgOcx != null || _lgOcx.axTASBaseOpenApi != null) && _lgOcx.axTASBaseOpenApi.IsConnected(); }
        }


        public bool InternetPhone
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Read by the control when a call links: AutoRecord schedules StartRecord, and PickupPopup
        /// raises the caller popup at link time if ringing did not already raise it.
        /// </summary>
        public bool AutoRecord
        {
            get
            {
                return (_lgOcx != null && _lgOcx.autoRecord);
            }
            set
            {
                if(_lgOcx != null)
                    _lgOcx.autoRecord = value;
            }
        }

        public bool PickupPopup
        {
            get
            {
                return (_lgOcx != null && _lgOcx.pickupPopup);
            }
            set
            {
                if (_lgOcx != null)
                    _lgOcx.pickupPopup = value;
            }
        }

        /// <summary>
        /// The control also uses this value as the tag on every log message and popup it raises,
        /// and Open overwrites it with the login phone number.
        /// </summary>
        public string ReciverNumber
        {
            get
            {
                if (_lgOcx != null)
                    return _lgOcx.recvNumber;

                return string.Empty;
            }
            set
            {
                if (_lgOcx != null)
                    _lgOcx.recvNumber = value;
            }
        }

        /// <summary>
        /// Must be set before an incoming ring arrives, because the control's ring handler throws
        /// when no receiver is attached.
        /// </summary>
        public CID_RecvDataDelegate RecvDataEvent
        {
            set
            {
                if (_lgOcx != null)
                    _lgOcx.cidDataReceiveEvent = value;
            }
        }

        public CID_MessageDelegate LogEvent
        {
            set
            {
                if (_lgOcx != null)
                    _lgOcx.cidLogMessageEvent = value;
            }
        }

        /// <summary>
        /// Receives the caller, the direction and the duration in whole seconds when a tracked call
        /// ends.
        /// </summary>
        public CID_CallInfoDelgate CallInfoEvent
        {
            set
            {
                if (_lgOcx != null)
                    _lgOcx.cidCallInfoEvent = value;
            }
        }

        public void Open(string portName)
        {
            // 포트타입은 필요없음
        }

        public void Open(string phoneNumber, string passwd)
        {
            // Delegates with an empty server IP.
            Open(phoneNumber, passwd, string.Empty);
        }

        public void Open(string phoneNumber, string passwd, string serverIP)
        {
            // A second Open while already connected does nothing, so the control is neither
            // re-created nor logged in again.
            if (_lgOcx.axTASBaseOpenApi.IsConnected())
                return;

            _lgOcx.Visible = false;
            _lgOcx.recvNumber = phoneNumber;

            // Forces creation of the hidden control and its ActiveX child, which AxHost needs
            // before its methods can be called; this class never places the control on a form.
            _lgOcx.CreateControl();

            _lgOcx.axTASBaseOpenApi.SetSeedEncryption();
            _lgOcx.axTASBaseOpenApi.LoginServer(phoneNumber, passwd, serverIP);
        }

        public void Close()
        {
            if (_lgOcx == null)
                return;

            // Only asks the server to disconnect; the control itself stays alive for a later Open.
            _lgOcx.axTASBaseOpenApi.DisconnectServer();
        }

        public void Answer()
        {
            if (_lgOcx == null)
                return;

            _lgOcx.axTASBaseOpenApi.Answer();
        }

        public void ClickToCall(string phoneNumber)
        {
            if (_lgOcx == null)
                return;

            // The two extra arguments are passed as empty strings.
            _lgOcx.axTASBaseOpenApi.Click2Call(phoneNumber, "", "");
        }

        public void Pickup(string number)
        {
            if (_lgOcx == null)
                return;

            _lgOcx.axTASBaseOpenApi.Pickup(number);
        }

        public void Transfer(string number)
        {
            if (_lgOcx == null)
                return;

            _lgOcx.axTASBaseOpenApi.Transfer(number);
        }

        public void Hold()
        {
            if (_lgOcx == null)
                return;

            _lgOcx.axTASBaseOpenApi.Hold();
        }

        public void UnHold()
        {
            if (_lgOcx == null)
                return;

            _lgOcx.axTASBaseOpenApi.Unhold();
        }

        public void HangUp()
        {
            if (_lgOcx == null)
                return;

            _lgOcx.axTASBaseOpenApi.HangUp();
        }

        public void StartRecord()
        {
            if (_lgOcx == null)
                return;

            _lgOcx.axTASBaseOpenApi.StartRecord();
        }

        public void StopRecord()
        {
            if (_lgOcx == null)
                return;

            _lgOcx.axTASBaseOpenApi.StopRecord();
        }
    }
}
