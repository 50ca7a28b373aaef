/*
 * A Windows Forms control holds its own copy of every QR code setting, starting from QRCode's
 * static defaults, and draws through an inner QRCode. Each property setter except Format stores
 * the value and calls Invalidate. The next paint copies every setting into the inner QRCode and
 * renders onto the control. The stream and file overloads of drawBarcode paint once on a temporary
 * Graphics before saving, which syncs the inner object. Width and Height hide the Control members
 * of the same name and set the barcode image size.
 */
using System;

using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;

namespace DorveRex.Barcode.Generator.Windows
{
    /// <summary>
    /// The designer toolbox shows the bitmap resource logo.bmp for this control.
    /// </summary>
    [ToolboxBitmap(typeof(QRCodeControl),"logo.bmp")]
	public class QRCodeControl : UserControl
    {
		#region Constructor and Destructor

		public QRCodeControl()
        {
            InitializeConstructor();
		}

        /// <summary>
        /// QRCode's static defaults are read once, here; changing them later does not affect an
        /// existing control.
        /// </summary>
        private void InitializeConstructor()
        {
            // QRCode Setup

            mCodeText = QRCode.DefaultCodeText;
            mProcessTilde = QRCode.DefaultProcessTilde;
            mDataMode = QRCode.DefaultDataMode;
            mECL = QRCode.DefaultECL;
            mECI = QRCode.DefaultECI;
            mFNC1 = QRCode.DefaultFNC1;
            mApplicationIndicator = QRCode.DefaultApplicationIndicator;
            mStructuredAppend = QRCode.DefaultStructuredAppend;
            mSymbolCount = QRCode.DefaultSymbolCount;
            mSymbolIndex = QRCode.DefaultSymbolIndex;
            mParity = QRCode.DefaultParity;
            mVersion = QRCode.DefaultVersion;

            // Encoding Setup

            mFormat = QRCode.DefaultFormat;

            // Barcode Setup

            mGraphicsUnit = QRCode.DefaultGraphicsUnit;
            mX = QRCode.DefaultX;
            mLeftMargin = QRCode.DefaultLeftMargin;
            mRightMargin = QRCode.DefaultRightMargin;
            mTopMargin = QRCode.DefaultTopMargin;
            mBottomMargin = QRCode.DefaultBottomMargin;
            mResolution = QRCode.DefaultResolution;
            mRotate = QRCode.DefaultRotate;
            mBarCodeWidth = QRCode.DefaultBarCodeWidth;
            mBarCodeHeight = QRCode.DefaultBarCodeHeight;
            mAutoResize = QRCode.DefaultAutoResize;

            // The inner QRCode starts with its own defaults, and they are overwritten on the first
            // paint.
            mBarCode = new QRCode();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        #endregion

        #region Drawing

        /// <summary>
        /// Copies every setting to the inner QRCode on each paint; setters but Format invalidate the
        /// control, so property changes show up at once. Paint handlers run afterwards.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            // GraphicsUnit is copied before X and the other sizes. QRCode's unit setter rescales
            // its stored sizes, and the assignments that follow then overwrite them with this
            // control's unconverted values.
            mBarCode.CodeText = mCodeText;
            mBarCode.ProcessTilde = mProcessTilde;
            mBarCode.DataMode = mDataMode;
            mBarCode.ECL = mECL;
            mBarCode.ECI = mECI;
            mBarCode.FNC1 = mFNC1;
            mBarCode.ApplicationIndicator = mApplicationIndicator;
            mBarCode.StructuredAppend = mStructuredAppend;
            mBarCode.SymbolCount = mSymbolCount;
            mBarCode.SymbolIndex = mSymbolIndex;
            mBarCode.Parity = mParity;
            mBarCode.Version = mVersion;
            mBarCode.Format = mFormat;
            mBarCode.GraphicsUnit = mGraphicsUnit;
            mBarCode.X = mX;
            mBarCode.LeftMargin = mLeftMargin;
            mBarCode.RightMargin = mRightMargin;
            mBarCode.TopMargin = mTopMargin;
            mBarCode.BottomMargin = mBottomMargin;
            mBarCode.Resolution = mResolution;
            mBarCode.Rotate = mRotate;
            mBarCode.BarCodeWidth = mBarCodeWidth;
            mBarCode.BarCodeHeight = mBarCodeHeight;
            mBarCode.AutoResize = mAutoResize;

            // The page transform is reset to plain pixels, so the encoder's own unit handling is
            // not scaled a second time by any transform the Graphics arrived with.
            Graphics graphics = e.Graphics;
            graphics.PageUnit = System.Drawing.GraphicsUnit.Pixel;
            graphics.PageScale = 1f;
            // The inner QRCode runs ApplyProperties before it renders.
            mBarCode.drawBarcode(graphics);
            base.OnPaint(e);
        }

