/*
 * Drives a label printer through TSCLIB_DLL. For each PrintItem, Print opens the port, sends the
 * label setup and draws an optional border. It then draws a bar at the top of the barcode band, an
 * optional logo, row and column dividers forming a two-column table, captions from the settings, a
 * barcode, and values from the item, then prints one label and closes the port. PrinterSetting
 * must run first, because Print reads every layout value from the stored _settings. The helpers
 * pass results through fields: makeBarcodeLine_Data sets returnBarcodeArea, makeRow sets _line_2
 * to _line_5, and barcodeTagRatio sets the bar widths that makeBarcode sends. Sizes arrive in
 * millimetres and are multiplied by DotConvertValue (8) into dot coordinates.
 */
using System;
using System.Collections;
using System.Management;
using System.Windows.Forms;
using System.Drawing;

namespace Torbebex.Prinevik.AMS.Common.IPrinter
{
    /// <summary>
    /// Layout state lives in public fields that Print rewrites for every label from _settings. A
    /// caller that sets one of them beforehand, such as userSettingLeftMargin, sees its value
    /// replaced before anything is drawn.
    /// </summary>
    public class TTP_Printer : IPrinter
    {
        #region Property ..................................................
        // tag Drawing Image
        public Bitmap tagBackImge = new Bitmap(70, 70);
        #endregion

        #region Constants ..................................................
        // tag print value..
        public const int WidthMargin = 16;    // 여백은 상단 전체에 포함.
        public const int HeightMargin = 8;    // 우측 여백.

        /// <summary>
        /// Millimetre-to-dot factor used throughout: a 30 mm label width becomes 30 * 8 = 240 dots.
        /// </summary>
        public const int DotConvertValue = 8;

        /// <summary>
        /// Print passes this as the logo's y coordinate, 24 dots or 3 mm below the label top; it is
        /// used nowhere else.
        /// </summary>
        public const int BarcodeFontHeight = 24; // 하단의 한글 폰트 24
        /// <summary>
        /// Side length in pixels of the scratch bitmap that searchImageDir draws a chosen 60 x 60
        /// image into.
        /// </summary>
        public const int SampleDrawImgRowSideValue = 80; // 이미지 

        /// <summary>
        /// Print passes this as the fontUnderline argument of makeLeftContents and
        /// makeRightContents, so that argument is always 0 for the table text.
        /// </summary>
        public const int fontStyle = 0;
        #endregion

        // print value parameter..

        public int ImagePostionWidth;
        /// <summary>
        /// Print rebuilds this from workPath for every label that shows a logo; searchImageDir sets
        /// it from the file dialog.
        /// </summary>
        public string ImageDir;

        /// <summary>
        /// Narrow and wide module widths as strings, set by barcodeTagRatio and passed unchanged to
        /// makeBarcode. For a listed code type whose BarWidthLevel is not "1", "2" or "3", both
        /// keep the values they already held.
        /// </summary>
        public string barcodeNarrow;//바코드 체크값..
        public string barcodeWideValue;//바코드에 두께 정보.. 이 값으로 두께 결정됨.. 
        public string barcodeOriginalData;

        /// <summary>
        /// Barcode x offset in millimetres, overwritten from _settings.barcode.BarXpoint for each
        /// label. Print turns it into leftMagin = value * 8 + 16, so 2 mm gives x 32.
        /// </summary>
        public int userSettingLeftMargin = 0;//사용자가 바코드 시작 포인트 설정값 (MM).. 
        public int leftMagin;// 바코드의 왼쪽 마진값
        /// <summary>
        /// Top y in dots of the bar at the barcode band. Only makeBarcodeLine_Data writes it, and
        /// Print calls that only when ViewCount is not 0; Print then reads it to place the barcode.
        /// </summary>
        public int returnBarcodeArea; // 리턴값 
        /// <summary>
        /// Barcode height in millimetres; Print multiplies it by 8 both to centre the barcode and
        /// to send its height.
        /// </summary>
        public int barcodeHeight; //바코드의 높이/

        // 행의 우측 상단 배경 이미지 유/무 확인.
        public bool imageCheckValue;

        // 테두리 
        public int leftLinePosition;   //행 간격 * blankMargin
        /// <summary>
        /// Whole-dot height of one table row, totalRowHeight / ViewCount; half of it is added to a
        /// row's top y to centre that row's text.
        /// </summary>
        public int rowGabSize;         //간격띄우는 사이즈.
        /// <summary>
        /// Barcode band height in dots, BarcodeScope * 8 as returned by makeBarcodeLine_Data, or 0
        /// when ViewCount is 0; makeRow subtracts it from the table height.
        /// </summary>
        public int barcodeColumnHeight; //바코드 , 이미지의 최대 Height 값..
        /// <summary>
        /// Type token produced by getBarcodeType, which is null for a code type it does not list.
        /// </summary>
        public string barcodeType;

        // able to set item value
        //Font size
        public int fontHeight;
        //Single or Bold
        public int fontType;
        //위의 글꼴이랑 같음. ..
        public int blankMargin;

        /// <summary>
        /// Top margin in millimetres. PrinterSetting sets it to 3, so the table starts at y 24, the
        /// same as the fixed _line_1.
        /// </summary>
        public int publicUpperMargin = 2;   //가장 위쪽 여백 (Line Width)
        /// <summary>
        /// Thickness in dots of the barcode band bar, the row dividers and the column dividers.
        /// </summary>
        public int inLineWidth = 2;        //테두리 바깥쪽 선 두께
        /// <summary>
        /// Thickness in dots that Print passes to makeBox for the border.
        /// </summary>
        public int outLineWidth = 2;       //테두리 안쪽 선 두께

        /// 3~5줄을 선택 했을때 라인 정보를 TSC 라인 값이 아닌 실제 출력될 라인의 정보를 얻어 오기 위한 상수 정보값.
        public int _line_1 = 24;
        /// <summary>
        /// _line_2 to _line_5 hold the top y in dots of rows 2 to 5, written by makeRow as it draws
        /// each divider; rows beyond ViewCount keep older values that Print does not read. _line_1
        /// stays at 24 and does not follow publicUpperMargin.
        /// </summary>
        public int _line_2;//라인의 변경에 따라 필요한 변수 들 _1 은 DB화 되어 있음.
        public int _line_3;
        public int _line_4;
        public int _line_5;

