/*
 * A Windows Forms control that shows a barcode and can export it. It keeps its own copy of every
 * setting, initialised from BarCode's static defaults. drawBarcode(Graphics) copies all those
 * fields into one BarCode instance, sets the Graphics to pixel units at scale 1 and lets BarCode
 * draw. The stream and file exports rely on that copy having just happened before BarCode writes
 * the image. Changing GraphicsUnit rescales the size fields through BarCodeUtils.getSize at the
 * current Resolution.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace DorveRex.Barcode.Generator.Windows
{
    /// <summary>
    /// The toolbox image is the embedded logo.bmp resource, looked up relative to BarCodeControl's
    /// namespace.
    /// </summary>
    [ToolboxBitmap(typeof(BarCodeControl), "logo.bmp")]
    public class BarCodeControl : UserControl
    {
        /// <summary>
        /// Each field backs the property of the same name and is only pushed to BarCode inside
        /// drawBarcode(Graphics).
        /// </summary>
        private SymbologyType _symbologyType;
        private String _codeText;
        private Boolean _enableChecksum;
        private GraphicsUnit _graphicsUnit;
        private float _X;
        private float _Y;
        private float _leftMargin;
        private float _rightMargin;
        private float _topMargin;
        private float _bottomMargin;
        private int _resolution;
        private Rotate _rotate;
        private float _barCodeWidth;
        private float _barCodeHeight;
        private Boolean _displayCodeText;
        private Font _codeTextFont;
        private System.Drawing.Imaging.ImageFormat _format;
        private String _supplementData;
        private float _supplementSpace;
        private float _interCharSpace;
        private float _wideNarrowRatio;
        private Boolean _displayStartStopChar;
        private float _itf14BarHori;
        private float _itf14BarVert;
        private Boolean _processTilde;
        private FNC1 _fnc1;
        private int _applicationIndicator;
        private Boolean _autoResize;

        /// <summary>
        /// One BarCode is reused for every paint and export. It holds whatever the last
        /// drawBarcode(Graphics) copied into it.
        /// </summary>
        private BarCode barcode;

        public BarCodeControl()
        {
            _symbologyType = BarCode.DefaultSymbologyType;
            _codeText = BarCode.DefaultCodeText;
            _enableChecksum = BarCode.DefaultEnableChecksum;
            _graphicsUnit = BarCode.DefaultGraphicsUnit;
            _X = BarCode.DefaultX;
            _Y = BarCode.DefaultY;
            _leftMargin = BarCode.DefaultLeftMargin;
            _rightMargin = BarCode.DefaultRightMargin;
            _topMargin = BarCode.DefaultTopMargin;
            _bottomMargin = BarCode.DefaultBottomMargin;
            _resolution = BarCode.DefaultResolution;
            _rotate = BarCode.DefaultRotate;
            _barCodeWidth = BarCode.DefaultBarCodeWidth;
            _barCodeHeight = BarCode.DefaultBarCodeHeight;
            _displayCodeText = BarCode.DefaultDisplayCodeText;
            // The default Font is shared by reference, not copied, so every control starts with
            // the same Font object.
            _codeTextFont = BarCode.DefaultCodeTextFont;
            _format = BarCode.DefaultImageFormat;
            _supplementData = BarCode.DefaultSupplementData;
            _supplementSpace = BarCode.DefaultSupplementSpace;
            _interCharSpace = BarCode.DefaultI;
            _wideNarrowRatio = BarCode.DefaultWideNarrowRatio;
            _displayStartStopChar = BarCode.DefaultDisplayStartStopChar;
            _itf14BarHori = BarCode.DefaultITF14BarHori;
            _itf14BarVert = BarCode.DefaultITF14BarVert;
            _processTilde = BarCode.DefaultProcessTilde;
            _fnc1 = BarCode.DefaultFNC1;
            _applicationIndicator = BarCode.DefaultApplicationIndicator;
            _autoResize = BarCode.DefaultAutoResize;
            barcode = new BarCode();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        public override void Refresh()
        {
            base.Refresh();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Every setter but Format invalidates the control, so a change shows at once. Paint
            // handlers run after the barcode is drawn.
            drawBarcode(e.Graphics);
            base.OnPaint(e);
        }

        /// <summary>
        /// 把条码绘制到指定的画布上
        /// </summary>
        /// <param name="graphics">画布对象</param>
        public void drawBarcode(Graphics graphics)
        {
            barcode.SymbologyType = _symbologyType;
            barcode.CodeText = _codeText;
            barcode.EnableChecksum = _enableChecksum;
            barcode.AutoResize = _autoResize;
            // GraphicsUnit is assigned before the sizes, so any rescaling done by BarCode's own
            // unit setter is overwritten by the control's values that follow.
            barcode.GraphicsUnit = _graphicsUnit;
            barcode.X = _X;
            barcode.Y = _Y;
            barcode.LeftMargin = _leftMargin;
            barcode.RightMargin = _rightMargin;
            barcode.TopMargin = _topMargin;
            barcode.BottomMargin = _bottomMargin;
            barcode.Resolution = _resolution;
            barcode.Rotate = _rotate;
            barcode.BarCodeWidth = _barCodeWidth;
            barcode.BarCodeHeight = _barCodeHeight;
            barcode.DisplayCodeText = _displayCodeText;
            barcode.CodeTextFont = _codeTextFont;
            barcode.Format = _format;
            barcode.SupplementData = _supplementData;
            barcode.SupplementSpace = _supplementSpace;
            // The InterCharSpace value reaches BarCode as ScaleFactor.
            barcode.ScaleFactor = _interCharSpace;
            barcode.WideNarrowRatio = _wideNarrowRatio;
            barcode.DisplayStartStopChar = _displayStartStopChar;
            barcode.ITF14BarHori = _itf14BarHori;
            barcode.ITF14BarVert = _itf14BarVert;
            barcode.ProcessTilde = _processTilde;
            barcode.FNC1 = _fnc1;
            barcode.ApplicationIndicator = _applicationIndicator;

            // These two assignments stay on the passed Graphics after the call, so anything drawn
            // later with it, including Paint event handlers, draws in pixels at scale 1.
            graphics.PageUnit = System.Drawing.GraphicsUnit.Pixel;
            graphics.PageScale = 1f;
            barcode.drawBarcode(graphics);
        }

        /// <summary>
        /// 把条码绘制成图像并传入输入流
        /// </summary>
        /// <param name="fileStream"></param>
        public void drawBarcode(Stream fileStream)
        {
            // Drawing on the control first copies its current settings into barcode.
            using (Graphics graphics = CreateGraphics()) drawBarcode(graphics);
            // Format reached BarCode during that draw, so the stream gets the control's current
            // Format even though setting Format alone does not repaint.
            barcode.drawBarcode(fileStream);
        }

        /// <summary>
        /// 把条码绘制成图像文件
        /// </summary>
        /// <param name="filename"></param>
        public void drawBarcode(String filename)
        {
            // Same as the Stream overload: the control draws first, with its current properties.
            using (Graphics graphics = CreateGraphics()) drawBarcode(graphics);
            barcode.drawBarcode(filename);
        }

        #region properties

        public SymbologyType SymbologyType
        {
            get { return _symbologyType; }
            set { _symbologyType = value; Invalidate(); }
        }

        public String CodeText
        {
            get { return _codeText; }
            // Invalidate only queues a repaint. BarCode sees the new text at the next
            // drawBarcode(Graphics).
            set { _codeText = value; Invalidate(); }
        }

        public Boolean EnableChecksum
        {
            get { return _enableChecksum; }
            set { _enableChecksum = value; Invalidate(); }
        }

        public GraphicsUnit GraphicsUnit
        {
            get { return _graphicsUnit; }
            set
            {
                // Converts before storing the new unit, so fromUnit is the old one. Setting the
                // same unit skips the conversion but still repaints.
                if (_graphicsUnit != value)
                {
                    convertUnitValue(_graphicsUnit, value);
                }

                _graphicsUnit = value;
                Invalidate();
            }
        }

        public float X
        {
            get { return _X; }
            set { _X = value; Invalidate(); }
        }

        public float Y
        {
            get { return _Y; }
            set { _Y = value; Invalidate(); }
        }

        public float LeftMargin
        {
            get { return _leftMargin; }
            set { _leftMargin = value; Invalidate(); }
        }

        public float RightMargin
        {
            get { return _rightMargin; }
            set { _rightMargin = value; Invalidate(); }
        }

        public float TopMargin
        {
            get { return _topMargin; }
            set { _topMargin = value; Invalidate(); }
        }

        public float BottomMargin
        {
            get { return _bottomMargin; }
            set { _bottomMargin = value; Invalidate(); }
        }

        public int Resolution
        {
            get { return _resolution; }
            // A new Resolution rescales nothing already stored. It changes only later unit
            // conversions and the next draw.
            set { _resolution = value; Invalidate(); }
        }

        public Rotate Rotate
        {
            get { return _rotate; }
            set { _rotate = value; Invalidate(); }
        }

        public float BarCodeWidth
        {
            get { return _barCodeWidth; }
            set { _barCodeWidth = value; Invalidate(); }
        }

        public float BarCodeHeight
        {
            get { return _barCodeHeight; }
            set { _barCodeHeight = value; Invalidate(); }
        }

        public Boolean DisplayCodeText
        {
            get { return _displayCodeText; }
            set { _displayCodeText = value; Invalidate(); }
        }

        public Font CodeTextFont
        {
            get { return _codeTextFont; }
            // The Font is kept by reference, and this control's Dispose does not dispose it.
            set { _codeTextFont = value; Invalidate(); }
        }

        public System.Drawing.Imaging.ImageFormat Format
        {
            get { return _format; }
            set { _format = value; }
        }

        public String SupplementData
        {
            get { return _supplementData; }
            set { _supplementData = value; Invalidate(); }
        }

        public float SupplementSpace
        {
            get { return _supplementSpace; }
            set { _supplementSpace = value; Invalidate(); }
        }

        public float InterCharSpace
        {
            get { return _interCharSpace; }
            set { _interCharSpace = value; Invalidate(); }
        }

        public float WideNarrowRatio
        {
            get { return _wideNarrowRatio; }
            set { _wideNarrowRatio = value; Invalidate(); }
        }

        public Boolean DisplayStartStopChar
        {
            get { return _displayStartStopChar; }
            set { _displayStartStopChar = value; Invalidate(); }
        }

        public float ITF14BarHori
        {
            get { return _itf14BarHori; }
            set { _itf14BarHori = value; Invalidate(); }
        }

        public float ITF14BarVert
        {
            get { return _itf14BarVert; }
            set { _itf14BarVert = value; Invalidate(); }
        }

        public Boolean ProcessTilde
        {
            get { return _processTilde; }
            set { _processTilde = value; Invalidate(); }
        }

        public FNC1 FNC1
        {
            get { return _fnc1; }
            set { _fnc1 = value; Invalidate(); }
        }

        public int ApplicationIndicator
        {
            get { return _applicationIndicator; }
            set { _applicationIndicator = value; Invalidate(); }
        }

        public Boolean AutoResize
        {
            get { return _autoResize; }
            set { _autoResize = value; Invalidate(); }
        }

        #endregion

        /// <summary>
        /// 转换单位制
        /// </summary>
        /// <param name="fromUnit"></param>
        /// <param name="toUnit"></param>
        private void convertUnitValue(GraphicsUnit fromUnit, GraphicsUnit toUnit)
        {
            // X and Y pass allow0 = false, so a conversion into pixels keeps them at least 1.
            // Going from Cm to Pixel at 72 DPI, a Y of 0.01 gives 0.28, which truncates to 0 and
            // is lifted to 1.
            _X = BarCodeUtils.getSize(fromUnit, toUnit, _X, _resolution, false);
            _Y = BarCodeUtils.getSize(fromUnit, toUnit, _Y, _resolution, false);
            _leftMargin = BarCodeUtils.getSize(fromUnit, toUnit, _leftMargin, _resolution, true);
            _rightMargin = BarCodeUtils.getSize(fromUnit, toUnit, _rightMargin, _resolution, true);
            _topMargin = BarCodeUtils.getSize(fromUnit, toUnit, _topMargin, _resolution, true);
            _bottomMargin = BarCodeUtils.getSize(fromUnit, toUnit, _bottomMargin, _resolution, true);

            // Pixel to Inch divides by Resolution directly, so a 216-pixel width at 72 DPI becomes
            // 3 inches. Margins and sizes may reach 0.
            _barCodeWidth = BarCodeUtils.getSize(fromUnit, toUnit, _barCodeWidth, _resolution, true);
            _barCodeHeight = BarCodeUtils.getSize(fromUnit, toUnit, _barCodeHeight, _resolution, true);
        }
    }
}
