/*
 * Turns a set of options and a data string into a barcode bitmap. renderBarcode picks one of two
 * paths by type. Codes 101 to 103 go through EncodeMatrix, which builds a BitMatrix (PDF417 with
 * ZXing.Net's writer, QR Code and Data Matrix from codewords assembled here), and DrawMatrix
 * paints it. Every other code goes through Symbol, which either encodes bars and spaces itself or
 * turns a ZXing.Net writer's modules into BarElement runs, and DrawLinear lays them out with
 * margins, text, an add-on and bearer bars. Both paths read the data through Tilde, and
 * renderBarcode then adds the trial message, rotates and stamps the resolution.
 */
namespace Common {
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Linq;
    using System.Text;
    using Elements;
    using ZXing;
    using ZXing.Common;

    /// <summary>
    /// The encoder and renderer behind BarCode, QRCode, DataMatrix and PDF417: they set every
    /// option on a fresh instance and draw it. Type codes are those of BarCode.SymbologyTypeMapping,
    /// and 101 (PDF417), 102 (Data Matrix), 103 (QR Code). Sizes are in the unit of setUOM (0 pixel,
    /// 1 cm, 2 inch) and are turned into pixels at setResolution dots per inch.
    /// Tilde processing (setProcessTilde): "~1" is FNC1, "~dNNN" the character of decimal code NNN,
    /// "~~" a tilde.
    /// Data a symbology cannot encode throws BarcodeException with ERR_MSG_INVALID_DATA_MESSAGE; a
    /// type code it does not know, ERR_MSG_INVALID_PARAMETERS.
    /// </summary>
    internal class F {
        // FNC1 within the data: a noncharacter, so that no text stands for it. Code 128 hands it
        // to ZXing.Net's writer as its own FNC1 escape, U+00F1.
        private const char FNC1_CHAR = '\uffff';
        // GS1 application identifiers of a predefined length, by their first two digits.
        private const string GS1_FIXED = "00 01 02 03 04 11 12 13 14 15 16 17 18 19 20 31 32 33 34 35 36 41";
        /// <summary>
        /// Code 39's 43 data characters; a character's index here is its value in the mod 43 check
        /// and in Code39Extended's output.
        /// </summary>
        private const string CODE39_CHARS = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-. $/+%";
        /// <summary>
        /// Codabar's characters, the start/stop letters A to D last; a character's index is its
        /// value in the mod 16 check.
        /// </summary>
        private const string CODABAR_CHARS = "0123456789-$:/.+ABCD";

        /// <summary>
        /// Selects the branch in renderBarcode, Symbol and EncodeLinear; the default 22 reaches
        /// EncodeLinear's Code 128 case with no forced code set.
        /// </summary>
        private int type = 22;
        private string data = "";
        private bool addCheckSum;
        private bool autoResizing;
        private int uom;
        /// <summary>
        /// The narrow module width in setUOM units; DrawLinear and DrawMatrix replace it with a
        /// derived width when autoResizing has a fixed barcodeWidth.
        /// </summary>
        private float barWidth = 1;
        /// <summary>
        /// Bar height in setUOM units; in DrawMatrix it is the row height only for PDF417, other
        /// matrices get square modules unless a fixed height is resized to.
        /// </summary>
        private float barHeight = 60;
        private float leftMargin, rightMargin, topMargin, bottomMargin;
        /// <summary>
        /// Dots per inch, used by UnitConverter to turn cm and inch sizes into pixels and written
        /// into the finished bitmap.
        /// </summary>
        private int resolution = 72;
        private int rotate;
        /// <summary>
        /// When above zero these fix the image size in setUOM units; with autoResizing the module
        /// width and bar height are derived to fill it, otherwise the symbol keeps its own size
        /// inside it.
        /// </summary>
        private float barcodeWidth, barcodeHeight;
        private bool showText = true;
        private Font textFont = new Font("Arial", 9f, FontStyle.Regular);
        /// <summary>
        /// The 2 or 5 add-on digits for the EAN and UPC types with a supplement, read through Tilde
        /// by Supplement and again by DrawLinear for its text.
        /// </summary>
        private string sData = "";
        /// <summary>
        /// Space between the main symbol and its add-on, in setUOM units; DrawLinear uses it only
        /// when there is a supplement.
        /// </summary>
        private float supSpace = 16;
        /// <summary>
        /// Both counted in modules: interCharGap is the width of the gap between characters,
        /// wideNarrowRatio the width of a wide element.
        /// </summary>
        private float interCharGap = 1;
        private float wideNarrowRatio = 2;
        private bool showStartStopInText = true;
        /// <summary>
        /// A value of 1 draws the bearer frame in DrawLinear; the two sizes are in setUOM units.
        /// </summary>
        private int bearerBar;
        private float bearerBarHori, bearerBarVert;
        private bool processTilde;
        /// <summary>
        /// 0 none, 1 FNC1 in first position (GS1), 2 FNC1 in second position after
        /// applicationIndicator; Code 128, QR Code and Data Matrix read it.
        /// </summary>
        private int fnc1Mode;
        private int applicationIndicator;
        /// <summary>
        /// Its meaning depends on the symbology: PDF417 compaction index 0 to 4, QR mode index 0 to
        /// 5, Data Matrix encodation 1 to 5 or 6 for trying all of them.
        /// </summary>
        private int dataMode;
        /// <summary>
        /// Error correction level: clamped to 0 to 8 for PDF417 and to 0 to 3 (L, M, Q, H) for QR
        /// Code.
        /// </summary>
        private int ecl;
        /// <summary>
        /// ECI value looked up through CharacterSetECI when QR byte mode needs a character set
        /// beyond ISO-8859-1 or dataMode 5 asks for one.
        /// </summary>
        private int eci = 3;
        private bool structuredAppend;
        /// <summary>
        /// Structured append: symbolCount and symbolIndex for QR Code and Data Matrix, parity only
        /// for QR Code, fileID only for Data Matrix.
        /// </summary>
        private int symbolCount, symbolIndex, parity, fileID;
        /// <summary>
        /// The smallest QR version QrCode tries; values below 1 start at 1.
        /// </summary>
        private int version = 1;
        /// <summary>
        /// Data Matrix minimum size: below 24 an index into the square sizes, from 24 on a
        /// rectangle index (formatMode minus 24, capped at 5).
        /// </summary>
        private int formatMode;
        /// <summary>
        /// PDF417 columns and rows; columnCount above 0 fixes the column count, rowCount sets the
        /// least row count (at least 3).
        /// </summary>
        private int rowCount, columnCount;
        /// <summary>
        /// truncated asks for compact PDF417; macro adds PDF417 macro metadata from the three macro
        /// fields below.
        /// </summary>
        private bool truncated, macro;
        private int macroSegmentIndex, macroSegmentCount, macroFileIndex;

        private bool trial;
        private int frequency = 1;
        private string message = "";
        private Font messageFont = new Font("Arial", 12f, FontStyle.Regular);
        private Color messageFontColor = Color.Red;
        private int messageAt;
        /// <summary>
        /// Counts trial draws across every F instance in the process, so the message frequency is
        /// not tied to one instance.
        /// </summary>
        private static int drawCount;

        public void setType(int value) { type = value; }
        public void setData(string value) { data = value; }
        public void setAddCheckSum(bool value) { addCheckSum = value; }
        public void setAutoResizing(bool value) { autoResizing = value; }
        public void setUOM(int value) { uom = value; }
        public void setBarWidth(float value) { barWidth = value; }
        public void setBarHeight(float value) { barHeight = value; }
        public void setLeftMargin(float value) { leftMargin = value; }
        public void setRightMargin(float value) { rightMargin = value; }
        public void setTopMargin(float value) { topMargin = value; }
        public void setBottomMargin(float value) { bottomMargin = value; }
        public void setResolution(int value) { resolution = value; }
        public void setRotate(int value) { rotate = value; }
        public void setBarcodeWidth(float value) { barcodeWidth = value; }
        public void setBarcodeHeight(float value) { barcodeHeight = value; }
        public void setShowText(bool value) { showText = value; }
        public void setTextFont(Font value) { textFont = value; }
        public void setSData(string value) { sData = value; }
        public void setSupSpace(float value) { supSpace = value; }
        public void setI(float value) { interCharGap = value; }
        public void setN(float value) { wideNarrowRatio = value; }
        public void setShowStartStopInText(bool value) { showStartStopInText = value; }
        public void setBearerBar(int value) { bearerBar = value; }
        public void setBearerBarHori(float value) { bearerBarHori = value; }
        public void setBearerBarVert(float value) { bearerBarVert = value; }
        public void setProcessTilde(bool value) { processTilde = value; }
        public void setFnc1Mode(int value) { fnc1Mode = value; }
        public void setApplicationIndicator(int value) { applicationIndicator = value; }
        public void setDataMode(int value) { dataMode = value; }
        public void setEcl(int value) { ecl = value; }
        public void setEci(int value) { eci = value; }
        public void setStructuredAppend(bool value) { structuredAppend = value; }
        public void setSymbolCount(int value) { symbolCount = value; }
        public void setSymbolIndex(int value) { symbolIndex = value; }
        public void setParity(int value) { parity = value; }
        public void setVersion(int value) { version = value; }
        public void setFormatMode(int value) { formatMode = value; }
        public void setFileID(int value) { fileID = value; }
        public void setRowCount(int value) { rowCount = value; }
        public void setColumnCount(int value) { columnCount = value; }
        public void setTruncated(bool value) { truncated = value; }
        public void setMacro(bool value) { macro = value; }
        public void setMacroSegmentIndex(int value) { macroSegmentIndex = value; }
        public void setMacroSegmentCount(int value) { macroSegmentCount = value; }
        public void setMacroFileIndex(int value) { macroFileIndex = value; }

        /// <summary>
        /// With true, messageContent is drawn in its font and colour every displayFrequency-th
        /// draw, at the top (messagePosition 0) or the bottom (1) of the image.
        /// </summary>
        public void isTrial(bool value) { trial = value; }
        public void displayFrequency(int value) { frequency = value; }
        public void messageContent(string value) { message = value; }
        public void messageFontStyle(Font value) { messageFont = value; }
        public void messageColor(Color value) { messageFontColor = value; }
        public void messagePosition(int value) { messageAt = value; }

        /// <summary>
        /// Draws at the origin at the bitmap's own pixel size; the bitmap is disposed once drawn.
        /// </summary>
        public void renderBarcode(Graphics graphics) {
            using (var bitmap = renderBarcode()) {
                graphics.DrawImage(bitmap, 0, 0, bitmap.Width, bitmap.Height);
            }
        }

        /// <summary>
        /// Writes the image in the given format; the stream is left for the caller to close.
        /// </summary>
        public void renderBarcode(Stream stream, ImageFormat format) {
            using (var bitmap = renderBarcode()) {
                bitmap.Save(stream, format);
            }
        }