        /// <summary>
        /// Paints the control first, so the image takes its current settings.
        /// </summary>
        public void drawBarcode(Stream fileStream)
        {
            // This paints onto the control's window through a Graphics that the using block
            // disposes. It also copies the current settings, Format included, into the inner
            // QRCode.
            using (Graphics graphics = CreateGraphics()) OnPaint(new PaintEventArgs(graphics, ClientRectangle));
            // Settings are applied again inside the inner QRCode, and the image is encoded in the
            // Format copied by the paint above.
            mBarCode.drawBarcode(fileStream);
        }

        /// <summary>
        /// As with the stream overload, the control paints first, and an existing file is
        /// truncated.
        /// </summary>
        public void drawBarcode(string filename)
        {
            using (Graphics graphics = CreateGraphics()) OnPaint(new PaintEventArgs(graphics, ClientRectangle));
            // The inner QRCode opens the file with FileMode.Create and closes it even when drawing
            // fails.
            mBarCode.drawBarcode(filename);
        }

        #endregion

        #region Properties

        // QRCode Setup

        string mCodeText;
        /// <summary>
        /// These mirror the inner QRCode's settings; the inner copy only catches up during OnPaint.
        /// </summary>
        bool mProcessTilde;
        QRCodeDataMode mDataMode;
        QRCodeECL mECL;
        int mECI;
        FNC1 mFNC1;
        int mApplicationIndicator;
        bool mStructuredAppend;
        int mSymbolCount;
        int mSymbolIndex;
        int mParity;
        QRCodeVersion mVersion;

        // Encoding Setup

        ImageFormat mFormat;

        // Barcode Setup

        GraphicsUnit mGraphicsUnit;
        float mX;
        float mLeftMargin;
        float mRightMargin;
        float mTopMargin;
        float mBottomMargin;
        int mResolution;
        Rotate mRotate;
        float mBarCodeWidth;
        float mBarCodeHeight;
        bool mAutoResize;

        /// <summary>
        /// Created once per control and reused for every paint and save.
        /// </summary>
        QRCode mBarCode;

        [Description("Barcode data value to encode")]
        [Category("Barcode Basic")]
        public string CodeText
        {
            get { return mCodeText; }
            // Invalidate only schedules a repaint; the inner QRCode keeps its old text until that
            // paint runs.
            set { mCodeText = value; Invalidate(); }
        }

        [Category("Barcode Basic")]
        [Description("Process tilde")]
        public bool ProcessTilde
        {
            get { return mProcessTilde; }
            set { mProcessTilde = value; Invalidate(); }
        }

        [Description("QRCode data encoding mode")]
        [Category("Barcode Basic")]
        public QRCodeDataMode DataMode
        {
            get { return mDataMode; }
            set { mDataMode = value; Invalidate(); }
        }

        [Description("QRCode error correction level")]
        [Category("Barcode Basic")]
        public QRCodeECL ECL
        {
            get { return mECL; }
            set { mECL = value; Invalidate(); }
        }

        [Category("Barcode Basic")]
        [Description("QRCode Extended Channel Interpretations")]
        public int ECI
        {
            get { return mECI; }
            set { mECI = value; Invalidate(); }
        }

        [Category("Barcode Basic")]
        [Description("QRCode FNC1 mode")]
        public FNC1 FNC1
        {
            get { return mFNC1; }
            set { mFNC1 = value; Invalidate(); }
        }

        [Category("Barcode Basic")]
        [Description("QRCode application indicator")]
        public int ApplicationIndicator
        {
            get { return mApplicationIndicator; }
            set { mApplicationIndicator = value; Invalidate(); }
        }

