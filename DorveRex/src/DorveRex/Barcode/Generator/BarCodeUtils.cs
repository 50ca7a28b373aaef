/*
 * Converts barcode settings between the forms used by callers, request parameters and the
 * rendering component. Every parseParamter* method goes through parseParamterString, which takes
 * the first name present in a NameValueCollection. If no name is present, it uses the default
 * turned into text, so a missing key and a default go through the same parse. The size helpers
 * convert between pixels, centimetres and inches using a truncated pixels-per-centimetre figure
 * from convertDPI2PPC. The internal Parse* methods turn text or digit codes into enums and fall
 * back to a given default, or to Code128 for symbology, on anything they don't accept.
 */
using System;
using System.Text;
using System.Drawing;
using System.Collections.Specialized;
using Common;

namespace DorveRex.Barcode.Generator
{
    /// <summary>
    /// Every member is static and the class has no fields, so calls may come in any order and from
    /// any thread.
    /// </summary>
    public class BarCodeUtils
    {
        #region internal

        //把单位制由GraphicsUnit类型转换成整型，把条码类的参数传给组件时使用
        internal static int UnitToCode(GraphicsUnit unit)
        {
            // A GraphicsUnit other than Pixel, Cm and Inch, such as Point or Millimeter, reaches
            // the component as the pixel code.
            switch (unit)
            {
                case GraphicsUnit.Pixel:
                    return UnitConverter.UnitOfMeasure_Pixel;
                case GraphicsUnit.Cm:
                    return UnitConverter.UnitOfMeasure_CM;
                case GraphicsUnit.Inch:
                    return UnitConverter.UnitOfMeasure_Inch;
                default:
                    return UnitConverter.UnitOfMeasure_Pixel;
            }
        }

        //把旋转方向转换成整型，把条码类的参数传给组件时使用
        internal static int RotateToCode(Rotate rotate)
        {
            // Maps quarter turns to 0–3, so Rotate270 gives 3. An unknown value is sent as 0, no
            // rotation. ParseRotate reads these same numbers back.
            switch (rotate)
            {
                case Rotate.Rotate0:
                    return 0;
                case Rotate.Rotate90:
                    return 1;
                case Rotate.Rotate180:
                    return 2;
                case Rotate.Rotate270:
                    return 3;
                default:
                    return 0;
            }
        }

        #endregion

        #region public

        /// <summary>
        /// 从参数中获取字符串值
        /// </summary>
        /// <param name="queryString"></param>
        /// <param name="names">可能的参数名，只要满足其中之一就可以，越靠前优先级越高</param>
        /// <param name="defaultValue">默认值</param>
        /// <returns></returns>
        public static String parseParamterString(NameValueCollection queryString, String[] names, String defaultValue)
        {
            // With no names the collection is never read, so a null queryString goes unnoticed
            // only on this path.
            if (names == null || names.Length == 0) return defaultValue;

            for (int i = 0; i < names.Length; i++)
            {
                // Get returns null for a missing key. It joins repeated keys with commas, so
                // ?w=1&w=2 yields "1,2", which Int32.Parse in parseParamterInt rejects.
                String value = queryString.Get(names[i]);
                // Only null is skipped. A key that is present with an empty value returns "" and
                // stops the search, even if a later name has a value.
                if (value != null)
                {
                    return value;
                }
            }

            return defaultValue;
        }

        /// <summary>
        /// 从参数中获取bool值，例如Y,YES,T,TRUE三者任何一种情况都返回true，不区分大小写，其余情况都返回false
        /// </summary>
        /// <param name="queryString"></param>
        /// <param name="names">可能的参数名，只要满足其中之一就可以，越靠前优先级越高</param>
        /// <param name="defaultValue">默认值</param>
        /// <returns></returns>
        public static Boolean parseParamterBool(NameValueCollection queryString, String[] names, Boolean defaultValue)
        {
            // A missing key yields "True" or "False" from the default, which lowercases to a match
            // or not, so the default round-trips. A present value outside y/yes/t/true, such as
            // "1" or "on", gives false even when the default is true.
            String value = BarCodeUtils.parseParamterString(queryString, names, defaultValue + "");
            value = value.ToLower();
            if (value.Equals("y") || value.Equals("yes") || value.Equals("t") || value.Equals("true")) return true;
            return false;
        }

