namespace ShelvesManager.Properties {
    /// <summary>
    /// The images of the report window, from Resources.resx.
    /// </summary>
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (resourceMan == null) {
                    resourceMan = new global::System.Resources.ResourceManager("ShelvesManager.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static System.Drawing.Bitmap best_seller {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("best_seller", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap deleteBin {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("deleteBin", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap edit__1_ {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("edit__1_", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap minus {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("minus", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap printerBlue {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("printerBlue", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap search {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("search", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap send {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("send", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap user {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("user", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap visual {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("visual", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap water_tank {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("water_tank", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap xls__1_ {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("xls__1_", resourceCulture)));
            }
        }
    }
}
