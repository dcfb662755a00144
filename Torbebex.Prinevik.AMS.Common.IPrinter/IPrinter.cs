namespace Torbebex.Prinevik.AMS.Common.IPrinter
{
    /// <summary>
    /// The label printer jobs the program calls. PrinterSetting must run before Print.
    /// </summary>
    public interface IPrinter
    {
        bool PrinterSetting(PrinterSettings settings);
        bool Print(PrintItem[] items);
        string CheckInstallPrint();
    }
}
