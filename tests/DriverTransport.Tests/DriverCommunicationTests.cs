using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Xunit;

namespace DriverTransport.Tests
{
    // Runs against the fltlib stand-in (stubs/fltlib) that DriverTransport.dll.config maps in under Mono.
    public class DriverCommunicationTests
    {
        [Fact]
        public void FailedConnectThrowsWithTheDriversHResult()
        {
            Environment.SetEnvironmentVariable("FLTLIB_STUB_REFUSE", "0x80070002");
            try
            {
                var ex = Assert.Throws<DriverCommunicationException>(() => DriverCommunication.GetInstance(1));
                Assert.Equal(unchecked((int)0x80070002), ex.HResult);
                var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();   // as across an app domain
                var stream = new System.IO.MemoryStream();
                formatter.Serialize(stream, ex);
                stream.Position = 0;
                Assert.Equal(ex.HResult, ((DriverCommunicationException)formatter.Deserialize(stream)).HResult);
            }
            finally
            {
                Environment.SetEnvironmentVariable("FLTLIB_STUB_REFUSE", null);
            }
        }

        [Fact]
        public void ProtectionRequestThenProcessMessageIsAnswered()
        {
            var self = Process.GetCurrentProcess();
            using (var driver = DriverCommunication.GetInstance(1))
            {
                Assert.Equal(0, driver.SendProtectionRequest(self, self, null));
                Assert.Throws<ArgumentOutOfRangeException>(() => driver.SetAclEntry(1, 2, 0x10000000));

                driver.SendRequestMessage();
                var response = driver.WaitForResponse();
                response.ReadResponse(out uint pid, out string name, out _, out _, out _, out _, out _, out _);
                Assert.Equal((uint)self.Id, pid);
                Assert.Equal(self.ProcessName, name);
                response.ReplyToDriver(true);
                // the stand-in, like the driver, takes one reply per message
                Assert.Equal(DriverCommunicationErrors.HRESULT.ERROR_FLT_NO_WAITER_FOR_REPLY,
                    Assert.Throws<DriverCommunicationException>(() => response.ReplyToDriver(true)).HResult);
            }
        }

        [Fact]
        public void ReadResponseStripsTheNtPrefixAndReplyNeedsAReadMessage()
        {
            var buffer = new MessageBuffer();
            var handle = GCHandle.Alloc(buffer, GCHandleType.Pinned);
            var p = handle.AddrOfPinnedObject();
            Marshal.WriteInt64(p, 8, 42);
            Marshal.WriteInt32(p, 16, Process.GetCurrentProcess().Id);
            WriteString(p + 24, @"\??\C:\Windows\notepad.exe");
            WriteString(p + 24 + 2 * DriverString.Length, @"C:\Windows\notepad.exe a.txt");
            var response = new DriverResponse(IntPtr.Zero, handle, IntPtr.Zero);

            Assert.Equal(-1, Assert.Throws<DriverCommunicationException>(() => response.ReplyToDriver(false)).HResult);
            response.ReadResponse(out _, out _, out string image, out string cmdLine, out _, out _, out _, out _);

            Assert.Equal(42UL, response.Id);
            Assert.Equal(@"C:\Windows\notepad.exe", image);
            Assert.Equal(@"C:\Windows\notepad.exe a.txt", cmdLine);
        }

        private static void WriteString(IntPtr p, string s)
        {
            var chars = (s + "\0").ToCharArray();
            Marshal.Copy(chars, 0, p, chars.Length);
        }
    }
}
