/*
 * Runs one label job from start to finish. It reports which printer CheckInstallPrint found and
 * builds a 30 by 20 mm layout of three captioned rows with a Code 128 barcode and no logo. It
 * hands that layout to PrinterSetting, then prints two items and writes Print's result.
 */
using System;
using Torbebex.Prinevik.AMS.Common.IPrinter;

namespace PrinterExample
{
    /// <summary>
    /// Sets up a 30 x 20 mm label with three rows, prints two items and says what
    /// CheckInstallPrint found.
    /// </summary>
    class Program
    {
        static void Main()
        {
            IPrinter printer = new TTP_Printer();
            // A null result, meaning no printer was found, is shown as (no printer).
            Console.WriteLine("CheckInstallPrint: " + (printer.CheckInstallPrint() ?? "(no printer)"));

            var settings = new PrinterSettings
            {
                LabelWidth = 30, LabelHeight = 20, LabelGap = 2, IsLines = true, ViewCount = 3, workPath = Environment.CurrentDirectory,
                ItemList = new[] { new PrinterItem { name = "Asset Name" }, new PrinterItem { name = "Serial No." }, new PrinterItem { name = "Date Purchased" } }
            };
            settings.barcode = new BarcodeSettings
            {
                BarXpoint = 2, BarHeight = 3, BarcodeScope = 5, HeaderWidth = 8, FontSize = 2,
                FontName = "Arial", IsBarTextView = true, CodeType = "Code 128", BarWidthLevel = "1"
            };
            settings.logoImage = new LogoImageSettings { IsImgView = false };
            printer.PrinterSetting(settings);

            // Each item carries three values, one per row in ItemList order, because ViewCount is
            // 3.
            bool printed = printer.Print(new[]
            {
                new PrintItem { barcode = "A0001", items = new[] { "Monitor", "SN-1001", "2026-01-05" } },
                new PrintItem { barcode = "A0002", items = new[] { "Desk", "SN-1002", "2026-02-11" } },
            });
            Console.WriteLine("Print: " + printed);
        }
    }
}
