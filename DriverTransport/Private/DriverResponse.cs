/*
 * Wraps one completed read handed over by WaitForResponse and owns its unmanaged overlapped block
 * and pinned message buffer. ReadResponse copies the message out, fills its out parameters and
 * frees both allocations. ReplyToDriver then sends a verdict tagged with the message id. The calls
 * must come in that order, because the id is known only after ReadResponse, and ReadResponse frees
 * the buffer it reads, so it serves a single read.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace DriverTransport
{
    public class DriverResponse
    {
       
        private readonly IntPtr overlappedPtr;
        private readonly IntPtr portPtr;
        private readonly GCHandle overlappedStruct;
        private bool _disposed;
        /// <summary>
        /// Null until ReadResponse runs; while it is null, Id reports 0 and ReplyToDriver throws.
        /// </summary>
        private MessageBuffer request;
        public ulong Id
        {
            get
            {
                if (request != null)
                {
                    return request.m_MessageHdr.messageId;
                }
                else
                {
                    return 0;
                }
            }
        }
        /// <summary>
        /// port is the driver port handle at hand-over; this class uses it for the reply but never
        /// closes it.
        /// </summary>
        internal DriverResponse(IntPtr ovlp, GCHandle handle, IntPtr port)
        {
            overlappedPtr = ovlp;
            portPtr = port;
            overlappedStruct = handle;

        }

        /// <summary>
        /// Ids and the image and command-line strings come from the message; the names and the
        /// parent's path are looked up by pid through HelperMethods, and fileSize is always 0.
        /// </summary>
        [EnvironmentPermission(SecurityAction.Demand, Unrestricted = true)]
        public void ReadResponse(out uint processId, out string processName, out string processImagePath, out string processCmdLine, out uint parentProcessId, out string parentProcessName, out string parentProcessPath, out long fileSize)
        {
            var overlappedDataPtr = overlappedStruct.AddrOfPinnedObject();
            request = (MessageBuffer)Marshal.PtrToStructure(overlappedDataPtr, typeof(MessageBuffer));

            var msgContents = request.m_contents;

            processId = msgContents.m_ProcessId;
            parentProcessId = msgContents.m_ParentId;

            processImagePath = ConvertToDriverPathFormat(msgContents.m_imagePathname);
            processCmdLine = ConvertToDriverPathFormat(msgContents.m_cmdLine);
            processName = null;
            HelperMethods.GetProcessName(processId, ref processName);
            parentProcessName = null;
            HelperMethods.GetProcessName(parentProcessId, ref parentProcessName);
            parentProcessPath = null;
            HelperMethods.GetProcessPath(parentProcessId, ref parentProcessPath);
            fileSize = 0;
            
            CleanUp();
        }

        /// <summary>
        /// Strips a leading "\??\" prefix, so "\??\C:\a\b.exe" becomes "C:\a\b.exe"; other strings
        /// pass through unchanged, and null or empty becomes an empty string.
        /// </summary>
        private static string ConvertToDriverPathFormat(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return string.Empty;
            }

            if (!path.StartsWith(@"\??\", StringComparison.Ordinal))
            {
                return path;
            }

            return path.Substring(@"\??\".Length);
        }

        /// <summary>
        /// The flag blocks a second release, and FreeHGlobal ignores a pointer that SafeAllocator
        /// no longer lists.
        /// </summary>
        private void CleanUp()
        {
            if (_disposed)
                return;
            _disposed = true;

            var tmpHandle = overlappedStruct;
            if (tmpHandle.IsAllocated)
            {
                tmpHandle = overlappedStruct;

                tmpHandle.Free();
                
            }

            SafeAllocator.FreeHGlobal(overlappedPtr);
        }

        /// <summary>
        /// Status 0 and the request's message id go into the reply so it can be matched to the
        /// waiting message. The buffer comes from Marshal.AllocHGlobal directly rather than
        /// SafeAllocator, so FreeAll never touches it; it is freed in finally either way. A nonzero
        /// result throws with that HRESULT.
        /// </summary>
        [EnvironmentPermission(SecurityAction.Demand, Unrestricted = true)]
        public void ReplyToDriver(bool safeToOpen)
        {

            if (request == null)
                throw new DriverCommunicationException(-1, "message already cleared");

            var resp = default(ReplyBuffer);
            resp.m_Reply.status = 0;
            resp.m_Reply.messageId = request.m_MessageHdr.messageId;
            resp.m_Contents.safeToOpen = safeToOpen;
            var replyPtr = IntPtr.Zero;
            try
            {
                replyPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(ReplyBuffer)));

                Marshal.StructureToPtr(resp, replyPtr, false);
                var retVal = NativeFilterApi.FilterReplyMessage(portPtr, replyPtr, 17);

                if (retVal != 0)
                {
                    throw new DriverCommunicationException(retVal, "FilterReplyMessage failed");
                }
            }
            finally
            {
                if (replyPtr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(replyPtr);
                }
            }

        }
    }
}
