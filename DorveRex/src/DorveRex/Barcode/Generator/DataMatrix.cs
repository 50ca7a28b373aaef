/*
 * Holds the settings for one Data Matrix symbol and renders it through an encoder object to a
 * Graphics, a Bitmap, a stream, a file or a byte array. Each instance copies the public static
 * Default* fields in its constructor, so changing a default affects only instances created
 * afterwards. Properties just store values. Each draw method first calls ApplySettings, which
 * builds a new encoder and pushes every setting into it, so changes made between draws apply on
 * the next draw. Changing GraphicsUnit rescales X, the margins and the barcode size with whatever
 * Resolution holds at that moment.
 */
using System;
using System.Drawing;
using System.IO;

namespace DorveRex.Barcode.Generator
{
    public class DataMatrix
    {
        /// <summary>
        /// These are shared, writable fields read only by the constructor. Assigning one changes
        /// what later new DataMatrix() calls start with, not existing instances.
        /// </summary>
        public static String DefaultCodeText = "DorveRex";
        public static Boolean DefaultProcessTilde = true;
        public static DataMatrixDataMode DefaultDataMode = DataMatrixDataMode.ASCII;
        public static DataMatrixFormatMode DefaultFormatMode = DataMatrixFormatMode.FM_10X10;
        public static FNC1 DefaultFNC1 = FNC1.NONE;
        public static int DefaultApplicationIndicator = 0;
        public static Boolean DefaultStructureAppend = false;
        public static int DefaultSymbolCount = 0;
        public static int DefaultSymbolIndex = 0;
        public static int DefaultFileId = 0;

        public static System.Drawing.Imaging.ImageFormat DefaultFormat = System.Drawing.Imaging.ImageFormat.Png;

        public static GraphicsUnit DefaultGraphicsUnit = GraphicsUnit.Pixel;
        /// <summary>
        /// Measured in DefaultGraphicsUnit, so 3 means 3 pixels. ApplySettings sends it as both bar
        /// width and bar height.
        /// </summary>
        public static float DefaultX = 3;
        public static float DefaultLeftMargin = 0;
        public static float DefaultRightMargin = 0;
        public static float DefaultTopMargin = 0;
        public static float DefaultBottomMargin = 0;

        public static int DefaultResolution = 72;
        public static Rotate DefaultRotate = Rotate.Rotate0;

        public static float DefaultBarCodeWidth = 0;
        public static float DefaultBarCodeHeight = 0;

        public static Boolean DefaultAutoResize = false;

        /// <summary>
        /// The instance fields mirror the Default* fields one for one. They are read only by
        /// ApplySettings, convertUnitValue and the Stream draw.
        /// </summary>
        private String _codeText;
        private Boolean _processTilde;
        private DataMatrixDataMode _dataMode;
        private DataMatrixFormatMode _formatMode;
        private FNC1 _fnc1;
        private int _applicationIndicator;
        private Boolean _structureAppend;
        private int _symbolCount;
        private int _symbolIndex;
        private int _fileId;

        private System.Drawing.Imaging.ImageFormat _format;

        private GraphicsUnit _graphicsUnit;
        private float _X;
        private float _leftMargin;
        private float _rightMargin;
        private float _topMargin;
        private float _bottomMargin;
        private int _resolution;
        private Rotate _rotate;

        private float _barCodeWidth;
        private float _barCodeHeight;

        private Boolean _autoResize;

        /// <summary>
        /// Replaced at the start of every ApplySettings call, so each render uses an encoder set up
        /// for that render alone.
        /// </summary>
        private Licensing.TrialWatermark encoder;

        public DataMatrix()
        {
            _codeText = DefaultCodeText;
            _processTilde = DefaultProcessTilde;
            _dataMode = DefaultDataMode;
            _formatMode = DefaultFormatMode;
            _fnc1 = DefaultFNC1;
            _applicationIndicator = DefaultApplicationIndicator;
            _structureAppend = DefaultStructureAppend;
            _symbolCount = DefaultSymbolCount;
            _symbolIndex = DefaultSymbolIndex;
            _fileId = DefaultFileId;

            _format = DefaultFormat;

            _graphicsUnit = DefaultGraphicsUnit;
            _X = DefaultX;
            _leftMargin = DefaultLeftMargin;
            _rightMargin = DefaultRightMargin;
            _topMargin = DefaultTopMargin;
            _bottomMargin = DefaultBottomMargin;
            _resolution = DefaultResolution;
            _rotate = DefaultRotate;

            _barCodeWidth = DefaultBarCodeWidth;
            _barCodeHeight = DefaultBarCodeHeight;

            _autoResize = DefaultAutoResize;
            encoder = new Licensing.TrialWatermark();
        }