        public Bitmap renderBarcode() {
            // Codes 101 to 103 are the two-dimensional symbologies; everything else goes down the
            // linear path.
            var bitmap = type >= 101 && type <= 103 ? DrawMatrix(EncodeMatrix()) : DrawLinear();
            // drawCount only advances when trial is on, so the message appears on the
            // frequency-th, 2×frequency-th and later trial draws; a frequency of 0 makes the
            // modulo throw DivideByZeroException.
            if (trial && ++drawCount % frequency == 0) {
                using (var graphics = Graphics.FromImage(bitmap)) {
                    var size = graphics.MeasureString(message, messageFont);
                    // The message starts at x 0; any messageAt other than 0 puts its measured
                    // height flush with the bottom edge.
                    graphics.DrawString(message, messageFont, new SolidBrush(messageFontColor), 0, messageAt == 0 ? 0 : bitmap.Height - size.Height);
                }
            }
            // Rotation comes after the message is drawn, so the message turns with the symbol; 1,
            // 2 and 3 turn clockwise by 90, 180 and 270 degrees (swapping width and height for 90
            // and 270), and any other value leaves the image upright.
            switch (rotate) {
                case 1: bitmap.RotateFlip(RotateFlipType.Rotate90FlipNone); break;
                case 2: bitmap.RotateFlip(RotateFlipType.Rotate180FlipNone); break;
                case 3: bitmap.RotateFlip(RotateFlipType.Rotate270FlipNone); break;
            }
            // Only the DPI metadata changes, not the pixel count, so printed sizes match the cm or
            // inch units the sizes were given in.
            bitmap.SetResolution(resolution, resolution);
            return bitmap;
        }

        /// <summary>
        /// Built here and thrown by the callers, so each validation failure carries the same
        /// message.
        /// </summary>
        private static BarcodeException InvalidData() {
            return new BarcodeException(BarcodeException.ERR_MSG_INVALID_DATA_MESSAGE);
        }

        /// <summary>
        /// Returns text unchanged when processTilde is off. Otherwise it scans once, turning "~1"
        /// into FNC1_CHAR, "~~" into one tilde and "~d" with a decimal code into that character;
        /// any other tilde, including a tilde as the last character, is copied as it is.
        /// </summary>
        private string Tilde(string text) {
            if (!processTilde) return text;
            var result = new StringBuilder();
            for (int k = 0; k < text.Length; k++) {
                if (text[k] == '~' && k + 1 < text.Length) {
                    if (text[k + 1] == '1') { result.Append(FNC1_CHAR); k++; continue; }
                    if (text[k + 1] == '~') { result.Append('~'); k++; continue; }
                    // Example: in "A~d065B" the three characters after d parse as 65, below 256,
                    // so 'A' is written and k skips past the digits, giving "AAB". When they do
                    // not parse, the tilde is copied and the scan goes on with the 'd'.
                    if (text[k + 1] == 'd' && k + 4 < text.Length && int.TryParse(text.Substring(k + 2, 3), out var code) && code < 256) {
                        result.Append((char)code); k += 4; continue;
                    }
                }
                result.Append(text[k]);
            }
            return result.ToString();
        }

        #region linear

        /// <summary>
        /// An empty string counts as not all digits, so the digit-only symbologies reject empty
        /// data through this check.
        /// </summary>
        private static bool AllDigits(string text) {
            return text.Length > 0 && text.All(c => c >= '0' && c <= '9');
        }

        /// <summary>
        /// Example: "123" weighs 3×3 + 2×1 + 1×3 = 14, and (10 − 4) % 10 gives 6. A leading zero
        /// adds nothing, so "0123" has the same check digit.
        /// </summary>
        private static int Mod10(string digits) {
            // Weights 3 and 1 from the right, as GTIN, UPC and Interleaved 2 of 5 use.
            int sum = 0;
            for (int k = 0; k < digits.Length; k++)
                sum += (digits[digits.Length - 1 - k] - '0') * (k % 2 == 0 ? 3 : 1);
            return (10 - sum % 10) % 10;
        }

        /// <summary>
        /// Turns a ZXing.Net writer's rejection of the contents (ArgumentException or
        /// FormatException) into BarcodeException with the invalid-data message.
        /// </summary>
        private static bool[] Encode(ZXing.OneD.OneDimensionalCodeWriter writer, string contents, IDictionary<EncodeHintType, object> hints = null) {
            try {
                return hints == null ? writer.encode(contents) : writer.encode(contents, hints);
            } catch (ArgumentException) {
                throw InvalidData();
            } catch (System.FormatException) {
                throw InvalidData();
            }
        }

        /// <summary>
        /// The modules of the symbol, the human-readable text, and how its runs are widened: the
        /// wide runs (wider than one module) of the two-width symbologies take setN modules, and
        /// every gap-th run, the gap between two characters, setI modules.
        /// </summary>
        private bool[] EncodeLinear(int symbology, string text, out string human, out bool twoWidth, out int gap) {
            // Defaults for the cases that do not override them: the text is shown as it is, every
            // run keeps its module count, and no gap is widened.
            human = text;
            twoWidth = false;
            gap = 0;
            // Codes with no case here, and all the codes Symbol handles itself, end in the default
            // branch as invalid parameters.
            switch (symbology) {
                case 0: {
                    // Codabar: start and stop A to D, A when none is given; optional mod 16 check.
                    var body = text.ToUpperInvariant();
                    // The text is uppercased first, so lowercase start and stop letters are
                    // accepted; empty data or any character outside CODABAR_CHARS is rejected.
                    if (body.Length == 0 || body.Any(c => CODABAR_CHARS.IndexOf(c) < 0)) throw InvalidData();
                    bool hasStartStop = body.Length >= 2 && "ABCD".IndexOf(body[0]) >= 0 && "ABCD".IndexOf(body[body.Length - 1]) >= 0;
                    // Start and stop count as given only when both the first and the last
                    // character are A to D; otherwise A is added at both ends, so "123" becomes
                    // "A123A".
                    if (!hasStartStop) body = "A" + body + "A";
                    // A to D may only stand at the two ends, so "A1B2A" is rejected.
                    if (body.Substring(1, body.Length - 2).Any(c => "ABCD".IndexOf(c) >= 0)) throw InvalidData();
                    if (addCheckSum) {
                        int sum = body.Sum(c => CODABAR_CHARS.IndexOf(c));
                        // The check goes just before the stop character. Example: "A12A" sums 16 +
                        // 1 + 2 + 16 = 35, and 35 % 16 = 3 gives index 13, '/', so the body
                        // becomes "A12/A".
                        body = body.Substring(0, body.Length - 1) + CODABAR_CHARS[(16 - sum % 16) % 16] + body[body.Length - 1];
                    }
                    human = showStartStopInText ? body : body.Substring(1, body.Length - 2);
                    twoWidth = true;
                    // Each Codabar character is seven runs, so every eighth run is the gap between
                    // characters and takes setI modules.
                    gap = 8;
                    return Encode(new ZXing.OneD.CodaBarWriter(), body);
                }
                case 3:
                case 4: {
                    // Code 39, and full ASCII Code 39 (4) whose characters outside the basic set
                    // become pairs; optional mod 43 check.
                    var body = text;
                    // Plain Code 39 (3) takes only CODE39_CHARS; full ASCII (4) takes any
                    // character up to 127. Empty data is rejected either way.
                    if (body.Length == 0 || (symbology == 3 && body.Any(c => CODE39_CHARS.IndexOf(c) < 0)) || body.Any(c => c > 127)) throw InvalidData();
                    if (symbology == 4) body = Code39Extended(body);
                    // For type 4 the check is taken over the expanded pairs. Example: "AB" sums 10
                    // + 11 = 21, so 'L' is appended.
                    if (addCheckSum) body += CODE39_CHARS[body.Sum(c => CODE39_CHARS.IndexOf(c)) % 43];
                    // The readable text is the input as given, without the expanded pairs or the
                    // check character, framed by asterisks when start and stop are shown.
                    human = showStartStopInText ? "*" + text + "*" : text;
                    twoWidth = true;
                    // A Code 39 character is nine runs, so every tenth run is the gap between
                    // characters.
                    gap = 10;
                    return Encode(new ZXing.OneD.Code39Writer(), body);
                }
                case 5:
                    if (text.Length == 0 || text.Any(c => c > 127)) throw InvalidData();
                    // Code 93 takes any ASCII text; nothing is added here before the writer
                    // encodes it.
                    return Encode(new ZXing.OneD.Code93Writer(), text);
                case 22:
                case 23:
                case 24:
                case 25:
                case 26: {
                    var body = text;
                    // GS1-128 (26) or fnc1Mode 1 puts FNC1 first and expands the bracketed AIs
                    // through Gs1. fnc1Mode 2 puts the application indicator's digits before FNC1,
                    // so indicator 5 and "ABC" give "5", FNC1, "ABC".
                    if (symbology == 26 || fnc1Mode == 1) {
                        body = FNC1_CHAR + Gs1(text);
                    } else if (fnc1Mode == 2) {
                        body = applicationIndicator.ToString() + FNC1_CHAR + text;
                    }
                    // Checked after FNC1 is added, so FNC1_CHAR is the only character above 127
                    // that passes.
                    if (body.Length == 0 || body.Any(c => c > 127 && c != FNC1_CHAR)) throw InvalidData();
                    // human still holds the input text, so GS1 brackets stay readable while any
                    // FNC1 that Tilde produced is dropped.
                    human = human.Replace(FNC1_CHAR.ToString(), "");
                    var hints = new Dictionary<EncodeHintType, object>();
                    // Types 23, 24 and 25 force code set A, B and C in the writer; 22 and 26 let
                    // it choose.
                    if (symbology >= 23 && symbology <= 25) hints[EncodeHintType.FORCE_CODE_SET] = "ABC".Substring(symbology - 23, 1);
                    // FNC1_CHAR becomes U+00F1, which Code128Writer takes as its FNC1 escape; the
                    // hint dictionary is passed even when it is empty.
                    return Encode(new ZXing.OneD.Code128Writer(), body.Replace(FNC1_CHAR, '\u00f1'), hints);
                }
                case 7:
                    // EAN-8 takes 7 digits and its check digit is added, or 8 digits with the
                    // check verified; EAN-13 works the same with 12 and 13 digits.
                    return Ean(text, 7, new ZXing.OneD.EAN8Writer(), out human);
                case 10:
                    return Ean(text, 12, new ZXing.OneD.EAN13Writer(), out human);
                case 40: {
                    // UPC-A is EAN-13 with a leading zero.
                    var modules = Ean("0" + text, 12, new ZXing.OneD.EAN13Writer(), out human);
                    // Removes the added zero again, leaving the 12-digit UPC-A number as the
                    // readable text.
                    human = human.Substring(1);
                    return modules;
                }
                case 43: {
                    // UPC-E takes 7 digits, or 8 with the check, and the number system digit must
                    // be 0 or 1.
                    if (!AllDigits(text) || (text.Length != 7 && text.Length != 8) || text[0] > '1') throw InvalidData();
                    var modules = Encode(new ZXing.OneD.UPCEWriter(), text);
                    // With 7 digits the shown check digit comes from expanding to UPC-A (ZXing's
                    // converter with a placeholder check "0") and taking Mod10 of its first 11
                    // digits.
                    human = text.Length == 8 ? text : text + Mod10(ZXing.OneD.UPCEReader.convertUPCEtoUPCA(text + "0").Substring(0, 11));
                    return modules;
                }
                case 18:
                case 19: {
                    // ITF-14 (13 digits and the GTIN check digit) and Interleaved 2 of 5 (optional
                    // mod 10 check; an odd count gets a leading zero).
                    if (!AllDigits(text)) throw InvalidData();
                    var body = text;
                    if (symbology == 18) {
                        // ITF-14 takes 13 digits and appends the Mod10 check, or 14 digits whose
                        // last one must match it.
                        if (body.Length == 13) body += Mod10(body);
                        else if (body.Length != 14 || Mod10(body.Substring(0, 13)) != body[13] - '0') throw InvalidData();
                    } else if (addCheckSum) {
                        // Example: "1234" is even, so it becomes "01234"; Mod10 gives 8 (4×3 + 3 +
                        // 2×3 + 1 + 0 = 22), and "012348" is even again for interleaving.
                        if (body.Length % 2 == 0) body = "0" + body;
                        body += Mod10(body);
                    }
                    // Interleaved 2 of 5 encodes digits in pairs, so an odd count always gets a
                    // leading zero before the writer sees it.
                    if (body.Length % 2 == 1) body = "0" + body;
                    human = body;
                    twoWidth = true;
                    // Wide runs take setN modules; no gap is widened, because interleaved
                    // characters have no space between them.
                    return Encode(new ZXing.OneD.ITFWriter(), body);
                }
                default:
                    throw new BarcodeException(BarcodeException.ERR_MSG_INVALID_PARAMETERS);
            }
        }