        /// <summary>
        /// 从参数中获取整形值
        /// </summary>
        /// <param name="queryString"></param>
        /// <param name="names"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static Int32 parseParamterInt(NameValueCollection queryString, String[] names, Int32 defaultValue)
        {
            // A missing key parses the default's own text, so 72 becomes "72" and then 72. A
            // non-numeric value throws FormatException and one past Int32 range throws
            // OverflowException, and neither is caught here.
            String value = BarCodeUtils.parseParamterString(queryString, names, defaultValue + "");
            value = value.ToLower();
            return Int32.Parse(value);
        }

        /// <summary>
        /// 从参数中获取浮点型值
        /// </summary>
        /// <param name="queryString"></param>
        /// <param name="names"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static float parseParamterFloat(NameValueCollection queryString, String[] names, float defaultValue)
        {
            // defaultValue + "" and float.Parse both follow the current culture, so the default
            // round-trips. A caller's text must use that culture's decimal separator as well.
            String value = BarCodeUtils.parseParamterString(queryString, names, defaultValue + "");
            value = value.ToLower();
            return float.Parse(value);
        }

        /// <summary>
        /// 从参数中获取字节值
        /// </summary>
        /// <param name="queryString"></param>
        /// <param name="names"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static Byte parseParamterByte(NameValueCollection queryString, String[] names, Byte defaultValue)
        {
            // Byte.Parse accepts 0–255 only, so "256" or "-1" throws OverflowException.
            String value = BarCodeUtils.parseParamterString(queryString, names, defaultValue + "");
            value = value.ToLower();
            return Byte.Parse(value);
        }

        /// <summary>
        /// 从参数中获取图片输出格式值，例如PNG,gif,GIF获得相应类型
        /// </summary>
        /// <param name="queryString"></param>
        /// <param name="names"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static System.Drawing.Imaging.ImageFormat parseParamterImageFormat(NameValueCollection queryString, String[] names, System.Drawing.Imaging.ImageFormat defaultValue)
        {
            // A default outside the five named formats becomes "", which convertString2ImageFormat
            // maps back to defaultValue, so such a default still survives a missing key.
            String value = BarCodeUtils.parseParamterString(queryString, names, convertImageFormat2String(defaultValue));
            return convertString2ImageFormat(value, defaultValue);
        }

        /// <summary>
        /// 把字符输出格式转换为图像输出格式
        /// </summary>
        /// <param name="value"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static System.Drawing.Imaging.ImageFormat convertString2ImageFormat(String value, System.Drawing.Imaging.ImageFormat defaultValue)
        {
            // Matching ignores case, so "PNG", "Png" and "png" are equal. A null value throws on
            // ToLower. Unrecognised text, including "", returns defaultValue.
            value = value.ToLower();
            if (value.Equals("gif")) return System.Drawing.Imaging.ImageFormat.Gif;
            if (value.Equals("jpg") || value.Equals("jpeg")) return System.Drawing.Imaging.ImageFormat.Jpeg;
            if (value.Equals("png")) return System.Drawing.Imaging.ImageFormat.Png;
            if (value.Equals("bmp")) return System.Drawing.Imaging.ImageFormat.Bmp;
            if (value.Equals("tiff") || value.Equals("tif")) return System.Drawing.Imaging.ImageFormat.Tiff;
            return defaultValue;
        }

        /// <summary>
        /// 把图像输出格式转换为字符输出格式
        /// </summary>
        /// <param name="format"></param>
        /// <returns></returns>
        public static String convertImageFormat2String(System.Drawing.Imaging.ImageFormat format)
        {
            // The reverse of convertString2ImageFormat. It writes "jpg" and "tif" for the two
            // formats that accept two spellings there. Any other format, such as Icon, gives "".
            if (format == System.Drawing.Imaging.ImageFormat.Gif) return "gif";
            if (format == System.Drawing.Imaging.ImageFormat.Jpeg) return "jpg";
            if (format == System.Drawing.Imaging.ImageFormat.Png) return "png";
            if (format == System.Drawing.Imaging.ImageFormat.Bmp) return "bmp";
            if (format == System.Drawing.Imaging.ImageFormat.Tiff) return "tif";
            return "";
        }

