namespace Torbebex.Prinevik.AMS.Common.IPrinter
{
    /// <summary>
    /// Label layout read by Print. Sizes are in millimetres unless noted.
    /// </summary>
    public class PrinterSettings
    {
        public int LabelWidth;
        public int LabelHeight;
        public int LabelGap;
        public bool IsLines;
        // 행 수 0~5
        public int ViewCount;
        // LOGO.bmp 가 있는 폴더
        public string workPath;
        // 행마다 하나, 캡션은 name
        public PrinterItem[] ItemList;
        public BarcodeSettings barcode;
        public LogoImageSettings logoImage;
    }

    public class PrinterItem
    {
        public string name;
    }

    public class BarcodeSettings
    {
        public int BarXpoint;
        public int BarHeight;
        public int BarcodeScope;
        public int HeaderWidth;
        public int FontSize;
        public int FontType;
        public string FontName;
        public bool IsBarTextView;
        public string CodeType;
        public string BarWidthLevel;
    }

    public class LogoImageSettings
    {
        public bool IsImgView;
        // 도트 단위
        public int ImgWidth;
    }
}
