namespace DorveRex.Barcode.Generator {
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;

    using DorveRex.Barcode.Generator;
    using Licensing;

        /// <summary>
        /// Holds the PDF417 settings and turns them into an encoder each time a barcode is drawn.
        /// The static Default fields only seed new instances, so changing them later does not
        /// affect existing objects.
        /// </summary>
        public class PDF417 {
            /// <summary>
            /// CodeText - PDF417 Default Code Text
            /// </summary>
            public static String DefaultCodeText = "SampleVendor";
            /// <summary>
            /// ProcessTilde - PDF417 Default Process Tilde
            /// </summary>
            public static bool DefaultProcessTilde = true;

            /// <summary>
            /// DataMode - PDF417 Default Data Mode
            /// </summary>
            public static PDF417DataMode DefaultDataMode = PDF417DataMode.Text;
            /// <summary>
            /// ECL - PDF417 Default ECL
            /// </summary>
            public static PDF417ECL DefaultECL = PDF417ECL.ECL_2;
            /// <summary>
            /// RowCount - PDF417 Default Row Count
            /// </summary>
            public static int DefaultRowCount = 3;
            /// <summary>
            /// ColumnCount - PDF417 Default Column Count
            /// </summary>
            public static int DefaultColumnCount = 5;
            /// <summary>
            /// Truncated - PDF417 Default Truncated
            /// </summary>
            public static bool DefaultTruncated = false;
            /// <summary>
            /// Macro - PDF417 Default Macro
            /// </summary>
            public static bool DefaultMacro = false;
            /// <summary>
            /// MacroSegmentIndex - PDF417 Default Macro Segment Index
            /// </summary>
            public static int DefaultMacroSegmentIndex = 0;
            /// <summary>
            /// MacroSegmentCount - Default Macro Segment Count
            /// </summary>
            public static int DefaultMacroSegmentCount = 0;
            /// <summary>
            /// MacroFileIndex - Default Macro File Index
            /// </summary>
            public static int DefaultMacroFileIndex = 0;

            /// <summary>
            /// Format - Default Barcode Image Format
            /// </summary>
            public static ImageFormat DefaultFormat = ImageFormat.Png;

            /// <summary>
            /// GraphicsUnit - Default Graphics Unit
            /// </summary>
            public static GraphicsUnit DefaultGraphicsUnit = GraphicsUnit.Pixel;

            /// <summary>
            /// X - Default X
            /// </summary>
            public static float DefaultX = 2f;

            /// <summary>
            /// XtoYRatio - Default X to Y Ratio (Module Width/Row Height)
            /// </summary>
            public static float DefaultXtoYRatio = 0.3333333f;

            /// <summary>
            /// LeftMargin - Default Left Margin
            /// </summary>
            public static float DefaultLeftMargin = 0f;
            /// <summary>
            /// RightMargin - Default Right Margin
            /// </summary>
            public static float DefaultRightMargin = 0f;
            /// <summary>
            /// TopMargin - Default Top Margin
            /// </summary>
            public static float DefaultTopMargin = 0f;
            /// <summary>
            /// BottomMargin - Default Bottom Margin
            /// </summary>
            public static float DefaultBottomMargin = 0f;

            /// <summary>
            /// Resolution - Default Resolution
            /// </summary>
            public static int DefaultResolution = 72;
            /// <summary>
            /// Rotate - Default Rotate
            /// </summary>
            public static Rotate DefaultRotate = Rotate.Rotate0;

            /// <summary>
            /// BarCodeWidth - Default BarcodeWidth
            /// </summary>
            public static float DefaultBarCodeWidth = 0f;
            /// <summary>
            /// BarCodeHeight - Default Barcode Height
            /// </summary>
            public static float DefaultBarCodeHeight = 0f;
            /// <summary>
            /// AutoResize - Default Auto Resize
            /// </summary>
            public static bool DefaultAutoResize = false;

            private String myCodeText;
            private bool myProcessTilde;

            private PDF417DataMode myDataMode;
            private PDF417ECL myECL;
            private int myRowCount;
            private int myColumnCount;
            private bool myTruncated;
            private bool myMacro;
            private int myMacroSegmentIndex;
            private int myMacroSegmentCount;
            private int myMacroFileIndex;

            private ImageFormat myFormat;