        /// <summary>
        /// 从字符串中获得字体
        /// </summary>
        /// <param name="value"></param>
        /// <param name="defaultFont">缺省字体</param>
        /// <returns></returns>
        public static Font parseFont(String value, Font defaultFont)
        {
            // Expects exactly three '|'-separated fields, name|size|style, such as
            // "Arial|12|Bold,Italic". An empty field keeps the default's value, so "|10|" gives
            // the default name and style at size 10.
            if (value == null || value.Length == 0)
            {
                return defaultFont;
            }

            try
            {
                String[] s = value.Split('|');
                // Any other field count, such as "Arial|12" or "a|b|c|d", returns the default font
                // unchanged.
                if (s == null || s.Length != 3) return defaultFont;

                String fontName = s[0];
                float fontSize = defaultFont.Size;
                FontStyle fontStyle = defaultFont.Style;

                // The name is tested in trimmed form but used untrimmed when it is not blank.
                if (fontName.Trim().Equals(""))
                {
                    fontName = defaultFont.Name;
                }

                if (s[1].Trim().Equals(""))
                {
                    fontSize = defaultFont.Size;
                }
                else
                {
                    // A size such as "abc" throws here and ends in the catch below, which returns
                    // defaultFont.
                    fontSize = float.Parse(s[1].Trim());
                }

                if (s[2].Trim().Equals(""))
                {
                    fontStyle = defaultFont.Style;
                }
                else
                {
                    fontStyle = parseFontStyle(s[2], defaultFont.Style);//使用逗号或空格分隔的若干个英文单词组合为风格值
                }

                // new Font throws for a size of zero or less, and the catch turns that into
                // defaultFont too.
                return new Font(fontName, fontSize, fontStyle);
            }
            catch (System.Exception)
            {
                // Every failure is swallowed. A null defaultFont throws at its first read above
                // and so comes back as null.
                return defaultFont;
            }
        }

        /// <summary>
        /// 把字体对象转换为字符串
        /// </summary>
        /// <param name="font"></param>
        /// <returns></returns>
        private static string parseFont(Font font)
        {
            // Writes the name|size|style text that parseFont reads. Bold, Italic and Underline
            // each add a word with a trailing comma, so a 12-point bold italic Arial gives
            // "Arial|12|Bold,Italic,".
            if (font == null)
            {
                return "";
            }

            string separator = "|";
            string fontStr = font.Name + separator;
            // Size is written in the current culture, matching the float.Parse that parseFont
            // uses.
            fontStr += font.Size + separator;
            bool hasStyle = false;//标识是否有风格
            if (font.Bold)
            {
                fontStr += "Bold,";
                hasStyle = true;
            }

            if (font.Italic)
            {
                fontStr += "Italic,";
                hasStyle = true;
            }

            if (font.Underline)
            {
                fontStr += "Underline,";
                hasStyle = true;
            }

            // "Regular" is written only when no style word was. The trailing comma left after
            // style words becomes an empty piece that parseFontStyle skips.
            if (!hasStyle)
            {
                fontStr += "Regular";
            }

            return fontStr;
        }