        // 프린트 수행 후 출력의 대한 값.. _line 값 설정.. 

        // font name
        public string fontName = "맑은 고딕";
        
        /// <summary>
        /// Stored by PrinterSetting. Print dereferences it right after opening the port, so calling
        /// Print without it throws inside the try, closes the port and returns false.
        /// </summary>
        private PrinterSettings _settings;
        
        /// <summary>
        /// Prints one label per element of items. Each label opens the port, clears the buffer,
        /// draws, prints and closes again. ItemList and every items[k].items must hold at least
        /// ViewCount entries, or indexing throws and Print returns false. Any exception stops the
        /// loop and closes a port left open by the failed label, unprinted; labels already printed
        /// are not undone.
        /// </summary>
        public bool Print(PrintItem[] items)
        {
            // Table height in dots between the top margin and the barcode band; it stays 0 when
            // ViewCount is 0.
            int totalRowHeight = 0;

            int k, textView, barcodeUpperPosition;
            // Lets the catch close the port only while it is open. It is set after connectPrint
            // returns, so an openport that throws leaves nothing to close.
            bool portOpen = false;
            try
            {
                #region print

                //Printer 하나의 메모리와 프로그램 하나의 메모리 가 일치 되야함..
                //출력물 AS-is to TO-be 를 위한 리스트
                for (k = 0; k < items.Length; k++)
                {
                    // The port is opened and closed once per label, so each label is sent as a
                    // separate job.
                    connectPrint();
                    portOpen = true;
                    // The buffer is cleared before setup, so each label starts empty. Setup then
                    // gets width and height in millimetres, speed 3, density 8, sensor 0 and the
                    // label gap.
                    printBufferClear();

                    //Tag Width,Height 의 경우 MM 실제값.. 
                    printSetting(_settings.LabelWidth, _settings.LabelHeight, 3, 8, 0, _settings.LabelGap, 0);
                    // Sent for every label before any drawing command.
                    printDirection(1);
                    if (_settings.IsLines) //경계선 사용...
                    {
                        // With a 30 x 20 mm label and the margins PrinterSetting sets, makeBox
                        // sends BOX 16,24, 224, 152,2.
                        makeBox(_settings.LabelWidth, _settings.LabelHeight, outLineWidth);//30(Width), 20(Height), 2 (BoxWidth)
                    }
                    // This replaces any value given through setUserSettingLeftMargin before the
                    // barcode position is computed.
                    userSettingLeftMargin = _settings.barcode.BarXpoint;
                    //가장 상단에.. 바코드 영역에.. 라인 표시 하기..
                    if(_settings.ViewCount != 0) //ViewCount == 0 일 경우
                        barcodeColumnHeight = makeBarcodeLine_Data(_settings.LabelWidth, _settings.LabelHeight, _settings.barcode.BarHeight, _settings.barcode.BarcodeScope, inLineWidth);
                    else
                        barcodeColumnHeight = 0;

                    // The logo is always read from LOGO.bmp under workPath and placed at x 16, y
                    // 24. Its width is stored afterwards so that makeRow and makeColumn, called
                    // later, move the table right by it.
                    if (_settings.logoImage.IsImgView)//Image 만 사용하는 옵션..16픽셀,24픽셀.. 맞 춰 줘야함..
                    {
                        imageCheckValue = true;
                        ImageDir = _settings.workPath + "\\LOGO.bmp";
                        inputImage(WidthMargin, BarcodeFontHeight, ImageDir, "IMAGE");

                        // ImgWidth is used as a dot count; it is not multiplied by
                        // DotConvertValue.
                        ImagePostionWidth = _settings.logoImage.ImgWidth;//TSC 버전 변경으로 MM 로  바코드 설정을 해야 함.
                    }
                    // 마진이 12라고 하면 B.Codef의 위치가 20,16은 8.5mm , 12는 6mm
                    else
                    {
                        imageCheckValue = false;
                        // A zero width keeps the table starting at WidthMargin.
                        ImagePostionWidth = 0;//TSC 버전 변경으로 MM 로  바코드 설정을 해야 함.
                    }
                        
                    // ViewCount = 0 일 경우
                    if(_settings.ViewCount != 0)
                    {
                        // makeRow draws ViewCount - 1 row dividers and fills _line_2 onward. The
                        // height it returns is split evenly: 80 dots over 3 rows gives a
                        // rowGabSize of 26.
                        totalRowHeight = makeRow(_settings.ViewCount, barcodeColumnHeight, _settings.LabelWidth, _settings.LabelHeight, imageCheckValue);
                        // Integer division drops the remainder here. makeRow keeps a tenths digit
                        // for its bars, but text positions use only this whole value.
                        rowGabSize = totalRowHeight / _settings.ViewCount;
                    }
                    else
                    {
                        // With no rows no table is drawn, and both values stay 0 for the code
                        // below.
                        totalRowHeight = 0;
                        rowGabSize = 0;
                    }
                    // ViewCount = 0 인 경우도 있음.
                    if(_settings.ViewCount != 0)
                        leftLinePosition = makeColumn(_settings.barcode.HeaderWidth, totalRowHeight, imageCheckValue);
                    else
                        leftLinePosition = 0;
                    // 모든 줄에 들어가는 내용 기입.

                    fontHeight = _settings.barcode.FontSize;// 컨텐츠 크기 
                    // FontSize is in millimetres; makeLeftContents and makeRightContents multiply
                    // it by 8 to get the height in dots.
                    fontType = _settings.barcode.FontType; // Single, bold
                    fontName = _settings.barcode.FontName;//폰트 변경.

                    // ViewCount = 0 인 경우도 있음. -> switch 문 default  break Only
                    // Left Contents Setting..    
                    switch (_settings.ViewCount)
                    {
                        // Each caption's y is the row top plus half a row, minus half the font
                        // height in dots, minus 2. With _line_1 24, rowGabSize 26 and FontSize 2
                        // that is 24 + 13 - 8 - 2 = 27; fontHeight / 2 is integer division, so
                        // FontSize 3 also subtracts 8.
                        case 1:
                            // Captions start 28 dots from the left, moved right by the logo width
                            // when a logo is shown.
                            if (imageCheckValue)  // 이미지가 있을 경우. 
                                makeLeftContents(28 + ImagePostionWidth, _line_1 + rowGabSize / 2 - (fontHeight / 2) * DotConvertValue - 2, fontHeight, fontType, fontStyle, fontName, chageEnglishChar(_settings.ItemList[0].name));
                            else
                                makeLeftContents(28, _line_1 + rowGabSize / 2 - (fontHeight / 2) * DotConvertValue - 2, fontHeight, fontType, fontStyle, fontName, chageEnglishChar(_settings.ItemList[0].name));
                            break;
                        // ItemList[i].name passes through chageEnglishChar and goes on row i + 1,
                        // so ItemList must hold at least ViewCount entries.
                        case 2:
                            if (imageCheckValue) // 이미지가 있을 경우. 
                            {
                                makeLeftContents(28 + ImagePostionWidth, _line_1 + rowGabSize / 2 - (fontHeight / 2) * DotConvertValue - 2, fontHeight, fontType, fontStyle, fontName, chageEnglishChar(_settings.ItemList[0].name));
                                makeLeftContents(28 + ImagePostionWidth, _line_2 + rowGabSize / 2 - (fontHeight / 2) * DotConvertValue - 2, fontHeight, fontType, fontStyle, fontName, chageEnglishChar(_settings.ItemList[1].name));
                            }
                            else    
                            {
                                makeLeftContents(28, _line_1 + rowGabSize / 2  - (fontHeight / 2) * DotConvertValue - 2, fontHeight, fontType, fontStyle, fontName, chageEnglishChar(_settings.ItemList[0].name));
                                makeLeftContents(28, _line_2 + rowGabSize / 2  - (fontHeight / 2) * DotConvertValue - 2, fontHeight, fontType, fontStyle, fontName, chageEnglishChar(_settings.ItemList[1].name));
                            }
                            break;
                        case 3:
                            if (imageCheckValue) // 이미지가 있을 경우. 
                            {
                                makeLeftContents(28 + ImagePostionWidth, _line_1 + rowGabSize / 2 - (fontHeight/2) * DotConvertValue - 2, fontHeight, fontType, fontStyle, fontName, chageEnglishChar(_settings.ItemList[0].name));
                                makeLeftContents(28 + ImagePostionWidth, _line_2 + rowGabSize / 2 - (fontHeight/2) * DotConvertValue - 2, fontHeight, fontType, fontStyle, fontName, chageEnglishChar(_settings.ItemList[1].name));
                                makeLeftContents(28 + ImagePostionWidth, _line_3 + rowGabSize / 2 - (fontHeight/2) * DotConvertValue - 2, fontHeight, fontType, fontStyle, fontName, chageEnglishChar(_settings.ItemList[2].name));
                            }
                            else    
                            {
                                makeLeftContents(28, _line_1 + rowGabSize / 2 - (fontHeight / 2) * DotConvertValue - 2, fontHeight, fontType, fontStyle, fontName, chageEnglishChar(_settings.ItemList[0].name));
                                makeLeftContents(28, _line_2 + rowGabSize / 2 - (fontHeight / 2) * DotConvertValue - 2, fontHeight, fontType, fontStyle, fontName, chageEnglishChar(_settings.ItemList[1].name));
                                makeLeftContents(28, _line_3 + rowGabSize / 2 - (fontHeight / 2) * DotConvertValue - 2, fontHeight, fontType, fontStyle, fontName, chageEnglishChar(_settings.ItemList[2].name));
                            }
                            break;
                        case 4:
                            // Inside case 4, ViewCount is already 4, so only imageCheckValue picks
                            // the branch.
                            if (imageCheckValue && (_settings.ViewCount == 4)) // 이미지가 있을 경우. 
                            {

                                makeLeftContents(28 + ImagePostionWidth, _line_1 + rowGabSize / 2 - (fontHeight / 2) * DotConvertValue - 2, fontHeight, fontType, fontStyle, fontName, chageEnglishChar(_settings.ItemList[0].name));
                                makeLeftContents(28 + ImagePostionWidth, _line_2 + rowGabSize / 2 - (fontHeight / 2) * DotConvertValue - 2, fontHeight, fontType, fontStyle, fontName, chageEnglishChar(_settings.ItemList[1].name));
                                makeLeftContents(28 + ImagePostionWidth, _line_3 + rowGabSize / 2 - (fontHeight / 2) * DotConvertValue - 2, fontHeight, fontType, fontStyle, fontName, chageEnglishChar(_settings.ItemList[2].name));
                                makeLeftContents(28 + ImagePostionWidth, _line_4 + rowGabSize / 2 - (fontHeight / 2) * DotConvertValue - 2, fontHeight, fontType, fontStyle, fontName, chageEnglishChar(_settings.ItemList[3].name));
                            }
                            else
                            {
                                makeLeftContents(28, _line_1 + rowGabSize / 2 - (fontHeight / 2) * DotConvertValue - 2, fontHeight, fontType, fontStyle, fontName, chageEnglishChar(_settings.ItemList[0].name));
                                makeLeftContents(28, _line_2 + rowGabSize / 2 - (fontHeight / 2) * DotConvertValue - 2, fontHeight, fontType, fontStyle, fontName, chageEnglishChar(_settings.ItemList[1].name));
                                makeLeftContents(28, _line_3 + rowGabSize / 2 - (fontHeight / 2) * DotConvertValue - 2, fontHeight, fontType, fontStyle, fontName, chageEnglishChar(_settings.ItemList[2].name));
                                makeLeftContents(28, _line_4 + rowGabSize / 2 - (fontHeight / 2) * DotConvertValue - 2, fontHeight, fontType, fontStyle, fontName, chageEnglishChar(_settings.ItemList[3].name));
                            }
                            break;
                        case 5:
                            if (imageCheckValue) // 이미지가 있을 경우. 
                            {
                                makeLeftContents(28 + ImagePostionWidth, _line_1 + rowGabSize / 2 - (fontHeight / 2) * DotConvertValue - 2, fontHeight, fontType, fontStyle, fontName, chageEnglishChar(_settings.ItemList[0].name));
                                makeLeftContents(28 + ImagePostionWidth, _line_2 + rowGabSize / 2 - (fontHeight / 2) * DotConvertValue - 2, fontHeight, fontType, fontStyle, fontName, chageEnglishChar(_settings.ItemList[1].name));
                                makeLeftContents(28 + ImagePostionWidth, _line_3 + rowGabSize / 2 - (fontHeight / 2) * DotConvertValue - 2, fontHeight, fontType, fontStyle, fontName, chageEnglishChar(_settings.ItemList[2].name));
                                makeLeftContents(28 + ImagePostionWidth, _line_4 + rowGabSize / 2 - (fontHeight / 2) * DotConvertValue - 2, fontHeight, fontType, fontStyle, fontName, chageEnglishChar(_settings.ItemList[3].name));
                                makeLeftContents(28 + ImagePostionWidth, _line_5 + rowGabSize / 2 - (fontHeight / 2) * DotConvertValue - 2, fontHeight, fontType, fontStyle, fontName, chageEnglishChar(_settings.ItemList[4].name));
                            }
                            else
                            {
                                makeLeftContents(28, _line_1 + rowGabSize / 2 - (fontHeight / 2) * DotConvertValue - 2, fontHeight, fontType, fontStyle, fontName, chageEnglishChar(_settings.ItemList[0].name));
                                makeLeftContents(28, _line_2 + rowGabSize / 2 - (fontHeight / 2) * DotConvertValue - 2, fontHeight, fontType, fontStyle, fontName, chageEnglishChar(_settings.ItemList[1].name));
                                makeLeftContents(28, _line_3 + rowGabSize / 2 - (fontHeight / 2) * DotConvertValue - 2, fontHeight, fontType, fontStyle, fontName, chageEnglishChar(_settings.ItemList[2].name));
                                makeLeftContents(28, _line_4 + rowGabSize / 2 - (fontHeight / 2) * DotConvertValue - 2, fontHeight, fontType, fontStyle, fontName, chageEnglishChar(_settings.ItemList[3].name));
                                makeLeftContents(28, _line_5 + rowGabSize / 2 - (fontHeight / 2) * DotConvertValue - 2, fontHeight, fontType, fontStyle, fontName, chageEnglishChar(_settings.ItemList[4].name));
                            }
                            break;
                        // Five rows is the most handled; any other count, including 0, draws no
                        // captions.
                        default :
                            break;
                    }
                    // 바코드 출력.. 
                    if (_settings.barcode.IsBarTextView)
                        textView = 0x02; // 바코드 글자 출력  .. 
                    else
                        textView = 0;

                    // This must run before makeBarcode reads barcodeNarrow and barcodeWideValue.
                    // The code type is matched exactly against the listed names.
                    barcodeTagRatio(_settings.barcode.CodeType);//바코드의 타입 선택..

                    // An unlisted type yields null, which is passed on to makeBarcode as is.
                    barcodeType = getBarcodeType(_settings.barcode.CodeType);
                    barcodeHeight = _settings.barcode.BarHeight;
                    //Test Setting..
                    leftMagin = userSettingLeftMargin * DotConvertValue + WidthMargin;
                    // The barcode is centred in the band: band top, plus half of BarcodeScope in
                    // dots, minus half the bar height in dots. With returnBarcodeArea 104,
                    // BarcodeScope 6 and BarHeight 4 that is 104 + 24 - 16 = 112, and 100 when the
                    // text is shown.
                    if (_settings.barcode.IsBarTextView)
                        barcodeUpperPosition = returnBarcodeArea + (_settings.barcode.BarcodeScope * (DotConvertValue / 2)) - ((barcodeHeight * DotConvertValue) / 2) - 12;
                    else
                        barcodeUpperPosition = returnBarcodeArea + (_settings.barcode.BarcodeScope * (DotConvertValue / 2)) - ((barcodeHeight * DotConvertValue) / 2);

                    // The height is sent in dots, and items[k].barcode is the data encoded.
                    makeBarcode(leftMagin, barcodeUpperPosition, barcodeType, barcodeHeight * DotConvertValue, textView, barcodeNarrow, barcodeWideValue, items[k].barcode);

                    // Values sit 12 dots right of the column divider, at the same y as the caption
                    // of their row. Both branches of every case are identical, so the logo affects
                    // values only through leftLinePosition.
                    switch (_settings.ViewCount)
                    {
                        case 1:
                            if (imageCheckValue) // 이미지가 있을 경우. 
                            {
                                makeRightContents(leftLinePosition + 12, _line_1 + rowGabSize / 2 - (fontHeight / 2) * DotConvertValue - 2, fontHeight, fontType, fontStyle, fontName, items[k].items[0]);
                            }
                            else
                            {
                                makeRightContents(leftLinePosition + 12, _line_1 + rowGabSize / 2 - (fontHeight / 2) * DotConvertValue - 2, fontHeight, fontType, fontStyle, fontName, items[k].items[0]);
                            }
                            break;
                        case 2:
                            if (imageCheckValue) // 이미지가 있을 경우. 
                            {
                                makeRightContents(leftLinePosition + 12, _line_1 + rowGabSize / 2 - (fontHeight / 2) * DotConvertValue - 2, fontHeight, fontType, fontStyle, fontName, items[k].items[0]);
                                makeRightContents(leftLinePosition + 12, _line_2 + rowGabSize / 2 - (fontHeight / 2) * DotConvertValue - 2, fontHeight, fontType, fontStyle, fontName, items[k].items[1]);
                            }
                            else
                            {
                                makeRightContents(leftLinePosition + 12, _line_1 + rowGabSize / 2 - (fontHeight / 2) * DotConvertValue - 2, fontHeight, fontType, fontStyle, fontName, items[k].items[0]);
                                makeRightContents(leftLinePosition + 12, _line_2 + rowGabSize / 2 - (fontHeight / 2) * DotConvertValue - 2, fontHeight, fontType, fontStyle, fontName, items[k].items[1]);
                            }
                            break;
                        case 3:
                            if (imageCheckValue) // 이미지가 있을 경우. 
                            {
                                makeRightContents(leftLinePosition + 12, _line_1 + rowGabSize / 2 - (fontHeight / 2) * DotConvertValue - 2, fontHeight, fontType, fontStyle, fontName, items[k].items[0]);
                                makeRightContents(leftLinePosition + 12, _line_2 + rowGabSize / 2 - (fontHeight / 2) * DotConvertValue - 2, fontHeight, fontType, fontStyle, fontName, items[k].items[1]);
                                makeRightContents(leftLinePosition + 12, _line_3 + rowGabSize / 2 - (fontHeight / 2) * DotConvertValue - 2, fontHeight, fontType, fontStyle, fontName, items[k].items[2]);
                            }
                            else
                            {
                                makeRightContents(leftLinePosition + 12, _line_1 + rowGabSize / 2 - (fontHeight / 2) * DotConvertValue - 2, fontHeight, fontType, fontStyle, fontName, items[k].items[0]);
                                makeRightContents(leftLinePosition + 12, _line_2 + rowGabSize / 2 - (fontHeight / 2) * DotConvertValue - 2, fontHeight, fontType, fontStyle, fontName, items[k].items[1]);
                                makeRightContents(leftLinePosition + 12, _line_3 + rowGabSize / 2 - (fontHeight / 2) * DotConvertValue - 2, fontHeight, fontType, fontStyle, fontName, items[k].items[2]);
                            }
                            break;
                        case 4:
                            if (imageCheckValue) // 이미지가 있을 경우. 
                            {
                                makeRightContents(leftLinePosition + 12, _line_1 + rowGabSize / 2 - (fontHeight / 2) * DotConvertValue - 2, fontHeight, fontType, fontStyle, fontName, items[k].items[0]);
                                makeRightContents(leftLinePosition + 12, _line_2 + rowGabSize / 2 - (fontHeight / 2) * DotConvertValue - 2, fontHeight, fontType, fontStyle, fontName, items[k].items[1]);
                                makeRightContents(leftLinePosition + 12, _line_3 + rowGabSize / 2 - (fontHeight / 2) * DotConvertValue - 2, fontHeight, fontType, fontStyle, fontName, items[k].items[2]);
                                makeRightContents(leftLinePosition + 12, _line_4 + rowGabSize / 2 - (fontHeight / 2) * DotConvertValue - 2, fontHeight, fontType, fontStyle, fontName, items[k].items[3]);
                            }
                            else
                            {
                                makeRightContents(leftLinePosition + 12, _line_1 + rowGabSize / 2 - (fontHeight / 2) * DotConvertValue - 2, fontHeight, fontType, fontStyle, fontName, items[k].items[0]);
                                makeRightContents(leftLinePosition + 12, _line_2 + rowGabSize / 2 - (fontHeight / 2) * DotConvertValue - 2, fontHeight, fontType, fontStyle, fontName, items[k].items[1]);
                                makeRightContents(leftLinePosition + 12, _line_3 + rowGabSize / 2 - (fontHeight / 2) * DotConvertValue - 2, fontHeight, fontType, fontStyle, fontName, items[k].items[2]);
                                makeRightContents(leftLinePosition + 12, _line_4 + rowGabSize / 2 - (fontHeight / 2) * DotConvertValue - 2, fontHeight, fontType, fontStyle, fontName, items[k].items[3]);
                            }
                            break;
                        case 5:
                            if (imageCheckValue) // 이미지가 있을 경우
                            {
                                makeRightContents(leftLinePosition + 12, _line_1 + rowGabSize / 2 - (fontHeight / 2) * DotConvertValue - 2, fontHeight, fontType, fontStyle, fontName, items[k].items[0]);
                                makeRightContents(leftLinePosition + 12, _line_2 + rowGabSize / 2 - (fontHeight / 2) * DotConvertValue - 2, fontHeight, fontType, fontStyle, fontName, items[k].items[1]);
                                makeRightContents(leftLinePosition + 12, _line_3 + rowGabSize / 2 - (fontHeight / 2) * DotConvertValue - 2, fontHeight, fontType, fontStyle, fontName, items[k].items[2]);
                                makeRightContents(leftLinePosition + 12, _line_4 + rowGabSize / 2 - (fontHeight / 2) * DotConvertValue - 2, fontHeight, fontType, fontStyle, fontName, items[k].items[3]);
                                makeRightContents(leftLinePosition + 12, _line_5 + rowGabSize / 2 - (fontHeight / 2) * DotConvertValue - 2, fontHeight, fontType, fontStyle, fontName, items[k].items[4]);
                            }
                            else
                            {
                                makeRightContents(leftLinePosition + 12, _line_1 + rowGabSize / 2 - (fontHeight / 2) * DotConvertValue - 2, fontHeight, fontType, fontStyle, fontName, items[k].items[0]);
                                makeRightContents(leftLinePosition + 12, _line_2 + rowGabSize / 2 - (fontHeight / 2) * DotConvertValue - 2, fontHeight, fontType, fontStyle, fontName, items[k].items[1]);
                                makeRightContents(leftLinePosition + 12, _line_3 + rowGabSize / 2 - (fontHeight / 2) * DotConvertValue - 2, fontHeight, fontType, fontStyle, fontName, items[k].items[2]);
                                makeRightContents(leftLinePosition + 12, _line_4 + rowGabSize / 2 - (fontHeight / 2) * DotConvertValue - 2, fontHeight, fontType, fontStyle, fontName, items[k].items[3]);
                                makeRightContents(leftLinePosition + 12, _line_5 + rowGabSize / 2 - (fontHeight / 2) * DotConvertValue - 2, fontHeight, fontType, fontStyle, fontName, items[k].items[4]);
                            }
                            break;
                        default:
                            break;
                    }
                    // Prints one label set with one copy. The port is then closed and portOpen
                    // cleared so the catch does not close it again.
                    printOutputSetting(1, 1);
                    disconnectPrint();
                    portOpen = false;
                }//Outer for
            } //try
            catch (Exception)
            {
                // Labels printed before the failure stay printed, and the remaining items are
                // skipped.
                if (portOpen)
                    disconnectPrint();
                return false;
            }
            return true;
            #endregion
        }

