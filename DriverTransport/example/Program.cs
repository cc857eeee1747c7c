using System;
using System.Diagnostics;

namespace DriverTransport.Example
{
    // Connects to the filter port, sends the protection request and one ACL entry,
    // waits for the driver's process message and replies to it.
    internal static class Program
    {
        private static int Main()
        {
            using (var driver = DriverCommunication.GetInstance(1))
            {
                var self = Process.GetCurrentProcess();
                Console.WriteLine("protection request: {0}", DriverCommunicationErrors.FormatHResult(driver.SendProtectionRequest(self, self, null)));
                Console.WriteLine("acl entry: {0}", DriverCommunicationErrors.FormatHResult(driver.SetAclEntry((uint)self.Id, (uint)self.Id, 0x10)));

                driver.SendRequestMessage();
                var response = driver.WaitForResponse();
                response.ReadResponse(out uint pid, out string name, out string image, out string cmdLine,
                    out uint parentPid, out string parentName, out string parentPath, out long fileSize);
                Console.WriteLine("message {0}: pid {1} ({2}) {3} [{4}] parent {5} ({6})", response.Id, pid, name, image, cmdLine, parentPid, parentName);

                response.ReplyToDriver(true);
                Console.WriteLine("replied: safe to open");
            }
            return 0;
        }
    }
}