            private GraphicsUnit myGraphicsUnit;
            private float myX;
            private float myXtoYRatio;

            private float myLeftMargin;
            private float myRightMargin;
            private float myTopMargin;
            private float myBottomMargin;

            private int myResolution;
            private Rotate myRotate;
            private float myBarCodeWidth;
            private float myBarCodeHeight;

            private bool myAutoResize;

            /// <summary>
            /// Replaced on every draw. It holds no settings between draws.
            /// </summary>
            private TrialWatermark myEncoder;

            /// <summary>
            /// Each field starts from the matching static Default value as it stands at
            /// construction time.
            /// </summary>
            public PDF417() {
                myCodeText = DefaultCodeText;
                myProcessTilde = DefaultProcessTilde;

                myDataMode = DefaultDataMode;
                myECL = DefaultECL;
                myRowCount = DefaultRowCount;
                myColumnCount = DefaultColumnCount;
                myTruncated = DefaultTruncated;
                myMacro = DefaultMacro;
                myMacroSegmentIndex = DefaultMacroSegmentIndex;
                myMacroSegmentCount = DefaultMacroSegmentCount;
                myMacroFileIndex = DefaultMacroFileIndex;

                myFormat = DefaultFormat;

                myGraphicsUnit = DefaultGraphicsUnit;
                myX = DefaultX;
                myXtoYRatio = DefaultXtoYRatio;

                myLeftMargin = DefaultLeftMargin;
                myRightMargin = DefaultRightMargin;
                myTopMargin = DefaultTopMargin;
                myBottomMargin = DefaultBottomMargin;

                myResolution = DefaultResolution;
                myRotate = DefaultRotate;
                myBarCodeWidth = DefaultBarCodeWidth;
                myBarCodeHeight = DefaultBarCodeHeight;

                myAutoResize = DefaultAutoResize;

                myEncoder = new TrialWatermark();
            }

            /// <summary>
            /// Builds a fresh encoder every time, so nothing set during an earlier draw carries
            /// over. Every field is copied in, so a new setting must be added here as well as to
            /// the properties.
            /// </summary>
            internal void ConfigureEncoder() {
                myEncoder = new TrialWatermark();

                // The encoder takes a numeric type code, and this class always passes 101.
                myEncoder.setType(101);
                myEncoder.setData(myCodeText);
                myEncoder.setAutoResizing(myAutoResize);
                myEncoder.setProcessTilde(myProcessTilde);

                // The enums are passed as their underlying integer values. Reordering enum members
                // would change what the encoder receives.
                myEncoder.setDataMode((int)myDataMode);
                myEncoder.setEcl((int)myECL);
                myEncoder.setRowCount(myRowCount);
                myEncoder.setColumnCount(myColumnCount);
                myEncoder.setTruncated(myTruncated);
                myEncoder.setMacro(myMacro);
                myEncoder.setMacroSegmentIndex(myMacroSegmentIndex);
                myEncoder.setMacroSegmentCount(myMacroSegmentCount);
                myEncoder.setMacroFileIndex(myMacroFileIndex);
                myEncoder.setUOM(BarCodeUtils.UnitToCode(myGraphicsUnit));
                myEncoder.setBarWidth(myX);
                // Row height is derived from the module width and the ratio. For example, X = 2
                // with the default ratio 0.3333333 gives a height of about 6. A ratio of 0 gives
                // an infinite float rather than an exception.
                myEncoder.setBarHeight(myX / myXtoYRatio);

                myEncoder.setLeftMargin(myLeftMargin);
                myEncoder.setRightMargin(myRightMargin);
                myEncoder.setTopMargin(myTopMargin);
                myEncoder.setBottomMargin(myBottomMargin);

                myEncoder.setResolution(myResolution);
                // Rotation is passed through BarCodeUtils.RotateToCode, beside UnitToCode for the
                // unit.
                myEncoder.setRotate(BarCodeUtils.RotateToCode(myRotate));
                myEncoder.setBarcodeWidth(myBarCodeWidth);
                myEncoder.setBarcodeHeight(myBarCodeHeight);
            }