        //Excute Once
        public bool PrinterSetting(PrinterSettings settings)
        {
            // 설정 전달 받기..
            _settings = settings;

            // 기존 (폐기)구조.. 
            blankMargin = 0;
            // publicUpperMargin 3 puts the table top at 24 dots, matching _line_1, and blankMargin
            // 0 reserves no bottom strip in makeBox, makeBarcodeLine_Data or makeRow.
            publicUpperMargin = 3;

            // Resets both line widths to 2 dots on every call, whatever they were set to since.
            inLineWidth = 2;
            outLineWidth = 2;
            // Always returns true.
            return true;
        }// function End..

        //Get Single printer driver name else 'NULL' value veturn
        public string CheckInstallPrint()
        {
            // Collects the DeviceID of every printer that the WMI Win32_Printer class reports.
            ArrayList driverValue = new ArrayList();
            string driverResult = null;

            ManagementObjectCollection printerValue;
            using (ManagementObjectSearcher objSearcher = new ManagementObjectSearcher("SELECT * FROM Win32_Printer"))
            {
                printerValue = objSearcher.Get();
            }
            foreach (ManagementObject printer in printerValue)
            {
                driverValue.Add(printer["DeviceID"]);
            }
            
            printerValue.Dispose();
            // Returns the first ID equal to the fixed name that connectPrint opens. If printers
            // exist but none match, the result is "None"; with no printers at all it stays null.
            for (int j = 0; j < driverValue.Count; j++)
            {
                //관리자 모드에서 장치 명을 바꿔줘야 함.
                if (driverValue[j].ToString().Equals("TSC TTP-247"))
                {
                    return driverValue[j].ToString();
                }
                else
                {
                    //프린터 설치..
                    driverResult = "None";
                }
            }
            return driverResult;
        }// 프린터 동작 하지 않을 경우..

