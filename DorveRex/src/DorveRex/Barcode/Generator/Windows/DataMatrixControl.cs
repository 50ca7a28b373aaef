/*
 * Hosts a DataMatrix barcode in a Windows Forms control. Each setting lives in a field of the
 * control, seeded from DataMatrix's static defaults, and every setter except Format stores the
 * value and calls Invalidate. Only OnPaint moves the fields into the single owned DataMatrix and
 * draws it on the paint Graphics in pixel units, so that instance is out of date between paints.
 * The stream and file drawBarcode methods run OnPaint on a temporary Graphics first, then let the
 * DataMatrix write the image.
 */
namespace DorveRex.Barcode.Generator.Windows {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Windows.Forms;

    using DorveRex.Barcode.Generator;
    using GraphicsUnit = DorveRex.Barcode.Generator.GraphicsUnit;

        /// <summary>
        /// Supplies the designer toolbox icon from an embedded resource named logo.bmp, looked up
        /// beside this type.
        /// </summary>
        [ToolboxBitmap(typeof(DataMatrixControl), "logo.bmp")]
        public class DataMatrixControl : UserControl {
            /// <summary>
            /// These fields are the control's own copy of every barcode setting. Property reads and
            /// writes touch only them; the DataMatrix in myBarCode sees them only when OnPaint
            /// copies them over.
            /// </summary>
            private String myCodeText;
            private bool myProcessTilde;

            private DataMatrixDataMode myDataMode;
            private DataMatrixFormatMode myFormatMode;
            private FNC1 myFNC1;
            private int myApplicationIndicator;
            private bool myStructuredAppend;
            private int mySymbolCount;
            private int mySymbolIndex;
            private int myFileID;

            private ImageFormat myFormat;

            /// <summary>
            /// Typed as the library's GraphicsUnit through the alias in the using block, not
            /// System.Drawing.GraphicsUnit; OnPaint names the System.Drawing one in full where it
            /// sets the page unit.
            /// </summary>
            private GraphicsUnit myGraphicsUnit;
            private float myX;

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
            /// One DataMatrix is kept for the life of the control and reused. Each paint overwrites
            /// all of its properties, so it carries no settings of its own from one paint to the
            /// next.
            /// </summary>
            private DataMatrix myBarCode;

            /// <summary>
            /// Seeds each field from the matching DataMatrix static default, read at construction
            /// time; changing those statics later affects only controls created afterwards.
            /// </summary>
            public DataMatrixControl() {
                myCodeText = DataMatrix.DefaultCodeText;
                myProcessTilde = DataMatrix.DefaultProcessTilde;

                myDataMode = DataMatrix.DefaultDataMode;
                myFormatMode = DataMatrix.DefaultFormatMode;
                myFNC1 = DataMatrix.DefaultFNC1;
                myApplicationIndicator = DataMatrix.DefaultApplicationIndicator;
                myStructuredAppend = DataMatrix.DefaultStructureAppend;
                mySymbolCount = DataMatrix.DefaultSymbolCount;
                mySymbolIndex = DataMatrix.DefaultSymbolIndex;
                myFileID = DataMatrix.DefaultFileId;

                myFormat = DataMatrix.DefaultFormat;

                myGraphicsUnit = DataMatrix.DefaultGraphicsUnit;
                myX = DataMatrix.DefaultX;

                myLeftMargin = DataMatrix.DefaultLeftMargin;
                myRightMargin = DataMatrix.DefaultRightMargin;
                myTopMargin = DataMatrix.DefaultTopMargin;
                myBottomMargin = DataMatrix.DefaultBottomMargin;

                myResolution = DataMatrix.DefaultResolution;
                myRotate = DataMatrix.DefaultRotate;
                myBarCodeWidth = DataMatrix.DefaultBarCodeWidth;
                myBarCodeHeight = DataMatrix.DefaultBarCodeHeight;

                myAutoResize = DataMatrix.DefaultAutoResize;

                // Whatever this instance starts with is replaced at the first OnPaint, which
                // copies every field above into it.
                myBarCode = new DataMatrix();
            }

            /// <summary>
            /// Forwards to the base class with the same flag; no further cleanup is done here.
            /// </summary>
            protected override void Dispose(bool disposing) {
                base.Dispose(disposing);
            }