        /// <summary>
        /// 从字符串解析FontStyle值
        /// </summary>
        /// <param name="value"></param>
        /// <param name="defaultFontStyle"></param>
        /// <returns></returns>
        private static System.Drawing.FontStyle parseFontStyle(String value, FontStyle defaultFontStyle)
        {
            // Starts from Regular, which is zero, so each recognised word ORs in a flag and text
            // with no recognised word yields Regular.
            System.Drawing.FontStyle ret = FontStyle.Regular;
            // Splitting on both ',' and ' ' accepts "Bold, Italic", "Bold Italic" and
            // "Bold,Italic". The empty pieces this can leave match no case.
            String[] words = value.Split(new char[] { ',', ' ' });
            foreach (String word in words)
            {
                // Each word is lowercased before the switch, so matching ignores case, and unknown
                // words such as "heavy" are passed over.
                switch (word.ToLower())
                {
                    case "bold":
                    case "Bold":
                        ret |= FontStyle.Bold;
                        break;
                    case "italic":
                    case "Italic":
                        ret |= FontStyle.Italic;
                        break;
                    case "underline":
                    case "Underline":
                        ret |= FontStyle.Underline;
                        break;
                    case "strikeout":
                    case "Strikeout":
                        ret |= FontStyle.Strikeout;
                        break;
                    case "regular":
                    case "Regular":
                        ret |= FontStyle.Regular;
                        break;
                }
            }
            return ret;
        }

        //把字符串的各个字符根据ASCII码值单位转换我byte类型
        public static byte[] StringToByteArray(String str)
        {
            // Null and "" both return an empty array, never null, so StringToIntArray can read
            // Length directly.
            if (str == null || str.Length == 0)
            {
                return new byte[0];
            }

            // ASCIIEncoding writes '?' (63) in place of characters above 127.
            ASCIIEncoding asciiEncoding = new ASCIIEncoding();
            return asciiEncoding.GetBytes(str);
        }

        //把字符串的各个字符根据ASCII码值单位转换我int类型
        public static int[] StringToIntArray(String str)
        {
            byte[] byteArray = StringToByteArray(str);
            // Each byte widens unchanged, so "AB" gives {65, 66}.
            int[] ret = new int[byteArray.Length];
            for (int i = 0; i < ret.Length; i++)
            {
                ret[i] = byteArray[i];
            }

            return ret;
        }

        //把字节数组中的每个字节值按照ASCII码值解释为字符，并连接成一个字符串返回
        public static String ByteArrayToString(byte[] data)
        {
            // Null and empty input return "". Bytes above 127 decode as '?'.
            if (data == null || data.Length == 0)
            {
                return "";
            }

            ASCIIEncoding asciiEncoding = new ASCIIEncoding();
            return asciiEncoding.GetString(data);
        }

        //把DPI转换为CM制下的Pixel/CM值
        public static int convertDPI2PPC(int dpi)
        {
            // Truncates rather than rounds: 72 DPI gives 28.35, which becomes 28, and 300 DPI
            // gives 118.11, which becomes 118. Any DPI below 3 gives 0.
            return (int)(dpi / 2.54);
        }

        #endregion

        //下述方法用于转换单位制
        #region public

        /// <summary>
        /// 尺寸转换
        /// </summary>
        /// <param name="from"></param>
        /// <param name="to"></param>
        /// <param name="size"></param>
        /// <param name="resolution"></param>
        /// <returns></returns>
        public static float getSize(GraphicsUnit from, GraphicsUnit to, float size, int resolution, Boolean allow0)
        {
            // The same unit returns size untouched, fraction included. allow0 matters only when
            // the result is in pixels.
            if (from == to)
            {
                return size;
            }

            float ret;
            // From Cm, any target but Inch is treated as pixels, and likewise from Inch any target
            // but Cm. A target such as Point therefore comes out as whole pixels.
            if (from == GraphicsUnit.Cm)
            {
                if (to == GraphicsUnit.Inch)
                {
                    ret = size / 2.54f;
                }
                else
                {
                    // At 72 DPI, 0.5 cm gives 0.5 × 28 = 14 px.
                    ret = getSizePixelfromCM(resolution, size, allow0);
                }
            }
            else if (from == GraphicsUnit.Inch)
            {
                if (to == GraphicsUnit.Cm)
                {
                    ret = size * 2.54f;
                }
                else
                {
                    // The conversion goes through centimetres, so 1 inch at 72 DPI gives 2.54 × 28
                    // = 71.12, which becomes 71 px, because the per-cm figure was truncated to 28.
                    ret = getSizePixelfromInch(resolution, size, allow0);
                }
            }
            else
            {
                // Any source unit other than Cm and Inch is read as pixels.
                int ppc = convertDPI2PPC(resolution);
                if (to == GraphicsUnit.Cm)
                {
                    // At 72 DPI, 56 px gives 56 / 28 = 2 cm. The float result keeps any fraction.
                    ret = size / ppc;
                }
                else//如果sizePixel单位制是pixel，需要转换成Inch，按照Inch处理
                {
                    // Any target other than Cm, normally Inch, divides by DPI directly, so 144 px
                    // at 72 DPI gives 2 inches.
                    ret = size / resolution;
                }
            }

            return ret;
        }