        // 프린트 초기 설정..
        public void connectPrint()
        {
            // Opens the port by the same fixed device name that CheckInstallPrint looks for; Print
            // calls this once per label.
            TSCLIB_DLL.openport("TSC TTP-247");
        }

        public void disconnectPrint()
        {
            // Paired with connectPrint. Print also calls it from its catch when a label fails
            // while the port is open.
            TSCLIB_DLL.closeport();
        }

        /// <summary>
        /// Every value is sent as a decimal string; Print passes millimetres for the width, height
        /// and gap.
        /// </summary>
        public void printSetting(int tagWidth, int tagHeight, int tagSpeed, int printConcentration, int sensorType, int gabHeight, int gabDistance)
        {
            // 전송파라미터 : 태그 안내선 세팅
            TSCLIB_DLL.setup(tagWidth.ToString(), tagHeight.ToString(), tagSpeed.ToString(), printConcentration.ToString(), sensorType.ToString(), gabHeight.ToString(), gabDistance.ToString());
        }

        public void printBufferClear()
        {
            TSCLIB_DLL.clearbuffer();
        }

        public void printDirection(int direction)
        {
            // Builds the command text "DIRECTION n"; Print always sends 1.
            TSCLIB_DLL.sendcommand("DIRECTION " + direction.ToString());
        }

