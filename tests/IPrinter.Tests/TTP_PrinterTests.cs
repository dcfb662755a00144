using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Torbebex.Prinevik.AMS.Common.IPrinter;
using Xunit;

namespace Torbebex.Prinevik.AMS.Common.IPrinter.Tests
{
    // One class, so the tests share the printers folder one at a time.
    public class TTP_PrinterTests : IDisposable
    {
        readonly string _printersDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        readonly string _printerFile;

        public TTP_PrinterTests()
        {
            Directory.CreateDirectory(_printersDir);
            Environment.SetEnvironmentVariable("PRINTERS_DIR", _printersDir);
            _printerFile = Path.Combine(_printersDir, "TSC TTP-247");
        }

        public void Dispose()
        {
            Directory.Delete(_printersDir, true);
        }

        static PrinterSettings Label(bool logo)
        {
            var settings = new PrinterSettings
            {
                LabelWidth = 30, LabelHeight = 20, LabelGap = 2, IsLines = true, ViewCount = 3, workPath = @"C:\AMS",
                ItemList = new[] { new PrinterItem { name = "Asset Name" }, new PrinterItem { name = "Serial No." }, new PrinterItem { name = "Place" } }
            };
            settings.barcode = new BarcodeSettings
            {
                BarXpoint = 2, BarHeight = 3, BarcodeScope = 5, HeaderWidth = 8, FontSize = 2, FontType = 0,
                FontName = "Arial", IsBarTextView = false, CodeType = "Code 128", BarWidthLevel = "1"
            };
            settings.logoImage = new LogoImageSettings { IsImgView = logo, ImgWidth = 40 };
            return settings;
        }

        static PrintItem Item(string barcode, params string[] values)
        {
            return new PrintItem { barcode = barcode, items = values };
        }

        string[] Printed()
        {
            return File.ReadAllLines(_printerFile);
        }

        [Fact]
        public void Print_WritesOneLabelPerItemWithTheCommentsFigures()
        {
            // openport finds no printer unless the file exists, so each print test creates it
            // empty first; Printed then holds only this test's commands.
            File.WriteAllText(_printerFile, "");
            IPrinter printer = new TTP_Printer();
            printer.PrinterSetting(Label(false));

            Assert.True(printer.Print(new[] { Item("A0001", "Monitor", "SN-1", "Room 1"), Item("A0002", "Desk", "SN-2", "Room 2") }));

            // Captions print as the first word of each name ("Asset Name" gives Asset). With
            // IsBarTextView false, the barcode's readable field is 0 and its y is 120.
            var label = new[]
            {
                "clearbuffer",
                "setup 30,20,3,8,0,2,0",
                "DIRECTION 1",
                "BOX 16,24, 224, 152,2",
                "BAR 16, 112, 208, 2",
                "BAR 16, 53.3, 208, 2",
                "BAR 16, 82.3, 208, 2",
                "BAR 80, 24, 2, 88",
                "windowsfont 28,28,16,0,0,0,Arial,Asset",
                "windowsfont 28,57,16,0,0,0,Arial,Serial",
                "windowsfont 28,86,16,0,0,0,Arial,Place",
                "barcode 32,120,128,24,0,0,2,2,A0001",
                "windowsfont 92,28,16,0,0,0,Arial,Monitor",
                "windowsfont 92,57,16,0,0,0,Arial,SN-1",
                "windowsfont 92,86,16,0,0,0,Arial,Room 1",
                "printlabel 1,1",
                "closeport",
            };
            // The second label must equal the first with only the item values swapped, so nothing
            // but the layout carries over between items.
            var second = label.Select(l => l.Replace("A0001", "A0002").Replace("Monitor", "Desk").Replace("SN-1", "SN-2").Replace("Room 1", "Room 2"));
            Assert.Equal(label.Concat(second).ToArray(), Printed());
        }

        [Fact]
        public void Print_WithLogo_PutsWorkPathLogoAndShiftsRowsByItsWidth()
        {
            File.WriteAllText(_printerFile, "");
            var printer = new TTP_Printer();
            printer.PrinterSetting(Label(true));

            Assert.True(printer.Print(new[] { Item("A0001", "Monitor", "SN-1", "Room 1") }));

            var printed = Printed();
            // The logo commands follow the first five commands and read LOGO.bmp from workPath.
            Assert.Equal(new[] { @"downloadpcx C:\AMS\LOGO.bmp,IMAGE", "PUTBMP 16, 24,\"IMAGE\"" }, printed.Skip(5).Take(2));
            // Compared with the plain label, ImgWidth 40 moves captions, values and bars right by
            // 40. Row bars shrink from 208 to 168, and an extra column bar appears at x 56, which
            // is 16 plus 40.
            Assert.Contains("BAR 56, 53.3, 168, 2", printed);
            Assert.Contains("BAR 56, 24, 2, 88", printed);
            Assert.Contains("BAR 120, 24, 2, 88", printed);
            Assert.Contains("windowsfont 68,28,16,0,0,0,Arial,Asset", printed);
            Assert.Contains("windowsfont 132,28,16,0,0,0,Arial,Monitor", printed);
        }