            /// <summary>
            /// drawBarcodeAsBytes - returns a byte array for the barcode image
            /// </summary>
            /// <returns>Byte Array</returns>
            public byte[] drawBarcodeAsBytes() {
                // Any exception during drawing makes this return null instead of throwing, so
                // callers must check for null.
                try {
                    MemoryStream aMemoryStream = new MemoryStream();

                    drawBarcode(aMemoryStream);

                    // ToArray copies the whole written image, whatever the stream's current
                    // position.
                    return aMemoryStream.ToArray();
                } catch (Exception) {
                    return null;
                }
            }

            /// <summary>
            /// drawBarcode - draws barcode on the given graphics class
            /// </summary>
            /// <param name="graphics"></param>
            public void drawBarcode(Graphics graphics) {
                // Sets up the encoder just before rendering, so the latest property values are
                // used.
                ConfigureEncoder();

                myEncoder.renderBarcode(graphics);
            }

            /// <summary>
            /// drawBarcode - returns the barcode as a bitmap
            /// </summary>
            public Bitmap drawBarcode() {
                // The returned Bitmap is a new object, and the caller owns it.
                ConfigureEncoder();

                return myEncoder.renderBarcode();
            }

            /// <summary>
            /// drawBarcode - draws barcode into the given file
            /// </summary>
            /// <param name="filename"></param>
            public void drawBarcode(String filename) {
                // FileMode.Create overwrites an existing file, so no tail of an older, larger one
                // is left. The handle is closed whether or not drawBarcode succeeds.
                Stream fileStream = File.Open(filename, FileMode.Create, FileAccess.ReadWrite);

                try {
                    drawBarcode(fileStream);
                } finally {
                    if (fileStream != null) {
                        fileStream.Close();
                    }
                }
            }

            /// <summary>
            /// drawBarcode - draws barcode into the given stream
            /// </summary>
            /// <param name="fileStream"></param>
            public void drawBarcode(Stream fileStream) {
                // The encoder is rebuilt here, so the stream overload also works when called
                // directly.
                ConfigureEncoder();

                // Writes in the image format held in Format, which defaults to PNG.
                myEncoder.renderBarcode(fileStream, myFormat);
            }

            /// <summary>
            /// CodeText - PDF417 Code Text
            /// </summary>
            public String CodeText {
                set { myCodeText = value; }
                get { return myCodeText; }
            }

            /// <summary>
            /// ProcessTilde - PDF417 Process Tilde
            /// </summary>
            public bool ProcessTilde {
                set { myProcessTilde = value; }
                get { return myProcessTilde; }
            }

            /// <summary>
            /// DataMode - PDF417 DataMode
            /// </summary>
            public PDF417DataMode DataMode {
                set { myDataMode = value; }
                get { return myDataMode; }
            }

            /// <summary>
            /// ECL - PDF417 Error Correction Level
            /// </summary>
            public PDF417ECL ECL {
                set { myECL = value; }
                get { return myECL; }
            }

            /// <summary>
            /// RowCount - PDF417 Number of Rows
            /// </summary>
            public int RowCount {
                set { myRowCount = value; }
                get { return myRowCount; }
            }

            /// <summary>
            /// ColumnCount - PDF417 Number of Columns
            /// </summary>
            public int ColumnCount {
                set { myColumnCount = value; }
                get { return myColumnCount; }
            }

            /// <summary>
            /// Truncated - PDF417 Truncated
            /// </summary>
            public bool Truncated {
                set { myTruncated = value; }
                get { return myTruncated; }
            }

            /// <summary>
            /// Macro - PDF417 Macro
            /// </summary>
            public bool Macro {
                set { myMacro = value; }
                get { return myMacro; }
            }

            /// <summary>
            /// MacroSegmentIndex - PDF417 Macro Segment Index
            /// </summary>
            public int MacroSegmentIndex {
                set { myMacroSegmentIndex = value; }
                get { return myMacroSegmentIndex; }
            }

            /// <summary>
            /// MacroSegmentCount - PDF417 Macro Segment Count
            /// </summary>
            public int MacroSegmentCount {
                set { myMacroSegmentCount = value; }
                get { return myMacroSegmentCount; }
            }

            /// <summary>
            /// MacroFileIndex - PDF417 Macro File Index
            /// </summary>
            public int MacroFileIndex {
                set { myMacroFileIndex = value; }
                get { return myMacroFileIndex; }
            }