        // 경계선 생성. Print Boundary

        public void makeBox(int tagWidth /*태그 Width 크기 (MM)*/, int tagHeight /*태그 Height 높이 (MM)*/, int boxLineWidth)//테두리
        {
            // The right edge is the label width in dots less the 16-dot margin, and the bottom is
            // the height in dots less one millimetre and less blankMargin mm. For 30 x 20 mm with
            // blankMargin 0 that gives 224 and 152.
            int XPoint_1 = tagWidth * DotConvertValue - WidthMargin;
            int YPoint_1 = tagHeight * DotConvertValue - DotConvertValue;
            // The top edge is publicUpperMargin mm, 24 dots after PrinterSetting.
            int upperPosition = publicUpperMargin * DotConvertValue;
            YPoint_1 = YPoint_1 - blankMargin * DotConvertValue;
            TSCLIB_DLL.sendcommand("BOX " + WidthMargin + "," + upperPosition + ", " + XPoint_1 + ", " + YPoint_1 + "," + boxLineWidth);
        }

        // 행 생성
        public int makeBarcodeLine_Data(int tagWidth, int tagHeight, int barcodeHeight, int barcodeBoxHeight, int rowWidth)
        {
            int barWidth, barcodeColumnHeight, printHeight;
            printHeight = tagHeight - blankMargin;
            barcodeColumnHeight = barcodeBoxHeight * DotConvertValue - DotConvertValue;

            // The band top is the printable height in dots, less the band height minus one
            // millimetre, less 16. For a 20 mm label and BarcodeScope 6 that is 160 - 40 - 16 =
            // 104.
            returnBarcodeArea = printHeight * DotConvertValue - barcodeColumnHeight - WidthMargin;//행 간격 5.12 8*64 => 미리 구해놓기 .. 24mm label => 1,9212
            // The bar spans between the two side margins: 240 - 32 = 208 dots for a 30 mm label.
            barWidth = tagWidth * DotConvertValue - WidthMargin - WidthMargin;

            TSCLIB_DLL.sendcommand("BAR " + WidthMargin + ", " + returnBarcodeArea + ", " + barWidth + ", " + rowWidth);
            // Returns the full band height, 48 dots for 6 mm, not the reduced value used above;
            // Print passes it to makeRow.
            return (barcodeBoxHeight * DotConvertValue);
        }

