/*
 * Keeps every setting for a linear barcode in private fields, seeds them from public static
 * defaults, and passes them to an encoder only at draw time. Each drawBarcode overload first calls
 * ApplyProperties, which builds a new Licensing.TrialWatermark encoder and pushes every field into
 * it. On the way, symbology, unit, rotation and FNC1 enums become integer codes. The file and
 * byte-array overloads go through the Stream overload, so every output path applies settings first
 * and renders second. Changing GraphicsUnit rescales the stored sizes from the old unit to the new
 * one, using the current Resolution.
 */
using System;
using System.Text;

using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.IO;

namespace DorveRex.Barcode.Generator
{
    /// <summary>
    /// DorveRex.Barcode.Generator.Barcode
    /// </summary>
    public class BarCode
    {
        #region Drawing

        /// <summary>
        /// Each field starts from the static default current at construction, so changing a Default
        /// field later only affects BarCode objects created afterwards.
        /// </summary>
        public BarCode()
        {
			InitializeConstructor();
		}

        /// <summary>
        /// The encoder created here is replaced on every ApplyProperties call, so none of these
        /// values reach an encoder until something is drawn.
        /// </summary>
        private void InitializeConstructor()
        {
            // General setting

            mSymbologyType = DefaultSymbologyType;
            mCodeText = DefaultCodeText;
            mEnableChecksum = DefaultEnableChecksum;

            // Display setting

            mFormat = DefaultImageFormat;

            // Barcode setting

            mGraphicsUnit = DefaultGraphicsUnit;
            mX = DefaultX;
            mY = DefaultY;
            mLeftMargin = DefaultLeftMargin;
            mRightMargin = DefaultRightMargin;
            mTopMargin = DefaultTopMargin;
            mBottomMargin = DefaultBottomMargin;
            mResolution = DefaultResolution;
            mRotate = DefaultRotate;
            mBarCodeWidth = DefaultBarCodeWidth;
            mBarCodeHeight = DefaultBarCodeHeight;
            mDisplayCodeText = DefaultDisplayCodeText;
            // Font is a reference type, so every BarCode built with the default font shares the
            // one DefaultCodeTextFont object.
            mCodeTextFont = DefaultCodeTextFont;
            mSData = DefaultSupplementData;
            mSupSpace = DefaultSupplementSpace;

            // mI and mN back the ScaleFactor and WideNarrowRatio properties and are sent to the
            // encoder through setI and setN.
            mI = DefaultI;
            mN = DefaultWideNarrowRatio;
            mShowStartStopInText = DefaultDisplayStartStopChar;
            mITF14BarHori = DefaultITF14BarHori;
            mITF14BarVert = DefaultITF14BarVert;
            mProcessTilde = DefaultProcessTilde;
            mFNC1 = DefaultFNC1;
            mApplicationIndicator = DefaultApplicationIndicator;
            mAutoResize = DefaultAutoResize;
            // Encoder
            mEncoder = new Licensing.TrialWatermark();
        }

        /// <summary>
        /// A fresh encoder is made on each call, so no setting from an earlier draw carries over.
        /// The encoder holds no settings until this has run, which is why every drawBarcode
        /// overload calls it before rendering.
        /// </summary>
        internal void ApplyProperties()
        {
            mEncoder = new Licensing.TrialWatermark();

            // General setting
            mEncoder.setType(SymbologyTypeMapping(mSymbologyType));
            mEncoder.setData(mCodeText);
            mEncoder.setAddCheckSum(mEnableChecksum);
            mEncoder.setAutoResizing(mAutoResize);

            // Barcode setting
            mEncoder.setUOM(BarCodeUtils.UnitToCode(mGraphicsUnit));
            // X and Y are sent as bar width and height in the unit given by setUOM just above.
            mEncoder.setBarWidth(mX);
            mEncoder.setBarHeight(mY);
            mEncoder.setLeftMargin(mLeftMargin);
            mEncoder.setRightMargin(mRightMargin);
            mEncoder.setTopMargin(mTopMargin);
            mEncoder.setBottomMargin(mBottomMargin);
            mEncoder.setResolution(mResolution);
            mEncoder.setRotate(BarCodeUtils.RotateToCode(mRotate));
            mEncoder.setBarcodeWidth(mBarCodeWidth);
            mEncoder.setBarcodeHeight(mBarCodeHeight);

            mEncoder.setShowText(mDisplayCodeText);
            mEncoder.setTextFont(mCodeTextFont);

            mEncoder.setSData(mSData);
            mEncoder.setSupSpace(mSupSpace);
            mEncoder.setI(mI);
            mEncoder.setN(mN);
            mEncoder.setShowStartStopInText(mShowStartStopInText);
            // The bearer bar is switched on only for ITF14; every other symbology sends 0.
            if (mSymbologyType == SymbologyType.ITF14)
                mEncoder.setBearerBar(1);
            else
                mEncoder.setBearerBar(0);
            // Bearer thickness is a multiple of the module width: ITF14BarHori 3 with X 2 sends 6
            // units. Both values are sent even when the bearer bar is off.
            mEncoder.setBearerBarHori(mITF14BarHori * mX);
            mEncoder.setBearerBarVert(mITF14BarVert * mX);

            mEncoder.setProcessTilde(mProcessTilde);
            // FNC1Mapping maps NONE, FIRST and SECOND to 0, 1 and 2.
            mEncoder.setFnc1Mode(FNC1Mapping(mFNC1));
            mEncoder.setApplicationIndicator(mApplicationIndicator);
        }

