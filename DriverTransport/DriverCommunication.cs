/*
 * Connects to a filter driver's communication port, ties it to a new I/O completion port, and
 * carries two kinds of traffic over it: synchronous protection-list commands and asynchronous
 * message reads. SendProtectionRequest resets the driver's list and then adds access entries
 * through SetAclEntry, and every command goes through SetDriverProtectionList. SendRequestMessage
 * posts one pending read and records its overlapped block and pinned buffer in a shared
 * dictionary. WaitForResponse dequeues a completion, removes that entry and hands ownership to a
 * DriverResponse. Dispose cancels I/O, closes both handles and frees whatever entries are still
 * pending.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Threading;




namespace DriverTransport
{
    [EnvironmentPermission(SecurityAction.Demand, Unrestricted = true)]
    public class DriverCommunication : IDisposable
    {
        private const uint ProcessAllAccess = 0x1F0FFF;
        private const uint CsrssAllowedAccess = 0x10;
        /// <summary>
        /// Bits reserved for the command code in a flags word, and access values must leave them
        /// clear; the three command values below all fall inside this mask.
        /// </summary>
        private const uint CommandMask = 0x70000000;
        private const uint CmdSetAce = 0x0;
        private const uint CmdRemoveAce = 0x10000000;
        private const uint CmdReset = 0x20000000;

        /// <summary>
        /// The one shared instance; Dispose sets it back to null, so the next GetInstance call
        /// connects afresh.
        /// </summary>
        private static DriverCommunication instance;
        private static readonly object syncRoot = new object();
        private static readonly object syncRootDictionary = new object();
        /// <summary>
        /// Maps each outstanding read's unmanaged overlapped address to the pinned handle of its
        /// message buffer; posting, completion and Dispose all touch it, always under
        /// syncRootDictionary.
        /// </summary>
        private readonly Dictionary<IntPtr, GCHandle> _nativeOverlapped;

        private IntPtr _port;
        private IntPtr _ioCompletion;
        private bool _disposed;
        /// <summary>
        /// Private, so instances come only through GetInstance; if the port connects but the
        /// completion port cannot be created, the port handle is released before throwing.
        /// </summary>
        private DriverCommunication(int threadCount)
        {
            _nativeOverlapped = new Dictionary<IntPtr, GCHandle>();
            int hResult;
            hResult = NativeFilterApi.FilterConnectCommunicationPort("\\UFileDrv", 0, IntPtr.Zero, 0, IntPtr.Zero, out _port);
            if (hResult != 0)
            {
                throw new DriverCommunicationException(hResult, "Failed to connect filter communication port");
            }
            // Passing IntPtr.Zero as the existing port creates a new completion port bound to the
            // driver port; concurrency is at least 1, so a threadCount of 0 or -3 becomes 1.
            _ioCompletion = NativeFilterApi.CreateIoCompletionPort(_port, IntPtr.Zero, UIntPtr.Zero, (uint)Math.Max(1, threadCount));
            if (_ioCompletion == IntPtr.Zero)
            {
                // Read before ReleaseHandles, because its native close calls could replace the
                // stored last error.
                var win32Error = Marshal.GetLastWin32Error();
                ReleaseHandles();
                throw new DriverCommunicationException(HelperMethods.GetHRFromWin32(win32Error), "Failed to initialize driver completion port");
            }
        }

        /// <summary>
        /// Rebuilds the driver's list from scratch: a reset, then full access both ways between the
        /// two given processes, then CsrssAllowedAccess from each csrss process to both of them.
        /// Returns the first nonzero result met, or 0 if every command returned 0; any exception
        /// (disposed object, null argument, an Id failing the checked cast) is logged and returned
        /// as an HRESULT instead of thrown.
        /// </summary>
        public int SendProtectionRequest(Process landeRen, Process landeRenService, Process[] csrssProcesses)
        {
            try
            {
                ThrowIfDisposed();

                if (landeRen == null)
                {
                    throw new ArgumentNullException("landeRen");
                }

                if (landeRenService == null)
                {
                    throw new ArgumentNullException("landeRenService");
                }

                // The reset's result seeds the combined result, so a failed reset is what gets
                // reported even if every later entry succeeds.
                var last = ClearProtectionRequests();
                var landeRenPid = checked((uint)landeRen.Id);
                var serviceUserPid = checked((uint)landeRenService.Id);

                last = CombineResults(last, SetAclEntry(landeRenPid, serviceUserPid, ProcessAllAccess));
                last = CombineResults(last, SetAclEntry(serviceUserPid, landeRenPid, ProcessAllAccess));
                // A null array or null element just skips those entries; a failure on one csrss
                // process is logged inside the loop, and the loop moves on to the next process.
                if (csrssProcesses != null)
                {
                    foreach (var proc in csrssProcesses)
                    {
                        if (proc != null)
                        {
                            try
                            {
                                uint pid = checked((uint)proc.Id);
                                last = CombineResults(last, SetAclEntry(pid, landeRenPid, CsrssAllowedAccess));
                                last = CombineResults(last, SetAclEntry(pid, serviceUserPid, CsrssAllowedAccess));
                            }
                            catch (Exception ex)
                            {
                                AppLog.LogError("Error adding csrss pid: " + ex.Message + "  stack: " + ex.StackTrace);
                            }
                        }
                    }
                }

                return last;
            }
            catch (Exception ex)
            {
                AppLog.LogError("Error sending protection request, please provide this to support(support@landeren.com): " + ex.Message + "  stack: " + ex.StackTrace);

                return Marshal.GetHRForException(ex);
            }
        }
        /// <summary>
        /// Rejects access values that touch the command bits, since they are OR'd into the flags
        /// and would change the command; 0x10 passes and is sent as 0x10, while 0x10000010 throws.
        /// </summary>
        public int SetAclEntry(uint sourcePid, uint targetPid, uint allowedAccess)
        {
            if ((allowedAccess & CommandMask) != 0)
            {
                throw new ArgumentOutOfRangeException("allowedAccess", "Allowed access cannot set command bits");
            }

            return SetDriverProtectionList(sourcePid, targetPid, CmdSetAce | allowedAccess);
        }

        public int RemoveAclEntry(uint sourcePid, uint targetPid)
        {
            return SetDriverProtectionList(sourcePid, targetPid, CmdRemoveAce);
        }

        public int ClearProtectionRequests()
        {
            return SetDriverProtectionList(0, 0, CmdReset);
        }


        /// <summary>
        /// Sends one command synchronously: the message built from the two pids and flags is copied
        /// into a 20-byte unmanaged block, a zeroed 4-byte cell is passed as the final argument,
        /// and the driver call's result is returned unchanged. Both blocks are freed in finally,
        /// after the call has returned or thrown.
        /// </summary>
        private int SetDriverProtectionList(uint sourcePid, uint targetPid, uint flags)
        {
            ThrowIfDisposed();
            var message = AclMessageBuilder.GenerateMessage(sourcePid, targetPid, flags);
            var messageHandle = IntPtr.Zero;
            var replyPtr = IntPtr.Zero;
            try
            {
                messageHandle = SafeAllocator.AllocHGlobal(20);
                replyPtr = SafeAllocator.AllocHGlobal(4);

                Marshal.Copy(message, 0, messageHandle, message.Length);

                Marshal.WriteInt32(replyPtr, 0);

                return NativeFilterApi.FilterSendMessage(_port, messageHandle, 20, IntPtr.Zero, 0, replyPtr);
            }
            finally
            {
                if (replyPtr != IntPtr.Zero)
                {
                    SafeAllocator.FreeHGlobal(replyPtr);
                }
                if (messageHandle != IntPtr.Zero)
                {
                    SafeAllocator.FreeHGlobal(messageHandle);
                }
            }
        }

        /// <summary>
        /// Keeps the first failure: (0, 5) gives 5, (7, 5) gives 7, (0, 0) gives 0.
        /// </summary>
        private static int CombineResults(int first, int second)
        {
            if (first == 0)
            {
                return second;
            }
            else
            {
                return first;
            }
        }

        public void Dispose()
        {
            Dispose(true);   
        }       
        /// <summary>
        /// Runs once, because the flag is set before any cleanup. Cancelling I/O and closing the
        /// handles comes before freeing the pending overlapped blocks and pinned buffers, so no
        /// pending read still points at them. FreeAll then releases every block SafeAllocator still
        /// lists, and that list is process-wide rather than per instance.
        /// </summary>
        [EnvironmentPermission(SecurityAction.Demand, Unrestricted = true)]
        private void Dispose(bool disposing)
        {


            if (_disposed)
            {
                return;
            }

            _disposed = true;

            if (disposing)
            {
                GC.SuppressFinalize(this);
            }
            CancelIo();
            lock (syncRootDictionary)
            {

                foreach (var item in _nativeOverlapped)
                {

                    SafeAllocator.FreeHGlobal(item.Key);
                    var handle = item.Value;
                    if (!handle.IsAllocated)
                    {
                        continue;
                    }
                    handle.Free();

                }
                _nativeOverlapped.Clear();

            }

            SafeAllocator.FreeAll();
            instance = null;
        }

        /// <summary>
        /// Cancels every pending I/O on the port and then closes both handles; after that
        /// ThrowIfDisposed fails for this object even though _disposed is still false.
        /// </summary>
        public void CancelIo()
        {
            var tmpPortHandle = _port;
            if (tmpPortHandle != IntPtr.Zero)
            {
                NativeFilterApi.CancelIoEx(tmpPortHandle, IntPtr.Zero);
            }

            ReleaseHandles();
        }

        private void ReleaseHandles()
        {
            if (_port != IntPtr.Zero)
            {
                NativeFilterApi.CloseHandle(_port);
                _port = IntPtr.Zero;
            }

            if (_ioCompletion != IntPtr.Zero)
            {
                NativeFilterApi.CloseHandle(_ioCompletion);
                _ioCompletion = IntPtr.Zero;
            }
        }

        public IntPtr Completion { get { return _ioCompletion; } }

        public IntPtr Port { get { return _port; } }

        /// <summary>
        /// Double-checked lock: the outer check avoids locking once an instance exists, and the
        /// inner one stops two racing callers from both connecting. threadNum matters only when an
        /// instance is created.
        /// </summary>
        public static DriverCommunication GetInstance(int threadNum)
        {
            if (instance == null)
            {
                lock (syncRoot)
                {
                    if (instance == null)
                        instance = new DriverCommunication(threadNum);
                }
            }
      
            return instance;
        }

        /// <summary>
        /// Blocks with no timeout until a completion arrives. A packet found in the dictionary is a
        /// read posted by SendRequestMessage: on success its block and pinned buffer pass to the
        /// returned DriverResponse, and on failure both are freed here. The result is a response;
        /// null when the packet is not found or the error is ERROR_INVALID_HANDLE; otherwise an
        /// exception.
        /// </summary>
        [EnvironmentPermission(SecurityAction.Demand, Unrestricted = true)]
        public DriverResponse WaitForResponse()
        {

            ThrowIfDisposed();
            IntPtr overlappedPtr;

            GCHandle overlappedStruct = new GCHandle();

            uint dwNumberBytesTransferred;

            bool wait = false;
            bool findHandle = false;
            bool succeeded = false;
            int win32Error = 0;
            object obj2;

            succeeded = NativeFilterApi.GetQueuedCompletionStatus(
                    _ioCompletion,
                    out dwNumberBytesTransferred,
                    out var _,
                    out overlappedPtr,
                    -1);

            obj2 = syncRootDictionary;

            try
            {
                // This Enter overload sets findHandle only once the lock is held, so the finally
                // releases the lock only if it was taken.
                Monitor.Enter(obj2, ref findHandle);
                if (overlappedPtr != IntPtr.Zero && _nativeOverlapped.TryGetValue(overlappedPtr, out overlappedStruct))
                {

                    // Removed under the lock so Dispose cannot free it again after it has been
                    // handed out.
                    _nativeOverlapped.Remove(overlappedPtr);
                    wait = true;
                }

            }
            finally
            {
                if (findHandle)
                    Monitor.Exit(obj2);
            }


            if (succeeded && wait)
            {
                return new DriverResponse(overlappedPtr, overlappedStruct, _port);
            }

            if (wait)
            {
                if (overlappedStruct.IsAllocated)
                    overlappedStruct.Free();
                SafeAllocator.FreeHGlobal(overlappedPtr);
            }
            win32Error = Marshal.GetLastWin32Error();

            if (win32Error == DriverCommunicationErrors.Win32.ERROR_INVALID_HANDLE || !wait)
            {

                return null;
            }

            throw new DriverCommunicationException(HelperMethods.GetHRFromWin32(win32Error), "GetQueuedCompletionStatus failed");

        }

        /// <summary>
        /// Posts one asynchronous read from the port into a freshly pinned MessageBuffer, keyed by
        /// a zeroed unmanaged NativeOverlapped. The pair is added before the read is issued, so
        /// WaitForResponse can find it even if the completion is dequeued at once. The read must
        /// come back pending; otherwise, or on any exception, the entry is removed, both
        /// allocations are freed and the exception is rethrown.
        /// </summary>
        [EnvironmentPermission(SecurityAction.Demand, Unrestricted = true)]
        public void SendRequestMessage()
        {
            ThrowIfDisposed();
            GCHandle overlappedStruct = GCHandle.Alloc(new MessageBuffer(), GCHandleType.Pinned);


            IntPtr overlappedPtr = SafeAllocator.AllocHGlobal(Marshal.SizeOf(typeof(NativeOverlapped)));   

            bool channelAdded = false;
            bool findHandle = false;
            object obj;
            try
            {

                var native = default(NativeOverlapped);
                Marshal.StructureToPtr(native, overlappedPtr, false);

                
                obj = syncRootDictionary;

                try
                {
                    Monitor.Enter(obj, ref findHandle);
                    _nativeOverlapped.Add(overlappedPtr, overlappedStruct);
                    channelAdded = true;
                  
                }
                finally
                {
                    if (findHandle)
                        Monitor.Exit(obj);
                }


                    var retVal = NativeFilterApi.FilterGetMessage(_port,
                        overlappedStruct.AddrOfPinnedObject(),
                        8224,
                        overlappedPtr);

                    var expectedReturnVal = HelperMethods.GetHRFromWin32(DriverCommunicationErrors.Win32.ERROR_IO_PENDING);

                    if (retVal != expectedReturnVal)
                    {
                        throw new DriverCommunicationException(retVal, "FilterGetMessage");
                    }
            }
            catch
            {
                if (channelAdded)
                {
                    obj = syncRootDictionary;
                    findHandle = false;
                    try
                    {
                        Monitor.Enter(obj, ref findHandle);
                        _nativeOverlapped.Remove(overlappedPtr);
                    }
                    finally
                    {
                        if (findHandle)
                            Monitor.Exit(obj);
                    }
                }

                if (overlappedStruct.IsAllocated)
                {
                    overlappedStruct.Free();
                }
                SafeAllocator.FreeHGlobal(overlappedPtr);

                throw;
            }
        }

        /// <summary>
        /// Either closed handle also counts as disposed, so a cancelled connection throws here too;
        /// the HRESULT is taken from an ObjectDisposedException.
        /// </summary>
        private void ThrowIfDisposed()
        {
            if (_disposed || _port == IntPtr.Zero || _ioCompletion == IntPtr.Zero)
            {
                throw new DriverCommunicationException(Marshal.GetHRForException(new ObjectDisposedException("DriverCommunication object already disposed")), "DriverCommunication object already disposed");
            }
        }
    }
}