        //Return chart column position..
        public int makeRow(int rowValue, int barcodeColumnHeight, int tagWidth, int tagHeight, bool imagePositionCheck)
        {
            int rowGab, totalRowHeight, decimalDigit = 0, rowAreaHeight, remainder;

            // Table height in millimetres between the top margin and blankMargin.
            rowAreaHeight = tagHeight - blankMargin - publicUpperMargin;

            // Converts to dots, then subtracts the barcode band and one more millimetre. For 20
            // mm, top margin 3 and a 48-dot band this is 136 - 48 - 8 = 80.
            totalRowHeight = rowAreaHeight * DotConvertValue - barcodeColumnHeight - DotConvertValue;

            // rowValue 0 would divide by zero, so gap and remainder both stay 0 and the loop below
            // draws nothing.
            if (rowValue != 0)
            {
                // 80 over 3 rows gives a gap of 26 with remainder 2.
                rowGab = totalRowHeight / rowValue;//초과분
                remainder = totalRowHeight % rowValue;//초과분 Modual
            }
            else
            {
                rowGab = 0;//초과분
                remainder = 0;//초과분 Modual
            }

            // Scales the remainder to one decimal digit: 2 * 10 / 3 = 6, so the bars go out as
            // 50.6 and 76.6. The same digit is appended to every bar, while upMargin grows only by
            // whole gaps.
            if (remainder != 0 && remainder < rowValue)
            {
                remainder = remainder * 10;
                decimalDigit = remainder / rowValue;
            }

            int maxRowWidth;
            if (imagePositionCheck)  // 이미지가 있을 경우. 
            {
                // With a logo, the dividers start after it and are shorter by its width.
                maxRowWidth = tagWidth * DotConvertValue - WidthMargin - ImagePostionWidth - WidthMargin;
            }
            else
            {
                // 208 dots for a 30 mm label.
                maxRowWidth = tagWidth * DotConvertValue - WidthMargin - WidthMargin;
            }

            // Starts at the table top, the same 24 as _line_1, and each pass adds one gap before
            // drawing. j therefore runs from 1 to rowValue - 1, and the last row gets no bar
            // beneath it.
            int upMargin = publicUpperMargin * DotConvertValue;
            for (int j = 1; j < rowValue; j++)
            {
                // Both branches send the same bar; j only selects which _line field is stored
                // below.
                if (j == 1)
                {
                    upMargin = upMargin + rowGab;
                    if (imagePositionCheck)
                        TSCLIB_DLL.sendcommand("BAR " + (ImagePostionWidth + WidthMargin) + ", " + upMargin + "." + decimalDigit + ", " + maxRowWidth + ", " + inLineWidth);
                    else
                        TSCLIB_DLL.sendcommand("BAR " + WidthMargin + ", " + upMargin + "." + decimalDigit + ", " + maxRowWidth + ", " + inLineWidth);
                }
                else
                {
                    upMargin = upMargin + rowGab;
                    if (imagePositionCheck)
                        TSCLIB_DLL.sendcommand("BAR " + (ImagePostionWidth + WidthMargin) + ", " + upMargin + "." + decimalDigit + ", " + maxRowWidth + ", " + inLineWidth);
                    else
                        TSCLIB_DLL.sendcommand("BAR " + WidthMargin + ", " + upMargin + "." + decimalDigit + ", " + maxRowWidth + ", " + inLineWidth);
                }

                // The bar y after gap j is the top of row j + 1. Only j up to 4 is stored, so rows
                // past 5 would get bars but no text position.
                if (j == 1)
                    _line_2 = upMargin; // 2줄 
                else if (j == 2)
                    _line_3 = upMargin;// 3줄 
                else if (j == 3)
                    _line_4 = upMargin;// 4줄 
                else if (j == 4)
                    _line_5 = upMargin;// 5줄 


            }

            // Returns the table height in dots, which Print divides by the row count for
            // rowGabSize.
            return totalRowHeight;

        }//Return End..

