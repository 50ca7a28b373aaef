/*
 * Models the pieces of a drawn barcode. BarElement records whether an element is a bar, a space or
 * invalid, plus an extended kind, module width, height ratio, interval flag and module height.
 * BoundingBox and ColoredBox add position, size and fill colour. BarShape links a box to a
 * BarElement and fills the box's rectangle at a caller-given origin, but only when an element is
 * present and not invalid.
 */
namespace Elements {
    using System.Drawing;

        internal class BarElement {
            public int getType() {
                return type;
            }

            public void setType(int type) {
                this.type = type;
            }

            public int getTypeEx() {
                return typeEx;
            }

            public void setTypeEx(int typeEx) {
                this.typeEx = typeEx;
            }

            public float getModuleWidth() {
                return moduleWidth;
            }

            public float getHeightRatio() {
                return heightRatio;
            }

            public void setHeightRatio(float heightRatio) {
                this.heightRatio = heightRatio;
            }

            public void setModuleWidth(float moduleWidth) {
                this.moduleWidth = moduleWidth;
            }

            public bool isInterval() {
                return interval;
            }

            public void setInterval(bool interval) {
                this.interval = interval;
            }

            public float getModuleHeight() {
                return moduleHeight;
            }

            public void setModuleHeight(float moduleHeight) {
                this.moduleHeight = moduleHeight;
            }

            /// <summary>
            /// Values for type. The constructor picks TYPE_BAR, and BarShape.paint draws nothing
            /// for TYPE_INVALID.
            /// </summary>
            public const int TYPE_BAR = 0;

            public const int TYPE_SPACE = 1;

            public const int TYPE_INVALID = -1;

            /// <summary>
            /// Values for typeEx. setTracker, setAscender and setDescender each pick one of these
            /// and set heightRatio along with it.
            /// </summary>
            public const int TYPEEX_NONE = 0;

            public const int TYPEEX_FULL = 1;

            public const int TYPEEX_TRACKER = 2;

            public const int TYPEEX_ASCENDER = 3;

            public const int TYPEEX_DESCENDER = 4;

            private int type;

            private int typeEx;

            private float moduleWidth;

            private float heightRatio;

            private bool interval;

            private float moduleHeight;

            /// <summary>
            /// Defaults to a plain bar one module wide with a height ratio of 1, no interval and a
            /// module height of 0.
            /// </summary>
            public BarElement() {
                type = TYPE_BAR;
                typeEx = TYPEEX_NONE;
                moduleWidth = 1.0F;
                heightRatio = 1.0F;
                interval = false;
                moduleHeight = 0.0F;
            }

            /// <summary>
            /// Replaces both the extended kind and heightRatio, so a later call to setDescender or
            /// setTracker overrides this one completely.
            /// </summary>
            public void setAscender(float ratio) {
                typeEx = TYPEEX_ASCENDER;
                heightRatio = ratio;
            }

            public void setDescender(float ratio) {
                typeEx = TYPEEX_DESCENDER;
                heightRatio = ratio;
            }

            public void setTracker(float ratio) {
                typeEx = TYPEEX_TRACKER;
                heightRatio = ratio;
            }

        }

        internal class BoundingBox {
            public int x;

            public int y;

            public int width;

            public int height;

            public BoundingBox() {
                x = 0;
                y = 0;
                width = 0;
                height = 0;
            }

            public BoundingBox(int x, int y, int width, int height) {
                this.x = x;
                this.y = y;
                this.width = width;
                this.height = height;
            }
        }

        /// <summary>
        /// White unless a colour is given; the Color-only constructor leaves position and size at
        /// zero.
        /// </summary>
        internal abstract class ColoredBox : BoundingBox {
            public Color color;

            public ColoredBox() {
                color = Color.White;
            }

            public ColoredBox(Color color) {
                this.color = color;
            }

            public ColoredBox(int x, int y, int width, int height) : base(x, y, width, height) {
                color = Color.White;
            }
        }

        internal class BarShape : ColoredBox {
            public BarElement abstractBar;

            public BarShape() {
                abstractBar = null;
            }

            /// <summary>
            /// Fills at the box position shifted by the caller's origin: box x = 5 and x = 10 give
            /// a left edge at 15. Spaces are filled too, in the box colour; only a missing or
            /// invalid element is skipped.
            /// </summary>
            public void paint(Graphics graphics, int x, int y) {
                if (abstractBar == null) {
                    return;
                }
                if (abstractBar.getType() == BarElement.TYPE_INVALID) {
                    return;
                }

                // The brush is disposed right after the single fill.
                using (SolidBrush brush = new SolidBrush(color))
                    graphics.FillRectangle(brush, x + this.x, y + this.y, width, height);
            }
        }
}