        //从Pixel制获取pixel值
        public static Int32 getSizePixelfromPixel(float pixel, Boolean allow0)
        {
            // Truncates toward zero, so 2.9 gives 2 and 0.4 gives 0. Only when allow0 is false is
            // a result below 1 lifted to 1.
            if (!allow0 && pixel < 1)
            {
                return 1;
            }
            return (Int32)pixel;
        }

        //从cm值按照给定的分辨率转换为pixel值
        public static Int32 getSizePixelfromCM(Int32 resolution, float sizeCM, Boolean allow0)
        {
            int ppc = convertDPI2PPC(resolution);
            // Truncates: at 72 DPI, 0.05 cm gives 1.4, which becomes 1, and 0.01 cm gives 0.28,
            // which becomes 0, raised to 1 when allow0 is false.
            int ret = (int)(sizeCM * ppc);
            if (!allow0 && ret < 1)
            {
                ret = 1;
            }

            return ret;
        }

        //从inch值按照给定的分辨率转换为pixel值
        public static Int32 getSizePixelfromInch(Int32 resolution, float sizeInch, Boolean allow0)
        {
            // Multiplies by 2.54 first, so the result carries the truncation in convertDPI2PPC.
            float sizeCM = (float)(2.54 * sizeInch);
            return getSizePixelfromCM(resolution, sizeCM, allow0);
        }

        //从pixel值按照系统分辨率转换为cm值
        public static float getSizeCM(int resolution, int sizePixel)
        {
            int ppc = convertDPI2PPC(resolution);
            // At 72 DPI, 100 px gives 100 / 28 ≈ 3.571 cm. The division runs in double and is then
            // narrowed to float.
            return (float)(sizePixel * 1.0 / ppc);
        }

        /// <summary>
        /// 获取 pixel / Inch
        /// </summary>
        /// <returns></returns>
        public static float getSystemResolution()
        {
            // Allocates a 1000x1000 bitmap to read its horizontal DPI, and releases it at once.
            using (Bitmap bitmap = new Bitmap(1000, 1000))
                return bitmap.HorizontalResolution;
        }

        #endregion

        //把字符类型参数转换为其枚举类型值
        #region internal

        internal static SymbologyType ParseSymbologyType(String value)
        {
            // Numbers 0–41 are cast straight to the enum. Out-of-range numbers, non-numeric text
            // and null, which makes Int32.Parse throw, all become Code128.
            try
            {
                int i = Int32.Parse(value);
                if (i < 0 || i > 41)
                {
                    return SymbologyType.Code128;
                }
                return (SymbologyType)i;
            }
            catch (System.Exception)
            {
                return SymbologyType.Code128;
            }
        }

        internal static GraphicsUnit ParseGraphicsUnit(String value, GraphicsUnit def)
        {
            if (value == null) return def;
            // Names match in any case but digit codes must match exactly, so "cm" and "1" give Cm
            // while " 1" gives def.
            if (value.ToUpper().Equals("PIXEL") || value.Equals("0")) return GraphicsUnit.Pixel;
            if (value.ToUpper().Equals("CM") || value.Equals("1")) return GraphicsUnit.Cm;
            if (value.ToUpper().Equals("INCH") || value.Equals("2")) return GraphicsUnit.Inch;
            return def;
        }

        internal static Rotate ParseRotate(String value, Rotate def)
        {
            if (value == null) return def;
            // Only the quarter-turn codes "0"–"3" that RotateToCode produces are read, so degree
            // text such as "90" returns def.
            if (value.Equals("0")) return Rotate.Rotate0;
            if (value.Equals("1")) return Rotate.Rotate90;
            if (value.Equals("2")) return Rotate.Rotate180;
            if (value.Equals("3")) return Rotate.Rotate270;
            return def;
        }

