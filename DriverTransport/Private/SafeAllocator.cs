/*
 * Process-wide record of unmanaged blocks from Marshal.AllocHGlobal, kept in one list under one
 * lock. FreeHGlobal releases a pointer only while it is still listed, so zero, unknown or already
 * freed pointers are ignored. FreeAll releases and forgets every listed block at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace DriverTransport
{
    [EnvironmentPermission(SecurityAction.Demand, Unrestricted = true)]
    public static class SafeAllocator
    {       
        private static readonly object allocations = new object();
        private static readonly List<IntPtr> activeAllocations = new List<IntPtr>();
        public static IntPtr AllocHGlobal(int size)
        {
            IntPtr memPtr;
            lock (allocations)
            {
                memPtr = Marshal.AllocHGlobal(size);
                activeAllocations.Add(memPtr);

            }
            return memPtr;
        }

        [EnvironmentPermission(SecurityAction.Demand, Unrestricted = true)]
        public static void FreeHGlobal(IntPtr ptr)
        {
            if (ptr == IntPtr.Zero)
                return;
            
            lock (allocations)
            {
                // After FreeAll, pointers obtained earlier are no longer listed, so freeing them
                // here does nothing.
                if (activeAllocations.Contains(ptr))
                {
                    Marshal.FreeHGlobal(ptr);
                    activeAllocations.Remove(ptr);
                }                        
            }            
        }
        public static void FreeAll()
        {
            lock (allocations)
            {
                foreach(var ptr in activeAllocations)
                {
                    if(ptr != IntPtr.Zero)
                        Marshal.FreeHGlobal(ptr);
                }                
                activeAllocations.Clear();
            }
        }
    }
}