            /// <summary>
            /// Copies every field to the barcode before drawing. Setting a property other than
            /// Format invalidates the control, so the change shows at the next paint. Paint handlers
            /// run afterwards.
            /// </summary>
            protected override void OnPaint(PaintEventArgs e) {
                // The copy runs on every paint, even when nothing changed, so myBarCode matches
                // the fields at the moment it draws.
                myBarCode.CodeText = myCodeText;
                myBarCode.ProcessTilde = myProcessTilde;

                myBarCode.DataMode = myDataMode;
                myBarCode.FormatMode = myFormatMode;
                myBarCode.FNC1 = myFNC1;
                myBarCode.ApplicationIndicator = myApplicationIndicator;
                myBarCode.StructuredAppend = myStructuredAppend;
                myBarCode.SymbolCount = mySymbolCount;
                myBarCode.SymbolIndex = mySymbolIndex;
                myBarCode.FileId = myFileID;

                // Format is copied even though its setter does not invalidate; the next paint, or
                // the pre-paint inside the drawBarcode overloads, carries a new format across.
                myBarCode.Format = myFormat;

                myBarCode.GraphicsUnit = myGraphicsUnit;
                myBarCode.X = myX;

                myBarCode.LeftMargin = myLeftMargin;
                myBarCode.RightMargin = myRightMargin;
                myBarCode.TopMargin = myTopMargin;
                myBarCode.BottomMargin = myBottomMargin;

                myBarCode.Resolution = myResolution;
                myBarCode.Rotate = myRotate;
                myBarCode.BarCodeWidth = myBarCodeWidth;
                myBarCode.BarCodeHeight = myBarCodeHeight;

                myBarCode.AutoResize = myAutoResize;

                Graphics gr = e.Graphics;
                // Forces pixel page units at scale 1, so coordinates given to this Graphics map
                // one to one onto device pixels whatever page unit or scale it carried before.
                gr.PageUnit = System.Drawing.GraphicsUnit.Pixel;
                gr.PageScale = 1.0f;

                // The barcode is drawn before base.OnPaint, so anything the Paint handlers draw
                // lands on top of it.
                myBarCode.drawBarcode(gr);
                base.OnPaint(e);
            }

            /// <summary>
            /// Paints the control first, so the image takes this control's current fields.
            /// </summary>
            public void drawBarcode(System.IO.Stream fileStream) {
                // The temporary Graphics is disposed by the using; as a side effect, the barcode
                // is also drawn onto the control's visible surface.
                using (Graphics gr = CreateGraphics()) OnPaint(new PaintEventArgs(gr, ClientRectangle));
                // Reaches the DataMatrix with the fields just copied, including Format, the one
                // setting whose setter does not trigger a repaint.
                myBarCode.drawBarcode(fileStream);
            }

            /// <summary>
            /// Like the stream overload, this paints the control first.
            /// </summary>
            public void drawBarcode(String filename) {
                // Without this pre-paint, a Format change or any edit made since the last paint
                // would not reach the file.
                using (Graphics gr = CreateGraphics()) OnPaint(new PaintEventArgs(gr, ClientRectangle));
                myBarCode.drawBarcode(filename);
            }

            /// <summary>
            /// CodeText - DataMatrix Code Text
            /// </summary>
            [CategoryAttribute("Barcode Basic")]
            [Description("Barcode data value to encode")]
            public String CodeText {
                // Invalidate only queues a repaint; the new text reaches the DataMatrix when
                // OnPaint next runs.
                set { myCodeText = value; Invalidate(); }
                get { return myCodeText; }
            }

            /// <summary>
            /// ProcessTilde - DataMatrix Process Tilde
            /// </summary>
            [CategoryAttribute("Barcode Basic")]
            [Description("Process tilde")]
            public bool ProcessTilde {
                set { myProcessTilde = value; Invalidate(); }
                get { return myProcessTilde; }
            }

            /// <summary>
            /// DataMode - DataMatrix Data Mode
            /// </summary>
            [CategoryAttribute("Barcode Basic")]
            [Description("Datamatrix data encoding mode")]
            public DataMatrixDataMode DataMode {
                set { myDataMode = value; Invalidate(); }
                get { return myDataMode; }
            }

            /// <summary>
            /// FormatMode - DataMatrix Format Mode
            /// </summary>
            [CategoryAttribute("Barcode Basic")]
            [Description("Datamatrix format mode")]
            public DataMatrixFormatMode FormatMode {
                set { myFormatMode = value; Invalidate(); }
                get { return myFormatMode; }
            }

            /// <summary>
            /// FNC1 - DataMatrix FNC1
            /// </summary>
            [CategoryAttribute("Barcode Basic")]
            [Description("Datamatrix FNC1 mode")]
            public FNC1 FNC1 {
                set { myFNC1 = value; Invalidate(); }
                get { return myFNC1; }
            }

            /// <summary>
            /// ApplicationIndicator - DataMatrix Application Indicator
            /// </summary>
            [CategoryAttribute("Barcode Basic")]
            [Description("Datamatrix application indicator")]
            public int ApplicationIndicator {
                set { myApplicationIndicator = value; Invalidate(); }
                get { return myApplicationIndicator; }
            }

            /// <summary>
            /// StructuredAppend - DataMatrix Structured Append
            /// </summary>
            [CategoryAttribute("Barcode Basic")]
            [Description("Whether to append multi datamatrix into one")]
            public bool StructuredAppend {
                set { myStructuredAppend = value; Invalidate(); }
                get { return myStructuredAppend; }
            }

