/*
 * Hosts a PDF417 barcode in a Windows Forms control. Settings live in the control's fields, seeded
 * from PDF417's static defaults, and every setter except Format stores the value and calls
 * Invalidate. OnPaint copies every field into the single owned PDF417, which rebuilds its encoder
 * from them and renders onto the paint Graphics in pixel units. The stream and file drawBarcode
 * methods run OnPaint on a temporary Graphics first, so the PDF417 writes the image with the
 * control's current settings and Format.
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
        [ToolboxBitmap(typeof(PDF417Control), "logo.bmp")]
        public class PDF417Control : UserControl {
            /// <summary>
            /// The control's own copy of every barcode setting. Properties read and write only
            /// these fields; PDF417 receives them only in OnPaint.
            /// </summary>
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

            /// <summary>
            /// Typed as the library's GraphicsUnit through the alias in the using block; OnPaint
            /// names System.Drawing.GraphicsUnit in full for the page unit.
            /// </summary>
            private GraphicsUnit myGraphicsUnit;
            private float myX;
            /// <summary>
            /// Module width divided by row height. PDF417 sets the encoder's row height to X /
            /// XtoYRatio, so the defaults X = 2 and 0.3333333 give rows about 6 units tall.
            /// </summary>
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
            /// A single PDF417 is reused for every paint and export. OnPaint overwrites all of its
            /// properties, so it carries no settings of its own between paints.
            /// </summary>
            private PDF417 myBarCode;

            /// <summary>
            /// Seeds each field from the matching PDF417 static default, read at construction time;
            /// later changes to those statics affect only controls created afterwards.
            /// </summary>
            public PDF417Control() {
                myCodeText = PDF417.DefaultCodeText;
                myProcessTilde = PDF417.DefaultProcessTilde;

                myDataMode = PDF417.DefaultDataMode;
                myECL = PDF417.DefaultECL;
                myRowCount = PDF417.DefaultRowCount;
                myColumnCount = PDF417.DefaultColumnCount;
                myTruncated = PDF417.DefaultTruncated;
                myMacro = PDF417.DefaultMacro;
                myMacroSegmentIndex = PDF417.DefaultMacroSegmentIndex;
                myMacroSegmentCount = PDF417.DefaultMacroSegmentCount;
                myMacroFileIndex = PDF417.DefaultMacroFileIndex;

                myFormat = PDF417.DefaultFormat;

                myGraphicsUnit = PDF417.DefaultGraphicsUnit;
                myX = PDF417.DefaultX;
                myXtoYRatio = PDF417.DefaultXtoYRatio;

                myLeftMargin = PDF417.DefaultLeftMargin;
                myRightMargin = PDF417.DefaultRightMargin;
                myTopMargin = PDF417.DefaultTopMargin;
                myBottomMargin = PDF417.DefaultBottomMargin;

                myResolution = PDF417.DefaultResolution;
                myRotate = PDF417.DefaultRotate;
                myBarCodeWidth = PDF417.DefaultBarCodeWidth;
                myBarCodeHeight = PDF417.DefaultBarCodeHeight;

                myAutoResize = PDF417.DefaultAutoResize;

                // Starts from the same PDF417 defaults as the fields, so at the first paint its
                // GraphicsUnit already matches and no unit conversion runs unless the control's
                // unit was changed.
                myBarCode = new PDF417();
            }

            /// <summary>
            /// Forwards to the base class with the same flag; no further cleanup is done here.
            /// </summary>
            protected override void Dispose(bool disposing) {
                base.Dispose(disposing);
            }

            /// <summary>
            /// Copies every field to the barcode before drawing; setters but Format invalidate the
            /// control, so edits show at the next paint. A property added to this control must also
            /// be copied here. Paint handlers run afterwards.
            /// </summary>
            protected override void OnPaint(PaintEventArgs e) {
                // The copy runs on every paint, even when nothing changed, so the barcode draws
                // with the fields as they are now.
                myBarCode.CodeText = myCodeText;
                myBarCode.ProcessTilde = myProcessTilde;

                myBarCode.DataMode = myDataMode;
                myBarCode.ECL = myECL;
                myBarCode.RowCount = myRowCount;
                myBarCode.ColumnCount = myColumnCount;
                myBarCode.Truncated = myTruncated;
                myBarCode.Macro = myMacro;
                myBarCode.MacroSegmentIndex = myMacroSegmentIndex;
                myBarCode.MacroSegmentCount = myMacroSegmentCount;
                myBarCode.MacroFileIndex = myMacroFileIndex;

                // PDF417 uses Format only when it writes to a stream, not when it draws on a
                // Graphics. It is copied here so the drawBarcode overloads pick it up after their
                // pre-paint.
                myBarCode.Format = myFormat;

                // PDF417's GraphicsUnit setter converts its stored X, margins, BarCodeWidth and
                // BarCodeHeight whenever the unit differs from the last paint. Setting the unit
                // before those sizes lets the lines below overwrite the converted values with the
                // control's own numbers. If it were moved after them, the control's values would
                // be converted and drawn at another size.
                myBarCode.GraphicsUnit = myGraphicsUnit;
                myBarCode.X = myX;
                // Not touched by PDF417's unit conversion, since it is a ratio of two lengths in
                // the same unit.
                myBarCode.XtoYRatio = myXtoYRatio;

                myBarCode.LeftMargin = myLeftMargin;
                myBarCode.RightMargin = myRightMargin;
                myBarCode.TopMargin = myTopMargin;
                myBarCode.BottomMargin = myBottomMargin;

                // Resolution is set after GraphicsUnit, so any conversion above runs with the
                // previous paint's resolution; the sizes it converted are replaced anyway.
                myBarCode.Resolution = myResolution;
                myBarCode.Rotate = myRotate;
                myBarCode.BarCodeWidth = myBarCodeWidth;
                myBarCode.BarCodeHeight = myBarCodeHeight;

                myBarCode.AutoResize = myAutoResize;

                // Forces pixel page units at scale 1, so coordinates map one to one onto device
                // pixels whatever the Graphics carried before.
                Graphics gr = e.Graphics;
                gr.PageUnit = System.Drawing.GraphicsUnit.Pixel;
                gr.PageScale = 1.0f;

                // PDF417.drawBarcode builds a fresh encoder from the copied properties and renders
                // it onto this Graphics before base.OnPaint lets the Paint handlers draw over it.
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
                // PDF417 reconfigures its encoder once more and writes the image in the Format
                // that was just copied.
                myBarCode.drawBarcode(fileStream);
            }

            /// <summary>
            /// Like the stream overload, this paints the control first.
            /// </summary>
            public void drawBarcode(String filename) {
                // After the same pre-paint as the stream overload, PDF417 creates or overwrites
                // the file and closes it even if drawing throws.
                using (Graphics gr = CreateGraphics()) OnPaint(new PaintEventArgs(gr, ClientRectangle));
                myBarCode.drawBarcode(filename);
            }

            /// <summary>
            /// CodeText - PDF417 Code Text
            /// </summary>
            [CategoryAttribute("Barcode Basic")]
            [Description("Barcode data value to encode")]
            public String CodeText {
                // Invalidate only queues a repaint; the new text reaches PDF417 when OnPaint next
                // runs.
                set { myCodeText = value; Invalidate(); }
                get { return myCodeText; }
            }

            /// <summary>
            /// ProcessTilde - PDF417 Process Tilde
            /// </summary>
            [CategoryAttribute("Barcode Basic")]
            [Description("Process tilde")]
            public bool ProcessTilde {
                set { myProcessTilde = value; Invalidate(); }
                get { return myProcessTilde; }
            }

            /// <summary>
            /// DataMode - PDF417 DataMode
            /// </summary>
            [CategoryAttribute("Barcode Basic")]
            [Description("PDF417 data encoding mode")]
            public PDF417DataMode DataMode {
                set { myDataMode = value; Invalidate(); }
                get { return myDataMode; }
            }

            /// <summary>
            /// ECL - PDF417 Error Correction Level
            /// </summary>
            [CategoryAttribute("Barcode Basic")]
            [Description("PDF417 error correction level")]
            public PDF417ECL ECL {
                set { myECL = value; Invalidate(); }
                get { return myECL; }
            }

            /// <summary>
            /// RowCount - PDF417 Number of Rows
            /// </summary>
            [CategoryAttribute("Barcode Basic")]
            [Description("PDF417 number of rows")]
            public int RowCount {
                set { myRowCount = value; Invalidate(); }
                get { return myRowCount; }
            }

            /// <summary>
            /// ColumnCount - PDF417 Number of Columns
            /// </summary>
            [CategoryAttribute("Barcode Basic")]
            [Description("PDF417 number of columns")]
            public int ColumnCount {
                set { myColumnCount = value; Invalidate(); }
                get { return myColumnCount; }
            }

            /// <summary>
            /// Truncated - PDF417 Truncated
            /// </summary>
            [CategoryAttribute("Barcode Basic")]
            [Description("Whether to truncate PDF417")]
            public bool Truncated {
                set { myTruncated = value; Invalidate(); }
                get { return myTruncated; }
            }

            /// <summary>
            /// Macro - PDF417 Macro
            /// </summary>
            [CategoryAttribute("Barcode Basic")]
            [Description("Whether to enable macro PDF417")]
            public bool Macro {
                set { myMacro = value; Invalidate(); }
                get { return myMacro; }
            }

            /// <summary>
            /// MacroSegmentIndex - PDF417 Macro Segment Index
            /// </summary>
            [CategoryAttribute("Barcode Basic")]
            [Description("Macro PDF417 segment index")]
            public int MacroSegmentIndex {
                set { myMacroSegmentIndex = value; Invalidate(); }
                get { return myMacroSegmentIndex; }
            }

            /// <summary>
            /// MacroSegmentCount - PDF417 Macro Segment Count
            /// </summary>
            [CategoryAttribute("Barcode Basic")]
            [Description("Macro PDF417 segment count")]
            public int MacroSegmentCount {
                set { myMacroSegmentCount = value; Invalidate(); }
                get { return myMacroSegmentCount; }
            }

            /// <summary>
            /// MacroFileIndex - PDF417 Macro File Index
            /// </summary>
            [CategoryAttribute("Barcode Basic")]
            [Description("Macro PDF417 file index")]
            public int MacroFileIndex {
                set { myMacroFileIndex = value; Invalidate(); }
                get { return myMacroFileIndex; }
            }

            /// <summary>
            /// Format - PDF417 Image Format;
            /// </summary>
            [CategoryAttribute("Barcode Basic")]
            [Description("Encoding image format")]
            public ImageFormat Format {
                // No Invalidate here: Format changes stream and file output only, not what appears
                // on screen.
                set { myFormat = value; }
                get { return myFormat; }
            }

            /// <summary>
            /// GraphicsUnit - PDF417 GraphicsUnit
            /// </summary>
            [CategoryAttribute("Barcode Size")]
            [Description("Unit of measure for all size related settings")]
            public GraphicsUnit GraphicsUnit {
                // Only stores the unit; the control's sizes keep their numbers. PDF417's own
                // conversion still runs at the next paint, but OnPaint overwrites its result.
                set { myGraphicsUnit = value; Invalidate(); }
                get { return myGraphicsUnit; }
            }

            /// <summary>
            /// X - PDF417 Module Width
            /// </summary>
            [CategoryAttribute("Barcode Size")]
            [Description("Barcode module width")]
            public float X {
                set { myX = value; Invalidate(); }
                get { return myX; }
            }

            /// <summary>
            /// XtoYRatio - PDF417 X to Y Ratio (Module Width/Row Height)
            /// </summary>
            [CategoryAttribute("Barcode Size")]
            [Description("Barcode module width vs module height")]
            public float XtoYRatio {
                // Changing the ratio changes the row height PDF417 derives from X, so the setter
                // repaints.
                set { myXtoYRatio = value; Invalidate(); }
                get { return myXtoYRatio; }
            }

            /// <summary>
            /// LeftMargin - PDF417 Left Margin
            /// </summary>
            [CategoryAttribute("Barcode Size")]
            [Description("Barcode image left margin")]
            public float LeftMargin {
                set { myLeftMargin = value; Invalidate(); }
                get { return myLeftMargin; }
            }

            /// <summary>
            /// RightMargin - PDF417 Right Margin
            /// </summary>
            [CategoryAttribute("Barcode Size")]
            [Description("Barcode image right margin")]
            public float RightMargin {
                set { myRightMargin = value; Invalidate(); }
                get { return myRightMargin; }
            }

            /// <summary>
            /// TopMargin - PDF417 Top Margin
            /// </summary>
            [CategoryAttribute("Barcode Size")]
            [Description("Barcode image top margin")]
            public float TopMargin {
                set { myTopMargin = value; Invalidate(); }
                get { return myTopMargin; }
            }

            /// <summary>
            /// BottomMargin - PDF417 Bottom Margin
            /// </summary>
            [CategoryAttribute("Barcode Size")]
            [Description("Barcode image bottom margin")]
            public float BottomMargin {
                set { myBottomMargin = value; Invalidate(); }
                get { return myBottomMargin; }
            }

            /// <summary>
            /// Resolution - PDF417 Resolution in DPI
            /// </summary>
            [CategoryAttribute("Barcode Size")]
            [Description("Barcode image resolution in dpi")]
            public int Resolution {
                set { myResolution = value; Invalidate(); }
                get { return myResolution; }
            }

            /// <summary>
            /// Rotate - PDF417 Rotate
            /// </summary>
            [CategoryAttribute("Barcode Size")]
            [Description("Barcode image orientation")]
            public Rotate Rotate {
                set { myRotate = value; Invalidate(); }
                get { return myRotate; }
            }

            /// <summary>
            /// BarcodeWidth - PDF417 Barcode Width
            /// </summary>
            [CategoryAttribute("Barcode Size")]
            [Description("Barcode image width")]
            public float Width {
                // Hides the inherited Control.Width. Through a PDF417Control reference this is the
                // barcode image width in GraphicsUnit units; code holding the object as a Control
                // still gets the window's pixel width.
                set { myBarCodeWidth = value; Invalidate(); }
                get { return myBarCodeWidth; }
            }

            /// <summary>
            /// BarcodeHeight - PDF417 Barcode Height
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
            /// AutoResize - PDF417 Auto Resize
            /// </summary>
            public bool AutoResize {
                // Has no Category or Description attribute, so the property grid lists it in its
                // default category. The value ends up in the encoder's setAutoResizing.
                set { myAutoResize = value; Invalidate(); }
                get { return myAutoResize; }
            }
        }

}