        internal static FNC1 ParseFnc1(String value, FNC1 def)
        {
            if (value == null) return def;
            // Only the codes "0", "1" and "2" are read. Anything else, including "", returns def.
            if (value.Equals("0")) return FNC1.NONE;
            if (value.Equals("1")) return FNC1.FIRST;
            if (value.Equals("2")) return FNC1.SECOND;
            return def;
        }

        internal static CodabarStartStopChar ParseCodabarStartStop(String value, CodabarStartStopChar def)
        {
            if (value == null) return def;
            // A single letter A–D in any case is read. Longer text such as "AB" returns def.
            if (value.ToUpper().Equals("A")) return CodabarStartStopChar.A;
            if (value.ToUpper().Equals("B")) return CodabarStartStopChar.B;
            if (value.ToUpper().Equals("C")) return CodabarStartStopChar.C;
            if (value.ToUpper().Equals("D")) return CodabarStartStopChar.D;
            return def;
        }

        internal static DataMatrixDataMode ParseDataMatrixDataMode(String value, DataMatrixDataMode def)
        {
            if (value == null) return def;
            try
            {
                // Int32.Parse allows surrounding spaces and a sign, so " 3" gives mode 3, while
                // "-1" and "8" fall outside 0–7 and give def.
                int i = Int32.Parse(value);
                if (i >= 0 && i <= 7) return (DataMatrixDataMode)i;
                return def;
            }
            catch (Exception)
            {
                return def;
            }
        }

        internal static DataMatrixFormatMode ParseDataMatrixFormatMode(String value, DataMatrixFormatMode def)
        {
            if (value == null) return def;
            try
            {
                int i = Int32.Parse(value);
                // Same pattern as the data mode, with the range 0–29.
                if (i >= 0 && i <= 29) return (DataMatrixFormatMode)i;
                return def;
            }
            catch (Exception)
            {
                return def;
            }
        }

        internal static PDF417DataMode ParsePdf417DataMode(String value, PDF417DataMode def)
        {
            if (value == null) return def;
            try
            {
                int i = Int32.Parse(value);
                // Same pattern with the range 0–4.
                if (i >= 0 && i <= 4) return (PDF417DataMode)i;
                return def;
            }
            catch (Exception)
            {
                return def;
            }
        }

        internal static PDF417ECL ParsePdf417Ecl(String value, PDF417ECL def)
        {
            if (value == null) return def;
            try
            {
                int i = Int32.Parse(value);
                // Same pattern with the range 0–8.
                if (i >= 0 && i <= 8) return (PDF417ECL)i;
                return def;
            }
            catch (Exception)
            {
                return def;
            }
        }

        internal static QRCodeDataMode ParseQrCodeDataMode(String value, QRCodeDataMode def)
        {
            if (value == null) return def;
            try
            {
                int i = Int32.Parse(value);
                // Same pattern with the range 0–5.
                if (i >= 0 && i <= 5) return (QRCodeDataMode)i;
                return def;
            }
            catch (Exception)
            {
                return def;
            }
        }

        internal static QRCodeECL ParseQrCodeEcl(String value, QRCodeECL def)
        {
            if (value == null) return def;
            try
            {
                int i = Int32.Parse(value);
                // Same pattern with the range 0–3.
                if (i >= 0 && i <= 3) return (QRCodeECL)i;
                return def;
            }
            catch (Exception)
            {
                return def;
            }
        }

        internal static QRCodeVersion ParseQrCodeVersion(String value, QRCodeVersion def)
        {
            if (value == null) return def;
            try
            {
                int i = Int32.Parse(value);
                // The range starts at 1, so "0" returns def. Any of 1–40 is cast directly to the
                // enum.
                if (i >= 1 && i <= 40) return (QRCodeVersion)i;
                return def;
            }
            catch (Exception)
            {
                return def;
            }
        }

        #endregion

    }
}