            /// <summary>
            /// Format - PDF417 Image Format;
            /// </summary>
            public ImageFormat Format {
                set { myFormat = value; }
                get { return myFormat; }
            }

            /// <summary>
            /// GraphicsUnit - PDF417 GraphicsUnit
            /// </summary>
            public GraphicsUnit GraphicsUnit {
                // A real unit change converts X, margins and barcode size into the new unit before
                // it is stored, so they keep the same physical size. Setting the same unit does
                // nothing.
                set {
                    if (myGraphicsUnit != value) {
                        changeSize(myGraphicsUnit, value);
                    }

                    myGraphicsUnit = value;
                }
                get { return myGraphicsUnit; }
            }

            /// <summary>
            /// XtoYRatio - PDF417 X to Y Ratio (Module Width/Row Height)
            /// </summary>
            public float XtoYRatio {
                // This value divides X to give the row height in ConfigureEncoder.
                set { myXtoYRatio = value; }
                get { return myXtoYRatio; }
            }

            /// <summary>
            /// X - PDF417 Module Width
            /// </summary>
            public float X {
                set { myX = value; }
                get { return myX; }
            }

            /// <summary>
            /// LeftMargin - PDF417 Left Margin
            /// </summary>
            public float LeftMargin {
                set { myLeftMargin = value; }
                get { return myLeftMargin; }
            }

            /// <summary>
            /// RightMargin - PDF417 Right Margin
            /// </summary>
            public float RightMargin {
                set { myRightMargin = value; }
                get { return myRightMargin; }
            }

            /// <summary>
            /// TopMargin - PDF417 Top Margin
            /// </summary>
            public float TopMargin {
                set { myTopMargin = value; }
                get { return myTopMargin; }
            }

            /// <summary>
            /// BottomMargin - PDF417 Bottom Margin
            /// </summary>
            public float BottomMargin {
                set { myBottomMargin = value; }
                get { return myBottomMargin; }
            }

            /// <summary>
            /// Resolution - PDF417 Resolution in DPI
            /// </summary>
            public int Resolution {
                // Changing the resolution does not rescale stored sizes. Only a later unit change
                // uses the new value.
                set { myResolution = value; }
                get { return myResolution; }
            }

            /// <summary>
            /// Rotate - PDF417 Rotate
            /// </summary>
            public Rotate Rotate {
                set { myRotate = value; }
                get { return myRotate; }
            }

            /// <summary>
            /// BarcodeWidth - PDF417 Barcode Width
            /// </summary>
            public float BarCodeWidth {
                set { myBarCodeWidth = value; }
                get { return myBarCodeWidth; }
            }

            /// <summary>
            /// BarcodeHeight - PDF417 Barcode Height
            /// </summary>
            public float BarCodeHeight {
                set { myBarCodeHeight = value; }
                get { return myBarCodeHeight; }
            }

            /// <summary>
            /// AutoResize - PDF417 Auto Resize
            /// </summary>
            public bool AutoResize {
                set { myAutoResize = value; }
                get { return myAutoResize; }
            }

            /// <summary>
            /// changeSize - change all size to new graphics unit
            /// </summary> 
            private void changeSize(GraphicsUnit fromUOM, GraphicsUnit toUOM) {
                // Every conversion uses the current resolution. X is passed false and the margins
                // and sizes true for the last argument.
                myX = BarCodeUtils.getSize(fromUOM, toUOM, myX, myResolution, false);

                myLeftMargin = BarCodeUtils.getSize(fromUOM, toUOM, myLeftMargin, myResolution, true);
                myRightMargin = BarCodeUtils.getSize(fromUOM, toUOM, myRightMargin, myResolution, true);
                myTopMargin = BarCodeUtils.getSize(fromUOM, toUOM, myTopMargin, myResolution, true);
                myBottomMargin = BarCodeUtils.getSize(fromUOM, toUOM, myBottomMargin, myResolution, true);

                // Barcode width and height are converted along with the margins. XtoYRatio has no
                // unit and is left as it is.
                myBarCodeWidth = BarCodeUtils.getSize(fromUOM, toUOM, myBarCodeWidth, myResolution, true);
                myBarCodeHeight = BarCodeUtils.getSize(fromUOM, toUOM, myBarCodeHeight, myResolution, true);
            }
        }

}
