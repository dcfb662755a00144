using System;

namespace Torbebex.Prinevik.Common.Device.CID
{
    public delegate void CID_RecvDataDelegate(string channel, string number);
    public delegate void CID_MessageDelegate(string receiverNumber, string message);
    public delegate void CID_CallInfoDelgate(DateTime callTime, string caller, int direction, int seconds);

    /// <summary>
    /// A caller-ID device as the program uses it: caller numbers, call records, errors and log
    /// lines come through the callbacks; the rest is call control.
    /// </summary>
    public interface ICID
    {
        bool InternetPhone { get; }
        string ReciverNumber { get; set; }
        bool AutoRecord { get; set; }
        bool PickupPopup { get; set; }

        CID_RecvDataDelegate CID_RecvDataEvent { set; }
        CID_MessageDelegate CID_ErrorEvent { set; }
        CID_MessageDelegate CID_LogEvent { set; }
        CID_CallInfoDelgate CID_CallInfoEvent { set; }

        void Open(string portName);
        void Open(string phoneNumber, string passwd);
        void Close();
        void Answer();
        void ClickToCall(string phoneNumber);
        void Pickup(string number);
        void Transfer(string number);
        void Hold();
        void UnHold();
        void HangUp();
        void StartRecord();
        void StopRecord();
    }
}