        // 열 생성 테두리.. 수평선.. Making cloumn (Outer method)
        public int makeColumn(int columnPosition, int chartHeight, bool imagePositionCheck)
        {
            int dividerPosition, upperPosition;
            //16dot = 2mm , 24digit = 3mm
            dividerPosition = columnPosition * DotConvertValue + WidthMargin;
            // This works out to publicUpperMargin * 8, which is 24 dots, the table top.
            upperPosition = (DotConvertValue + publicUpperMargin * DotConvertValue) - DotConvertValue;

            if (imagePositionCheck)
            {
                // A logo moves the divider right by its width and adds a second vertical bar at
                // the logo's right edge, x ImagePostionWidth + 16.
                dividerPosition = dividerPosition + ImagePostionWidth;
                TSCLIB_DLL.sendcommand("BAR " + (ImagePostionWidth + WidthMargin) + ", " + upperPosition + ", " + inLineWidth + ", " + chartHeight);
                TSCLIB_DLL.sendcommand("BAR " + dividerPosition + ", " + upperPosition + ", " + inLineWidth + ", " + chartHeight);
            }
            else
            {
                // A vertical bar inLineWidth dots wide and chartHeight dots tall.
                TSCLIB_DLL.sendcommand("BAR " + dividerPosition + ", " + upperPosition + ", " + inLineWidth + ", " + chartHeight);
            }

            // Print adds 12 to this x to place the values in the right column.
            return dividerPosition; // 열 제일 우측 너비 반환.. 
        }

        // 출력 갯수 세팅.. 개행되는 값..
        public void printOutputSetting(int countOfLabel, int countOfCpopies)
        {
            // Print always asks for one label set and one copy.
            TSCLIB_DLL.printlabel(countOfLabel.ToString(), countOfCpopies.ToString());
        }

        // 바코드 세팅  
        public void makeBarcode(int leftMargin, int upperMargin, string type, int barcodeHeight, int textView, string narrow, string wide, string data)
        {
            // Every argument is sent as a string, and the slot after textView is fixed at "0".
            TSCLIB_DLL.barcode(leftMargin.ToString(), upperMargin.ToString(), type, barcodeHeight.ToString(), textView.ToString(), "0", narrow, wide, data);
        }

        // 좌측 컨텐츠
        // leftMargin : 좌측에서 들어갈 위치.
        public void makeLeftContents(int leftMargin, int upperMargin, int fontHeight, int fontStyle, int fontUnderline, string fontType, string data)
        {
            // fontHeight is in mm and is converted to dots here.
            TSCLIB_DLL.windowsfont(leftMargin, upperMargin, fontHeight * DotConvertValue, 0, fontStyle, fontUnderline, fontType, data);
        }

        // 우측 컨텐츠
        public void makeRightContents(int leftMargin, int upperMargin, int fontHeight, int fontStyle, int fontUnderline, string fontType, string data)
        {
            // Same call as makeLeftContents. Print passes fontType into the fontStyle parameter
            // and the fontStyle constant into fontUnderline, and the fontType parameter carries
            // the font name.
            TSCLIB_DLL.windowsfont(leftMargin, upperMargin, fontHeight * DotConvertValue, 0, fontStyle, fontUnderline, fontType, data);
        }

        //말그대로 바코드 출력 왼쪽 시작 위치,.
        public void setUserSettingLeftMargin(int inputLeftMargin)
        {
            // Print overwrites this from the settings before each label, so a value set here never
            // reaches a printout.
            userSettingLeftMargin = inputLeftMargin;
        }

        public int getUserSettingLeftMargin()
        {
            return userSettingLeftMargin;
        }

        public string getImageDir()
        {
            return ImageDir;
        }

        public void setImageDir(string imageDir)
        {
            // Print replaces ImageDir before drawing a logo, so a path set here is not the one
            // printed.
            ImageDir = imageDir;
        }

        //ImageName은 의미가 있는건 아니고 TSC 펌웨어에 문서 저장 후 뒤에 Win32의 문서를 불러오는 용이한 값 찾기 위해 사용 인식값임.
        public void inputImage(int XPosition, int YPosition, string imageDir, string imageName)
        {
            // The file at imageDir is sent under imageName, and PUTBMP then places that stored
            // name at the given dot position, so the two names must match.
            TSCLIB_DLL.downloadpcx(imageDir, imageName);//TSC 전용 파일인 pcx 형식으로 변환 후 TSC 프린터 로컬 디스크(펌웨어)에 저장.. //실제는 저장되지는 않는..
            TSCLIB_DLL.sendcommand("PUTBMP " + XPosition + ", " + YPosition + ",\"" + imageName + "\"");
        }