        internal void ApplySettings()
        {
            // A new encoder per draw carries nothing over from earlier settings or renders.
            encoder = new Licensing.TrialWatermark();
            // A fixed encoder type code, the same for every DataMatrix render.
            encoder.setType(102);
            encoder.setData(_codeText);
            encoder.setAutoResizing(_autoResize);
            encoder.setProcessTilde(_processTilde);
            // Enums go over as their integer values, the same numbers that ParseDataMatrixDataMode
            // and ParseDataMatrixFormatMode accept.
            encoder.setDataMode((int)_dataMode);
            encoder.setFormatMode((int)_formatMode);
            encoder.setFnc1Mode((int)_fnc1);
            encoder.setApplicationIndicator(_applicationIndicator);
            encoder.setStructuredAppend(_structureAppend);
            encoder.setSymbolCount(_symbolCount);
            encoder.setSymbolIndex(_symbolIndex);
            encoder.setFileID(_fileId);

            // Unit and rotation pass through BarCodeUtils to become the encoder's integer codes.
            encoder.setUOM(BarCodeUtils.UnitToCode(_graphicsUnit));
            // X feeds both bar width and bar height, so each module is X by X.
            encoder.setBarWidth(_X);
            encoder.setBarHeight(_X);
            encoder.setLeftMargin(_leftMargin);
            encoder.setRightMargin(_rightMargin);
            encoder.setTopMargin(_topMargin);
            encoder.setBottomMargin(_bottomMargin);
            encoder.setResolution(_resolution);
            encoder.setRotate(BarCodeUtils.RotateToCode(_rotate));
            encoder.setBarcodeWidth(_barCodeWidth);
            encoder.setBarcodeHeight(_barCodeHeight);
        }

        /// <summary>
        /// 把条码绘制成字节数组
        /// </summary>
        /// <returns></returns>
        public byte[] drawBarcodeAsBytes()
        {
            try
            {
                // ToArray copies the whole buffer whatever the stream's position, so the bytes are
                // exactly what drawBarcode(Stream) wrote.
                MemoryStream memoryStream = new MemoryStream();
                drawBarcode(memoryStream);
                return memoryStream.ToArray();
            }
            catch
            {
                // Any failure in settings or rendering is swallowed and shows only as null, so
                // callers must check for null before using the result.
                return null;
            }
        }

        /// <summary>
        /// 把条码绘制到指定的画布上
        /// </summary>
        /// <param name="graphics">画布对象</param>
        public void drawBarcode(Graphics graphics)
        {
            // Each overload pushes the settings again, so every draw reflects the properties as
            // they are at call time.
            ApplySettings();
            encoder.renderBarcode(graphics);
        }

        /// <summary>
        /// 把条码绘制成位图
        /// </summary>
        /// <returns></returns>
        public Bitmap drawBarcode()
        {
            ApplySettings();
            return encoder.renderBarcode();
        }

        /// <summary>
        /// 把条码绘制成图像文件
        /// </summary>
        /// <param name="filename"></param>
        public void drawBarcode(String filename)
        {
            // FileMode.Create overwrites an existing file. The image format comes from Format, not
            // from the file name's extension. The file is closed even when drawing fails.
            FileStream fileStream = File.Open(filename, FileMode.Create, FileAccess.ReadWrite);
            try
            {
                drawBarcode(fileStream);
            }
            finally
            {
                if (fileStream != null)
                {
                    fileStream.Close();
                    fileStream = null;
                }
            }
        }

        /// <summary>
        /// 把条码绘制成图像并传入输入流
        /// </summary>
        /// <param name="fileStream"></param>
        public void drawBarcode(Stream fileStream)
        {
            ApplySettings();
            // The image encoding comes from Format, which ApplySettings does not send, with Png as
            // the default.
            encoder.renderBarcode(fileStream, _format);
        }

        #region properties

        /// <summary>
        /// 原始字符串
        /// </summary>
        public String CodeText
        {
            get { return _codeText; }
            // Stored as given, null included, and passed to the encoder at the next draw.
            set { _codeText = value; }
        }

        /// <summary>
        /// 是否处理〜特殊字符
        /// </summary>
        public Boolean ProcessTilde
        {
            get { return _processTilde; }
            set { _processTilde = value; }
        }

        /// <summary>
        /// 数据模式
        /// </summary>
        public DataMatrixDataMode DataMode
        {
            get { return _dataMode; }
            set { _dataMode = value; }
        }

        /// <summary>
        /// 格式模式
        /// </summary>
        public DataMatrixFormatMode FormatMode
        {
            get { return _formatMode; }
            set { _formatMode = value; }
        }

        /// <summary>
        /// GS1-128模式
        /// </summary>
        public FNC1 FNC1
        {
            get { return _fnc1; }
            set { _fnc1 = value; }
        }