        /// <summary>
        /// GS1 element strings, "(AI)data" one after another, without their brackets; an element
        /// whose AI is not of a predefined length ends with FNC1 when another follows it.
        /// </summary>
        private static string Gs1(string text) {
            // Example: "(01)12345678901231(10)ABC(21)X" splits into "", "0112345678901231",
            // "10ABC" and "21X". AI 01 is in GS1_FIXED, so no FNC1 follows it; AI 10 is not, so
            // FNC1 follows "10ABC"; the last element never gets one.
            var elements = text.Replace(")", "").Split('(');
            var result = new StringBuilder(elements[0]);
            for (int k = 1; k < elements.Length; k++) {
                result.Append(elements[k]);
                // An element shorter than two characters counts as variable length and gets FNC1
                // when another element follows.
                if (k < elements.Length - 1 && (elements[k].Length < 2 || GS1_FIXED.IndexOf(elements[k].Substring(0, 2)) < 0)) result.Append(FNC1_CHAR);
            }
            return result.ToString();
        }

        /// <summary>
        /// Accepts length digits and adds the Mod10 check, or length + 1 digits whose last must
        /// match. The text with its check is both the readable text and what the writer encodes.
        /// </summary>
        private bool[] Ean(string text, int length, ZXing.OneD.OneDimensionalCodeWriter writer, out string human) {
            if (!AllDigits(text) || (text.Length != length && text.Length != length + 1)) throw InvalidData();
            if (text.Length == length + 1 && Mod10(text.Substring(0, length)) != text[length] - '0') throw InvalidData();
            human = text.Length == length ? text + Mod10(text) : text;
            return Encode(writer, human);
        }