        //기본 파일 오픈 다이어리그 출력.
        public void searchImageDir()
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.DefaultExt = "bmp";
            ofd.Filter = "Graphics interchange Format (*.bmp)|*.bmp|All files(*.*)|*.*";
            // The dialog result is not checked; a cancel leaves FileName empty, and the length
            // test below skips the rest.
            ofd.ShowDialog();
            if (ofd.FileName.Length > 0)
            {
                // The path is stored for any chosen file, whatever its size.
                setImageDir(ofd.FileName);
                Bitmap showImage = new Bitmap(ofd.FileName);//컨트롤 끌려온 것 과 동일하게 보일 Print Sample..
                Bitmap showModifyImage = new Bitmap(SampleDrawImgRowSideValue, SampleDrawImgRowSideValue);//Image 표시 하기 위해 Form 에 컨트롤에 넣은 것.. 출력을 위함..

                // Only a 60 x 60 image is drawn, scaled to 80 x 80 in the scratch bitmap and to 70
                // x 70 in tagBackImge; other sizes leave tagBackImge as it was.
                if (showImage.Width == 60 && showImage.Height == 60)
                {
                    using (Graphics g = Graphics.FromImage(showModifyImage))//Sampling Print 용
                        g.DrawImage(showImage, 0, 0, SampleDrawImgRowSideValue, SampleDrawImgRowSideValue);

                    using (Graphics view = Graphics.FromImage(tagBackImge))//Image View 용..
                        view.DrawImage(showImage, 0, 0, 70, 70);
                }
                showImage.Dispose();
                showModifyImage.Dispose();
            }
        }//Funtion End..

        //바코드 TAG Option 1~3 Decide Funtion..
        private void barcodeTagRatio(string codeType)
        {
            // Maps the code type and a BarWidthLevel of "1" to "3" to narrow and wide widths; Code
            // 39 at level 2 gives narrow 2 and wide 4. A listed type with any other level changes
            // neither field, and an unlisted type gets 1 and 1.
            switch (codeType)
            {
                case "Code 128":
                case "EAN-13":
                case "EAN-8":
                case "UPC-A":
                    switch (_settings.barcode.BarWidthLevel)
                    {
                        case "1":
                            barcodeNarrow = "2"; barcodeWideValue = "2";
                            break;
                        case "2":
                            barcodeNarrow = "3"; barcodeWideValue = "3";
                            break;
                        case "3":
                            barcodeNarrow = "4"; barcodeWideValue = "4";
                            break;
                    }
                    break;
                // Code 128-B runs one step thinner than Code 128 at each level.
                case "Code 128-B":
                    switch (_settings.barcode.BarWidthLevel)
                    {
                        case "1":
                            barcodeNarrow = "1"; barcodeWideValue = "1";
                            break;
                        case "2":
                            barcodeNarrow = "2"; barcodeWideValue = "2";
                            break;
                        case "3":
                            barcodeNarrow = "3"; barcodeWideValue = "3";
                            break;
                    }
                    break;
                // In this group and the two below it, the wide value is two to three times the
                // narrow one.
                case "Code 39":
                case "Code 39 Extended":
                    switch (_settings.barcode.BarWidthLevel)
                    {
                        case "1":
                            barcodeNarrow = "1"; barcodeWideValue = "3";
                            break;
                        case "2":
                            barcodeNarrow = "2"; barcodeWideValue = "4";
                            break;
                        case "3":
                            barcodeNarrow = "2"; barcodeWideValue = "6";
                            break;
                    }
                    break;
                case "Standard 2 of 5":
                case "Interleaved 2 of 5":
                    switch (_settings.barcode.BarWidthLevel)
                    {
                        case "1":
                            barcodeNarrow = "2"; barcodeWideValue = "5";
                            break;
                        case "2":
                            barcodeNarrow = "3"; barcodeWideValue = "6";
                            break;
                        case "3":
                            barcodeNarrow = "3"; barcodeWideValue = "9";
                            break;
                    }
                    break;
                case "Code 93":
                case "MSI":
                    switch (_settings.barcode.BarWidthLevel)
                    {
                        case "1":
                            barcodeNarrow = "1"; barcodeWideValue = "3";
                            break;
                        case "2":
                            barcodeNarrow = "2"; barcodeWideValue = "6";
                            break;
                        case "3":
                            barcodeNarrow = "3"; barcodeWideValue = "9";
                            break;
                    }
                    break;
                default:
                    barcodeNarrow = "1"; barcodeWideValue = "1";
                    break;
            }
        }

        private string getBarcodeType(string inputType)
        {
            string result = null;

            // Turns the display name into the type token sent with the barcode. Names must match
            // exactly, including case and spacing, and any other name leaves result null.
            switch (inputType)
            {
                case "Code 128":
                    result = "128";
                    break;
                case "EAN-13":
                    result = "EAN13";
                    break;
                case "EAN-8":
                    result = "EAN8";
                    break;
                case "UPC-A":
                    result = "UPCA";
                    break;
                case "Code 128-B":
                    result = "128M";
                    break;
                case "Code 39":
                    result = "39";
                    break;
                case "Code 39 Extended":
                    result = "39C";
                    break;
                case "Standard 2 of 5":
                    result = "25S";
                    break;
                case "Interleaved 2 of 5":
                    result = "25C";
                    break;
                case "Code 93":
                    result = "93";
                    break;
                case "MSI":
                    result = "MSI";
                    break;
                default :
                    break;
            }
            return result;
        }
        /// <summary>
        /// 클라이언트마다 운영체제 언어가 달라 지기 때문에 영숫자 문자열로 변환..
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        private string chageEnglishChar(string input)
        {
            string result = string.Empty;
            // Checks run in order, and a match anywhere in the string wins, so "Asset Name Date
            // Purchased" becomes "Purchased". Text with none of the phrases passes through
            // unchanged, and a null input throws, which makes Print return false.
            if (input.Contains("Date Purchased"))
                result = "Purchased";
            else if (input.Contains("Asset Name"))
                result = "Asset";
            else if (input.Contains("Item Name"))
                result = "Item";
            else if (input.Contains("Serial No."))
                result = "Serial";
            else
                result = input;

            return result;
        }
    }
}
