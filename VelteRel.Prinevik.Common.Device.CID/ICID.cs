using System;

namespace VelteRel.Prinevik.Common.Device.CID
{
    public delegate void CID_RecvDataDelegate(DateTime callTime, string receiverNumber, string caller, bool popup);
    public delegate void CID_MessageDelegate(string receiverNumber, string message);
    public delegate void CID_CallInfoDelgate(DateTime callTime, string caller, int direction, int seconds);

    /// <summary>
    /// A caller-ID device as the program uses it: incoming-call pop-ups, call records and log
    /// lines come through the three callbacks; the rest is call control.
    /// </summary>
    public interface ICID
    {
        bool IsOpen { get; }
        bool InternetPhone { get; }
        bool AutoRecord { get; set; }
        bool PickupPopup { get; set; }
        string ReciverNumber { get; set; }

        CID_RecvDataDelegate RecvDataEvent { set; }
        CID_MessageDelegate LogEvent { set; }
        CID_CallInfoDelgate CallInfoEvent { set; }

        void Open(string portName);
        void Open(string phoneNumber, string passwd);
        void Open(string phoneNumber, string passwd, string serverIP);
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