        [Fact]
        public void Print_BarcodeTakesTypeAndWidthsOfCodeTypeAndLevel_AndMovesUpForItsText()
        {
            File.WriteAllText(_printerFile, "");
            var printer = new TTP_Printer();
            var settings = Label(false);
            settings.barcode.CodeType = "Code 39";
            settings.barcode.BarWidthLevel = "3";
            settings.barcode.IsBarTextView = true;
            printer.PrinterSetting(settings);

            Assert.True(printer.Print(new[] { Item("A0001", "Monitor", "SN-1", "Room 1") }));

            // Code 39 at width level 3 is expected as type 39 with narrow 2 and wide 6. Showing
            // the text gives readable 2 and lifts y from 120 to 108.
            Assert.Contains("barcode 32,108,39,24,2,0,2,6,A0001", Printed());

            // The settings object is changed after PrinterSetting with no second call, so this
            // expects Print to use the settings object's values at print time.
            settings.barcode.CodeType = "Standard 2 of 5";
            Assert.True(printer.Print(new[] { Item("0001", "Monitor", "SN-1", "Room 1") }));
            Assert.Contains("barcode 32,108,25S,24,2,0,3,9,0001", Printed());
        }

        [Fact]
        public void Print_FailsBeforePrinterSettingAndWhenAnItemLacksValues()
        {
            File.WriteAllText(_printerFile, "");
            var printer = new TTP_Printer();
            Assert.False(printer.Print(new[] { Item("A0001", "Monitor", "SN-1", "Room 1") }));

            printer.PrinterSetting(Label(false));
            // Two values for a ViewCount of 3 make Print return false.
            Assert.False(printer.Print(new[] { Item("A0001", "Monitor", "SN-1") }));
        }

        [Fact]
        public void CheckInstallPrint_FindsTheTscPrinterAmongOthers()
        {
            var printer = new TTP_Printer();
            // An empty folder gives null and other printers alone give "None"; once the TSC file
            // exists, its name is returned even with other printers listed.
            Assert.Null(printer.CheckInstallPrint());

            File.WriteAllText(Path.Combine(_printersDir, "Office Laser"), "");
            Assert.Equal("None", printer.CheckInstallPrint());

            File.WriteAllText(_printerFile, "");
            File.WriteAllText(Path.Combine(_printersDir, "ZZ Plotter"), "");
            Assert.Equal("TSC TTP-247", printer.CheckInstallPrint());
        }

        // Mono's file dialog is a managed form: a WinForms timer fills in its file name box and
        // presses Open, or presses Cancel, while ShowDialog runs. Closing it while its thumbnail
        // thread still draws the images of the folder it opened in deadlocks Mono, hence the wait.
        static void AnswerFileDialog(string fileName)
        {
            var timer = new Timer { Interval = 1000 };
            timer.Tick += (s, e) =>
            {
                // Stopped first so the answer is given once, to this dialog only.
                timer.Stop();
                // The dialog is taken to be the last open form.
                var controls = Application.OpenForms[Application.OpenForms.Count - 1].Controls.Cast<Control>();
                if (fileName == null)
                {
                    ((Button)controls.First(c => c.Text == "Cancel")).PerformClick();
                    return;
                }
                // The focused combo box is taken as the file name box.
                controls.First(c => c is ComboBox && c.Focused).Text = fileName;
                ((Button)controls.First(c => c.Text == "Open")).PerformClick();
            };
            timer.Start();
        }

        string Bmp(int side)
        {
            string file = Path.Combine(_printersDir, side + ".bmp");
            using (var bitmap = new Bitmap(side, side))
            {
                using (var g = Graphics.FromImage(bitmap))
                    g.Clear(Color.Red);
                bitmap.Save(file, System.Drawing.Imaging.ImageFormat.Bmp);
            }
            return file;
        }

        [Fact]
        public void SearchImageDir_Draws60By60ImageOnly_AndCancelChangesNothing()
        {
            var printer = new TTP_Printer();
            string small = Bmp(40), logo = Bmp(60);

            AnswerFileDialog(null);
            printer.searchImageDir();
            Assert.Null(printer.getImageDir());

            AnswerFileDialog(small);
            printer.searchImageDir();
            Assert.Equal(small, printer.getImageDir());
            // (35, 35) lies inside both images, so a transparent pixel here means the 40-pixel
            // image was not drawn at all, though its path is still stored.
            Assert.Equal(0, printer.tagBackImge.GetPixel(35, 35).A);

            AnswerFileDialog(logo);
            printer.searchImageDir();
            Assert.Equal(logo, printer.getImageDir());
            // The 60 by 60 image is drawn, so the same pixel is red.
            Assert.Equal(Color.Red.ToArgb(), printer.tagBackImge.GetPixel(35, 35).ToArgb());
        }
    }
}
