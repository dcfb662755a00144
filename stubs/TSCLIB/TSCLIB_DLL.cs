// Stand-in for TSC's printer library TSCLIB_DLL (a wrapper over the native TSCLIB.dll that talks to
// the TTP-247 through the Windows printer driver). The printer is a file: openport opens the
// installed printer of that name, a file in the folder that PRINTERS_DIR names (default "printers"
// under the working directory), and every later call up to closeport appends one line to it.
using System;
using System.IO;
using System.Text;

public static class TSCLIB_DLL
{
    // 열린 프린터 파일, 없으면 null
    private static string _portFile;

    private static string PrintersDir
    {
        get { return Environment.GetEnvironmentVariable("PRINTERS_DIR") ?? "printers"; }
    }

    /// <summary>
    /// Returns 0 when no printer of that name is installed; later calls then write nothing.
    /// </summary>
    public static int openport(string printerName)
    {
        string file = Path.Combine(PrintersDir, printerName);
        _portFile = File.Exists(file) ? file : null;
        return _portFile == null ? 0 : 1;
    }

    public static int closeport()
    {
        int result = write("closeport");
        _portFile = null;
        return result;
    }

    public static int setup(string width, string height, string speed, string density, string sensor, string gap, string offset)
    {
        return write("setup", width, height, speed, density, sensor, gap, offset);
    }

    public static int clearbuffer()
    {
        return write("clearbuffer");
    }

    public static int sendcommand(string command)
    {
        return write(command);
    }

    public static int barcode(string x, string y, string type, string height, string readable, string rotation, string narrow, string wide, string data)
    {
        return write("barcode", x, y, type, height, readable, rotation, narrow, wide, data);
    }

    public static int windowsfont(int x, int y, int fontHeight, int rotation, int fontStyle, int fontUnderline, string faceName, string content)
    {
        return write("windowsfont", x, y, fontHeight, rotation, fontStyle, fontUnderline, faceName, content);
    }

    public static int downloadpcx(string fileName, string imageName)
    {
        return write("downloadpcx", fileName, imageName);
    }

    public static int printlabel(string labelSets, string copies)
    {
        return write("printlabel", labelSets, copies);
    }

    private static int write(string name, params object[] args)
    {
        if (_portFile == null)
            return 0;

        string line = args.Length == 0 ? name : name + " " + string.Join(",", args);
        File.AppendAllText(_portFile, line + "\n", new UTF8Encoding(false));
        return 1;
    }
}