        /// <summary>
        /// GS1-128的应用识别符
        /// </summary>
        public int ApplicationIndicator
        {
            get { return _applicationIndicator; }
            set { _applicationIndicator = value; }
        }

        /// <summary>
        /// 启用结构化追加
        /// </summary>
        public Boolean StructuredAppend
        {
            get { return _structureAppend; }
            set { _structureAppend = value; }
        }

        /// <summary>
        /// 多个条码需要制作的总个数，范围为1-8
        /// </summary>
        public int SymbolCount
        {
            get { return _symbolCount; }
            set { _symbolCount = value; }
        }

        /// <summary>
        /// 生成的条码的个数中的第几个，范围为1-8
        /// </summary>
        public int SymbolIndex
        {
            get { return _symbolIndex; }
            set { _symbolIndex = value; }
        }

        /// <summary>
        /// 文件ID
        /// </summary>
        public int FileId
        {
            get { return _fileId; }
            set { _fileId = value; }
        }

        /// <summary>
        /// 线宽、高和左右上下边距的单位
        /// </summary>
        public GraphicsUnit GraphicsUnit
        {
            get { return _graphicsUnit; }
            set
            {
                // Only a real change converts. Assigning the current unit again leaves all sizes
                // untouched.
                if (_graphicsUnit != value)
                {
                    // Runs before _graphicsUnit is overwritten, so the old unit arrives as
                    // fromUnit. Switching from Pixel to Cm at 72 DPI turns X = 3 into 3 / 28 ≈
                    // 0.107.
                    convertUnitValue(_graphicsUnit, value);
                }

                _graphicsUnit = value;
            }
        }

        /// <summary>
        /// 细线宽
        /// </summary>
        public float X
        {
            get { return _X; }
            // Taken in the current GraphicsUnit, with no conversion on set.
            set { _X = value; }
        }

        public float LeftMargin
        {
            get { return _leftMargin; }
            set { _leftMargin = value; }
        }

        public float RightMargin
        {
            get { return _rightMargin; }
            set { _rightMargin = value; }
        }

        public float TopMargin
        {
            get { return _topMargin; }
            set { _topMargin = value; }
        }

        public float BottomMargin
        {
            get { return _bottomMargin; }
            set { _bottomMargin = value; }
        }

        /// <summary>
        /// 输出分辨率
        /// </summary>
        public int Resolution
        {
            get { return _resolution; }
            // A new Resolution rescales nothing already stored. It affects only later unit
            // conversions and the next render.
            set { _resolution = value; }
        }

        /// <summary>
        /// 条码旋转方向
        /// </summary>
        public Rotate Rotate
        {
            get { return _rotate; }
            set { _rotate = value; }
        }

        /// <summary>
        /// 条码宽度
        /// </summary>
        public float BarCodeWidth
        {
            get { return _barCodeWidth; }
            set { _barCodeWidth = value; }
        }

        /// <summary>
        /// 条码高度
        /// </summary>
        public float BarCodeHeight
        {
            get { return _barCodeHeight; }
            set { _barCodeHeight = value; }
        }

        /// <summary>
        /// 图片输出格式
        /// </summary>
        public System.Drawing.Imaging.ImageFormat Format
        {
            get { return _format; }
            // Read only by the Stream overload and, through it, the file overload. Graphics and
            // Bitmap renders do not use it.
            set { _format = value; }
        }

        /// <summary>
        /// 是否自动调整尺寸
        /// </summary>
        public Boolean AutoResize
        {
            get { return _autoResize; }
            set { _autoResize = value; }
        }

        #endregion

        /// <summary>
        /// 转换单位制
        /// </summary>
        /// <param name="fromUnit"></param>
        /// <param name="toUnit"></param>
        private void convertUnitValue(GraphicsUnit fromUnit, GraphicsUnit toUnit)
        {
            // X passes allow0 = false, so a conversion into pixels keeps it at least 1. The
            // margins and sizes pass true and may become 0.
            _X = BarCodeUtils.getSize(fromUnit, toUnit, _X, _resolution, false);
            _leftMargin = BarCodeUtils.getSize(fromUnit, toUnit, _leftMargin, _resolution, true);
            _rightMargin = BarCodeUtils.getSize(fromUnit, toUnit, _rightMargin, _resolution, true);
            _topMargin = BarCodeUtils.getSize(fromUnit, toUnit, _topMargin, _resolution, true);
            _bottomMargin = BarCodeUtils.getSize(fromUnit, toUnit, _bottomMargin, _resolution, true);

            // A width or height of 0, the default, stays 0 in every conversion.
            _barCodeWidth = BarCodeUtils.getSize(fromUnit, toUnit, _barCodeWidth, _resolution, true);
            _barCodeHeight = BarCodeUtils.getSize(fromUnit, toUnit, _barCodeHeight, _resolution, true);
        }
    }
}