            /// <summary>
            /// SymbolCount - DataMatrix Symbol Count;
            /// </summary>
            [CategoryAttribute("Barcode Basic")]
            [Description("Symbol count")]
            public int SymbolCount {
                set { mySymbolCount = value; Invalidate(); }
                get { return mySymbolCount; }
            }

            /// <summary>
            /// SymbolIndex - DataMatrix Symbol Index
            /// </summary>
            [CategoryAttribute("Barcode Basic")]
            [Description("Symbol index")]
            public int SymbolIndex {
                set { mySymbolIndex = value; Invalidate(); }
                get { return mySymbolIndex; }
            }

            /// <summary>
            /// FileID - DataMatrix File ID;
            /// </summary>
            [CategoryAttribute("Barcode Basic")]
            [Description("File id")]
            public int FileID {
                set { myFileID = value; Invalidate(); }
                get { return myFileID; }
            }

            /// <summary>
            /// GraphicsUnit - Datamatrix GraphicsUnit
            /// </summary>
            [CategoryAttribute("Barcode Size")]
            [Description("Unit of measure for all size related settings")]
            public GraphicsUnit GraphicsUnit {
                // Only stores the unit. Sizes already set are not converted: X, the margins, Width
                // and Height keep their numbers and are passed on unchanged alongside the new unit
                // at the next paint.
                set { myGraphicsUnit = value; Invalidate(); }
                get { return myGraphicsUnit; }
            }

            /// <summary>
            /// X - Datamatrix Module Width
            /// </summary>
            [CategoryAttribute("Barcode Size")]
            [Description("Barcode module width")]
            public float X {
                set { myX = value; Invalidate(); }
                get { return myX; }
            }

            /// <summary>
            /// LeftMargin - Datamatrix Left Margin
            /// </summary>
            [CategoryAttribute("Barcode Size")]
            [Description("Barcode image left margin")]
            public float LeftMargin {
                set { myLeftMargin = value; Invalidate(); }
                get { return myLeftMargin; }
            }

            /// <summary>
            /// RightMargin - Datamatrix Right Margin
            /// </summary>
            [CategoryAttribute("Barcode Size")]
            [Description("Barcode image right margin")]
            public float RightMargin {
                set { myRightMargin = value; Invalidate(); }
                get { return myRightMargin; }
            }

            /// <summary>
            /// TopMargin - Datamatrix Top Margin
            /// </summary>
            [CategoryAttribute("Barcode Size")]
            [Description("Barcode image top margin")]
            public float TopMargin {
                set { myTopMargin = value; Invalidate(); }
                get { return myTopMargin; }
            }

            /// <summary>
            /// BottomMargin - Datamatrix Bottom Margin
            /// </summary>
            [CategoryAttribute("Barcode Size")]
            [Description("Barcode image bottom margin")]
            public float BottomMargin {
                set { myBottomMargin = value; Invalidate(); }
                get { return myBottomMargin; }
            }

            /// <summary>
            /// Resolution - DataMatrix Resolution in DPI
            /// </summary>
            [CategoryAttribute("Barcode Size")]
            [Description("Barcode image resolution in dpi")]
            public int Resolution {
                set { myResolution = value; Invalidate(); }
                get { return myResolution; }
            }

            /// <summary>
            /// Rotate - DataMatrix Rotate
            /// </summary>
            [CategoryAttribute("Barcode Size")]
            [Description("Barcode image orientation")]
            public Rotate Rotate {
                set { myRotate = value; Invalidate(); }
                get { return myRotate; }
            }

            /// <summary>
            /// BarcodeWidth - DataMatrix Barcode Width
            /// </summary>
            [CategoryAttribute("Barcode Size")]
            [Description("Barcode image width")]
            public float Width {
                // Hides the inherited Control.Width. Through a DataMatrixControl reference this
                // reads and writes the barcode image width in GraphicsUnit units, while code
                // holding the object as a Control still gets the window's pixel width.
                set { myBarCodeWidth = value; Invalidate(); }
                get { return myBarCodeWidth; }
            }

            /// <summary>
            /// BarcodeHeight - DataMatrix Barcode Height
            /// </summary>
            [CategoryAttribute("Barcode Size")]
            [Description("Barcode image height")]
            public float Height {
                // Hides Control.Height in the same way; setting it does not resize the control
                // itself.
                set { myBarCodeHeight = value; Invalidate(); }
                get { return myBarCodeHeight; }
            }

            /// <summary>
            /// Format - DataMatrix Image Format;
            /// </summary>
            [CategoryAttribute("Barcode Basic")]
            [Description("Encoding image format")]
            public ImageFormat Format {
                // The only setter without Invalidate. OnPaint and the drawBarcode overloads still
                // copy the value before the DataMatrix draws.
                set { myFormat = value; }
                get { return myFormat; }
            }

            /// <summary>
            /// Has no Category or Description attribute, so the property grid lists it in its
            /// default category without help text.
            /// </summary>
            public bool AutoResize {
                set { myAutoResize = value; Invalidate(); }
                get { return myAutoResize; }
            }
        }

}