        /// <summary>
        /// Digits, capitals, space, '-' and '.' stay as they are; every other ASCII character
        /// becomes a shift character ($, %, / or +) followed by a letter. For example 'a' gives
        /// "+A" and '!' gives "/A".
        /// </summary>
        private static string Code39Extended(string text) {
            var result = new StringBuilder();
            foreach (var c in text) {
                if ((c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z') || c == ' ' || c == '-' || c == '.') result.Append(c);
                else if (c == 0) result.Append("%U");
                else if (c < 27) result.Append('$').Append((char)('A' + c - 1));
                else if (c < 32) result.Append('%').Append((char)('A' + c - 27));
                else if (c == '@') result.Append("%V");
                else if (c == '`') result.Append("%W");
                else if (c == ':' || (c > '/' && c < '0')) result.Append("/Z");
                else if (c < '0') result.Append('/').Append((char)('A' + c - 33));
                else if (c < 'A') result.Append('%').Append((char)('F' + c - ';'));
                else if (c <= '_') result.Append('%').Append((char)('K' + c - '['));
                else if (c <= 'z') result.Append('+').Append((char)(c - 32));
                else result.Append('%').Append((char)('P' + c - '{'));
            }
            return result.ToString();
        }

        #region symbologies without a ZXing.Net writer

        /// <summary>
        /// EAN_L and EAN_G hold each digit's seven modules in the two parity sets; EAN5_PARITY is
        /// indexed by the 5-digit add-on's check value.
        /// </summary>
        private static readonly string[] EAN_L = { "0001101", "0011001", "0010011", "0111101", "0100011", "0110001", "0101111", "0111011", "0110111", "0001011" };
        private static readonly string[] EAN_G = { "0100111", "0110011", "0011011", "0100001", "0011101", "0111001", "0000101", "0010001", "0001001", "0010111" };
        private static readonly string[] EAN5_PARITY = { "GGLLL", "GLGLL", "GLLGL", "GLLLG", "LGGLL", "LLGGL", "LLLGG", "LGLGL", "LGLLG", "LLGLG" };
        // Code 11: bar, space, bar, space, bar; 1 is wide. Index 10 is '-', 11 the start/stop.
        private static readonly string[] CODE11 = { "00001", "10001", "01001", "11000", "00101", "10100", "01100", "00011", "10010", "10000", "00100", "00110" };
        // 2 of 5: the five elements of a digit, 1 wide (Standard 2 of 5 puts them in the bars).
        private static readonly string[] TWO_OF_FIVE = { "00110", "10001", "01001", "11000", "00101", "10100", "01100", "00011", "10010", "01010" };
        // POSTNET: 1 is a full bar, 0 a half bar; PLANET is the inverse.
        private static readonly string[] POSTNET = { "11000", "00011", "00101", "00110", "01001", "01010", "01100", "10001", "10010", "10100" };
        // RM4SCC: the upper (ascender) and lower (descender) halves of a character's four bars,
        // by its row and column in the 6 × 6 table of 0-9, A-Z.
        private static readonly string[] RM4SCC_HALVES = { "0011", "0101", "0110", "1001", "1010", "1100" };
        /// <summary>
        /// A character's index divided by 6 is its row and the remainder its column, which select
        /// entries of RM4SCC_HALVES.
        /// </summary>
        private const string RM4SCC_CHARS = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";

        /// <summary>
        /// Full height is the default; the four-state and postal cases pass an ascender, descender
        /// or tracker kind with the share of the height the bar takes.
        /// </summary>
        private static void Add(List<BarElement> elements, bool bar, float width, int typeEx = BarElement.TYPEEX_FULL, float ratio = 1f) {
            var element = new BarElement();
            element.setType(bar ? BarElement.TYPE_BAR : BarElement.TYPE_SPACE);
            element.setModuleWidth(width);
            element.setTypeEx(typeEx);
            element.setHeightRatio(ratio);
            elements.Add(element);
        }

        /// <summary>
        /// The symbol's bars and spaces: F's own code for the symbologies ZXing.Net has no writer
        /// for, the writers' modules for the others. EAN and UPC with a supplement hand the 2 or 5-digit add-on of setSData back apart.
        /// </summary>
        private List<BarElement> Symbol(string text, out string human, out List<BarElement> supplement) {
            // No supplement unless an EAN or UPC add-on case sets one; human defaults to the text
            // Symbol was given.
            supplement = null;
            var elements = new List<BarElement>();
            human = text;
            switch (type) {
                case 1: {
                    // Code 11: C check (weights 1 to 10), and K (weights 1 to 9) past ten characters.
                    if (text.Length == 0 || text.Any(c => "0123456789-".IndexOf(c) < 0)) throw InvalidData();
                    var body = text;
                    if (addCheckSum) {
                        body += Code11Check(body, 10);
                        // The C check is added first and the K check is taken over the data
                        // including C, but only past ten data characters.
                        if (text.Length > 10) body += Code11Check(body, 9);
                    }
                    human = body;
                    // Index 11 is the start/stop pattern at both ends, and '-' maps to pattern 10.
                    var chars = new[] { 11 }.Concat(body.Select(c => c == '-' ? 10 : c - '0')).Concat(new[] { 11 }).ToList();
                    for (int k = 0; k < chars.Count; k++) {
                        var pattern = CODE11[chars[k]];
                        // Each pattern's five elements alternate bar, space, bar, space, bar; a
                        // wide element takes setN modules.
                        for (int e = 0; e < 5; e++) Add(elements, e % 2 == 0, pattern[e] == '1' ? wideNarrowRatio : 1);
                        // A gap of setI modules separates characters, with none after the stop.
                        if (k < chars.Count - 1) Add(elements, false, interCharGap);
                    }
                    return elements;
                }
                case 2: {
                    // Standard (industrial) 2 of 5: bars carry the digits, spaces are narrow;
                    // optional mod 10 check.
                    if (!AllDigits(text)) throw InvalidData();
                    // The readable text includes the optional check digit.
                    human = addCheckSum ? text + Mod10(text) : text;
                    // Start pattern: three bars (wide, wide, narrow), each followed by a narrow
                    // space.
                    foreach (var w in "110") { Add(elements, true, w == '1' ? wideNarrowRatio : 1); Add(elements, false, 1); }
                    foreach (var digit in human) {
                        foreach (var w in TWO_OF_FIVE[digit - '0']) { Add(elements, true, w == '1' ? wideNarrowRatio : 1); Add(elements, false, 1); }
                        // A digit's last element is the space after its fifth bar; it becomes the
                        // gap between characters.
                        elements[elements.Count - 1].setModuleWidth(interCharGap);
                    }
                    foreach (var w in "101") { Add(elements, true, w == '1' ? wideNarrowRatio : 1); Add(elements, false, 1); }
                    // Drops the space after the stop pattern's last bar, so the symbol ends on a
                    // bar.
                    elements.RemoveAt(elements.Count - 1);
                    return elements;
                }
                case 31:
                case 32:
                case 33:
                case 34:
                case 35: {
                    // MSI: plain (mod 10 when setAddCheckSum), mod 10, mod 11, mod 10 twice, mod 11 then 10.
                    if (!AllDigits(text)) throw InvalidData();
                    var body = text;
                    // Types 33 and 35 add the mod 11 check (which may be "10"); 32, 34, 35, and 31
                    // with setAddCheckSum, then add a mod 10 over everything so far; 34 adds a
                    // second mod 10 over the first.
                    if (type == 33 || type == 35) body += MsiMod11(body);
                    if (type == 32 || type == 34 || type == 35 || (type == 31 && addCheckSum)) body += MsiMod10(body);
                    if (type == 34) body += MsiMod10(body);
                    human = body;
                    // The writer's runs count as narrow or wide, with no gap widened.
                    return Elements(Encode(new ZXing.OneD.MSIWriter(), body), true, 0);
                }
                case 8: case 9: case 11: case 12: case 41: case 42: case 44: case 45: {
                    // Maps an add-on type to its main symbol: 8 and 9 to EAN-8, 11 and 12 to
                    // EAN-13, 41 and 42 to UPC-A, 44 and 45 to UPC-E.
                    int main = type <= 9 ? 7 : type <= 12 ? 10 : type <= 42 ? 40 : 43;
                    elements = Elements(EncodeLinear(main, text, out human, out var two, out var gap), false, 0);
                    // 8, 11, 41 and 44 take a 2-digit add-on and the others 5; Supplement
                    // validates setSData, so a wrong length throws.
                    supplement = Supplement(type == 8 || type == 11 || type == 41 || type == 44 ? 2 : 5);
                    return elements;
                }
                case 13: case 14: case 46:
                case 15: case 16: case 47: {
                    // A 13-digit ISBN of 978 or 979 (ISSN: 977) as it is; else 978 and the ISBN's
                    // first 9 digits, or 977, the ISSN's first 7 digits and 00, each with a new
                    // EAN-13 check digit.
                    var digits = new string(text.Where(c => c != '-' && c != ' ').ToArray());
                    bool isbn = type == 13 || type == 14 || type == 46;
                    if (digits.Length != 13 || !(isbn ? digits.StartsWith("978") || digits.StartsWith("979") : digits.StartsWith("977"))) {
                        int take = isbn ? 9 : 7;
                        if (digits.Length < take || !AllDigits(digits.Substring(0, take))) throw InvalidData();
                        // Example: ISBN "0-306-40615-2" keeps "030640615" and becomes
                        // "978030640615"; EncodeLinear adds the EAN-13 check 7. The old check
                        // digit is dropped.
                        digits = (isbn ? "978" : "977") + digits.Substring(0, take) + (isbn ? "" : "00");
                    }
                    elements = Elements(EncodeLinear(10, digits, out human, out var two, out var gap), false, 0);
                    // 13 and 15 take no add-on; 46 and 16 take 2 digits, 14 and 47 take 5.
                    if (type != 13 && type != 15) supplement = Supplement(type == 46 || type == 16 ? 2 : 5);
                    return elements;
                }
                case 20:
                case 21: {
                    // Identcode (11 digits) and Leitcode (13) of Deutsche Post: check digit with
                    // weights 4 and 9, drawn as Interleaved 2 of 5.
                    int length = type == 20 ? 11 : 13;
                    if (!AllDigits(text) || (text.Length != length && text.Length != length + 1)) throw InvalidData();
                    int sum = 0;
                    // Weights 4 and 9 alternate from the leftmost digit, and the check makes the
                    // sum a multiple of 10.
                    for (int k = 0; k < length; k++) sum += (text[k] - '0') * (k % 2 == 0 ? 4 : 9);
                    var body = text.Substring(0, length) + (10 - sum % 10) % 10;
                    // A given check digit must match the one worked out, or the data is rejected.
                    if (text.Length == length + 1 && text != body) throw InvalidData();
                    // Drawn as Interleaved 2 of 5 with narrow and wide runs; the ITF readable text
                    // is then replaced by the dotted groups below.
                    elements = Elements(EncodeLinear(19, body, out human, out var two, out var gap), true, 0);
                    human = type == 20
                        ? $"{body.Substring(0, 2)}.{body.Substring(2, 3)} {body.Substring(5, 3)}.{body.Substring(8, 3)} {body[11]}"
                        : $"{body.Substring(0, 5)}.{body.Substring(5, 3)}.{body.Substring(8, 3)}.{body.Substring(11, 2)} {body[13]}";
                    return elements;
                }
                case 37:
                case 38: {
                    // PLANET and POSTNET: frame bars around five bars a digit and the mod 10 check.
                    if (!AllDigits(text)) throw InvalidData();
                    // The check makes the digit sum a multiple of 10. Example: "12345" sums to 15,
                    // so 5 is added and "123455" is encoded.
                    human = text + (10 - text.Sum(c => c - '0') % 10) % 10;
                    var bars = "1" + string.Concat(human.Select(c => POSTNET[c - '0'])) + "1";
                    // PLANET flips every bar between the two frame bars, which stay full.
                    if (type == 37) bars = "1" + new string(bars.Substring(1, bars.Length - 2).Select(c => c == '1' ? '0' : '1').ToArray()) + "1";
                    foreach (var bar in bars) {
                        if (bar == '1') Add(elements, true, 1);
                        else Add(elements, true, 1, BarElement.TYPEEX_DESCENDER, 0.4f);
                        // Bars stand 1.5 modules apart; the space after the last bar is removed
                        // below.
                        Add(elements, false, 1.5f);
                    }
                    elements.RemoveAt(elements.Count - 1);
                    return elements;
                }
                case 39: {
                    // RM4SCC: start (ascender), four bars a character, the check character, stop (full).
                    var body = text.ToUpperInvariant();
                    if (body.Length == 0 || body.Any(c => RM4SCC_CHARS.IndexOf(c) < 0)) throw InvalidData();
                    int rows = 0, columns = 0;
                    // Rows and columns are summed 1-based, and the check is the character at (sum
                    // − 1) mod 6 in each. Example: "A" (index 10) gives row 2 and column 5, which
                    // lead back to index 10, so the check of "A" is "A".
                    foreach (var c in body) { rows += RM4SCC_CHARS.IndexOf(c) / 6 + 1; columns += RM4SCC_CHARS.IndexOf(c) % 6 + 1; }
                    body += RM4SCC_CHARS[((rows % 6 + 5) % 6) * 6 + (columns % 6 + 5) % 6];
                    human = body;
                    var states = "A" + string.Concat(body.Select(c => {
                        var upper = RM4SCC_HALVES[RM4SCC_CHARS.IndexOf(c) / 6];
                        var lower = RM4SCC_HALVES[RM4SCC_CHARS.IndexOf(c) % 6];
                        // Each of the four bars uses the row half for its top part and the column
                        // half for its bottom part: both make a full bar, top only an ascender,
                        // bottom only a descender, neither a tracker.
                        return string.Concat(Enumerable.Range(0, 4).Select(k => upper[k] == '1' ? (lower[k] == '1' ? "F" : "A") : (lower[k] == '1' ? "D" : "T")));
                    })) + "F";
                    AddStates(elements, states);
                    return elements;
                }
                case 36: {
                    // USPS Intelligent Mail: 20 tracking digits and 0, 5, 9 or 11 routing digits.
                    var digits = new string(text.Where(c => c >= '0' && c <= '9').ToArray());
                    // Only digits, spaces and hyphens are allowed, and 20, 25, 29 or 31 digits.
                    // The second tracking digit must be 0 to 4, because IntelligentMail weighs it
                    // by 5.
                    if (text.Any(c => "0123456789 -".IndexOf(c) < 0) || new[] { 20, 25, 29, 31 }.All(l => l != digits.Length) || digits[1] > '4') throw InvalidData();
                    human = text;
                    // The first 20 digits are the tracking code and the rest, if any, the routing
                    // code.
                    AddStates(elements, IntelligentMail(digits.Substring(0, 20), digits.Substring(20)));
                    return elements;
                }
                default:
                    // Every other code comes from EncodeLinear, with its own narrow/wide and gap
                    // settings.
                    return Elements(EncodeLinear(type, text, out human, out var twoWidth, out var gapEvery), twoWidth, gapEvery);
            }
        }

        /// <summary>
        /// Four-state bars: F full, A ascender, D descender, T tracker, a module apart.
        /// </summary>
        private static void AddStates(List<BarElement> elements, string states) {
            // Each state is a bar one module wide, followed by a one-module space; the last space
            // is removed, so the symbol ends on a bar.
            foreach (var state in states) {
                if (state == 'F') Add(elements, true, 1);
                else if (state == 'A') Add(elements, true, 1, BarElement.TYPEEX_ASCENDER, 2 / 3f);
                else if (state == 'D') Add(elements, true, 1, BarElement.TYPEEX_DESCENDER, 2 / 3f);
                else Add(elements, true, 1, BarElement.TYPEEX_TRACKER, 1 / 3f);
                Add(elements, false, 1);
            }
            elements.RemoveAt(elements.Count - 1);
        }

        // Intelligent Mail bars 1 to 65: the character and bit of its descender, then of its
        // ascender (USPS-B-3200, bar to character mapping).
        private const string IMB_BARS = "H2E3 B10A0 J12C8 F5G11 I9D1 A1F12 C5B8 E4J11 G3I10 D9H6 F11B4 I5C12 J10A2 H1G7 D6E9 A3I6 G4C7 B1J9 H10F2 E0D8 G2A4 I11B0 J8D12 C6H7 F1E10 B12G9 H3I0 F8J7 E6C10 D4A5 I4F7 H11B9 G0J6 A6E8 C1D2 F9I12 E11G1 J5H4 D3B2 A7C0 B3E1 G10D5 I7J4 C11F6 A8H12 E2I1 F10D0 J3A9 G5C4 H8B7 F0E5 C3A10 G12J2 D11B6 I8H9 F4A11 B5C2 J1E12 I3G6 H0D7 E7H5 A12B11 C9J0 G8F3 D10I2";

        /// <summary>
        /// The 65 bar states of an Intelligent Mail barcode: the binary value of routing and
        /// tracking code, its 11-bit CRC, ten codewords, their 13-bit characters, and the bars.
        /// </summary>
        private static string IntelligentMail(string tracking, string routing) {
            // Routing codes of 5, 9 and 11 digits get offsets that keep their ranges apart: the
            // value plus 1, with 100000 added from 9 digits and 1000000000 more for 11; no routing
            // code gives 0.
            var value = new System.Numerics.BigInteger(routing.Length == 0 ? 0 : long.Parse(routing) + 1);
            if (routing.Length >= 9) value += 100000;
            if (routing.Length == 11) value += 1000000000;
            // The first tracking digit is appended in base 10 and the second in base 5, then the
            // other 18 in base 10.
            value = (value * 10 + (tracking[0] - '0')) * 5 + (tracking[1] - '0');
            foreach (var digit in tracking.Substring(2)) value = value * 10 + (digit - '0');

            var bytes = new byte[13];
            var rest = value;
            // Writes the value big-endian into 13 bytes for the CRC.
            for (int k = 12; k >= 0; k--) { bytes[k] = (byte)(rest % 256); rest /= 256; }
            int fcs = 0x7FF;
            for (int k = 0; k < 13; k++) {
                // The first byte contributes only its six low bits (shifted so bit 5 reaches the
                // test bit first); the other twelve give all eight, 102 bits in all.
                int data = bytes[k] << (k == 0 ? 5 : 3);
                for (int bit = k == 0 ? 2 : 0; bit < 8; bit++) {
                    // One step of an 11-bit CRC that starts at all ones: shift left, XOR with the
                    // generator when the data bit and the top bit differ, and keep 11 bits.
                    fcs = (((fcs ^ data) & 0x400) != 0 ? (fcs << 1) ^ 0xF35 : fcs << 1) & 0x7FF;
                    data <<= 1;
                }
            }

            var codewords = new int[10];
            // The value is split from the low end into mixed-radix digits: the last codeword is
            // taken modulo 636, the eight before it modulo 1365, and the first takes what is left.
            codewords[9] = (int)(value % 636);
            value /= 636;
            for (int k = 8; k >= 1; k--) { codewords[k] = (int)(value % 1365); value /= 1365; }
            codewords[0] = (int)value;
            // The last codeword is doubled, and the first gains 659 when the CRC's top bit (bit
            // 10) is set.
            codewords[9] *= 2;
            if ((fcs & 0x400) != 0) codewords[0] += 659;

            // Codewords below 1287 index the 5-of-13 table, the rest the 2-of-13 table after
            // subtracting 1287.
            var fiveOf13 = NOf13(5, 1287);
            var twoOf13 = NOf13(2, 78);
            var characters = codewords.Select(c => c < 1287 ? fiveOf13[c] : twoOf13[c - 1287]).ToArray();
            // CRC bits 0 to 9 each invert their character's 13 bits.
            for (int k = 0; k < 10; k++)
                if ((fcs & (1 << k)) != 0) characters[k] = ~characters[k] & 0x1FFF;

            var bars = IMB_BARS.Split(' ');
            var states = new StringBuilder();
            foreach (var bar in bars) {
                // Each entry names the character and bit for the bar's descender, then for its
                // ascender. "B10A0" takes bit 10 of character B for the descender and bit 0 of
                // character A for the ascender; split finds the second letter.
                int split = bar.IndexOfAny("ABCDEFGHIJ".ToCharArray(), 1);
                bool descends = (characters[bar[0] - 'A'] & (1 << int.Parse(bar.Substring(1, split - 1)))) != 0;
                bool ascends = (characters[bar[split] - 'A'] & (1 << int.Parse(bar.Substring(split + 1)))) != 0;
                states.Append(ascends ? (descends ? 'F' : 'A') : (descends ? 'D' : 'T'));
            }
            return states.ToString();
        }

        /// <summary>
        /// The 13-bit characters with n bits set, pairs of a value and its bit reverse from the
        /// front, the palindromes from the back.
        /// </summary>
        private static int[] NOf13(int n, int length) {
            // Looks at all 8192 13-bit values and keeps those with n bits set. A value and its bit
            // reverse are written as a pair from the front when the smaller is met, and values
            // equal to their own reverse fill from the back. The length must equal the number of
            // such values (1287 for 5 bits, 78 for 2) for both ends to meet.
            var table = new int[length];
            int lower = 0, upper = length - 1;
            for (int count = 0; count < 8192; count++) {
                int bits = 0, reverse = 0;
                for (int b = 0; b < 13; b++) {
                    if ((count & (1 << b)) != 0) { bits++; reverse |= 1 << (12 - b); }
                }
                if (bits != n || reverse < count) continue;
                if (reverse == count) table[upper--] = count;
                else { table[lower++] = count; table[lower++] = reverse; }
            }
            return table;
        }

        /// <summary>
        /// Weights run 1 to maxWeight from the rightmost character and then repeat, '-' counting as
        /// 10. Example: "123" with weights up to 10 sums 3 + 4 + 3 = 10, which gives '-'.
        /// </summary>
        private static char Code11Check(string body, int maxWeight) {
            int sum = 0;
            for (int k = 0; k < body.Length; k++) {
                char c = body[body.Length - 1 - k];
                sum += (c == '-' ? 10 : c - '0') * (k % maxWeight + 1);
            }
            return "0123456789-"[sum % 11];
        }

        /// <summary>
        /// Example: "1234" doubles 4 and 2, summing 8 + 3 + 4 + 1 = 16, so the check is 4; a
        /// doubled digit of 10 or more adds its two digits.
        /// </summary>
        private static int MsiMod10(string digits) {
            // Luhn: every second digit from the right doubled.
            int sum = 0;
            for (int k = 0; k < digits.Length; k++) {
                int d = (digits[digits.Length - 1 - k] - '0') * (k % 2 == 0 ? 2 : 1);
                sum += d / 10 + d % 10;
            }
            return (10 - sum % 10) % 10;
        }

        /// <summary>
        /// Example: "12" sums 2×2 + 1×3 = 7, so the check is "4"; a remainder of 1 gives "10", two
        /// characters appended to the body.
        /// </summary>
        private static string MsiMod11(string digits) {
            // Weights 2 to 7 from the right; a check of 10 is written as "10".
            int sum = 0;
            for (int k = 0; k < digits.Length; k++) sum += (digits[digits.Length - 1 - k] - '0') * (k % 6 + 2);
            return ((11 - sum % 11) % 11).ToString();
        }

        /// <summary>
        /// The EAN 2 or 5-digit add-on of setSData.
        /// </summary>
        private List<BarElement> Supplement(int length) {
            // Goes through Tilde like the main data, then must be exactly length digits.
            var digits = Tilde(sData);
            if (!AllDigits(digits) || digits.Length != length) throw InvalidData();
            string parity;
            // The 2-digit parity comes from the value mod 4, so "12" gives "LL". For 5 digits, 3 ×
            // (odd positions) + 9 × (even positions) mod 10 picks the pattern: "12345" gives 27 +
            // 54 = 81, index 1.
            if (length == 2) parity = new[] { "LL", "LG", "GL", "GG" }[int.Parse(digits) % 4];
            else parity = EAN5_PARITY[(3 * (digits[0] + digits[2] + digits[4] - 3 * '0') + 9 * (digits[1] + digits[3] - 2 * '0')) % 10];
            // Start guard "1011", then each digit's seven modules from the L or G set, with "01"
            // between digits.
            var modules = new StringBuilder("1011");
            for (int k = 0; k < length; k++) {
                if (k > 0) modules.Append("01");
                modules.Append((parity[k] == 'L' ? EAN_L : EAN_G)[digits[k] - '0']);
            }
            // Plain runs, so each element is as many modules wide as its run.
            return Elements(modules.ToString().Select(m => m == '1').ToArray(), false, 0);
        }

        #endregion

        /// <summary>
        /// The symbol's bars and spaces, as BarElements of their widths in modules.
        /// </summary>
        private List<BarElement> Elements(bool[] modules, bool twoWidth, int gap) {
            // Drops the modules before the first bar and after the last, so a writer's quiet zone
            // or trailing spaces never reach the layout; a run at k covers modules k to k + run −
            // 1.
            var elements = new List<BarElement>();
            int start = Array.IndexOf(modules, true), end = Array.LastIndexOf(modules, true);
            for (int k = start; k <= end;) {
                int run = 1;
                while (k + run <= end && modules[k + run] == modules[k]) run++;
                // With gap n, the element added at each count that is one less than a multiple of
                // n (the n-th, 2n-th and so on) is the gap between characters and takes setI
                // modules whatever its run.
                bool interval = gap > 0 && elements.Count % gap == gap - 1;
                // With two widths, a one-module run stays narrow and any longer run counts as
                // wide; without, the run length is the width in modules.
                Add(elements, modules[k], interval ? interCharGap : twoWidth ? (run == 1 ? 1 : wideNarrowRatio) : run);
                k += run;
            }
            return elements;
        }

        private Bitmap DrawLinear() {
            // Symbol throws before any size is worked out, so invalid data never makes a bitmap.
            var elements = Symbol(Tilde(data), out var human, out var supplement);
            // Widths are in modules; x, the module width in pixels, multiplies them.
            float modules = elements.Sum(e => e.getModuleWidth());
            float supplementModules = supplement?.Sum(e => e.getModuleWidth()) ?? 0;
            // The add-on gap only takes room when there is an add-on.
            float gapAfter = supplement == null ? 0 : UnitConverter.getSize(uom, UnitConverter.UnitOfMeasure_Pixel, supSpace, resolution, true);
            bool bearers = bearerBar == 1;
            float left = UnitConverter.getSize(uom, UnitConverter.UnitOfMeasure_Pixel, leftMargin, resolution, true);
            float right = UnitConverter.getSize(uom, UnitConverter.UnitOfMeasure_Pixel, rightMargin, resolution, true);
            float top = UnitConverter.getSize(uom, UnitConverter.UnitOfMeasure_Pixel, topMargin, resolution, true);
            float bottom = UnitConverter.getSize(uom, UnitConverter.UnitOfMeasure_Pixel, bottomMargin, resolution, true);
            float x = UnitConverter.getSize(uom, UnitConverter.UnitOfMeasure_Pixel, barWidth, resolution, false);
            float height = UnitConverter.getSize(uom, UnitConverter.UnitOfMeasure_Pixel, barHeight, resolution, false);
            // ITF-14's bearer bars: left and right bars of setBearerBarHori, top and bottom bars of
            // setBearerBarVert, with a quiet zone of ten modules inside the frame.
            float side = bearers ? UnitConverter.getSize(uom, UnitConverter.UnitOfMeasure_Pixel, bearerBarHori, resolution, false) : 0;
            float rim = bearers ? UnitConverter.getSize(uom, UnitConverter.UnitOfMeasure_Pixel, bearerBarVert, resolution, false) : 0;
            // Ten modules of quiet zone on each side inside the bearer frame, only when bearers
            // are drawn.
            float quiet = bearers ? 10 : 0;
            // The text takes a pixel for each point of the font UnitConverter sizes for the unit
            // and resolution, as much room as it is drawn in.
            var sized = UnitConverter.getFontSize(textFont, resolution, uom);
            // The point size is reused as a pixel size, so the text is drawn exactly as high as
            // the room set aside for it.
            using var font = new Font(sized.FontFamily, sized.SizeInPoints, sized.Style, GraphicsUnit.Pixel);
            float textHeight = showText ? font.GetHeight() : 0;
            int width = barcodeWidth > 0 ? (int)Math.Round(UnitConverter.getSize(uom, UnitConverter.UnitOfMeasure_Pixel, barcodeWidth, resolution, true)) : 0;
            int imageHeight = barcodeHeight > 0 ? (int)Math.Round(UnitConverter.getSize(uom, UnitConverter.UnitOfMeasure_Pixel, barcodeHeight, resolution, true)) : 0;
            if (width > 0 && autoResizing)
                x = (width - left - right - 2 * side - gapAfter) / (modules + supplementModules + 2 * quiet);
            if (imageHeight > 0 && autoResizing)
                height = imageHeight - top - bottom - textHeight - 2 * rim;
            // Without a fixed size the image is just large enough, rounded up to whole pixels.
            if (width == 0) width = (int)Math.Ceiling(left + right + 2 * side + (modules + supplementModules + 2 * quiet) * x + gapAfter);
            if (imageHeight == 0) imageHeight = (int)Math.Ceiling(top + bottom + 2 * rim + height + textHeight);
            // Margins and text that leave no room for the symbol end in ERR_MSG_INVALID_PARAMETERS
            // rather than an empty bitmap.
            if (x <= 0 || height <= 0 || width <= 0 || imageHeight <= 0) throw new BarcodeException(BarcodeException.ERR_MSG_INVALID_PARAMETERS);

            var bitmap = new Bitmap(width, imageHeight);
            using (var graphics = Graphics.FromImage(bitmap)) {
                graphics.Clear(Color.White);
                // The symbol starts after the left margin, the side bearer and its quiet zone.
                float symbolLeft = left + side + quiet * x;
                float end = Paint(graphics, elements, symbolLeft, top + rim, x, height);
                if (bearers) {
                    // The frame runs from the left margin to the end of the bars plus the right
                    // quiet zone and side bearer, and spans the bars and both rims.
                    var frame = new RectangleF(left, top, end + quiet * x + side - left, height + 2 * rim);
                    graphics.FillRectangle(Brushes.Black, frame.X, frame.Y, frame.Width, rim);
                    graphics.FillRectangle(Brushes.Black, frame.X, frame.Bottom - rim, frame.Width, rim);
                    graphics.FillRectangle(Brushes.Black, frame.X, frame.Y, side, frame.Height);
                    graphics.FillRectangle(Brushes.Black, frame.Right - side, frame.Y, side, frame.Height);
                }
                if (showText) {
                    // The text sits below the bottom rim, centred over the symbol's own width, not
                    // over the frame.
                    DrawText(graphics, font, human, symbolLeft, modules * x, top + 2 * rim + height);
                }
                if (supplement != null) {
                    // The add-on starts gapAfter past where the main symbol ends, is drawn from
                    // the top margin without any rim, and has its digits centred directly below
                    // it.
                    float supplementLeft = end + gapAfter;
                    Paint(graphics, supplement, supplementLeft, top, x, height);
                    if (showText) DrawText(graphics, font, Tilde(sData), supplementLeft, supplementModules * x, top + height);
                }
            }
            return bitmap;
        }

        /// <summary>
        /// Paints the elements from left, a module x wide; a bar of a four-state or postal code
        /// takes its share of the height: from the top (ascender), to the bottom (descender) or
        /// in the middle (tracker). A bar's top and bottom edges are rounded to rows each on its
        /// own, so that bars of every height share the same row boundaries. Gives back where the
        /// last element ends.
        /// </summary>
        private static float Paint(Graphics graphics, List<BarElement> elements, float left, float top, float x, float height) {
            // Each element's left and right edges are rounded separately and its width is the
            // difference, so neighbouring elements meet without gaps or overlap.
            float position = left;
            foreach (var element in elements) {
                float next = position + element.getModuleWidth() * x;
                float ratio = element.getHeightRatio();
                // Example: height 60 from top 10. A tracker (ratio 1/3) starts at 1/3 and covers
                // rows 30 to 50; a descender (2/3) covers 30 to 70; an ascender (2/3) covers 10 to
                // 50.
                float from = element.getTypeEx() == BarElement.TYPEEX_DESCENDER ? 1 - ratio
                    : element.getTypeEx() == BarElement.TYPEEX_TRACKER ? (1 - ratio) / 2 : 0;
                int y = Row(top + height * from);
                var shape = new BarShape {
                    abstractBar = element,
                    color = element.getType() == BarElement.TYPE_BAR ? Color.Black : Color.White,
                    x = (int)Math.Round(position),
                    y = y,
                    width = (int)Math.Round(next) - (int)Math.Round(position),
                    height = Row(top + height * (from + ratio)) - y,
                };
                // The shape holds absolute pixel coordinates, so it is painted with no offset.
                shape.paint(graphics, 0, 0);
                position = next;
            }
            return position;
        }

        /// <summary>
        /// The row an edge falls on; first rounded to a thousandth of a pixel, so that a share of
        /// the height reached two ways (a third from a tracker and from a descender) gives one row.
        /// </summary>
        private static int Row(double y) {
            // Example: an edge worked out as 29.9999996 rounds to 30.000 and then to 30, the same
            // row as an exact 30.
            return (int)Math.Round(Math.Round(y, 3));
        }

        private static void DrawText(Graphics graphics, Font font, string text, float left, float width, float y) {
            var size = graphics.MeasureString(text, font);
            // Centred on the given span; text wider than the span spreads equally past both ends.
            graphics.DrawString(text, font, Brushes.Black, left + (width - size.Width) / 2, y);
        }

        #endregion

        #region two-dimensional

        private BitMatrix EncodeMatrix() {
            // Tilde runs before the empty check, so data that is only escapes still counts as
            // data.
            var text = Tilde(data);
            if (text.Length == 0) throw InvalidData();
            // Margin 0 keeps ZXing.Net from adding a quiet zone; the margins come from DrawMatrix.
            var hints = new Dictionary<EncodeHintType, object> { [EncodeHintType.MARGIN] = 0 };
            try {
                // Data Matrix keeps FNC1_CHAR to turn into its own FNC1 codeword; QR Code and
                // PDF417 get it as the control character 29.
                if (type == 102) return DataMatrixCode(text);
                text = text.Replace(FNC1_CHAR, (char)29);
                if (type == 103) return QrCode(text);
                // Out-of-range levels are clamped rather than rejected.
                hints[EncodeHintType.ERROR_CORRECTION] = (ZXing.PDF417.Internal.PDF417ErrorCorrectionLevel)Math.Max(0, Math.Min(8, ecl));
                hints[EncodeHintType.PDF417_COMPACT] = truncated;
                // dataMode 0 to 4 picks auto, text, byte, numeric and auto compaction; other
                // values are clamped to that range.
                hints[EncodeHintType.PDF417_COMPACTION] = new[] { ZXing.PDF417.Internal.Compaction.AUTO, ZXing.PDF417.Internal.Compaction.TEXT, ZXing.PDF417.Internal.Compaction.BYTE, ZXing.PDF417.Internal.Compaction.NUMERIC, ZXing.PDF417.Internal.Compaction.AUTO }[Math.Max(0, Math.Min(4, dataMode))];
                hints[EncodeHintType.PDF417_ASPECT_RATIO] = ZXing.PDF417.Internal.PDF417AspectRatio.A1;
                if (columnCount > 0 || rowCount > 0)
                    hints[EncodeHintType.PDF417_DIMENSIONS] = new ZXing.PDF417.Internal.Dimensions(columnCount > 0 ? columnCount : 1, columnCount > 0 ? columnCount : 30, Math.Max(3, rowCount), 90);
                if (macro)
                    hints[EncodeHintType.PDF417_MACRO_META_DATA] = new ZXing.PDF417.PDF417MacroMetadata { SegmentIndex = macroSegmentIndex, SegmentCount = macroSegmentCount, FileId = macroFileIndex.ToString() };
                return new ZXing.PDF417.PDF417Writer().encode(text, BarcodeFormat.PDF_417, 0, 0, hints);
            } catch (WriterException) {
                throw InvalidData();
            } catch (ArgumentException) {
                throw InvalidData();
            } catch (System.FormatException) {
                throw InvalidData();
            }
        }

        private const string QR_ALPHANUMERIC = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ $%*+-./:";

        /// <summary>
        /// QR Code with every option: the data mode (QRCodeDataMode Auto, Numeric, AlphaNumeric,
        /// Byte, Kanji, ECI: byte mode that always names its character set), the ECI designator
        /// when the data needs more than ISO-8859-1, FNC1 in first or second position, the
        /// structured append header, and the smallest version to use. ZXing.Net's Version,
        /// ReedSolomonEncoder, MatrixUtil and MaskUtil build the symbol.
        /// </summary>
        private BitMatrix QrCode(string text) {
            // ecl is clamped to the four levels L, M, Q and H.
            var level = new[] { ZXing.QrCode.Internal.ErrorCorrectionLevel.L, ZXing.QrCode.Internal.ErrorCorrectionLevel.M, ZXing.QrCode.Internal.ErrorCorrectionLevel.Q, ZXing.QrCode.Internal.ErrorCorrectionLevel.H }[Math.Max(0, Math.Min(3, ecl))];
            // dataMode 0 lets ZXing.Net choose; 1 to 4 force numeric, alphanumeric, byte and
            // Kanji; 5 and above force byte mode with an ECI.
            var mode = dataMode == 0 ? ZXing.QrCode.Internal.Encoder.chooseMode(text)
                : new[] { null, ZXing.QrCode.Internal.Mode.NUMERIC, ZXing.QrCode.Internal.Mode.ALPHANUMERIC, ZXing.QrCode.Internal.Mode.BYTE, ZXing.QrCode.Internal.Mode.KANJI, ZXing.QrCode.Internal.Mode.BYTE }[Math.Min(5, dataMode)];
            // A forced mode that cannot hold the text is rejected here, before any bits are built.
            if (mode == ZXing.QrCode.Internal.Mode.NUMERIC && !AllDigits(text)) throw InvalidData();
            if (mode == ZXing.QrCode.Internal.Mode.ALPHANUMERIC && text.Any(c => QR_ALPHANUMERIC.IndexOf(c) < 0)) throw InvalidData();

            var header = new BitArray();
            if (structuredAppend) {
                // Up to 16 symbols. Example: symbol 0 of 3 writes index 0 and count − 1 = 2 in
                // four bits each, then the low eight bits of setParity.
                if (symbolCount < 1 || symbolCount > 16 || symbolIndex < 0 || symbolIndex >= symbolCount) throw new BarcodeException(BarcodeException.ERR_MSG_INVALID_PARAMETERS);
                header.appendBits(ZXing.QrCode.Internal.Mode.STRUCTURED_APPEND.Bits, 4);
                header.appendBits(symbolIndex, 4);
                header.appendBits(symbolCount - 1, 4);
                header.appendBits(parity & 0xFF, 8);
            }
            Encoding encoding = null;
            int count = text.Length;
            var data = new BitArray();
            if (mode == ZXing.QrCode.Internal.Mode.BYTE) {
                // Byte mode uses ISO-8859-1 when every character is below 256 and no ECI is asked
                // for, and then writes no ECI.
                encoding = Encoding.GetEncoding("ISO-8859-1");
                bool latin1 = text.All(c => c < 256);
                if (!latin1 || dataMode == 5) {
                    var eciSet = CharacterSetECI.getCharacterSetECIByValue(eci);
                    var wanted = eciSet == null ? null : CharacterSetECI.getEncoding(eciSet);
                    // The requested ECI's encoding is used only if it gives the text back
                    // unchanged; otherwise UTF-8 is used and ECI 26 is written with it.
                    bool fits = wanted != null && wanted.GetString(wanted.GetBytes(text)) == text;
                    encoding = fits ? wanted : Encoding.UTF8;
                    header.appendBits(ZXing.QrCode.Internal.Mode.ECI.Bits, 4);
                    header.appendBits(fits ? eci : 26, 8);
                }
                var bytes = encoding.GetBytes(text);
                // The byte-mode count is in bytes, not characters, so multi-byte UTF-8 text counts
                // longer.
                count = bytes.Length;
                foreach (var b in bytes) data.appendBits(b, 8);
            } else if (mode == ZXing.QrCode.Internal.Mode.NUMERIC) {
                for (int k = 0; k < text.Length; k += 3) {
                    var group = text.Substring(k, Math.Min(3, text.Length - k));
                    // Three digits take 10 bits, two take 7 and one takes 4. Example: "12345"
                    // gives "123" in 10 bits and "45" in 7.
                    data.appendBits(int.Parse(group), group.Length * 3 + 1);
                }
            } else if (mode == ZXing.QrCode.Internal.Mode.ALPHANUMERIC) {
                for (int k = 0; k < text.Length; k += 2) {
                    // Pairs take 11 bits as 45 × first + second. Example: "AB" is 10 × 45 + 11 =
                    // 461; a lone last character takes 6 bits.
                    if (k + 1 < text.Length) data.appendBits(QR_ALPHANUMERIC.IndexOf(text[k]) * 45 + QR_ALPHANUMERIC.IndexOf(text[k + 1]), 11);
                    else data.appendBits(QR_ALPHANUMERIC.IndexOf(text[k]), 6);
                }
            } else {
                // Kanji: each Shift_JIS double byte in 13 bits.
                var bytes = Encoding.GetEncoding("Shift_JIS").GetBytes(text);
                // Text that does not come out as whole double bytes cannot be Kanji; count is the
                // number of pairs.
                if (bytes.Length % 2 != 0) throw InvalidData();
                count = bytes.Length / 2;
                for (int k = 0; k < bytes.Length; k += 2) {
                    int code = (bytes[k] << 8) | bytes[k + 1];
                    // Example: 0x935F minus 0x8140 is 0x121F, and 0x12 × 0xC0 + 0x1F = 3487 is
                    // written in 13 bits. Pairs outside the two ranges are rejected.
                    if (code >= 0x8140 && code <= 0x9FFC) code -= 0x8140;
                    else if (code >= 0xE040 && code <= 0xEBBF) code -= 0xC140;
                    else throw InvalidData();
                    data.appendBits((code >> 8) * 0xC0 + (code & 0xFF), 13);
                }
            }
            // The FNC1 indicator follows any structured append and ECI header bits and comes right
            // before the mode indicator.
            if (fnc1Mode == 1) header.appendBits(ZXing.QrCode.Internal.Mode.FNC1_FIRST_POSITION.Bits, 4);
            if (fnc1Mode == 2) {
                header.appendBits(ZXing.QrCode.Internal.Mode.FNC1_SECOND_POSITION.Bits, 4);
                header.appendBits(applicationIndicator & 0xFF, 8);
            }

            // The smallest version from setVersion on that holds the bits.
            for (int number = Math.Max(1, version); number <= 40; number++) {
                var qrVersion = ZXing.QrCode.Internal.Version.getVersionForNumber(number);
                var blocks = qrVersion.getECBlocksForLevel(level);
                int ecTotal = blocks.TotalECCodewords;
                int capacity = qrVersion.TotalCodewords - ecTotal;
                int countBits = mode.getCharacterCountBits(qrVersion);
                // A count too large for the version's count field moves on to a larger version,
                // where the field is wider.
                if (count >= 1 << countBits) continue;
                // Header, 4-bit mode indicator, count field and data must fit the data codewords.
                int length = header.Size + 4 + countBits + data.Size;
                if (length > capacity * 8) continue;

                var bits = new BitArray();
                bits.appendBitArray(header);
                bits.appendBits(mode.Bits, 4);
                bits.appendBits(count, countBits);
                bits.appendBitArray(data);
                // Up to four zero bits end the data, then zeros fill to a byte boundary and the
                // pad bytes alternate 0xEC and 0x11 until capacity.
                for (int k = 0; k < 4 && bits.Size < capacity * 8; k++) bits.appendBit(false);
                while (bits.Size % 8 != 0) bits.appendBit(false);
                for (int pad = 0; bits.Size < capacity * 8; pad++) bits.appendBits(pad % 2 == 0 ? 0xEC : 0x11, 8);
                return QrMatrix(Interleave(bits, blocks, capacity), level, qrVersion);
            }
            throw InvalidData();
        }

        /// <summary>
        /// The data codewords split into the version's blocks, each with its Reed-Solomon error
        /// correction, interleaved.
        /// </summary>
        private static BitArray Interleave(BitArray bits, ZXing.QrCode.Internal.Version.ECBlocks blocks, int capacity) {
            // capacity is the number of data codewords, so bits must already be padded to exactly
            // that many bytes.
            var bytes = new byte[capacity];
            bits.toBytes(0, bytes, 0, capacity);
            int ecPerBlock = blocks.ECCodewordsPerBlock;
            var dataBlocks = new List<int[]>();
            var ecBlocks = new List<int[]>();
            var encoder = new ZXing.Common.ReedSolomon.ReedSolomonEncoder(ZXing.Common.ReedSolomon.GenericGF.QR_CODE_FIELD_256);
            int offset = 0;
            foreach (var block in blocks.getECBlocks()) {
                int dataCodewords = block.DataCodewords;
                for (int k = 0; k < block.Count; k++) {
                    var codewords = new int[dataCodewords + ecPerBlock];
                    for (int j = 0; j < dataCodewords; j++) codewords[j] = bytes[offset++];
                    // The encoder fills the last ecPerBlock entries with the block's error
                    // correction words.
                    encoder.encode(codewords, ecPerBlock);
                    dataBlocks.Add(codewords.Take(dataCodewords).ToArray());
                    ecBlocks.Add(codewords.Skip(dataCodewords).ToArray());
                }
            }
            var result = new BitArray();
            // Data words go first, then error correction words, each group column by column. With
            // blocks of 15 and 16 data words, the 16th column takes only the longer blocks.
            foreach (var group in new[] { dataBlocks, ecBlocks })
                for (int k = 0; k < group.Max(b => b.Length); k++)
                    foreach (var block in group)
                        if (k < block.Length) result.appendBits(block[k], 8);
            return result;
        }

        /// <summary>
        /// The symbol with the mask of the lowest penalty.
        /// </summary>
        private static BitMatrix QrMatrix(BitArray bits, ZXing.QrCode.Internal.ErrorCorrectionLevel level, ZXing.QrCode.Internal.Version qrVersion) {
            // All eight masks are built and scored by the four penalty rules; strict less-than
            // keeps the earliest mask on a tie.
            int size = qrVersion.DimensionForVersion;
            ZXing.QrCode.Internal.ByteMatrix best = null;
            int bestPenalty = int.MaxValue;
            for (int mask = 0; mask < 8; mask++) {
                var candidate = new ZXing.QrCode.Internal.ByteMatrix(size, size);
                ZXing.QrCode.Internal.MatrixUtil.buildMatrix(bits, level, qrVersion, mask, candidate);
                int penalty = ZXing.QrCode.Internal.MaskUtil.applyMaskPenaltyRule1(candidate) + ZXing.QrCode.Internal.MaskUtil.applyMaskPenaltyRule2(candidate)
                    + ZXing.QrCode.Internal.MaskUtil.applyMaskPenaltyRule3(candidate) + ZXing.QrCode.Internal.MaskUtil.applyMaskPenaltyRule4(candidate);
                if (penalty < bestPenalty) { bestPenalty = penalty; best = candidate; }
            }
            var matrix = new BitMatrix(size, size);
            for (int y = 0; y < size; y++)
                for (int x = 0; x < size; x++)
                    if (best[x, y] == 1) matrix[x, y] = true;
            return matrix;
        }

        /// <summary>
        /// Data Matrix ECC 200: the structured append header (symbol sequence, then the file ID as
        /// two codewords of 1 to 254: setFileID 0 to 64515), FNC1 in first or second position
        /// (after an application indicator of two digits, 0 to 99, or a letter, its code + 100),
        /// then the data in the encodation of setDataMode (Auto: the one of fewest codewords),
        /// padded in the smallest symbol of setFormatMode's shape from that size on. ZXing.Net's
        /// SymbolInfo, ErrorCorrection and DefaultPlacement build the symbol.
        /// </summary>
        private BitMatrix DataMatrixCode(string text) {
            // Codewords are collected in order: structured append header, FNC1 and application
            // indicator, then the data.
            var codewords = new List<int>();
            if (structuredAppend) {
                if (symbolCount < 2 || symbolCount > 16 || symbolIndex < 0 || symbolIndex >= symbolCount || fileID < 0 || fileID >= 254 * 254)
                    throw new BarcodeException(BarcodeException.ERR_MSG_INVALID_PARAMETERS);
                // Symbol count 2 to 16 is written as 17 − count beside the index. Example: fileID
                // 300 gives 300 / 254 + 1 = 2 and 300 % 254 + 1 = 47.
                codewords.AddRange(new[] { 233, (symbolIndex << 4) | (17 - symbolCount), fileID / 254 + 1, fileID % 254 + 1 });
            }
            if (fnc1Mode == 2) {
                // Indicator 0 to 99 is written as a digit-pair codeword (130 + value); 100 onwards
                // stands for the character of code value − 100, written as an ASCII codeword (code
                // + 1), so 165 ('A') gives 66.
                if (applicationIndicator < 100) codewords.Add(130 + applicationIndicator);
                else if (char.IsLetter((char)(applicationIndicator - 100)) && applicationIndicator < 228) codewords.Add(applicationIndicator - 99);
                else throw new BarcodeException(BarcodeException.ERR_MSG_INVALID_PARAMETERS);
            }
            // 232 is FNC1, after the indicator in second-position mode.
            if (fnc1Mode != 0) codewords.Add(232);
            // dataMode 1 to 5 forces one encodation, 6 tries all six and 0 or any other value uses
            // ASCII.
            var encodations = dataMode >= 1 && dataMode <= 5 ? new[] { dataMode } : dataMode == 6 ? new[] { 0, 1, 2, 3, 4, 5 } : new[] { 0 };
            // Encodations that cannot hold the text give null and drop out; OrderBy is stable, so
            // on a tie the lower encodation number wins.
            var best = encodations.Select(e => DataMatrixEncodation(text, e, codewords.Count)).Where(c => c != null).OrderBy(c => c.Count).FirstOrDefault();
            if (best == null) throw InvalidData();
            codewords.AddRange(best);

            var sizes = new[] { 10, 12, 14, 16, 18, 20, 22, 24, 26, 32, 36, 40, 44, 48, 52, 64, 72, 80, 88, 96, 104, 120, 132, 144 };
            var rectangles = new[] { new Dimension(18, 8), new Dimension(32, 8), new Dimension(26, 12), new Dimension(36, 12), new Dimension(36, 16), new Dimension(48, 16) };
            // Square minimum sizes are indexed by formatMode from 0 to 23; rectangles start at 24.
            bool square = formatMode < 24;
            var minSize = square ? new Dimension(sizes[Math.Max(0, formatMode)], sizes[Math.Max(0, formatMode)]) : rectangles[Math.Min(5, formatMode - 24)];
            // An EDIFACT segment needs its unlatch read before the last two codewords of the symbol.
            int needed = codewords.Count + (best.Count > 0 && best[0] == 240 ? 2 : 0);
            // Passing false makes lookup return null instead of throwing when no symbol of that
            // shape and minimum size holds the codewords.
            var symbol = ZXing.Datamatrix.Encoder.SymbolInfo.lookup(needed,
                square ? ZXing.Datamatrix.Encoder.SymbolShapeHint.FORCE_SQUARE : ZXing.Datamatrix.Encoder.SymbolShapeHint.FORCE_RECTANGLE, minSize, null, false);
            if (symbol == null) throw InvalidData();
            // Data capacity is the sum of every interleaved block's data length.
            int capacity = Enumerable.Range(1, symbol.getInterleavedBlockCount()).Sum(symbol.getDataLengthForInterleavedBlock);
            // Pads: 129, then 129 randomised by position (253-state).
            for (int position = codewords.Count + 1, first = position; position <= capacity; position++) {
                // Example: 5 codewords in a capacity of 8. Position 6 gets 129; position 7 gets
                // 129 + 1043 % 253 + 1 = 161; position 8 gets 129 + 180 + 1 = 310, past 254, so
                // 56.
                int pad = 129 + (149 * position) % 253 + 1;
                codewords.Add(position == first ? 129 : pad <= 254 ? pad : pad - 254);
            }
            // Error correction is added to the padded codewords, which are placed on the data grid
            // without the alignment patterns.
            var placement = new ZXing.Datamatrix.Encoder.DefaultPlacement(
                ZXing.Datamatrix.Encoder.ErrorCorrection.encodeECC200(new string(codewords.Select(c => (char)c).ToArray()), symbol),
                symbol.getSymbolDataWidth(), symbol.getSymbolDataHeight());
            placement.place();
            // Each data region framed: solid left and bottom edges, alternating top and right.
            var matrix = new BitMatrix(symbol.getSymbolWidth(), symbol.getSymbolHeight());
            // Each data region is framed by one module on every side. In a 10 × 10 symbol the
            // region is 10 wide, so module (1, 1) reads data bit (0, 0).
            int regionWidth = symbol.matrixWidth + 2, regionHeight = symbol.matrixHeight + 2;
            for (int y = 0; y < matrix.Height; y++)
                for (int x = 0; x < matrix.Width; x++) {
                    int rx = x % regionWidth, ry = y % regionHeight;
                    matrix[x, y] = rx == 0 || ry == regionHeight - 1 ? true
                        : ry == 0 ? x % 2 == 0
                        : rx == regionWidth - 1 ? y % 2 == 1
                        : placement.getBit(x - 2 * (x / regionWidth) - 1, y - 2 * (y / regionHeight) - 1);
                }
            return matrix;
        }

        /// <summary>
        /// The data's codewords in one encodation (0 ASCII, 1 C40, 2 Text, 3 X12, 4 EDIFACT,
        /// 5 Base256), every one but ASCII latched from and back to ASCII; null when the
        /// encodation cannot hold the data. offset: the codewords before it (Base256 randomises
        /// its codewords by position).
        /// </summary>
        private static List<int> DataMatrixEncodation(string text, int encodation, int offset) {
            var result = new List<int>();
            // Any character above 255 other than FNC1 rules out every encodation.
            if (text.Any(c => c > 255 && c != FNC1_CHAR)) return null;
            if (encodation == 0) {
                for (int k = 0; k < text.Length; k++) {
                    char c = text[k];
                    // Two digits in a row become one codeword, 130 + their value, so "42" gives
                    // 172. Characters 128 to 255 take an upper shift (235) and c − 127; others are
                    // c + 1, so 'A' gives 66.
                    if (c >= '0' && c <= '9' && k + 1 < text.Length && text[k + 1] >= '0' && text[k + 1] <= '9') result.Add(130 + (c - '0') * 10 + text[++k] - '0');
                    else if (c == FNC1_CHAR) result.Add(232);
                    else if (c > 127) result.AddRange(new[] { 235, c - 127 });
                    else result.Add(c + 1);
                }
            } else if (encodation == 1 || encodation == 2) {
                // C40 values, with the shift sets; Text is C40 with the letters' cases swapped.
                var values = new List<int>();
                var counts = new List<int>();
                foreach (char character in text) {
                    int before = values.Count, c = character;
                    // FNC1 and the upper shift are each a shift value 1 followed by their own
                    // value; a character above 127 then goes on as c − 128.
                    if (character == FNC1_CHAR) values.AddRange(new[] { 1, 27 });
                    else {
                        if (c > 127) { values.AddRange(new[] { 1, 30 }); c -= 128; }
                        // Text swaps the case of letters, so 'a' takes the value 14 that C40 gives
                        // 'A'.
                        if (encodation == 2 && char.IsLetter((char)c)) c ^= 0x20;
                        // Space is 3, digits 4 to 13 and capitals 14 to 39. Any other character
                        // takes shift value 0, 1 or 2 first and then its value in that set.
                        if (c == ' ') values.Add(3);
                        else if (c >= '0' && c <= '9') values.Add(c - '0' + 4);
                        else if (c >= 'A' && c <= 'Z') values.Add(c - 'A' + 14);
                        else if (c < 32) values.AddRange(new[] { 0, c });
                        else if (c <= 47) values.AddRange(new[] { 1, c - 33 });
                        else if (c <= 64) values.AddRange(new[] { 1, c - 58 + 15 });
                        else if (c <= 95) values.AddRange(new[] { 1, c - 91 + 22 });
                        else values.AddRange(new[] { 2, c - 96 });
                    }
                    counts.Add(values.Count - before);
                }
                // A last value alone goes, with its character, to ASCII; two take a Shift 1 pad.
                int tail = text.Length;
                // A single leftover value cannot form a triple, so whole characters come off the
                // end until it is gone. Example: "ABCD" has four values; 'D' moves to the ASCII
                // tail, leaving one triple.
                while (values.Count % 3 == 1) { tail--; values.RemoveRange(values.Count - counts[tail], counts[tail]); }
                // Two leftover values are completed with 0 (Shift 1) as padding.
                if (values.Count % 3 == 2) values.Add(0);
                result.Add(encodation == 1 ? 230 : 239);
                // Example: "AB" in C40 gives 14, 15 and the pad 0, so 1600 × 14 + 40 × 15 + 1 =
                // 23001, the codewords 89 and 217, framed by 230 and 254.
                result.AddRange(Triples(values));
                result.Add(254);
                // The tail is encoded in ASCII, which ignores the offset, so 0 is passed.
                result.AddRange(DataMatrixEncodation(text.Substring(tail), 0, 0));
            } else if (encodation == 3) {
                const string X12 = "\r*> 0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
                if (text.Any(c => X12.IndexOf(c) < 0)) return null;
                // Only whole triples stay in X12; the last one or two characters go to ASCII after
                // the unlatch. The value of a character is its index in X12.
                int whole = text.Length - text.Length % 3;
                result.Add(238);
                result.AddRange(Triples(text.Substring(0, whole).Select(c => X12.IndexOf(c)).ToList()));
                result.Add(254);
                result.AddRange(DataMatrixEncodation(text.Substring(whole), 0, 0));
            } else if (encodation == 4) {
                if (text.Any(c => c < 32 || c > 94)) return null;
                var bits = new BitArray();
                // Each character keeps its low six bits; after the data the value 31 is written as
                // the unlatch, and zeros fill to a byte. There is no ASCII tail.
                foreach (char c in text) bits.appendBits(c & 0x3F, 6);
                bits.appendBits(31, 6);
                while (bits.Size % 8 != 0) bits.appendBit(false);
                var bytes = new byte[bits.SizeInBytes];
                bits.toBytes(0, bytes, 0, bytes.Length);
                result.Add(240);
                result.AddRange(bytes.Select(b => (int)b));
            } else {
                if (text.Contains(FNC1_CHAR)) return null;
                // One length byte under 250 characters; from 250 on, two bytes: length / 250 + 249
                // and length % 250.
                var field = text.Length < 250 ? new List<int> { text.Length } : new List<int> { text.Length / 250 + 249, text.Length % 250 };
                field.AddRange(text.Select(c => (int)c));
                result.Add(231);
                // Randomised by position (255-state); the latch stands at offset + 1.
                for (int k = 0; k < field.Count; k++) {
                    // Example: offset 0 and "AB" give the field 2, 65, 66; the length becomes 2 +
                    // (149 × 2) % 255 + 1 = 46 and 'A' becomes 65 + 192 + 1 = 258, wrapped to 2.
                    int value = field[k] + (149 * (offset + 2 + k)) % 255 + 1;
                    result.Add(value <= 255 ? value : value - 256);
                }
            }
            return result;
        }

        /// <summary>
        /// C40, Text and X12 values, three to two codewords.
        /// </summary>
        private static IEnumerable<int> Triples(List<int> values) {
            // The count of values must be a multiple of three, which the C40/Text padding and
            // X12's whole triples ensure.
            for (int k = 0; k < values.Count; k += 3) {
                int value = 1600 * values[k] + 40 * values[k + 1] + values[k + 2] + 1;
                yield return value / 256;
                yield return value % 256;
            }
        }

        /// <summary>
        /// Draws the matrix at setBarWidth per module; a module row is setBarHeight high (PDF417
        /// rows, whose pixel rows the writer repeats, are folded back to one row each first).
        /// </summary>
        private Bitmap DrawMatrix(BitMatrix matrix) {
            // PDF417 rows come from the writer as repeated pixel rows; a row identical to the one
            // above it is dropped, so each row is drawn once at the row height.
            var rows = new List<int>();
            for (int y = 0; y < matrix.Height; y++)
                if (type != 101 || y == 0 || !SameRow(matrix, y, y - 1)) rows.Add(y);
            float left = UnitConverter.getSize(uom, UnitConverter.UnitOfMeasure_Pixel, leftMargin, resolution, true);
            float right = UnitConverter.getSize(uom, UnitConverter.UnitOfMeasure_Pixel, rightMargin, resolution, true);
            float top = UnitConverter.getSize(uom, UnitConverter.UnitOfMeasure_Pixel, topMargin, resolution, true);
            float bottom = UnitConverter.getSize(uom, UnitConverter.UnitOfMeasure_Pixel, bottomMargin, resolution, true);
            float x = UnitConverter.getSize(uom, UnitConverter.UnitOfMeasure_Pixel, barWidth, resolution, false);
            float y0 = UnitConverter.getSize(uom, UnitConverter.UnitOfMeasure_Pixel, barHeight, resolution, false);
            int width = barcodeWidth > 0 ? (int)Math.Round(UnitConverter.getSize(uom, UnitConverter.UnitOfMeasure_Pixel, barcodeWidth, resolution, true)) : 0;
            int height = barcodeHeight > 0 ? (int)Math.Round(UnitConverter.getSize(uom, UnitConverter.UnitOfMeasure_Pixel, barcodeHeight, resolution, true)) : 0;
            // With a fixed size and autoResizing, module width and row height are derived from the
            // size left after the margins.
            if (width > 0 && autoResizing) x = (width - left - right) / matrix.Width;
            if (height > 0 && autoResizing) y0 = (height - top - bottom) / rows.Count;
            else if (type != 101) y0 = x;
            if (width == 0) width = (int)Math.Ceiling(left + right + matrix.Width * x);
            if (height == 0) height = (int)Math.Ceiling(top + bottom + rows.Count * y0);
            // A zero or negative module size is rejected before a bitmap is made; a fixed size is
            // kept as given even when the symbol does not fill it.
            if (x <= 0 || y0 <= 0) throw new BarcodeException(BarcodeException.ERR_MSG_INVALID_PARAMETERS);
            var bitmap = new Bitmap(width, height);
            using (var graphics = Graphics.FromImage(bitmap)) {
                graphics.Clear(Color.White);
                for (int r = 0; r < rows.Count; r++)
                    for (int c = 0; c < matrix.Width; c++)
                        if (matrix[c, rows[r]]) {
                            // Module edges are rounded separately, so neighbouring modules touch
                            // without gaps even at fractional sizes.
                            int px = (int)Math.Round(left + c * x), py = (int)Math.Round(top + r * y0);
                            graphics.FillRectangle(Brushes.Black, px, py, (int)Math.Round(left + (c + 1) * x) - px, (int)Math.Round(top + (r + 1) * y0) - py);
                        }
            }
            return bitmap;
        }

        /// <summary>
        /// True when every module of rows a and b matches.
        /// </summary>
        private static bool SameRow(BitMatrix matrix, int a, int b) {
            for (int c = 0; c < matrix.Width; c++)
                if (matrix[c, a] != matrix[c, b]) return false;
            return true;
        }

        #endregion
    }
}