        /// <summary>
        /// Draw barcode image and return it as array of byte
        /// </summary>
        /// <returns>array of byte</returns>
        public byte[] drawBarcodeAsBytes()
        {
            // Any exception from rendering or the stream is swallowed and null is returned, so
            // callers must check for null rather than catch.
            try
            {
                MemoryStream fileStream = new MemoryStream();
                drawBarcode(fileStream);

                // ToArray copies the whole buffer whatever the stream position is.
                return fileStream.ToArray();
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Draw barcode image on Graphics space
        /// </summary>
        /// <param name="graphics">Graphics object that used to draw barcode image</param>
        public void drawBarcode(System.Drawing.Graphics graphics)
        {
            // The encoder draws straight onto the given surface, so Format plays no part here.
            ApplyProperties();
            mEncoder.renderBarcode(graphics);
        }

        /// <summary>
        /// Draw barcode image in Bitmap format
        /// </summary>
        public System.Drawing.Bitmap drawBarcode()
        {
            ApplyProperties();
            // Format is not used on this path either; it only matters when the image is encoded to
            // a stream.
            return mEncoder.renderBarcode();
        }


        /// <summary>
        /// Draw barcode image and save it to file that indicated by filename.
        /// </summary>
        /// <param name="filename">Target file's name.</param>
        public void drawBarcode(string filename)
        {
            // FileMode.Create truncates an existing file of the same name before the image is
            // written. The file is closed even when drawing fails.
            FileStream fileStream = new FileStream(filename, FileMode.Create, FileAccess.ReadWrite);
            try
            {
                drawBarcode(fileStream);
            }
            finally
            {
                if (fileStream != null) fileStream.Close();
            }
        }

        /// <summary>
        /// Draw barcode image and save it to target Stream
        /// </summary>
        /// <param name="fileStream">Target stream where encoded image would be saved. It can be a file stream or memory stream.</param>
        public void drawBarcode(Stream fileStream)
        {
            // The image is encoded in mFormat, which is PNG unless changed.
            ApplyProperties();
            mEncoder.renderBarcode(fileStream, mFormat);
        }
        #endregion

        #region Generator


        /// <summary>
        /// These defaults are public, mutable and shared by every instance; changing one affects
        /// only BarCode objects constructed afterwards.
        /// </summary>
        public static SymbologyType DefaultSymbologyType = SymbologyType.Code128;
        public static string DefaultCodeText = "1234567890";
        public static bool DefaultEnableChecksum = false;

        public static GraphicsUnit DefaultGraphicsUnit = GraphicsUnit.Pixel;
        /// <summary>
        /// With the default Pixel unit, bars start 1 pixel wide and 60 pixels tall.
        /// </summary>
        public static float DefaultX = 1;
        public static float DefaultY = 60;
        public static float DefaultLeftMargin = 0;
        public static float DefaultRightMargin = 0;
        public static float DefaultTopMargin = 0;
        public static float DefaultBottomMargin = 0;
        /// <summary>
        /// The resolution is used by ConvertUnit whenever GraphicsUnit changes, and is also passed
        /// to the encoder.
        /// </summary>
        public static int DefaultResolution = 72;
        public static Rotate DefaultRotate = Rotate.Rotate0;
        public static float DefaultBarCodeWidth = 0;
        public static float DefaultBarCodeHeight = 0;
        public static bool DefaultDisplayCodeText = true;
        /// <summary>
        /// This one Font object becomes the initial CodeTextFont of every new BarCode.
        /// </summary>
        public static Font DefaultCodeTextFont = new Font("Arial", 9, FontStyle.Regular);

        public static ImageFormat DefaultImageFormat = System.Drawing.Imaging.ImageFormat.Png;
        // EAN supplemental properties
        public static string DefaultSupplementData = "";
        /// <summary>
        /// Like the other size defaults, the supplement space is read in DefaultGraphicsUnit, so 16
        /// pixels.
        /// </summary>
        public static float DefaultSupplementSpace = 16;
        public static float DefaultI = 1.0f;
        public static float DefaultWideNarrowRatio = 2.0f;
        public static bool DefaultDisplayStartStopChar = true;
        public static float DefaultITF14BarHori = 1;
        public static float DefaultITF14BarVert = 1;

        public static bool DefaultProcessTilde = false;
        public static FNC1 DefaultFNC1 = FNC1.NONE;
        public static int DefaultApplicationIndicator = 0;
        public static bool DefaultAutoResize = false;

        /// <summary>
        /// The size fields below always hold values in the unit stored in mGraphicsUnit;
        /// ConvertUnit rewrites them when that unit changes.
        /// </summary>
        private SymbologyType mSymbologyType;
        private string mCodeText;
        private bool mEnableChecksum;

        private ImageFormat mFormat;
        
        private GraphicsUnit mGraphicsUnit;
        private float mX;
        private float mY;
        private float mLeftMargin;
        private float mRightMargin;
        private float mTopMargin;
        private float mBottomMargin;
        private int mResolution;
        private Rotate mRotate;
        private float mBarCodeWidth;
        private float mBarCodeHeight;
        private bool mDisplayCodeText;
        private Font mCodeTextFont;
        private string mSData;
        private float mSupSpace;

        private float mI;
        private float mN;
        private bool mShowStartStopInText;
        private float mITF14BarHori;
        private float mITF14BarVert;

        private bool mProcessTilde;
        private FNC1 mFNC1;
        private int mApplicationIndicator;
        private bool mAutoResize;

        /// <summary>
        /// Replaced on every ApplyProperties call, so it only reflects the settings of the latest
        /// draw.
        /// </summary>
        private Licensing.TrialWatermark mEncoder;

        #endregion

        #region Properties

        /// <summary>
        /// Barcode symbology type
        /// </summary>
        public SymbologyType SymbologyType
        {
            get { return mSymbologyType; }
            set { mSymbologyType = value; }
        }

        /// <summary>
        /// Barcode data value to encode
        /// </summary>
        public string CodeText
        {
            // No validation is done; the value goes to setData unchanged at draw time.
            get { return mCodeText; }
            set { mCodeText = value; }
        }

        /// <summary>
        /// Whether to append Checksum character
        /// </summary>
        public bool EnableChecksum
        {
            get { return mEnableChecksum; }
            set { mEnableChecksum = value; }
        }
        /// <summary>
        /// Unit of measure for all size related setup
        /// </summary>
        public GraphicsUnit GraphicsUnit
        {
            get { return mGraphicsUnit; }
            set
            {
                // The sizes are converted while mGraphicsUnit still holds the old unit. Assigning
                // the unit already in use converts nothing.
                if (mGraphicsUnit != value)
                {
                    ConvertUnit(mGraphicsUnit, value);
                }
                mGraphicsUnit = value;
            }
        }

        /// <summary>
        /// Barcode module width in Graphics unit
        /// </summary>
        public float X
        {
            get { return mX; }
            // The value is stored without conversion and is read in the current unit. Set
            // GraphicsUnit before X, because a later unit change rescales X.
            set { mX = value; }
        }

        /// <summary>
        /// Barcode module height in Graphics unit
        /// </summary>
        public float Y
        {
            get { return mY; }
            set { mY = value; }
        }

        /// <summary>
        /// Barcode image left margin in GraphicsUnit
        /// </summary>
        public float LeftMargin
        {
            get { return mLeftMargin; }
            set { mLeftMargin = value; }
        }

        /// <summary>
        /// Barcode image right margin in GraphicsUnit
        /// </summary>
        public float RightMargin
        {
            get { return mRightMargin; }
            set { mRightMargin = value; }
        }

        /// <summary>
        /// Barcode image top margin in GraphicsUnit
        /// </summary>
        public float TopMargin
        {
            get { return mTopMargin; }
            set { mTopMargin = value; }
        }

        /// <summary>
        /// Barcode image bottom margin in GraphicsUnit
        /// </summary>
        public float BottomMargin
        {
            get { return mBottomMargin; }
            set { mBottomMargin = value; }
        }

        /// <summary>
        /// Barcode image resolution in dpi
        /// </summary>
        public int Resolution
        {
            // Changing the resolution does not rescale any stored size; it only affects the next
            // unit conversion and the encoder.
            get { return mResolution; }
            set { mResolution = value; }
        }

        /// <summary>
        /// Barcode image orientation
        /// </summary>
        public Rotate Rotate
        {
            get { return mRotate; }
            set { mRotate = value; }
        }

        /// <summary>
        /// Barcode image width (unit in GraphicsUnit)
        /// </summary>
        public float BarCodeWidth
        {
            get { return mBarCodeWidth; }
            set { mBarCodeWidth = value; }
        }

        /// <summary>
        /// Barcode image height (unit in GraphicsUnit)
        /// </summary>
        public float BarCodeHeight
        {
            get { return mBarCodeHeight; }
            set { mBarCodeHeight = value; }
        }

        /// <summary>
        /// Display caption of this barcode
        /// </summary>
        public bool DisplayCodeText
        {
            get { return mDisplayCodeText; }
            set { mDisplayCodeText = value; }
        }

        /// <summary>
        /// Barcode caption font
        /// </summary>
        public Font CodeTextFont
        {
            get { return mCodeTextFont; }
            set { mCodeTextFont = value; }
        }

        /// <summary>
        /// Encoding image format
        /// </summary>
        public ImageFormat Format
        {
            get { return mFormat; }
            set { mFormat = value; }
        }

        /// <summary>
        /// EAN supplemental setting: define suppemental data
        /// </summary>
        public string SupplementData
        {
            get { return mSData; }
            set { mSData = value; }
        }

        /// <summary>
        /// EAN supplemental setting: define suppemental space
        /// </summary>
        public float SupplementSpace
        {
            get { return mSupSpace; }
            set { mSupSpace = value; }
        }

        /// <summary>
        /// Barcode setting: barcode I scaling factor
        /// </summary>
        public float ScaleFactor
        {
            // Backed by mI and sent with setI.
            get { return mI; }
            set { mI = value; }
        }

        /// <summary>
        /// Barcode setting: barcode Wide Narrow ratio
        /// </summary>
        public float WideNarrowRatio
        {
            get { return mN; }
            set { mN = value; }
        }
        
        /// <summary>
        /// Sets whether display start stop string set in text to human readable string
        /// Default setting is: on
        /// </summary>
        public bool DisplayStartStopChar
        {
            get { return mShowStartStopInText; }
            set { mShowStartStopInText = value; }
        }

        /// <summary>
        /// This property is working only on ITF14, sets the thickness of left right bar on horizontal
        /// Defaule setting is ：1 (x, X scaling)
        /// </summary>
        public float ITF14BarHori
        {
            // A multiple of X, not a size in GraphicsUnit; ApplyProperties multiplies it by X.
            // ConvertUnit leaves it alone, yet it still follows unit changes through X.
            get { return mITF14BarHori; }
            set { mITF14BarHori = value; }
        }

        /// <summary>
        /// This property is working only on ITF14, sets the thickness of top bottom bar on vertical
        /// Defaule setting is ：1 (x, X scaling)
        /// </summary>
        public float ITF14BarVert
        {
            get { return mITF14BarVert; }
            set { mITF14BarVert = value; }
        }

        public bool ProcessTilde
        {
            get { return mProcessTilde; }
            set { mProcessTilde = value; }
        }

        public FNC1 FNC1
        {
            get { return mFNC1; }
            set { mFNC1 = value; }
        }

        public int ApplicationIndicator
        {
            get { return mApplicationIndicator; }
            set { mApplicationIndicator = value; }
        }

        public bool AutoResize
        {
            get { return mAutoResize; }
            set { mAutoResize = value; }
        }

        #endregion


        #region Methods

        /// <summary>
        /// Module width and height are passed false as the last argument, and margins, image size
        /// and supplement space pass true. Resolution, the font and the ITF14 bar multiples are not
        /// converted.
        /// </summary>
        private void ConvertUnit(GraphicsUnit from, GraphicsUnit to)
        {
            mX = BarCodeUtils.getSize(from, to, mX, mResolution, false);
            mY = BarCodeUtils.getSize(from, to, mY, mResolution, false);
            mLeftMargin = BarCodeUtils.getSize(from, to, mLeftMargin, mResolution, true);
            mRightMargin = BarCodeUtils.getSize(from, to, mRightMargin, mResolution, true);
            mTopMargin = BarCodeUtils.getSize(from, to, mTopMargin, mResolution, true);
            mBottomMargin = BarCodeUtils.getSize(from, to, mBottomMargin, mResolution, true);
            mBarCodeWidth = BarCodeUtils.getSize(from, to, mBarCodeWidth, mResolution, true);
            mBarCodeHeight = BarCodeUtils.getSize(from, to, mBarCodeHeight, mResolution, true);
            mSupSpace = BarCodeUtils.getSize(from, to, mSupSpace, mResolution, true);
        }

        /// <summary>
        /// The codes do not follow enum order: Interleaved25 is 19, between Code25 at 2 and Code39
        /// at 3, and ISBN_2 and ISSN_5 take 46 and 47.
        /// </summary>
        private static int SymbologyTypeMapping(SymbologyType st)
        {
            switch (st)
            {
                case SymbologyType.Codabar:
                    return 0;
                case SymbologyType.Code11:
                    return 1;
                case SymbologyType.Code25:
                    return 2;
                case SymbologyType.Interleaved25:
                    return 19;
                case SymbologyType.Code39:
                    return 3;
                case SymbologyType.Code39ex:
                    return 4;
                case SymbologyType.Code93:
                    return 5;
                case SymbologyType.Code128:
                    return 22;
                case SymbologyType.Code128a:
                    return 23;
                case SymbologyType.Code128b:
                    return 24;
                case SymbologyType.Code128c:
                    return 25;
                case SymbologyType.EAN128:
                    return 26;
                case SymbologyType.EAN8:
                    return 7;
                case SymbologyType.EAN8_2:
                    return 8;
                case SymbologyType.EAN8_5:
                    return 9;
                case SymbologyType.EAN13:
                    return 10;
                case SymbologyType.EAN13_2:
                    return 11;
                case SymbologyType.EAN13_5:
                    return 12;
                case SymbologyType.ISBN:
                    return 13;
                case SymbologyType.ISBN_2:
                    return 46;
                case SymbologyType.ISBN_5:
                    return 14;
                case SymbologyType.ISSN:
                    return 15;
                case SymbologyType.ISSN_2:
                    return 16;
                case SymbologyType.ISSN_5:
                    return 47;
                case SymbologyType.ITF14:
                    return 18;
                case SymbologyType.Identcode:
                    return 20;
                case SymbologyType.Leitcode:
                    return 21;
                case SymbologyType.MSI:
                    return 31;
                case SymbologyType.MSI10:
                    return 32;
                case SymbologyType.MSI11:
                    return 33;
                case SymbologyType.MSI1010:
                    return 34;
                case SymbologyType.MSI1110:
                    return 35;
                case SymbologyType.Onecode:
                    return 36;
                case SymbologyType.Planet:
                    return 37;
                case SymbologyType.Postnet:
                    return 38;
                case SymbologyType.RM4SCC:
                    return 39;
                case SymbologyType.UPCA:
                    return 40;
                case SymbologyType.UPCA_2:
                    return 41;
                case SymbologyType.UPCA_5:
                    return 42;
                case SymbologyType.UPCE:
                    return 43;
                case SymbologyType.UPCE_2:
                    return 44;
                case SymbologyType.UPCE_5:
                    return 45;
                default:
                    return 22; //Auto code 128;
            }
        }

        /// <summary>
        /// Any value outside the three named cases is treated like NONE and sent as 0.
        /// </summary>
        private static int FNC1Mapping(FNC1 f)
        {
            switch (f)
            {
                case FNC1.NONE:
                    return 0;
                case FNC1.FIRST:
                    return 1;
                case FNC1.SECOND:
                    return 2;
                default:
                    return 0;
            }
        }
        #endregion
    }
}
