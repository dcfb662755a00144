namespace Torbebex.Prinevik.AMS.Common.IPrinter
{
    /// <summary>
    /// One label: the barcode data and the value of each row, indexed 0..ViewCount-1.
    /// </summary>
    public class PrintItem
    {
        public string barcode;
        public string[] items;
    }
}
