using System;
using Torbebex.Prinevik.Common.Device.CID;

namespace CIDExample
{
    /// <summary>
    /// Usage: CIDExample port. Opens the caller-ID box's serial port, prints each caller number
    /// and log line as it comes, and closes on Enter.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            ICID cid = new CIDSpeedBurumiComm();
            cid.CID_RecvDataEvent = (channel, number) => Console.WriteLine("{0}: {1}", channel, number);
            cid.CID_CallInfoEvent = (callTime, caller, direction, seconds) => Console.WriteLine("Call {0:T} {1}", callTime, caller);
            cid.CID_LogEvent = (receiverNumber, message) => Console.WriteLine("Log: " + message);
            cid.CID_ErrorEvent = (receiverNumber, message) => Console.WriteLine("Error: " + message);

            cid.Open(args[0]);
            Console.WriteLine("Open: " + args[0] + ", Enter closes");
            Console.ReadLine();
            cid.Close();
        }
    }
}
