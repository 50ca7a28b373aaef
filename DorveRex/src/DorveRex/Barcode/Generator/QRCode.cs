using System;
using System.Diagnostics;
using System.Text;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.IO;

namespace DorveRex.Barcode.Generator
{
    /// <summary>
    /// DorveRex.Barcode.Generator.QRCode
    /// </summary>
    public class QRCode
    {
        /// <summary>
        /// A new instance takes every setting from the static Default fields. Changing a default
        /// later affects only instances created after the change.
        /// </summary>
        public QRCode()
        {
            InitializeConstructor();
        }   

        #region Drawing

        /// <summary>
        /// Copies each static default into its own field, so this instance keeps its values even if
        /// a default changes later.
        /// </summary>
        private void InitializeConstructor()
        {
            // QRCode setting

            mCodeText = DefaultCodeText;
            mProcessTilde = DefaultProcessTilde;
            mDataMode = DefaultDataMode;
            mECL = DefaultECL;
            mECI = DefaultECI;
            mFNC1 = DefaultFNC1;
            mApplicationIndicator = DefaultApplicationIndicator;
            mStructuredAppend = DefaultStructuredAppend;
            mSymbolCount = DefaultSymbolCount;
            mSymbolIndex = DefaultSymbolIndex;
            mParity = DefaultParity;
            mVersion = DefaultVersion;

            // Display setting

            mFormat = DefaultFormat;

            // Barcode setting

            mGraphicsUnit = DefaultGraphicsUnit;
            // The unit is set before the sizes, but these are plain copies. The defaults are taken
            // to be already in DefaultGraphicsUnit, and nothing is converted here.
            mX = DefaultX;
            mLeftMargin = DefaultLeftMargin;
            mRightMargin = DefaultRightMargin;
            mTopMargin = DefaultTopMargin;
            mBottomMargin = DefaultBottomMargin;
            mResolution = DefaultResolution;
            mRotate = DefaultRotate;
            mBarCodeWidth = DefaultBarCodeWidth;
            mBarCodeHeight = DefaultBarCodeHeight;
            mAutoResize = DefaultAutoResize;

            // Encoder
            mEncoder = new Licensing.TrialWatermark();
        }

        /// <summary>
        /// Builds a fresh encoder from the current fields. No setting from an earlier render
        /// carries over, and every draw method calls this first, so property changes always take
        /// effect on the next draw.
        /// </summary>
        internal void ApplyProperties()
        {
            mEncoder = new Licensing.TrialWatermark();            
            // Fixed type code for this class. BarCode instead maps its SymbologyType to a code,
            // and here no other type is ever sent.
            mEncoder.setType(103);
            mEncoder.setData(mCodeText);
            mEncoder.setAutoResizing(mAutoResize);
            // QRCode setting

            mEncoder.setProcessTilde(mProcessTilde);
            // The enums are passed as their integer values, so reordering or renumbering the
            // QRCodeDataMode, QRCodeECL, FNC1 or QRCodeVersion members changes what the encoder
            // receives.
            mEncoder.setDataMode((int)mDataMode);
            mEncoder.setEcl((int)mECL);
            mEncoder.setEci(mECI);
            mEncoder.setFnc1Mode((int)mFNC1);
            mEncoder.setApplicationIndicator(mApplicationIndicator);
            mEncoder.setStructuredAppend(mStructuredAppend);
            mEncoder.setSymbolCount(mSymbolCount);
            mEncoder.setSymbolIndex(mSymbolIndex);
            mEncoder.setParity(mParity);
            mEncoder.setVersion((int)mVersion);

            // Barcode setting
            mEncoder.setUOM(BarCodeUtils.UnitToCode(mGraphicsUnit));
            // Width and height both come from X, so QR modules are always square. This class has
            // no separate Y.
            mEncoder.setBarWidth(mX);
            mEncoder.setBarHeight(mX);            
            mEncoder.setLeftMargin(mLeftMargin);
            mEncoder.setRightMargin(mRightMargin);
            mEncoder.setTopMargin(mTopMargin);
            mEncoder.setBottomMargin(mBottomMargin);
            mEncoder.setResolution(mResolution);
            mEncoder.setRotate(BarCodeUtils.RotateToCode(mRotate));
            mEncoder.setBarcodeWidth(mBarCodeWidth);
            mEncoder.setBarcodeHeight(mBarCodeHeight);
        }

