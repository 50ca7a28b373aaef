namespace Common {
    using System.Drawing;
    using System.Drawing.Text;

    using DorveRex.Barcode.Generator;
    using System.Drawing.Drawing2D;

        /// <summary>
        /// The unit codes are plain integers: 0 is pixel, 1 is centimetre and 2 is inch. Pixel
        /// values rely on a resolution in dots per inch.
        /// </summary>
        internal class UnitConverter {

            public static int UnitOfMeasure_Pixel = 0;
            public static int UnitOfMeasure_CM = 1;
            public static int UnitOfMeasure_Inch = 2;

            /// <summary>
            /// convertDPI2PPC - convert resolution to PPC (pixels per CM)
            /// </summary>
            /// <param name="dpi">resolution</param>
            /// <returns>int</returns>
            public static int convertDPI2PPC(int dpi) {
                // Truncates the result. For example, 72 dpi gives 28 rather than 28.35.
                return (int)(dpi / 2.54);
            }

            /// <summary>
            /// convertDPI2PPC - convert resolution to PPC (pixels per CM)
            /// </summary>
            /// <param name="dpi">resolution</param>
            /// <returns>float</returns>
            public static float convertDPI2PPC(float dpi) {
                return dpi / 2.54f;
            }

            /// <summary>
            /// convertPPC2DPI - convert PPC (pixels per CM) to resolution
            /// </summary>
            /// <param name="ppc">pixels per CM</param>
            /// <returns>int</returns>
            public static int convertPPC2DPI(int ppc) {
                // Truncates the result. For example, 28 ppc gives 71 rather than 71.12.
                return (int)(ppc * 2.54);
            }

            /// <summary>
            /// convertPPC2DPI - convert PPC (pixels per CM) to resolution
            /// </summary>
            /// <param name="ppc">pixels per CM</param>
            /// <returns>float</returns>
            public static float convertPPC2DPI(float ppc) {
                return ppc * 2.54f;
            }

            /// <summary>
            /// Any source code that is not CM or Inch is treated as pixels. In the pixel branch,
            /// any target that is not CM is treated as inches.
            /// </summary>
            public static float getSize(int from, int to, float size, int resolution, bool allow0) {
                if (from == to) {
                    return size;
                }

                float resultSize;

                if (from == UnitOfMeasure_CM) {
                    if (to == UnitOfMeasure_Inch) {
                        resultSize = size / 2.54f;
                    } else {
                        // Converting to pixels truncates to a whole number. When allow0 is false,
                        // a result below 1 becomes 1.
                        resultSize = getSizePixelfromCM(resolution, size, allow0);
                    }
                } else if (from == UnitOfMeasure_Inch) {
                    if (to == UnitOfMeasure_CM) {
                        resultSize = size * 2.54f;
                    } else {
                        resultSize = getSizePixelfromInch(resolution, size, allow0);
                    }
                } else {
                    // A resolution of 0 makes the pixel branch divide by zero, which gives an
                    // infinite float.
                    float ppc = convertDPI2PPC((float)resolution);
                    if (to == UnitOfMeasure_CM) {
                        resultSize = size / ppc;
                    } else {
                        // Pixels to inches is simply size divided by dpi. For example, 144 pixels
                        // at 72 dpi gives 2 inches.
                        resultSize = size / resolution;
                    }
                }

                return resultSize;
            }

            /// <summary>
            /// getSizePixelfromPixel - get pixel size from a number 
            /// </summary>
            /// <param name="pixel">pixels</param>
            /// <param name="allow0">allow 0</param>
            /// <returns>int</returns>
            public static int getSizePixelfromPixel(float pixel, bool allow0) {
                // Negative values are also clamped to 1 when allow0 is false. Otherwise the value
                // is truncated toward zero.
                if ((allow0 == false) && (pixel < 1)) {
                    return 1;
                }
                return (int)pixel;
            }

            /// <summary>
            /// getSizePixelfromCM - get pixel size from CM
            /// </summary>
            /// <param name="resolution">resolution</param>
            /// <param name="sizeCM">size in CM</param>
            /// <param name="allow0">allow 0</param>
            /// <returns>int</returns>
            public static int getSizePixelfromCM(int resolution, float sizeCM, bool allow0) {
                float ppc = convertDPI2PPC((float)resolution);
                // For example, 1 cm at 72 dpi is 28.35 pixels, truncated to 28.
                int result = (int)(sizeCM * ppc);
                if ((allow0 == false) && (result < 1)) {
                    result = 1;
                }
                return result;
            }

            /// <summary>
            /// getSizePixelfromInch - get pixel size from inch
            /// </summary>
            /// <param name="resolution">resolution</param>
            /// <param name="sizeInch">size in inch</param>
            /// <param name="allow0">allow 0</param>
            /// <returns>int</returns>
            public static int getSizePixelfromInch(int resolution, float sizeInch, bool allow0) {
                // Goes through centimetres, so 1 inch at 72 dpi comes out at about 72 after
                // truncation.
                float sizeCM = (float)(2.54 * sizeInch);
                return getSizePixelfromCM(resolution, sizeCM, allow0);
            }

            /// <summary>
            /// getSizeCM - get CM size from pixel
            /// </summary>
            /// <param name="resolution">resolution</param>
            /// <param name="sizePixel">pixel size</param>
            /// <returns>float</returns>
            public static float getSizeCM(int resolution, int sizePixel) {
                // Gives the same value as getSizeCMfromPixel, except that the division is done in
                // double.
                float ppc = convertDPI2PPC((float)resolution);
                return (float)((double)sizePixel / ppc);
            }

            /// <summary>
            /// getSizeCMfromPixel - get size in CM from pixels
            /// </summary>
            /// <param name="resolution">resolution</param>
            /// <param name="sizePixel">pixel size</param>
            /// <returns>float</returns>
            public static float getSizeCMfromPixel(int resolution, int sizePixel) {
                float ppc = convertDPI2PPC((float)resolution);
                return sizePixel / ppc;
            }

            /// <summary>
            /// geSizeInchfromPixel - get size in Inch from pixels
            /// </summary>
            /// <param name="resolution">resolution</param>
            /// <param name="sizePixel">pixel size</param>
            /// <returns>float</returns>
            public static float geSizeInchfromPixel(int resolution, int sizePixel) {
                float sizeCM = getSizeCMfromPixel(resolution, sizePixel);
                return sizeCM / 2.54f;
            }

            /// <summary>
            /// Only inch and centimetre units scale the font to the target dpi. For pixels, or for
            /// dpi below 72, the size in points is kept.
            /// </summary>
            public static Font getFontSize(Font aFont, int dpi, int uom) {
                if ((uom == UnitOfMeasure_Inch) || (uom == UnitOfMeasure_CM)) {
                    float fontSize = aFont.SizeInPoints;
                    if (dpi < 72) {
                        return new Font(aFont.FontFamily, fontSize, aFont.Style);
                    } else {
                        // The 0.5 is added but the result is not rounded down, so 12 pt at 300 dpi
                        // gives 50.5.
                        double fontsize = (double)fontSize * dpi / 72 + 0.5;
                        return new Font(aFont.FontFamily, (float)fontsize, aFont.Style);
                    }
                }

                // Returns the caller's own Font instance, so disposing the result also disposes
                // the argument.
                return aFont;
            }

        }
}
