/*
 * Classifies and formats HRESULTs from driver calls. Three of the HRESULT constants wrap the Win32
 * codes below in the 0x8007 form: 0x800703E3 carries 0x3E3 = 995, 0x80070006 carries 6 and
 * 0x8007006D carries 0x6D = 109.
 */
namespace DriverTransport
{
    public static class DriverCommunicationErrors
    {
        public static bool IsInvalidHandleHResult(int hResult)
        {
            return hResult == HRESULT.ERROR_INVALID_HANDLE;
        }

        /// <summary>
        /// Groups the four codes that are treated as an expected shutdown rather than a failure.
        /// </summary>
        public static bool IsExpectedShutdownHResult(int hResult)
        {
            return hResult == HRESULT.ERROR_OPERATION_ABORTED
                || hResult == HRESULT.ERROR_INVALID_HANDLE
                || hResult == HRESULT.ERROR_BROKEN_PIPE
                || hResult == HRESULT.ERROR_FLT_NO_WAITER_FOR_REPLY;
        }

        /// <summary>
        /// The unchecked cast keeps the bits of negative values, so -2147024890 formats as
        /// "0x80070006".
        /// </summary>
        public static string FormatHResult(int hResult)
        {
            return $"0x{unchecked((uint)hResult):X8}";
        }

        public static class HRESULT
        {
            public const int ERROR_OPERATION_ABORTED = unchecked((int)0x800703E3);
            public const int ERROR_INVALID_HANDLE = unchecked((int)0x80070006);
            public const int ERROR_BROKEN_PIPE = unchecked((int)0x8007006D);
            public const int ERROR_FLT_NO_WAITER_FOR_REPLY = unchecked((int)0x801F0020);
        }

        public static class Win32
        {
            public const int ERROR_INVALID_HANDLE = 6;
            public const int ERROR_BROKEN_PIPE = 109;
            public const int ERROR_OPERATION_ABORTED = 995;
            public const int ERROR_IO_PENDING = 997;
        }
    }
}