        /// <summary>
        /// Draw barcode image and return it as array of byte
        /// </summary>
        /// <returns>array of byte</returns>
        public byte[] drawBarcodeAsBytes()
        {
            // Any failure while rendering is swallowed, and null is returned instead of a partial
            // array. Callers must check for null.
            try
            {
                // ToArray copies the whole buffer regardless of the stream position left by the
                // render.
                MemoryStream fileStream = new MemoryStream();
                drawBarcode(fileStream);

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
            // Properties must be applied before rendering, or the encoder would draw with stale or
            // default settings.
            ApplyProperties();
            mEncoder.renderBarcode(graphics);
        }

        /// <summary>
        /// Draw barcode image in Bitmap format
        /// </summary>
        public System.Drawing.Bitmap drawBarcode()
        {
            ApplyProperties();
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
            // The image is encoded in mFormat, which is PNG unless Format was changed.
            ApplyProperties();
            mEncoder.renderBarcode(fileStream, mFormat);
        }
        #endregion

        #region Generator

        /// <summary>
        /// Public mutable defaults. Instances copy them at construction, and QRCodeControl reads
        /// the same fields, so changing one here also changes a new control's initial values.
        /// </summary>
        public static string DefaultCodeText = "DorveRex";
        public static bool DefaultProcessTilde = true;
        public static QRCodeDataMode DefaultDataMode = QRCodeDataMode.Auto;
        public static QRCodeECL DefaultECL = QRCodeECL.L;
        public static int DefaultECI = 3;
        public static FNC1 DefaultFNC1 = FNC1.NONE;
        public static int DefaultApplicationIndicator = 0;
        public static bool DefaultStructuredAppend = false;
        public static int DefaultSymbolCount = 0;
        public static int DefaultSymbolIndex = 0;
        public static int DefaultParity = 0;
        public static QRCodeVersion DefaultVersion = QRCodeVersion.V1;

        public static ImageFormat DefaultFormat = System.Drawing.Imaging.ImageFormat.Png;

        public static GraphicsUnit DefaultGraphicsUnit = GraphicsUnit.Pixel;
        /// <summary>
        /// Module size of 2 in the default pixel unit, so each QR module is 2×2 pixels.
        /// </summary>
        public static float DefaultX = 2;
        public static float DefaultLeftMargin = 0;
        public static float DefaultRightMargin = 0;
        public static float DefaultTopMargin = 0;
        public static float DefaultBottomMargin = 0;
        /// <summary>
        /// Resolution in dpi. ConvertUnit uses it, so a unit change converts sizes at whatever
        /// resolution is set at that moment.
        /// </summary>
        public static int DefaultResolution = 72;
        public static Rotate DefaultRotate = Rotate.Rotate0;
        /// <summary>
        /// A width or height of 0 is the default for the overall image size.
        /// </summary>
        public static float DefaultBarCodeWidth = 0;
        public static float DefaultBarCodeHeight = 0;
        public static bool DefaultAutoResize = false;

        private string mCodeText;
        private bool mProcessTilde;
        private QRCodeDataMode mDataMode;
        private QRCodeECL mECL;
        private int mECI;
        private FNC1 mFNC1;
        private int mApplicationIndicator;
        private bool mStructuredAppend;
        private int mSymbolCount;
        private int mSymbolIndex;
        private int mParity;
        private QRCodeVersion mVersion;
        private ImageFormat mFormat;
        private GraphicsUnit mGraphicsUnit;
        private float mX;
        private float mLeftMargin;
        private float mRightMargin;
        private float mTopMargin;
        private float mBottomMargin;
        private int mResolution;
        private Rotate mRotate;
        private float mBarCodeWidth;
        private float mBarCodeHeight;
        private bool mAutoResize;
        private Licensing.TrialWatermark mEncoder;

        #endregion

        #region Properties

        /// <summary>
        /// Barcode data value to encode
        /// </summary>
        public string CodeText
        {
            get { return mCodeText; }
            set { mCodeText = value; }
        }

        /// <summary>
        /// Process tilde
        /// </summary>
        public bool ProcessTilde
        {
            get { return mProcessTilde; }
            set { mProcessTilde = value; }
        }

        /// <summary>
        /// QRCode data encoding mode
        /// </summary>
        public QRCodeDataMode DataMode
        {
            get { return mDataMode; }
            set { mDataMode = value; }
        }

        /// <summary>
        /// QRCode error correction level.
        /// L 7%, M 15%, Q 25%, H 30% recovery ratio
        /// </summary>
        public QRCodeECL ECL
        {
            get { return mECL; }
            set { mECL = value; }
        }

        /// <summary>
        /// QRCode Extended Channel Interpretations.
        /// </summary>
        public int ECI
        {
            get { return mECI; }
            set { mECI = value; }
        }

        /// <summary>
        /// FNC1 Mode.
        /// 1 -> FNC1 1st Position.
        /// 2 -> FNC1 2nd Position.
        /// </summary>
        public FNC1 FNC1
        {
            get { return mFNC1; }
            set { mFNC1 = value; }
        }

        /// <summary>
        /// QRCode application indicator.
        /// </summary>
        public int ApplicationIndicator
        {
            get { return mApplicationIndicator; }
            set { mApplicationIndicator = value; }
        }

        /// <summary>
        /// Whether to append multi QRCode into one.
        /// </summary>
        public bool StructuredAppend
        {
            get { return mStructuredAppend; }
            set { mStructuredAppend = value; }
        }

        /// <summary>
        /// Symbol count.
        /// </summary>
        public int SymbolCount
        {
            get { return mSymbolCount; }
            set { mSymbolCount = value; }
        }

        /// <summary>
        /// Symbol index.
        /// </summary>
        public int SymbolIndex
        {
            get { return mSymbolIndex; }
            set { mSymbolIndex = value; }
        }

        /// <summary>
        /// Parity.
        /// </summary>
        public int Parity
        {
            get { return mParity; }
            set { mParity = value; }
        }

        /// <summary>
        /// QRCode version
        /// </summary>
        public QRCodeVersion Version
        {
            get { return mVersion; }
            set { mVersion = value; }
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
        /// Unit of measure for all size related setup
        /// </summary>
        public GraphicsUnit GraphicsUnit
        {
            // Changing the unit rescales every stored size through ConvertUnit, so the numbers
            // keep their physical size. Setting the same unit again does nothing.
            get { return mGraphicsUnit; }
            set
            {
                // The old unit is still in mGraphicsUnit here and is passed as the source. It must
                // only be overwritten after the conversion.
                if (mGraphicsUnit != value)
                {
                    // Set Resolution before switching units. Sizes converted at one dpi are not
                    // rescaled if the resolution changes afterwards.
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
            set { mX = value; }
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
        /// Automatically resize barcode image size or not.
        /// </summary>
        public bool AutoResize
        {
            get { return mAutoResize; }
            set { mAutoResize = value; }
        }

        #endregion


        #region Methods

        /// <summary>
        /// Converts the module size and all margins and image dimensions between units at
        /// mResolution. The module size is passed false and the other sizes true in the last
        /// argument. Resolution itself is in dpi and is not converted.
        /// </summary>
        private void ConvertUnit(GraphicsUnit from, GraphicsUnit to)
        {
            mX = BarCodeUtils.getSize(from, to, mX, mResolution, false);
            mLeftMargin = BarCodeUtils.getSize(from, to, mLeftMargin, mResolution, true);
            mRightMargin = BarCodeUtils.getSize(from, to, mRightMargin, mResolution, true);
            mTopMargin = BarCodeUtils.getSize(from, to, mTopMargin, mResolution, true);
            mBottomMargin = BarCodeUtils.getSize(from, to, mBottomMargin, mResolution, true);
            mBarCodeWidth = BarCodeUtils.getSize(from, to, mBarCodeWidth, mResolution, true);
            mBarCodeHeight = BarCodeUtils.getSize(from, to, mBarCodeHeight, mResolution, true);
        }

        #endregion

    }
}
