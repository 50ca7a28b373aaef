namespace Common {
    using System;

    /// <summary>
    /// Keeps its text in its own field, not in the base Message. Read the text through getError.
    /// </summary>
    internal class BarcodeException : Exception {
        /// <summary>
        /// ERR_MSG_INVALID_DATA_MESSAGE - Invalid data error message
        /// </summary>
        public static String ERR_MSG_INVALID_DATA_MESSAGE = "Invalid Data Message";

        /// <summary>
        /// ERR_MSG_INVALID_PARAMETERS - Invalid parameters error message
        /// </summary>
        public static String ERR_MSG_INVALID_PARAMETERS = "Invalid Parameters";

        /// <summary>
        /// ERR_MSG_UNKNOWN - Unknown error message
        /// </summary>
        public static String ERR_MSG_UNKNOWN = "Unknown";

        private String myErrorMsg;

        /// <summary>
        /// With no argument, the text is the Unknown message.
        /// </summary>
        public BarcodeException() {
            myErrorMsg = ERR_MSG_UNKNOWN;
        }

        /// <summary>
        /// The given text is stored as is, including null.
        /// </summary>
        public BarcodeException(String errMessage) {
            myErrorMsg = errMessage;
        }

        public String getError() {
            return myErrorMsg;
        }
    }
}
