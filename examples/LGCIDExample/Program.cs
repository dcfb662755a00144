using System;
using VelteRel.Prinevik.Common.Device.CID;

namespace LGCIDExample
{
    /// <summary>
    /// Usage: LGCIDExample phone password server[:port] [number to dial]. Logs in, prints pop-ups,
    /// call records and log lines as they come, and closes on Enter.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            ICID cid = new LGCID();
            cid.RecvDataEvent = (callTime, receiverNumber, caller, popup) => Console.WriteLine("Pop-up {0:T} to {1}: {2}", callTime, receiverNumber, caller);
            cid.CallInfoEvent = (callTime, caller, direction, seconds) => Console.WriteLine("Call {0:T} {1} direction {2}, {3} s", callTime, caller, direction, seconds);
            cid.LogEvent = (receiverNumber, message) => Console.Write("Log: " + message);

            cid.Open(args[0], args[1], args[2]);
            Console.WriteLine("IsOpen: " + cid.IsOpen);
            if (args.Length > 3)
                cid.ClickToCall(args[3]);

            Console.ReadLine();
            cid.Close();
        }
    }
}