        [Description("Whether to append multi QRCode into one")]
        [Category("Barcode Basic")]
        public bool StructureAppend
        {
            // Although this property is named StructureAppend, it sets the inner QRCode's
            // StructuredAppend when the control paints.
            get { return mStructuredAppend; }
            set { mStructuredAppend = value; Invalidate(); }
        }

        [Description("Symbol count")]
        [Category("Barcode Basic")]
        public int SymbolCount
        {
            get { return mSymbolCount; }
            set { mSymbolCount = value; Invalidate(); }
        }

        [Category("Barcode Basic")]
        [Description("Symbol index")]
        public int SymbolIndex
        {
            get { return mSymbolIndex; }
            set { mSymbolIndex = value; Invalidate(); }
        }

        [Description("Parity")]
        [Category("Barcode Basic")]
        public int Parity
        {
            get { return mParity; }
            set { mParity = value; Invalidate(); }
        }

        [Category("Barcode Basic")]
        [Description("QRCode version")]
        public QRCodeVersion Version
        {
            get { return mVersion; }
            set { mVersion = value; Invalidate(); }
        }

        [Description("Encoding image format")]
        [Category("Barcode Basic")]
        public ImageFormat Format
        {
            get { return mFormat; }
            // No Invalidate is needed, because the format only affects stream and file output, not
            // drawing on screen.
            set { mFormat = value; }
        }

        [Category("Barcode Size")]
        [Description("Unit of measure for all size related settings")]
        public GraphicsUnit GraphicsUnit
        {
            get { return mGraphicsUnit; }
            // Unlike QRCode.GraphicsUnit, this setter converts nothing, so X, the margins and the
            // image size are then read in the new unit.
            set { mGraphicsUnit = value; Invalidate(); }
        }

        [Category("Barcode Size")]
        [Description("Barcode module width")]
        public float X
        {
            get { return mX; }
            set { mX = value; Invalidate(); }
        }

        [Category("Barcode Size")]
        [Description("Barcode image left margin")]
        public float LeftMargin
        {
            get { return mLeftMargin; }
            set { mLeftMargin = value; Invalidate(); }
        }

        [Description("Barcode image right margin")]
        [Category("Barcode Size")]
        public float RightMargin
        {
            get { return mRightMargin; }
            set { mRightMargin = value; Invalidate(); }
        }

        [Description("Barcode image top margin")]
        [Category("Barcode Size")]
        public float TopMargin
        {
            get { return mTopMargin; }
            set { mTopMargin = value; Invalidate(); }
        }

        [Category("Barcode Size")]
        [Description("Barcode image bottom margin")]
        public float BottomMargin
        {
            get { return mBottomMargin; }
            set { mBottomMargin = value; Invalidate(); }
        }

        [Category("Barcode Size")]
        [Description("Barcode image resolution in dpi")]
        public int Resolution
        {
            get { return mResolution; }
            // The resolution reaches the encoder on the next paint; stored sizes are not rescaled.
            set { mResolution = value; Invalidate(); }
        }

        [Category("Barcode Size")]
        [Description("Barcode image orientation")]
        public Rotate Rotate
        {
            get { return mRotate; }
            set { mRotate = value; Invalidate(); }
        }

        [Category("Barcode Size")]
        [Description("Barcode image width")]
        public new float Width
        {
            // This hides Control.Width and sets the barcode image width, not the control's size.
            // Code that reaches the control through a Control reference still gets the base Width.
            get { return mBarCodeWidth; }
            set { mBarCodeWidth = value; Invalidate(); }
        }

        [Category("Barcode Size")]
        [Description("Barcode image height")]
        public new float Height
        {
            // This hides Control.Height in the same way and sets the barcode image height.
            get { return mBarCodeHeight; }
            set { mBarCodeHeight = value; Invalidate(); }
        }

        public bool AutoResize
        {
            get { return mAutoResize; }
            // The value is copied into the inner QRCode and sent to the encoder through
            // setAutoResizing on the next paint.
            set { mAutoResize = value; Invalidate(); }
        }

        #endregion
    }
}
